/*
 * Stores the values passed to its constructor and returns them unchanged; it holds no pixel data,
 * so Dispose has nothing to release.
 */
namespace Mivolix.DocumentCaptureCore.ImagingCore
{
	internal sealed class MemoryBitmap: IBitmapImage
	{
		/// <summary>
		/// Nothing is checked: zero or negative sizes and resolutions are stored as given.
		/// </summary>
		public MemoryBitmap( int width, int height, float dpiX, float dpiY, DcPixelFormats format )
		{
			PixelWidth = width;
			PixelHeight = height;
			HorizontalResolution = dpiX;
			VerticalResolution = dpiY;
			PixelFormat = format;
		}

		public int PixelWidth { get; private set; }
		public int PixelHeight { get; private set; }
		public float HorizontalResolution { get; private set; }
		public float VerticalResolution { get; private set; }
		public DcPixelFormats PixelFormat { get; private set; }

		public void Dispose()
		{
		}
	}
}
