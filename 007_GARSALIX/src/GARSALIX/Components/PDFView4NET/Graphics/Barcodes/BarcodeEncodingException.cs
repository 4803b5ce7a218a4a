using System;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// Indicates that a barcode could not be encoded correctly.
	/// </summary>
	public class BarcodeEncodingException : System.ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">The exception message.</param>
		public BarcodeEncodingException(string message) : base(message)
		{
		}
	}
}
