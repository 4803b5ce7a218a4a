namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF vertical gradient brush object.
	/// </summary>
	public class PDFVerticalGradientBrush : PDFLinearGradientBrush
	{
		/// <summary>
		/// Initialize a PDFVerticalGradientBrush instance.
		/// </summary>
		public PDFVerticalGradientBrush() : base()
		{
			// This sets the flag to false, which matches the field's default.
			this.LinearGradientPattern.IsHorizontal = false;
		}
	}
}
