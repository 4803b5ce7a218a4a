/*
 * Signals fax decode failures; ToBitmap catches it and switches to the TIFF fallback.
 */
using System;
namespace Fax
{
	internal class ImageDecodeException : System.ApplicationException
	{
		public ImageDecodeException(string message) : base(message)
		{
		}
	}
}
