/*
 * Reads a JPEG's width, height, pixel format and resolution by walking its marker segments. Read
 * first filters by file extension, then opens the file and passes the stream to ReadStream,
 * turning any exception into false. ReadStream requires the start-of-image marker, hands
 * frame-header and APP0 segments to ReadSOF and ReadApp0, and skips every segment by its length.
 * It succeeds only once both a frame header and a JFIF APP0 have been seen. Results land in the
 * public properties, and the resolutions stay at 96 unless the APP0 sets them.
 */
using System;
using System.IO;

namespace DocumentCapture
{
	class JpegInfoReader
	{
		public bool Read(string fileName)
		{
			try
			{
				if (!IsJpegFile(fileName))
				{
					return false;
				}

				using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					return ReadStream(fs);
				}
			}
			catch
			{
			}

			return false;
		}

		public bool ReadStream(Stream fs)
		{
            const ushort APP0 = 0xFFE0;
            const ushort SOI = 0xFFD8;
            const ushort EOI = 0xFFD9;

			ushort nextSize = 0;

			var marker = ReadUShort(fs);
			if (marker != SOI)
			{
				return false;
			}

			bool hasSOF = false;
			bool hasAPP0 = false;
			do
			{
				marker = ReadUShort(fs);

				// ReadSOF and ReadApp0 each rewind the stream to just after the marker, so the
				// length read below still finds this segment's length field.
				if (IsSOFMarker(marker))
				{
					ReadSOF(fs);
					hasSOF = true;
				}

				if (marker == APP0)
				{
					ReadApp0(fs);
					hasAPP0 = true;
				}

				// Both segments are required, in either order; hitting EOI first or running out of
				// data returns false.
				if (hasSOF && hasAPP0)
				{
					return true;
				}

				if (marker == EOI)
				{
					return false;
				}

				nextSize = ReadUShort(fs);
				// The length counts its own two bytes, so seeking nextSize - 2 lands on the next
				// marker (a length of 16 skips 14 payload bytes); lengths of 2 or less end the
				// scan with false.
				if (nextSize <= 2)
				{
					return false;
				}

				fs.Seek(nextSize - 2, SeekOrigin.Current);
			} while (fs.Position < fs.Length - 1);

			return false;
		}

		private static bool IsSOFMarker(ushort marker)
		{
            const ushort SOF0 = 0xFFC0;
            const ushort SOF15 = 0xFFCF;
            const ushort DHT = 0xFFC4;
            const ushort JPG = 0xFFC8;
            const ushort DAC = 0xFFCC;

			// The frame-header markers are 0xFFC0 to 0xFFCF, except the three codes in that range
			// that mark other segments.
			return (marker >= SOF0) && (marker <= SOF15) && (marker != DHT) && (marker != JPG) && (marker != DAC);
		}

		private static bool IsJpegFile(string fileName)
		{
			int result = 0;
			var ext = Path.GetExtension(fileName);
			// Each comparison ORs in 1 on a case-insensitive match, so any one of the four
			// extensions passes.
			result |= String.Compare(ext, ".JPG", StringComparison.OrdinalIgnoreCase) == 0 ? 1 : 0;
			result |= String.Compare(ext, ".JPEG", StringComparison.OrdinalIgnoreCase) == 0 ? 1 : 0;
			result |= String.Compare(ext, ".JFIF", StringComparison.OrdinalIgnoreCase) == 0 ? 1 : 0;
			result |= String.Compare(ext, ".JPE", StringComparison.OrdinalIgnoreCase) == 0 ? 1 : 0;

			return result != 0;
		}

		private long ReadApp0(Stream fs)
		{
            const int APP0ID_Len = 5;
            const int APP0_Len = 16;

			var buf = new byte[APP0_Len];

			var appPos = fs.Position;
			// Skips the segment length, then reads the five identifier bytes.
			ReadUShort(fs);

			fs.Read(buf, 0, APP0ID_Len);
            if (IsJFIF(buf) == false)
            {
                throw new InvalidDataException();
            }

			// Skips the two version bytes so that the density unit comes next.
			ReadUShort(fs);

			ReadResolution(fs);

			fs.Seek(appPos, SeekOrigin.Begin);
			return appPos;
		}

		private void ReadResolution(Stream fs)
		{
			const int INCH = 1;
			const int CENTI = 2;

			// Unit 1 is dots per inch; unit 2 is dots per centimetre, scaled to inches (118 * 2.54
			// = 299.72, rounded to 300). Any other unit leaves both values unchanged.
			int resolutionUnit = fs.ReadByte();
			if (resolutionUnit == INCH)
			{
				HorizontalResolution = ReadUShort(fs);
				VerticalResolution = ReadUShort(fs);
			}
			else if (resolutionUnit == CENTI)
			{
				HorizontalResolution = (int)Math.Round(ReadUShort(fs) * 2.54);
				VerticalResolution = (int)Math.Round(ReadUShort(fs) * 2.54);
			}
		}

		private static bool IsJFIF(byte[] buf)
		{
			bool result = false;
			if ((buf[0] == 'J') && (buf[1] == 'F') && (buf[2] == 'I') && (buf[3] == 'F') && (buf[4] == 0x00))
			{
				result = true;
			}

			return result;
		}

		private long ReadSOF(Stream fs)
		{
			const int SOF_DEFINE_HEADER = 3;

            const int MONO = 1;
            const int TC = 3;

			long begin = fs.Position;
			// Skips the length and the one-byte sample precision; height comes before width.
			fs.Seek(SOF_DEFINE_HEADER, SeekOrigin.Current);

			Height = ReadUShort(fs);
			Width = ReadUShort(fs);

			// One component gives Gray8 and three give Bgr24; any other count throws, which Read
			// reports as false.
			int components = fs.ReadByte();
			switch (components)
			{
				case MONO:
                    PixelFormat = Mivolix.DocumentCaptureCore.ImagingCore.DcPixelFormats.Gray8;
					break;
				case TC:
                    PixelFormat = Mivolix.DocumentCaptureCore.ImagingCore.DcPixelFormats.Bgr24;
					break;
				default:
					throw new InvalidDataException();
			}

			fs.Seek(begin, SeekOrigin.Begin);
			return begin;
		}

		public JpegInfoReader()
		{
			HorizontalResolution = VerticalResolution = 96;
		}

        public Mivolix.DocumentCaptureCore.ImagingCore.DcPixelFormats PixelFormat { get; set; }
		public int VerticalResolution { get; set; }
		public int HorizontalResolution { get; set; }
		public int Width { get; set; }
		public int Height{ get; set; }

		private ushort ReadUShort(Stream fs )
		{
			// Combines two bytes big-endian, so bytes FF D8 give 0xFFD8.
			return (ushort)((fs.ReadByte() << 8) | fs.ReadByte());
		}
	}
}
