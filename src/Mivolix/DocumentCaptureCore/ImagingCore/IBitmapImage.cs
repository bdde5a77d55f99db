/*
 * Read-only bitmap description (pixel dimensions, horizontal and vertical resolution, pixel
 * format) that is also IDisposable.
 */
using System;

namespace Mivolix.DocumentCaptureCore.ImagingCore
{
	public interface IBitmapImage: IDisposable
	{
		int PixelWidth {get; }
		int PixelHeight {get; }
		float HorizontalResolution {get; }
		float VerticalResolution {get; }
		DcPixelFormats PixelFormat {get; }
	}
}
