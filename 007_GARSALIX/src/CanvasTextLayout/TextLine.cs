using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace CanvasTextLayout
{
	/// <summary>
	/// One line of an HTML text box: its runs, their total width and the largest of their fonts.
	/// </summary>
	internal class TextLine
	{
		internal List<TextSegment> HTMLFragments = new List<TextSegment>();
		internal double LineWidth;
		internal PDFFontBase MaxHeightFont;
		/// <summary>
		/// False for the last line of a paragraph, which is not stretched when justified.
		/// </summary>
		internal bool IsJustify;

		internal void Add(TextSegment segment)
		{
			HTMLFragments.Add(segment);
			LineWidth += segment.TextWidth;
			if (MaxHeightFont == null || segment.Font.Height > MaxHeightFont.Height)
				MaxHeightFont = segment.Font;
		}
	}
}
