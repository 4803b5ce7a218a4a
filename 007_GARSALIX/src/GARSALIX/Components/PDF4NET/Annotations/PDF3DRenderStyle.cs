namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// 3D render modes (/Subtype); the names are the PDF names without the slash.
	/// </summary>
	public enum PDF3DRenderStyle
	{
		Solid = 0,
		SolidWireframe = 1,
		Transparent = 2,
		TransparentWireframe = 3,
		BoundingBox = 4,
		TransparentBoundingBox = 5,
		TransparentBoundingBoxOutline = 6,
		Wireframe = 7,
		ShadedWireframe = 8,
		HiddenWireframe = 9,
		Vertices = 10,
		ShadedVertices = 11,
		Illustration = 12,
		SolidOutline = 13,
		ShadedIllustration = 14
	}
}
