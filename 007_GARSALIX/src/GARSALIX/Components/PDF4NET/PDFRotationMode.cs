namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Page and annotation rotations; each value is the angle in degrees that /Rotate holds.
	/// </summary>
	public enum PDFRotationMode
	{
		Rotate0Degrees = 0,
		Rotate90Degrees = 90,
		Rotate180Degrees = 180,
		Rotate270Degrees = 270
	}
}
