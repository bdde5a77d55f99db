/*
 * Tests JpegInfoReader against small JFIF files built in memory and saved under unique temporary
 * names. Each case varies the density units, the component count, the extension or one byte. Units
 * 1 are taken as given, units 0 yield 96 by 96, and units 2 are per centimetre: 118 and 59 must
 * read as 300 and 150 dpi (118 x 2.54 = 299.72).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mivolix.DocumentCaptureCore.ImagingCore;
using Xunit;

namespace DocumentCapture.Tests
{
	public class JpegInfoReaderTests
	{
		// SOI, APP0 (JFIF 1.1 with the given density), SOF0 640 x 480, EOI
		internal static byte[] Jfif(byte units, int xDensity, int yDensity, byte components)
		{
			// APP0 length 16 counts itself, "JFIF" and 0, version 1.1, units, two big-endian
			// densities and a zero thumbnail size. SOF0 length is 8 plus 3 per component; after
			// precision 8 come height 0x01E0 = 480 and width 0x0280 = 640.
			var data = new List<byte> { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, units,
				(byte)(xDensity >> 8), (byte)xDensity, (byte)(yDensity >> 8), (byte)yDensity, 0, 0,
				0xFF, 0xC0, 0, (byte)(8 + 3 * components), 8, 0x01, 0xE0, 0x02, 0x80, components };
			for (int i = 0; i < components; i++)
			{
				// Each component gets an id from 1, sampling factors 0x11 and quantisation table
				// 0.
				data.AddRange(new byte[] { (byte)(i + 1), 0x11, 0 });
			}
			data.AddRange(new byte[] { 0xFF, 0xD9 });
			return data.ToArray();
		}

		internal static string Save(byte[] data, string extension)
		{
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
			File.WriteAllBytes(path, data);
			return path;
		}

		[Theory]
		[InlineData(1, 300, 150, 300, 150)]
		[InlineData(2, 118, 59, 300, 150)]
		[InlineData(0, 1, 1, 96, 96)]
		public void ReadsDensityInDotsPerInch(byte units, int xDensity, int yDensity, int expectedX, int expectedY)
		{
			var reader = new JpegInfoReader();
			Assert.True(reader.Read(Save(Jfif(units, xDensity, yDensity, 3), ".jpg")));
			Assert.Equal(expectedX, reader.HorizontalResolution);
			Assert.Equal(expectedY, reader.VerticalResolution);
		}

		[Theory]
		[InlineData(1, DcPixelFormats.Gray8)]
		[InlineData(3, DcPixelFormats.Bgr24)]
		public void ReadsSizeAndPixelFormat(byte components, DcPixelFormats expected)
		{
			var reader = new JpegInfoReader();
			Assert.True(reader.Read(Save(Jfif(1, 72, 72, components), ".jpeg")));
			Assert.Equal(expected, reader.PixelFormat);
			Assert.Equal(640, reader.Width);
			Assert.Equal(480, reader.Height);
		}

		[Fact]
		public void RefusesWhatIsNotAJfifJpeg()
		{
			var jpeg = Jfif(1, 72, 72, 3);
			// Valid bytes with a .png extension are refused.
			Assert.False(new JpegInfoReader().Read(Save(jpeg, ".png")));
			// Dropping the first two bytes removes the SOI marker.
			Assert.False(new JpegInfoReader().Read(Save(jpeg.Skip(2).ToArray(), ".jpg")));
			// Four components match neither Gray8 nor Bgr24.
			Assert.False(new JpegInfoReader().Read(Save(Jfif(1, 72, 72, 4), ".jpg")));
			// Index 8 is the "I" of the JFIF identifier.
			jpeg[8] = (byte)'X';
			Assert.False(new JpegInfoReader().Read(Save(jpeg, ".jpg")));
		}
	}
}
