using System;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>Represents the exception thrown when any error that occurs during barcode encoding process.</summary>
	public class BarcodeEncodingException:System.ApplicationException
	{
		/// <summary>Creates a new instance of the BarcodeEncodingException class.</summary>
		/// <param name="message">The message used to describe the exception</param>
		public BarcodeEncodingException(string message):base(message)
		{
		}
	}
}
