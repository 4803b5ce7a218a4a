using System.Collections.Generic;
using Cloning;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace CanvasTextLayout
{
	/// <summary>
	/// Text layout for the PDF4NET canvas: the text rendering mode, the placement of aligned text
	/// and the breaking of text into the lines of a box. Positions are in the canvas space, where y
	/// grows downwards unless the y axis is turned (PDFYAxisDirection.BottomToTop).
	/// </summary>
	internal static class FormField
	{
		/// <summary>
		/// The text rendering mode (Tr): 2 fills and strokes, 1 strokes, 0 fills.
		/// </summary>
		internal static int HandleDrawingMode(PDFPen pen, PDFBrush brush)
		{
			bool stroke = pen != null && pen.Color != null;
			bool fill = brush != null && brush.Color != null;
			return stroke && fill ? 2 : (stroke ? 1 : 0);
		}

		internal static void HandleTextAlignment(string text, PDFFontBase font, PDFTextAlign align, ref double x, ref double y, double orientation, PDFXAxisDirection xAxisDirection, PDFYAxisDirection yAxisDirection)
		{
			HandleTextAlignment(font.MeasureString(text), font, align, ref x, ref y, orientation, xAxisDirection, yAxisDirection);
		}

		/// <summary>
		/// Moves the anchor (x, y), which the alignment names a corner, side or middle of the
		/// text, to the start of its baseline.
		/// </summary>
		internal static void HandleTextAlignment(double width, PDFFontBase font, PDFTextAlign align, ref double x, ref double y, double orientation, PDFXAxisDirection xAxisDirection, PDFYAxisDirection yAxisDirection)
		{
			double dx = 0, dy = 0;
			if ((align & PDFTextAlign.CenterX) != 0)
				dx = -width / 2;
			if ((align & PDFTextAlign.Right) != 0)
				dx = -width;
			if ((align & PDFTextAlign.Top) != 0)
				dy = font.AbsoluteHeight;
			if ((align & PDFTextAlign.CenterY) != 0)
				dy = font.AbsoluteHeight / 2;
			HandleTextAlignment(ref x, ref y, dx, dy, orientation, xAxisDirection, yAxisDirection);
		}

		/// <summary>
		/// Moves (x, y) by (dx, dy) along the axes of text drawn at the orientation, dy counted
		/// downwards on the page.
		/// </summary>
		internal static void HandleTextAlignment(ref double x, ref double y, double dx, double dy, double orientation, PDFXAxisDirection xAxisDirection, PDFYAxisDirection yAxisDirection)
		{
			dx *= (int)xAxisDirection;
			dy *= -(int)yAxisDirection;
			double rx, ry;
			App.Digest.ColorSpaceInfo.RotatePoint(0, 0, dx, dy, orientation, out rx, out ry);
			x += rx;
			y += ry;
		}

		/// <summary>
		/// Breaks the text into lines no wider than the width (the first line less its indent).
		/// A line ends after a line break ("\r"), which it keeps; a word too wide for a line is
		/// broken only with BreakLongWords, else it gets a line of its own.
		/// </summary>
		internal static List<string> PartitionText(string text, PDFFontBase font, double width, PDFTextFormatOptions textFormatOptions)
		{
			List<string> lines = new List<string>();
			string rest = (text ?? "").Replace("\r\n", "\r").Replace('\n', '\r').Replace('\t', ' ');
			while (rest.Length > 0)
			{
				double lineWidth = lines.Count == 0 ? width - textFormatOptions.FirstLineIndent : width;
				int length = System.Math.Abs(font.GetFittedTextLength(rest, lineWidth, textFormatOptions));
				length = System.Math.Min(System.Math.Max(length, 1), rest.Length);
				lines.Add(rest.Substring(0, length));
				rest = rest.Substring(length);
			}
			return lines;
		}

		/// <summary>
		/// Keeps the lines that fit the height and gives the offset of the first baseline from
		/// the top of the box, placing the lines at the top, middle or bottom as aligned.
		/// </summary>
		internal static List<string> AdjustTextToBox(List<string> lines, double height, PDFFontBase font, PDFTextFormatOptions textFormatOptions, out double firstBaseline)
		{
			int count = FittingLines(lines.Count, height, font.Height, textFormatOptions.LineSpacing);
			firstBaseline = VerticalOffset(count, height, font.Height, textFormatOptions) + font.AbsoluteHeight;
			return lines.GetRange(0, count);
		}

		internal static List<TextLine> AdjustTextToBox(List<TextLine> lines, double height, PDFTextFormatOptions textFormatOptions, out double firstBaseline)
		{
			firstBaseline = 0;
			if (lines.Count == 0)
				return lines;
			double lineHeight = lines[0].MaxHeightFont.Height;
			int count = FittingLines(lines.Count, height, lineHeight, textFormatOptions.LineSpacing);
			firstBaseline = VerticalOffset(count, height, lineHeight, textFormatOptions) + lines[0].MaxHeightFont.AbsoluteHeight;
			return lines.GetRange(0, count);
		}

		private static int FittingLines(int lines, double height, double lineHeight, double lineSpacing)
		{
			int fitting = (int)((height + lineSpacing) / (lineHeight + lineSpacing));
			return System.Math.Max(0, System.Math.Min(lines, fitting));
		}

		private static double VerticalOffset(int lines, double height, double lineHeight, PDFTextFormatOptions textFormatOptions)
		{
			double textHeight = lines * lineHeight + System.Math.Max(0, lines - 1) * textFormatOptions.LineSpacing;
			if ((textFormatOptions.Align & PDFTextAlign.Bottom) != 0)
				return height - textHeight;
			if ((textFormatOptions.Align & PDFTextAlign.CenterY) != 0)
				return (height - textHeight) / 2;
			return 0;
		}

		/// <summary>
		/// Breaks HTML text, from the character startDisplayFrom on, into lines no wider than the
		/// width; &lt;br&gt; ends a paragraph.
		/// </summary>
		internal static List<TextLine> PartitionText(string text, int startDisplayFrom, PDFFontBase font, PDFPen pen, PDFBrush brush, double width, PDFTextFormatOptions textFormatOptions, ObjectDictionary fontCache)
		{
			List<TextLine> lines = new List<TextLine>();
			TextLine line = new TextLine();
			foreach (TextSegment segment in new HtmlTextLayout(fontCache).CreateFonts(text.Substring(startDisplayFrom), font, pen, brush))
			{
				if (segment.Text == "\n")
				{
					line.Add(segment.WithText(""));
					lines.Add(line);
					line = new TextLine();
					continue;
				}
				string[] words = segment.Text.Split(' ');
				for (int i = 0; i < words.Length; i++)
				{
					TextSegment word = segment.WithText(i < words.Length - 1 ? words[i] + " " : words[i]);
					double limit = lines.Count == 0 ? width - textFormatOptions.FirstLineIndent : width;
					if (line.HTMLFragments.Count > 0 && line.LineWidth + segment.Font.MeasureString(words[i]) > limit)
					{
						line.IsJustify = true;
						lines.Add(line);
						line = new TextLine();
					}
					if (word.Text.Length > 0)
						line.Add(word);
				}
			}
			if (line.HTMLFragments.Count > 0)
				lines.Add(line);
			return lines;
		}
	}
}
