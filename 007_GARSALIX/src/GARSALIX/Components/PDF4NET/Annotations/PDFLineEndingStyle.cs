namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Line endings (/LE); the names are the PDF names without the slash.
	/// </summary>
	public enum PDFLineEndingStyle
	{
		Square = 0,
		Circle = 1,
		Diamond = 2,
		OpenArrow = 3,
		ClosedArrow = 4,
		None = 5
	}
}
