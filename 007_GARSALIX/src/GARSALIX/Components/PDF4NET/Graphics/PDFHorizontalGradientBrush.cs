namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF horizontal gradient brush.
	/// </summary>
	public class PDFHorizontalGradientBrush : PDFLinearGradientBrush
	{
		/// <summary>
		/// Initialize new instance of PDFHorizontalGradientBrush.
		/// </summary>
		public PDFHorizontalGradientBrush() : base()
		{
			// This runs after the base constructor has created the pattern, so the accessor is
			// valid here.
			this.LinearGradientPattern.IsHorizontal = true;
		}
	}
}
