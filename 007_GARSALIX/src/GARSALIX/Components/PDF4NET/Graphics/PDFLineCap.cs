namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Values are the PDF line cap styles (J operator).
	/// </summary>
	public enum PDFLineCap
	{
		Flat = 0,
		Round = 1,
		Square = 2
	}
}
