using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace CanvasTextLayout
{
	/// <summary>
	/// A run of HTML text drawn with one font, pen and brush.
	/// </summary>
	internal class TextSegment
	{
		internal string Text;
		internal PDFFontBase Font;
		internal PDFPen StrokeColor;
		internal PDFBrush FillColor;
		internal double TextWidth;
		internal bool IsSuperscript;
		internal bool IsSubscript;
		/// <summary>
		/// The target of an &lt;a href&gt; around the run, or null.
		/// </summary>
		internal string Link;

		internal TextSegment(string text, PDFFontBase font, PDFPen strokeColor, PDFBrush fillColor)
		{
			Text = text;
			Font = font;
			StrokeColor = strokeColor;
			FillColor = fillColor;
			TextWidth = font.MeasureString(text);
		}

		/// <summary>
		/// A run with the same font, colors and link as this one and the given text.
		/// </summary>
		internal TextSegment WithText(string text)
		{
			TextSegment segment = new TextSegment(text, Font, StrokeColor, FillColor);
			segment.IsSuperscript = IsSuperscript;
			segment.IsSubscript = IsSubscript;
			segment.Link = Link;
			return segment;
		}
	}
}
