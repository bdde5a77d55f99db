/*
 * Runs Program.Main on a valid JFIF file and on the same bytes saved as .png, capturing console
 * output and error to check the printed lines and both exit codes.
 */
using System;
using System.IO;
using Xunit;

namespace DocumentCapture.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void PrintsImageInfoOrRefusal()
		{
			var jpeg = JpegInfoReaderTests.Save(JpegInfoReaderTests.Jfif(1, 300, 150, 3), ".jpg");
			var png = JpegInfoReaderTests.Save(JpegInfoReaderTests.Jfif(1, 300, 150, 3), ".png");
			var output = new StringWriter();
			var error = new StringWriter();
			// The previous writers are restored in finally, so a failing assertion still leaves
			// the console as it was.
			var (oldOut, oldError) = (Console.Out, Console.Error);
			Console.SetOut(output);
			Console.SetError(error);
			try
			{
				Assert.Equal(0, Program.Main(new[] { jpeg }));
				Assert.Equal(1, Program.Main(new[] { png }));
			}
			finally
			{
				Console.SetOut(oldOut);
				Console.SetError(oldError);
			}
			// 300 x 150 matches the units-1 densities passed to Jfif; three components print as
			// Bgr24.
			Assert.Equal(jpeg + ": 640 x 480, 300 x 150 dpi, Bgr24", output.ToString().Trim());
			Assert.Equal(png + ": not a JFIF JPEG", error.ToString().Trim());
		}
	}
}
