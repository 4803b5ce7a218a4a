namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// The values are degrees; they are written as /Rotate and /MK /R. RotateNone is 0, so a widget
	/// without a rotation reads as RotateNone.
	/// </summary>
	public enum PDFRotationMode
	{
		RotateNone = 0,
		Rotate0Degrees = 0,
		Rotate90Degrees = 90,
		Rotate180Degrees = 180,
		Rotate270Degrees = 270
	}
}
