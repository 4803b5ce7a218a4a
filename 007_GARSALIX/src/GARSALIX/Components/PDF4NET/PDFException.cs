/*
 * Base exception for PDF errors, derived from ApplicationException, with a message constructor and
 * an inner-exception constructor.
 */
using System;

namespace GARSALIX.Components.PDF4NET
{
    public class PDFException : System.ApplicationException
    {
        public PDFException(string message) : base(message)
        {
        }

        public PDFException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
