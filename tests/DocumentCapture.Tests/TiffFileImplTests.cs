/*
 * Tests TiffFileImpl, whose tag properties are written by WriteFile or WriteStream and read back
 * by Open. One test round-trips a 1-bit 8 x 2 image through a file, one builds a little-endian
 * TIFF by hand to check how a BitsPerSample tag with several values is read, and one checks the
 * byte layout WriteStream produces.
 */
using System;
using System.IO;
using Mivolix.IO.Imaging;
using Xunit;

namespace DocumentCapture.Tests
{
	public class TiffFileImplTests
	{
		private static TiffFileImpl Tiff()
		{
			return new TiffFileImpl { ImageWidth = 8, ImageHeight = 2, BitsPerSample = 1, Compression = 1,
				PhotometricInterpretation = TiffFileImpl.PHOTOMETRIC_MINISBLACK, SamplesPerPixel = 1, XResolution = 200, YResolution = 100 };
		}

		[Fact]
		public void OpenReadsBackWhatWriteFileWrote()
		{
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tif");
			// 8 pixels at 1 bit make one byte per row, so two rows take exactly these two bytes.
			Tiff().WriteFile(path, new byte[] { 0xF0, 0x0F });

			var tiff = new TiffFileImpl();
			tiff.Open(path);

			Assert.Equal(8, tiff.ImageWidth);
			Assert.Equal(2, tiff.ImageHeight);
			Assert.Equal(1, tiff.BitsPerSample);
			Assert.Equal(1, tiff.Compression);
			Assert.Equal(TiffFileImpl.PHOTOMETRIC_MINISBLACK, tiff.PhotometricInterpretation);
			Assert.Equal(1, tiff.SamplesPerPixel);
			Assert.Equal(200, tiff.XResolution);
			Assert.Equal(100, tiff.YResolution);
		}

		[Theory]
		[InlineData(3, 38)]// 8, 8, 8 at offset 38
		[InlineData(2, 0x00080008)]// 8, 8 in the value field
		public void OpenReadsTheFirstOfSeveralBitsPerSample(int count, int valueField)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			// "II" marks little-endian, 42 follows, and the first directory sits at offset 8.
			writer.Write(new byte[] { 0x49, 0x49, 42, 0, 8, 0, 0, 0 });
			// Two 12-byte entries follow: tag 258 BitsPerSample and tag 277 SamplesPerPixel, both
			// type 3 (SHORT), then count and value field.
			writer.Write((short)2);
			// Three SHORTs need 6 bytes, more than the 4-byte field holds, so the field is offset
			// 38 = 8 + 2 + 2 x 12 + 4; two SHORTs fit inside the field itself.
			writer.Write((short)258); writer.Write((short)3); writer.Write(count); writer.Write(valueField);
			// One SHORT fits in the field's low bytes, so the count doubles as the sample count.
			writer.Write((short)277); writer.Write((short)3); writer.Write(1); writer.Write(count);
			// Zero next-directory offset ends the chain; the three SHORTs at offset 38 follow it.
			writer.Write(0);
			writer.Write((short)8); writer.Write((short)8); writer.Write((short)8);
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tif");
			File.WriteAllBytes(path, stream.ToArray());

			var tiff = new TiffFileImpl();
			tiff.Open(path);

			Assert.Equal(8, tiff.BitsPerSample);
			Assert.Equal(count, tiff.SamplesPerPixel);
		}

		[Fact]
		public void WriteStreamLaysOutHeaderStripAndDirectory()
		{
			var stream = new MemoryStream();
			Tiff().WriteStream(stream, new byte[] { 0xF0, 0x0F, 0xAA });
			var data = stream.ToArray();

			Assert.Equal((byte)'I', data[0]);
			Assert.Equal((byte)'I', data[1]);
			Assert.Equal(42, BitConverter.ToInt16(data, 2));
			int ifd = BitConverter.ToInt32(data, 4);
			// The 3 strip bytes follow the 8-byte header directly, so the directory starts at 11.
			Assert.Equal(8 + 3, ifd);
			Assert.Equal(new byte[] { 0xF0, 0x0F, 0xAA }, data[8..11]);
			Assert.Equal(11, BitConverter.ToInt16(data, ifd));

			// entries 9 and 10 are X- and Y-Resolution; their value fields point at numerator and denominator
			int xOffset = BitConverter.ToInt32(data, ifd + 2 + 9 * 12 + 8);
			int yOffset = BitConverter.ToInt32(data, ifd + 2 + 10 * 12 + 8);
			// Entry n begins at ifd + 2 + 12 n, with the tag first and the value field at +8.
			Assert.Equal(282, BitConverter.ToInt16(data, ifd + 2 + 9 * 12));
			Assert.Equal(283, BitConverter.ToInt16(data, ifd + 2 + 10 * 12));
			// Resolutions are rationals, written as 200/1 and 100/1.
			Assert.Equal(new[] { 200, 1 }, new[] { BitConverter.ToInt32(data, xOffset), BitConverter.ToInt32(data, xOffset + 4) });
			Assert.Equal(new[] { 100, 1 }, new[] { BitConverter.ToInt32(data, yOffset), BitConverter.ToInt32(data, yOffset + 4) });
		}
	}
}
