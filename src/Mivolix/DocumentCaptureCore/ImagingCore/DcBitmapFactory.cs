/*
 * Hands out MemoryBitmap instances typed as IBitmapImage, so callers never name the internal
 * class.
 */
namespace Mivolix.DocumentCaptureCore.ImagingCore
{
	public static class DcBitmapFactory
	{
		public static IBitmapImage CreateBitmap( int width, int height, float dpiX, float dpiY, DcPixelFormats format )
		{
			return new MemoryBitmap( width, height, dpiX, dpiY, format );
		}
	}
}
