/*
 * Describes one page as a bitmap or as its encoded content bytes with their compression, along
 * with pixel size, resolutions and pixel format.
 */
using System;
using Mivolix.DocumentCaptureCore.ImagingCore;

namespace Mivolix.IO.Imaging
{
	public interface IPdfPage: IDisposable
	{
		IBitmapImage Bitmap { get; }
		byte[] ContentData { get; }
		ContentCompression Compression {get; }
		int PixelWidth {get; }
		int PixelHeight {get; }
		float HorizontalResolution {get; }
		float VerticalResolution {get; }
		DcPixelFormats PixelFormat {get; }
	}
}
