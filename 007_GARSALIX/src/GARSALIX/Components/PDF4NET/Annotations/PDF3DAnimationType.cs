namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// 3D animation styles (/Subtype); the names are the PDF names without the slash.
	/// </summary>
	public enum PDF3DAnimationType
	{
		None = 0,
		Linear = 1,
		Oscillating = 2
	}
}
