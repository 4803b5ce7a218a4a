namespace Fonts
{
	/// <summary>
	/// One part of a composite glyph: its flags (XMin), glyph index (YMin), offset (XMax, YMax)
	/// and transform (Advance and LeftBearing scale x and y, RightBearing and Width are the
	/// 2x2 terms).
	/// </summary>
	internal class GlyphMetrics
	{
		internal int XMin;
		internal int YMin;
		internal int XMax;
		internal int YMax;
		internal double Advance = 1;
		internal double LeftBearing = 1;
		internal double RightBearing;
		internal double Width;
	}
}
