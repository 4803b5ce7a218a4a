namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	/// <summary>
	/// ClipGlyphs is 1: the canvas casts its clipText flag to this type.
	/// </summary>
	public enum PDFClipText
	{
		ClipGlyphs = 1
	}
}
