/*
 * Exception for an incompatible PDF object. Both constructors pass straight through to
 * PDFException.
 */
using System;

namespace GARSALIX.Components.PDF4NET.Cos
{
    public class IncompatiblePDFObjectException : PDFException
    {
        public IncompatiblePDFObjectException(string message) : base(message)
        {
        }

        public IncompatiblePDFObjectException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
