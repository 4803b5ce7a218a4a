/*
 * ApplicationException built from a message, optionally with an inner exception kept as
 * InnerException.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class PDFException : ApplicationException
    {
        public PDFException(string message)
            : base(message)
        {
        }

        public PDFException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
