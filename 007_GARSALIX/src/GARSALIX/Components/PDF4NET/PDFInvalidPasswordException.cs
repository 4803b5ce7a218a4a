using System;
using System.Security;
using GARSALIX.Components.PDF4NET;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// The exception that is thrown when attempting to open a password-protected PDF file with invalid password.
    /// </summary>
	public class PDFInvalidPasswordException:PDFException
	{
		/// <summary>
        /// Initializes a new instance of the <see cref="PDFInvalidPasswordException"/> class with a specified error message.
		/// </summary>
        /// <param name="message">The message that describes the error.</param>
		public PDFInvalidPasswordException(string message)
			: base(message)
		{
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="PDFInvalidPasswordException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.
        /// The <paramref name="innerException"/> parameter is null if the current exception was not caused by another exception.
        /// </param>
		public PDFInvalidPasswordException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
