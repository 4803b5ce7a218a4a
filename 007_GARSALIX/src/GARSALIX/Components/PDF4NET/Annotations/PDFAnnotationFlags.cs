namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Annotation flags (/F); the values are the bit positions of the PDF specification.
	/// </summary>
	[System.Flags]
	public enum PDFAnnotationFlags
	{
		Hidden = 2,
		Print = 4,
		NoZoom = 8,
		NoRotate = 16,
		NoView = 32
	}
}
