namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// 3D lighting schemes (/Subtype); the names are the PDF names without the slash.
	/// </summary>
	public enum PDF3DLightingStyle
	{
		Artwork = 0,
		None = 1,
		White = 2,
		Day = 3,
		Night = 4,
		Hard = 5,
		Primary = 6,
		Blue = 7,
		Red = 8,
		Cube = 9,
		CAD = 10,
		Headlamp = 11
	}
}
