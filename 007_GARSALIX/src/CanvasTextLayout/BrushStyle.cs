namespace CanvasTextLayout
{
	/// <summary>
	/// GDI brush styles (lbStyle of a LOGBRUSH) read from metafile records.
	/// </summary>
	internal enum BrushStyle
	{
		BS_NULL = 1,
		BS_HATCHED = 2
	}
}
