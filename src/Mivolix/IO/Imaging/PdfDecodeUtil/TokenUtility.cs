/*
 * Scans text from a given index for token boundaries: the end of a dictionary, the end of an
 * array, and the start of the next value.
 */
namespace Mivolix.IO.Imaging.PdfDecodeUtil
{
	static class TokenUtility
	{
		public static int FindDictionaryEnd(string dictionaryString, int startIndex)
		{
			// Counts '>' up and '<' down and returns the index of the second net '>'. The start
			// must therefore be past the opening "<<": for "/A 1>>" from 0 the result is 5.
			// Returns the length when no end is found.
			int ctr = 0;
			while (startIndex < dictionaryString.Length)
			{
				if (dictionaryString[startIndex] == '>')
				{
					ctr++;
				}
				else if (dictionaryString[startIndex] == '<')
				{
					ctr--;
				}

				if (ctr == 2)
				{
					return startIndex;
				}
				startIndex++;
			}

			return dictionaryString.Length;
		}

		public static int FindArrayTail(string arrayString, int valueHead)
		{
			// Nested '[' raise the depth; the ']' met at depth zero closes the array and the index
			// just past it is returned. For "1 [2] 3]" from 0 the result is 8, or -1 when the
			// array never closes.
			int count = 0;
			while (arrayString.Length > valueHead)
			{
				if (arrayString[ valueHead] == '[')
				{
					count ++;
					valueHead ++;
				}
				else if (arrayString[ valueHead] == ']')
				{
					if (count == 0)
					{
						valueHead ++;
						return valueHead;
					}
					else
					{
						count--;
						valueHead ++;
					}
				}
				else
				{
					valueHead ++;
				}
			}
			return -1;
		}

		public static int FindValue(string valueString, int valueIndex)
		{
			// Steps over whitespace, NUL, closing delimiters, '%', '{' and '}', returning the
			// first other character's index, or -1 when none is left.
			while (valueIndex < valueString.Length)
			{
				switch( valueString[ valueIndex])
				{
					default:
						return valueIndex;
					case '\0':
					case '\t':
					case '\n':
					case '\f':
					case '\r':
					case ' ':
					case '%':
					case ')':
					case '>':
					case ']':
					case '{':
					case '}':
						valueIndex++;
						break;
				}
			}
			return -1;
		}
	}
}
