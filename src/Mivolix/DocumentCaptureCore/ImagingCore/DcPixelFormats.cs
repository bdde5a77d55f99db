/*
 * Pixel formats; the JPEG reader maps one component to Gray8 and three to Bgr24.
 */
namespace Mivolix.DocumentCaptureCore.ImagingCore
{
	public enum DcPixelFormats
	{
		Gray8,
		Bgr24,
	}
}
