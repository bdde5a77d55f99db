/*
 * Checks that an ImageInfo built only from size, resolution and format exposes a placeholder Image
 * of 1 x 1 pixels, 96 by 96 dpi and Bgr24, whatever values were passed.
 */
using DocumentCapture.InfoReaderUtil;
using Mivolix.DocumentCaptureCore.ImagingCore;
using Xunit;

namespace DocumentCapture.Tests
{
	public class ImageInfoTests
	{
		[Fact]
		public void ImageWithoutBitmapIsPlaceholder()
		{
			var image = new ImageInfo(new DcSize(640, 480), 300, 150, DcPixelFormats.Gray8).Image;
			Assert.Equal(1, image.PixelWidth);
			Assert.Equal(1, image.PixelHeight);
			Assert.Equal(96, image.HorizontalResolution);
			Assert.Equal(96, image.VerticalResolution);
			Assert.Equal(DcPixelFormats.Bgr24, image.PixelFormat);
		}
	}
}
