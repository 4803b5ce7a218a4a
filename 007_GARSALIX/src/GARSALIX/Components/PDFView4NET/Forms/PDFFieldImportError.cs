namespace GARSALIX.Components.PDFView4NET.Forms
{
	using System;

	/// <summary>
	/// Represents errors collected during import to PDF form.
	/// </summary>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFForm"/>
	public class PDFFieldImportError
	{
		/// <summary>
		/// This pairs the field with the exception it raised, so one failed value can be reported
		/// while the import goes on. It is created only when continueImportOnError is set.
		/// </summary>
		PDFField field;
		Exception exception;

		internal PDFFieldImportError(PDFField field, Exception ex)
		{
			this.field = field;
			this.exception = ex;
		}

		/// <summary>
		/// Returns field related to the error.
		/// </summary>
		/// <value>PDF field.</value>
		public PDFField Field
		{
			get
			{
				return this.field;
			}
		}

		/// <summary>
		/// Returns exception have been raised during data import.
		/// </summary>
		/// <value>Exception.</value>
		public Exception Exception
		{
			get
			{
				return this.exception;
			}
		}
	}
}
