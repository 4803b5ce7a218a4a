namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// The values are annotation flag combinations (Print 4, Hidden 2, NoView 32), written to /F as they are.
	/// </summary>
	public enum PDFFieldWidgetVisibilityStatus
	{
		Visible = 4,
		Hidden = 6,
		VisibleNonPrintable = 0,
		HiddenPrintable = 36
	}
}
