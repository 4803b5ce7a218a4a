namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Values are the PDF line join styles (j operator).
	/// </summary>
	public enum PDFLineJoin
	{
		Miter = 0,
		Round = 1,
		Bevel = 2
	}
}
