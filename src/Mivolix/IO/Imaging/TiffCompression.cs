namespace Mivolix.IO.Imaging
{
	/// <summary>
	/// Numeric codes for the IFD Compression tag, as listed alongside.
	/// </summary>
	enum TiffCompression
	{
		IFD_CompressionNone = 0,// Compression = none
		IFD_CompressionG3 = 3,// Compression = FAX G3
		IFD_CompressionG4 = 4,// Compression = FAX G4
		IFD_CompressionLZW = 5,// Compression = LZW
	}
}
