namespace GARSALIX.Components.PDF4NET.Graphics.Shadings
{
	/// <summary>
	/// Values are the PDF /ShadingType numbers.
	/// </summary>
	public enum PDFShadingType
	{
		Axial = 2,
		Radial = 3
	}
}
