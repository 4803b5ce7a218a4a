namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// The page /Rotate value in degrees.
	/// </summary>
	public enum PDFPageRotation
	{
		Rotate0Degrees = 0,
		Rotate90Degrees = 90,
		Rotate180Degrees = 180,
		Rotate270Degrees = 270
	}
}
