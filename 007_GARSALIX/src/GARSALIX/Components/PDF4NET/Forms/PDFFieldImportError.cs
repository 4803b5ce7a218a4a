using System;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Describes an error which occurs while importing the data from an FDF or 
	/// XFDF document into the form fields of a PDF document.  Error descriptions 
	/// are stored in the ImportErrors property of the form.
	/// </summary>
	public class PDFFieldImportError
	{
		private PDFField field;
		private Exception exception;

		/// <summary>
		/// Pairs a field with the exception raised while importing its data; both are fixed at
		/// construction.
		/// </summary>
		internal PDFFieldImportError(PDFField field, Exception exception)
		{
			this.field = field;
			this.exception = exception;
		}

		/// <summary>
		/// Gets a reference to the field involved in this error.
		/// </summary>
		public PDFField Field
		{
			get
			{
				return this.field;
			}
		}

		/// <summary>
		/// Gets a reference to the exception associated with this error.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return this.exception;
			}
		}
	}
}
