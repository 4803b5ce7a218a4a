using GARSALIX.Components.PDFView4NET;

namespace Fonts
{
	/// <summary>
	/// A glyph of the 'glyf' table: the points of its contours with their on-curve flags (1 on,
	/// 0 off), or, for a composite glyph (ContourCount 0 here), the glyphs it is made of.
	/// </summary>
	internal class GlyphOutline
	{
		internal int ContourCount;
		internal int[] EndPointIndices;
		internal byte[] PointFlags;
		internal PDFPoint[] Points;
		internal GlyphMetrics[] Components;
	}
}
