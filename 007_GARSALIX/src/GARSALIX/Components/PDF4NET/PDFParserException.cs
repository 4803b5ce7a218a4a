using System;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// This class represents PDF parse exceptions.
    /// Use standard exception Message and InnterException properties to retrieve
    /// exception detail.
    /// </summary>
    public class PDFParserException : ApplicationException
    {
        /// <summary>
        /// This is a default constructor for the <see cref="PDFParserException"/> class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public PDFParserException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// This is a constructor for the <see cref="PDFParserException"/> class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public PDFParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
