using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.PDFA;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// The exception that is thrown when a PDF/A file format validation error occurs.
	/// </summary>
	public class PDFInvalidPDFAFormatException : PDFException
	{
		private PDFAValidationErrorCollection validationErrors;

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFInvalidPDFAFormatException"/> class.
		/// </summary>
		/// <param name="message">A String that describes the exception.</param>
		public PDFInvalidPDFAFormatException(string message) :
			base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFInvalidPDFAFormatException"/> class.
		/// </summary>
		/// <param name="message">A String that describes the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public PDFInvalidPDFAFormatException(string message, Exception innerException) :
			base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFInvalidPDFAFormatException"/> class.
		/// </summary>
		/// <param name="message">A String that describes the exception.</param>
		/// <param name="validationErrors">All the validation errors recorded.</param>
		internal PDFInvalidPDFAFormatException(string message, List<PDFAValidationError> validationErrors) :
			base(message)
		{
			// The error list is only filled in by this internal constructor; the public
			// constructors leave ValidationErrors null.
			this.validationErrors = new PDFAValidationErrorCollection(validationErrors);
		}

		/// <summary>
		/// Gets the PDF/A validation errors.
		/// </summary>
		public PDFAValidationErrorCollection ValidationErrors
		{
			get { return validationErrors; }
		}
	}
}
