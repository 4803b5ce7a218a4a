namespace GARSALIX.Components.PDFView4NET.Annotations
{
	/// <summary>
	/// The annotation /F bits of the PDF specification.
	/// </summary>
	[System.Flags]
	public enum PDFAnnotationFlags
	{
		Hidden = 2,
		Print = 4,
		NoZoom = 8,
		NoRotate = 16,
		NoView = 32,
		ReadOnly = 64,
		Locked = 128,
		LockedContents = 512
	}
}
