/*
 * PDF exception for invalid values, such as the null item lists that the PDFArray constructors
 * reject.
 */
using System;

namespace GARSALIX.Components.PDF4NET.Cos
{
	public class InvalidPDFValueException : PDFException
	{
		public InvalidPDFValueException(string message)
			: base(message)
		{
		}

		public InvalidPDFValueException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
