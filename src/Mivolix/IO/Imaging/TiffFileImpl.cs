/*
 * Reads the basic tags of a TIFF's first image file directory, and writes a little-endian TIFF
 * that holds one strip of raw data. Open takes the directory offset from the header and walks each
 * 12-byte entry, storing width, height, bits per sample, compression, photometric interpretation,
 * samples per pixel and integer resolutions in the public properties. WriteStream writes those
 * same properties: the header, then the strip data at offset 8, then an 11-entry directory
 * followed by the two resolution rationals. The properties must be set, directly or through Open,
 * before writing.
 */
using System;
using System.IO;

namespace Mivolix.IO.Imaging
{
	internal class TiffFileImpl
	{
		/// <summary>
		/// The TIFF marks for little-endian and big-endian byte order.
		/// </summary>
		private byte[] intelByteOrder = new byte[2] {0x49, 0x49};
		private byte[] motorolaByteOrder = new byte[2] {0x4D, 0x4D};

		// Image File Directory
		private const short IFD_ImageWidth = 256;
		private const short IFD_ImageLength = 257;
		private const short IFD_BitsPerSample = 258;
		private const short IFD_Compression = 259;
		private const short IFD_PhotometricInterpretation = 262;
		private const short IFD_StripOffsets = 273;
		private const short IFD_RowsPerStrip = 278;
		private const short IFD_StripByteCounts = 279;
		private const short IFD_XResolution = 282;
		private const short IFD_YResolution = 283;
		private const short IFD_PlanarConfiguration = 284;
		private const short IFD_ResolutionUnit = 296;
		private const short IFD_SamplesPerPixel = 277;

		/// <summary>
		/// TIFF field type codes for SHORT, LONG and RATIONAL; as shorts, each is written in two
		/// bytes.
		/// </summary>
		public short IFD_TypeShort = 3;
		public short IFD_TypeLong = 4;
		public short IFD_TypeRational = 5;

		private const int	PlanarPixel		= 1;
		private const int	PlanarPlane		= 2;

		public const int PHOTOMETRIC_MINISWHITE		= 0;
		public const int	PHOTOMETRIC_MINISBLACK	= 1;

		public void Open(string fileName)
		{
			byte[] buffer = new byte[1024];
			using(FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				// Tiff-Header Reading
				fs.Read(buffer, 0, 2);
				// The byte-order mark is overwritten here by the version number; neither is
				// inspected, and BitConverter decodes every field in the host's byte order.
				fs.Read(buffer, 0, 2);
				fs.Read(buffer, 0, 4);
				// Offset from the start of the file to the first directory.
				int ifd = BitConverter.ToInt32(buffer, 0);

				// Directory Entry Counts
				fs.Seek(ifd, SeekOrigin.Begin);
				fs.Read(buffer, 0, 2);
				Int16 nCount = BitConverter.ToInt16(buffer, 0);

				// Directory Reading
				for(int cnt = 0; cnt < nCount; ++cnt)
				{
					// Each entry is tag (2 bytes), type (2), count (4), then a 4-byte value, or an
					// offset to the data when it does not fit in four bytes.
					fs.Read(buffer, 0, 2);
					Int16 sTag = BitConverter.ToInt16(buffer, 0);

					fs.Read(buffer, 0, 2);
					Int16 sType = BitConverter.ToInt16(buffer, 0);

					fs.Read(buffer, 0, 4);
					Int32 dwCount = BitConverter.ToInt32(buffer, 0);
					
					fs.Read(buffer, 0, 4);
					Int32 dwValue = BitConverter.ToInt32(buffer, 0);

					// Resolutions are rationals stored at the offset; integer division gives, for
					// example, 3000000 / 10000 = 300, and a zero denominator throws.
					if (sTag == IFD_XResolution || sTag == IFD_YResolution)
					{
						long nextEntry = fs.Position;
						fs.Seek(dwValue, SeekOrigin.Begin);
						fs.Read(buffer, 0, 8);
						dwValue = BitConverter.ToInt32(buffer, 0) / BitConverter.ToInt32(buffer, 4);
						fs.Seek(nextEntry, SeekOrigin.Begin);
					}
					else if (sTag == IFD_BitsPerSample && dwCount > 2)
					{
						long nextEntry = fs.Position;
						fs.Seek(dwValue, SeekOrigin.Begin);
						fs.Read(buffer, 0, 2);
						fs.Seek(nextEntry, SeekOrigin.Begin);
					}

					// Tags not listed here, such as strip offsets and rows per strip, are ignored.
					switch (sTag)
					{
						case IFD_ImageWidth:
							ImageWidth = dwValue;
							break;
						case IFD_ImageLength:
							ImageHeight = dwValue;
							break;
						case IFD_BitsPerSample:
							BitsPerSample = BitConverter.ToInt16(buffer, 0);// first sample's, in the value field or at its offset
							break;
						case IFD_Compression:
							Compression = dwValue;
							break;
						case IFD_PhotometricInterpretation:
							PhotometricInterpretation = (Int16)dwValue;
							break;
						case IFD_SamplesPerPixel:
							SamplesPerPixel = dwValue;
							break;
						case IFD_XResolution:
							XResolution = dwValue;
							break;
						case IFD_YResolution:
							YResolution = dwValue;
							break;
					}
				}

				// Next IFD Offset
				fs.Read(buffer, 0, 4);
				Int32 nextIfd = BitConverter.ToInt32(buffer, 0);
			}
		}

		public int ImageWidth {get; set;}
		public int ImageHeight {get; set;}
		public int BitsPerSample{get; set;}
		public int Compression{get; set;}
		public Int16 PhotometricInterpretation{get; set;}
		public int SamplesPerPixel{get; set;}
		public int XResolution{get; set;}
		public int YResolution{get; set;}

		public void WriteStream( Stream outStream, byte[] rawStripData ) {

			BinaryWriter writer = new BinaryWriter( outStream );

			// The mark states little-endian order, which matches how BinaryWriter writes.
			outStream.Write( intelByteOrder, 0, 2 );
			writer.Write( (Int16)42 );// TiffのIdentify Number
			// The first directory follows the 8-byte header and the strip data, so a 1000-byte
			// strip puts it at 1008.
			writer.Write( 8 + rawStripData.Length );
			outStream.Write( rawStripData, 0, rawStripData.Length );

			// Directory Entry Counts
			writer.Write( (ushort)11 );

			// Image Width
			writer.Write( IFD_ImageWidth );// Tag IFD_ImageWidth = 256
			writer.Write( IFD_TypeShort );
			writer.Write( 1 );// Count
			// Written as a 4-byte little-endian int, so a SHORT value under 65536 occupies the
			// first two bytes and the rest are zero.
			writer.Write( this.ImageWidth );

			// Image Height
			writer.Write( IFD_ImageLength );// TAG IFD_ImageLength = 257
			writer.Write( IFD_TypeShort );// TYPE Short
			writer.Write( 1 );// Count
			writer.Write( this.ImageHeight );

			// BitsPerSample
			writer.Write( IFD_BitsPerSample );
			writer.Write( IFD_TypeShort );// TYPE Short
			writer.Write( 1 );// Count
			writer.Write( this.BitsPerSample );

			// Compression
			writer.Write( IFD_Compression );
			writer.Write( IFD_TypeShort );
			writer.Write( 1 );
			writer.Write( this.Compression );

			// PhotometricInterpretation
			writer.Write( IFD_PhotometricInterpretation );
			writer.Write( IFD_TypeShort );
			writer.Write( 1 );
			writer.Write( (int) this.PhotometricInterpretation );

			// StripOffsets [TIFF IFD_StripOffsets]=pointer of pixelData
			writer.Write( IFD_StripOffsets );
			writer.Write( IFD_TypeLong );
			writer.Write( 1 );
			// The strip data starts right after the 8-byte header.
			writer.Write( 0x08 );

			// SamplesPerPixel
			writer.Write( IFD_SamplesPerPixel );
			writer.Write( IFD_TypeShort );
			writer.Write( 1 );
			writer.Write( this.SamplesPerPixel );

			// RowsPerStrip
			writer.Write( IFD_RowsPerStrip );
			writer.Write( IFD_TypeShort );// Type Short = 3
			writer.Write( 1 );// Count
			// Rows per strip equals the height, so the whole image is a single strip.
			writer.Write( this.ImageHeight );

			// StripByteCount
			writer.Write( IFD_StripByteCounts );
			writer.Write( IFD_TypeLong );
			writer.Write( 1 );
			writer.Write( rawStripData.Length );

			// X-Resolution
			writer.Write( IFD_XResolution );
			writer.Write( IFD_TypeRational );
			writer.Write( 1 );
			// Position is this entry's value field; +20 skips that value, the Y entry's 12 bytes
			// and the 4-byte next-directory offset. With the directory at 1008, this field is at
			// 1126 and the X rational at 1146.
			writer.Write( (int)outStream.Position + 20 );

			// Y-Resolution
			writer.Write( IFD_YResolution );
			writer.Write( IFD_TypeRational );
			writer.Write( 1 );
			// +16 skips this value, the next-directory offset and the 8-byte X rational, giving
			// 1154 in the same example.
			writer.Write( (int)outStream.Position + 16 );
			// A zero next-directory offset ends the directory chain.
			writer.Write( 0 );

			// Each resolution is written as a numerator over a denominator of 1.
			writer.Write( this.XResolution );
			writer.Write( 1 );
			writer.Write( this.YResolution );
			writer.Write( 1 );
		}

		public void WriteFile( string fileName, byte[] stripData ) {
			// FileMode.Create overwrites any existing file.
			using(FileStream fs = new FileStream(fileName, FileMode.Create)){

				WriteStream(fs, stripData);
			}
		}
	}
}
