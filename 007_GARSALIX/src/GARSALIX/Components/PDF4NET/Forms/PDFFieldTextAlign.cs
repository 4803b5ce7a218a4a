namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Quadding (/Q) of a field: 0 left, 1 centered, 2 right.
	/// </summary>
	public enum PDFFieldTextAlign
	{
		Left = 0,
		Center = 1,
		Right = 2
	}
}
