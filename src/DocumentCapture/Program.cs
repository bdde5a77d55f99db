/*
 * Prints, for each path on the command line, the pixel size, resolution and pixel format read from
 * its JPEG header, or a refusal on standard error. Exit code is 1 with no arguments or if any file
 * fails, otherwise 0.
 */
using System;
using DocumentCapture.InfoReaderUtil;
using Mivolix.DocumentCaptureCore.ImagingCore;

namespace DocumentCapture
{
	static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: DocumentCapture <file.jpg> [...]");
				return 1;
			}

			int result = 0;
			foreach (var path in args)
			{
				var reader = new JpegInfoReader();
				if (!reader.Read(path))
				{
					Console.Error.WriteLine(path + ": not a JFIF JPEG");
					// A failure sets the exit code but does not stop the remaining paths.
					result = 1;
					continue;
				}

				var info = new ImageInfo(new DcSize(reader.Width, reader.Height), reader.HorizontalResolution, reader.VerticalResolution, reader.PixelFormat);
				Console.WriteLine("{0}: {1} x {2}, {3} x {4} dpi, {5}", path, info.Size.Width, info.Size.Height, info.HorizontalResolution, info.VerticalResolution, info.PixelFormat);
			}

			return result;
		}
	}
}
