using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cloning;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace CanvasTextLayout
{
	/// <summary>
	/// Splits simple HTML into runs: &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;s&gt;, &lt;sup&gt;,
	/// &lt;sub&gt;, &lt;a href&gt;, &lt;font color&gt; and &lt;br&gt; (a run holding "\n"). Other
	/// tags are skipped. Bold and italic runs of a standard font use the matching standard font;
	/// fonts are shared through the cache.
	/// </summary>
	internal class HtmlTextLayout
	{
		private ObjectDictionary fontCache;
		private PDFFontBase maxSizeFont;

		internal HtmlTextLayout(ObjectDictionary fontCache)
		{
			this.fontCache = fontCache;
		}

		/// <summary>
		/// The largest font among the runs of the last CreateFonts call.
		/// </summary>
		internal PDFFontBase MaxSizeFont
		{
			get { return maxSizeFont; }
		}

		internal List<TextSegment> CreateFonts(string html, PDFFontBase font, PDFPen pen, PDFBrush brush)
		{
			List<TextSegment> segments = new List<TextSegment>();
			bool bold = font.Bold, italic = font.Italic, underline = false, strike = false, sup = false, sub = false;
			string link = null;
			PDFBrush fill = brush;
			maxSizeFont = font;
			foreach (Match m in Regex.Matches(html ?? "", "<(/?)([a-zA-Z]+)([^>]*)>|[^<]+"))
			{
				if (m.Groups[2].Success)
				{
					bool on = m.Groups[1].Value == "";
					switch (m.Groups[2].Value.ToLowerInvariant())
					{
						case "b": case "strong": bold = on; break;
						case "i": case "em": italic = on; break;
						case "u": underline = on; break;
						case "s": case "strike": strike = on; break;
						case "sup": sup = on; break;
						case "sub": sub = on; break;
						case "br": segments.Add(new TextSegment("\n", font, pen, fill)); break;
						case "a":
							Match href = Regex.Match(m.Groups[3].Value, "href\\s*=\\s*[\"']([^\"']*)");
							link = on && href.Success ? href.Groups[1].Value : null;
							break;
						case "font":
							Match color = Regex.Match(m.Groups[3].Value, "color\\s*=\\s*[\"']?#([0-9a-fA-F]{6})");
							fill = on && color.Success ? new PDFBrush(new PDFRgbColor(
								(byte)System.Convert.ToInt32(color.Groups[1].Value.Substring(0, 2), 16),
								(byte)System.Convert.ToInt32(color.Groups[1].Value.Substring(2, 2), 16),
								(byte)System.Convert.ToInt32(color.Groups[1].Value.Substring(4, 2), 16))) : brush;
							break;
					}
					continue;
				}
				string text = m.Value.Replace("\r", "").Replace("\n", " ");
				text = CharacterMapText(text);
				TextSegment segment = new TextSegment(text, StyledFont(font, bold, italic, underline, strike), pen, fill);
				segment.IsSuperscript = sup;
				segment.IsSubscript = sub;
				segment.Link = link;
				segments.Add(segment);
				if (segment.Font.Size > maxSizeFont.Size)
					maxSizeFont = segment.Font;
			}
			return segments;
		}

		/// <summary>
		/// The width of the widest line, lines being separated by &lt;br&gt; runs.
		/// </summary>
		internal double GetMaxLineWidth(List<TextSegment> segments)
		{
			double max = 0, line = 0;
			foreach (TextSegment segment in segments)
			{
				if (segment.Text == "\n")
					line = 0;
				else
					line += segment.TextWidth;
				if (line > max)
					max = line;
			}
			return max;
		}

		private static string CharacterMapText(string text)
		{
			return ByteGrids.CharacterMap.RegExp(text, false).Replace("&nbsp;", " ");
		}

		/// <summary>
		/// The font of a run: the given font when the style is its own, else a copy with the style,
		/// kept in the cache under its face and style.
		/// </summary>
		private PDFFontBase StyledFont(PDFFontBase font, bool bold, bool italic, bool underline, bool strike)
		{
			if (bold == font.Bold && italic == font.Italic && underline == font.Underline && strike == font.Strikethrough)
				return font;
			PDFFont standard = font as PDFFont;
			string key = "/PDF4NET:HTML:" + font.FontName + ":" + font.Size + ":" + bold + italic + underline + strike;
			PDFFontBase styled = fontCache[key] as PDFFontBase;
			if (styled == null)
			{
				if (standard != null)
				{
					PDFFont copy = new PDFFont(standard.FontFace, standard.Size);
					copy.Bold = bold;
					copy.Italic = italic;
					styled = copy;
				}
				else
				{
					TrueTypeFont trueType = font as TrueTypeFont;
					styled = trueType != null ? new TrueTypeFont(trueType, trueType.Size) : font;
				}
				styled.Underline = underline;
				styled.Strikethrough = strike;
				fontCache[key] = styled;
			}
			return styled;
		}
	}
}
