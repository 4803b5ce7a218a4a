namespace GARSALIX.Components.PDF4NET.PDFA
{
	/// <summary>
	/// One rule of the PDF/A format that the document breaks.
	/// </summary>
	public class PDFAValidationError
	{
		private string description;

		internal PDFAValidationError(string description)
		{
			this.description = description;
		}

		/// <summary>
		/// Gets the description of the broken rule.
		/// </summary>
		public string Description
		{
			get { return this.description; }
		}
	}
}
