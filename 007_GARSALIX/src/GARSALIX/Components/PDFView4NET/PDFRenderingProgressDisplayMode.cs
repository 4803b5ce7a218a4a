namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Modes ordered below RectangularProgressBar draw no progress bar.
	/// </summary>
	public enum PDFRenderingProgressDisplayMode
	{
		None = 0,
		RectangularProgressBar = 1
	}
}
