/*
 * Annotation kinds numbered from one, with zero kept for Unknown.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFAnnotationType
	{
		Unknown = 0,
		Text = 1,
		FreeText = 2,
		Stamp = 3,
		FileAttachment = 4,
		Rectangle = 5,
		Ellipse = 6,
		Line = 7,
		Measure = 8,
		PolyMeasure = 9,
		Link = 10,
		Ink = 11,
		Polygon = 12,
		PolyLine = 13,
		Highlight = 14,
		Underline = 15,
		StrikeOut = 16,
		Squiggly = 17,
		Widget = 18,
		Movie = 19,
		Flash = 20,
		/// <summary>
		/// A C# name cannot begin with a digit, hence the underscore.
		/// </summary>
		_3D = 21
	}
}
