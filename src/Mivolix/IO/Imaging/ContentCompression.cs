/*
 * Lists the compression kinds an IPdfPage can report for its content data.
 */
namespace Mivolix.IO.Imaging
{
	public enum ContentCompression
	{
		Jpeg,
		CCITTG4,
		Jpeg2000,
	}
}
