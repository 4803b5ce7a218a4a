using System.Collections;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFEngine.PDFObjects;
using ViewerRendering;

namespace Fonts
{
	/// <summary>
	/// The glyphs of an OpenType font program: CFF outlines are read by a Type1GlyphSource over
	/// its 'CFF ' table, TrueType outlines by a FontGlyphSource. The encoding set on this
	/// provider is handed on before each glyph is looked up.
	/// </summary>
	internal class CompositeFont : GlyphProvider
	{
		private GlyphProvider glyphs;

		internal CompositeFont(FontFileParser parser, int flags, PdfDictionary font, string fontName, bool dispose)
		{
			GlyphPaths = new Hashtable();
			CharWidths = new Hashtable();
			if (parser.IsCff())
				glyphs = new Type1GlyphSource(parser.GetCffParser());
			else
				glyphs = new FontGlyphSource(parser, flags, font, fontName, dispose);
			FontName = fontName;
			Scale = glyphs.Scale;
		}

		private GlyphProvider Glyphs
		{
			get
			{
				glyphs.Encoding = ActiveEncoding;
				glyphs.Metrics = Metrics;
				return glyphs;
			}
		}

		internal override bool IsSymbolic
		{
			get { return glyphs.IsSymbolic; }
		}

		internal override GraphicsPath GetTextPath(string text, int strike)
		{
			return Glyphs.GetTextPath(text, strike);
		}

		internal override PathBuilder GetTextGlyphs(string text, int strike)
		{
			return Glyphs.GetTextGlyphs(text, strike);
		}

		internal override double GetGlyphWidth(int num)
		{
			return Glyphs.GetGlyphWidth(num);
		}

		internal override double GetCharWidth(char ch)
		{
			return Glyphs.GetCharWidth(ch);
		}

		internal override GraphicsPath GetCharPath(char ch)
		{
			return Glyphs.GetCharPath(ch);
		}

		internal override PathBuilder GetCharGlyph(char ch)
		{
			return Glyphs.GetCharGlyph(ch);
		}

		internal override double LineSpacing
		{
			get { return glyphs.LineSpacing; }
		}

		internal override double Height
		{
			get { return glyphs.Height; }
		}

		protected override void Dispose(bool fDisposing)
		{
			glyphs.Dispose();
			base.Dispose(fDisposing);
		}
	}
}
