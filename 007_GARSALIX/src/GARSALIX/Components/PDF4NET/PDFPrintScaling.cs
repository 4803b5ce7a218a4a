namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Values of the viewer preference /PrintScaling, by name.
	/// </summary>
	public enum PDFPrintScaling
	{
		None = 0,
		AppDefault = 1
	}
}
