/*
 * Holds the size, horizontal and vertical resolution and pixel format of a single-frame image, all
 * fixed by the constructor. FrameCount is always 1, and SelectActiveFrame returns its index
 * unchanged. Image returns the held bitmap, or a new 1x1, 96-dpi Bgr24 bitmap on each call when
 * none is held. Dispose releases the held bitmap and swallows any exception it throws.
 */
using Mivolix.DocumentCaptureCore.ImagingCore;

namespace DocumentCapture.InfoReaderUtil
{
	sealed class ImageInfo
	{
		public ImageInfo(
			DcSize size,
			float horizontalResolution,
			float verticalResolution,
            DcPixelFormats pixelFormat )
		{
			Size = size;
			HorizontalResolution = horizontalResolution;
			VerticalResolution = verticalResolution;
			PixelFormat = pixelFormat;
		}

		public int FrameCount { get { return 1; } }

		public int SelectActiveFrame(int index)
		{
			return index;
		}

        public DcSize Size { get; private set; }
		public float HorizontalResolution { get; private set; }
		public float VerticalResolution { get; private set; }
        public DcPixelFormats PixelFormat { get; private set; }

		public IBitmapImage Image 
		{
			get 
			{
				if (null == this.bmp)
				{
					return DcBitmapFactory.CreateBitmap( 1,1,96,96,DcPixelFormats.Bgr24 );
				}
				return this.bmp; 
			}
		}

		public void Dispose()
		{
			if (null != this.bmp)
			{
				try
				{
					this.bmp.Dispose();
				}
				catch 
				{
				}
			}
		}

		IBitmapImage bmp;

	}
}
