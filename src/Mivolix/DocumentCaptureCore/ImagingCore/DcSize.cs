/*
 * Width and height pair, set only through the constructor since both setters are private.
 */
namespace Mivolix.DocumentCaptureCore.ImagingCore
{
	public struct DcSize
	{
		public DcSize( int width, int height )
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
	}
}
