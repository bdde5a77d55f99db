/*
 * Pins the index conventions of the PDF token scanners, including what each returns when input
 * ends early.
 */
using Mivolix.IO.Imaging.PdfDecodeUtil;
using Xunit;

namespace DocumentCapture.Tests
{
	public class TokenUtilityTests
	{
		[Fact]
		public void FindDictionaryEndSkipsNestedDictionaries()
		{
			// From just past the opening <<, 15 is the final ">" of the outer >>; an unclosed
			// dictionary gives the string length, 8, not -1.
			Assert.Equal(15, TokenUtility.FindDictionaryEnd("<</A <</B 1>> >> /C", 2));
			Assert.Equal(8, TokenUtility.FindDictionaryEnd("<</A <<1", 2));
		}

		[Fact]
		public void FindArrayTailSkipsNestedArrays()
		{
			// 11 is just past the outer "]"; an unclosed array gives -1.
			Assert.Equal(11, TokenUtility.FindArrayTail("[1 [2 3] 4] 5", 1));
			Assert.Equal(-1, TokenUtility.FindArrayTail("[1 [2 3] 4", 1));
		}

		[Fact]
		public void FindValuePassesWhitespaceAndDelimiters()
		{
			// Spaces, tabs, line breaks, "%", ">", "]" and "}" are passed over to reach "/" at 8.
			Assert.Equal(8, TokenUtility.FindValue(" \t\r\n%>]}/Name", 0));
			Assert.Equal(-1, TokenUtility.FindValue(" ) >\0", 0));
		}
	}
}
