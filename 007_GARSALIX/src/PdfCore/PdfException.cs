/*
 * Exception raised with a message when PDF data, such as an object stream header, fails a check.
 */
using System;

namespace PdfCore
{
	internal class PdfException : ApplicationException
	{
		public PdfException(string message)
		        : base(message)
		{
		}
	}
}
