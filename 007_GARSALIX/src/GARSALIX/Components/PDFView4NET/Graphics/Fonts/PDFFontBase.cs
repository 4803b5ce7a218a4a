using System;
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Graphics.Fonts
{
	/// <summary>
	/// Base class of the fonts used to write text into appearance streams. It holds the font
	/// dictionary and the text style; widths are in 1000-unit glyph space and scaled by Size.
	/// </summary>
	public abstract class PDFFontBase
	{
		/// <summary>
		/// Prefix of the names written as font names.
		/// </summary>
		protected string label = "/";

		private PdfStreamObject fontObject;
		private double size = 10;
		private bool bold;
		private bool italic;
		private bool underline;
		private bool strikethrough;
		private bool overline;

		public double Size
		{
			get { return this.size; }
			set { this.size = value; }
		}

		public virtual bool Bold
		{
			get { return this.bold; }
			set { this.bold = value; }
		}

		public virtual bool Italic
		{
			get { return this.italic; }
			set { this.italic = value; }
		}

		public bool Underline
		{
			get { return this.underline; }
			set { this.underline = value; }
		}

		public bool Strikethrough
		{
			get { return this.strikethrough; }
			set { this.strikethrough = value; }
		}

		public bool Overline
		{
			get { return this.overline; }
			set { this.overline = value; }
		}

		/// <summary>
		/// The resource name of the font (/ResName), or an empty string when none is set yet.
		/// </summary>
		internal string FontName
		{
			get { return this.fontObject == null ? "" : this.fontObject.GetDictionary().GetObjectText("/ResName", ""); }
		}

		internal PdfStreamObject GetFontObject()
		{
			return this.fontObject;
		}

		internal void SetFontObject(PdfStreamObject value)
		{
			this.fontObject = value;
		}

		/// <summary>
		/// Gets the width of a character in 1000-unit glyph space.
		/// </summary>
		public abstract double GetCharWidth(char charCode);

		/// <summary>
		/// The width of the text at the font size.
		/// </summary>
		public virtual double MeasureString(string text)
		{
			double width = 0;
			for (int i = 0; i < text.Length; i++)
				width += this.GetCharWidth(text[i]);
			return width * this.size / 1000;
		}

		/// <summary>
		/// The height of the capital letters at the font size.
		/// </summary>
		internal abstract double GetCapHeight();

		internal virtual bool UsesSingleByte()
		{
			return true;
		}

		internal virtual bool IsTrueType()
		{
			return false;
		}

		/// <summary>
		/// A single byte font encodes the characters of code page 1252 (WinAnsiEncoding).
		/// </summary>
		internal virtual bool CanEncode(string text)
		{
			if (string.IsNullOrEmpty(text))
				return true;
			System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
			return encoding.GetString(encoding.GetBytes(text)) == text;
		}

		/// <summary>
		/// Encodes the text as a literal string, parentheses included, ready for a Tj operator.
		/// </summary>
		internal virtual byte[] EncodeText(string text)
		{
			return System.Text.Encoding.GetEncoding(1252).GetBytes("(" + this.EscapeText(text) + ")");
		}

		/// <summary>
		/// Records the text drawn with the font; fonts that keep glyph widths per glyph add them.
		/// </summary>
		internal virtual void AddGlyphWidths(string text)
		{
		}

		/// <summary>
		/// Escapes the characters that have a meaning inside a PDF literal string.
		/// </summary>
		internal string EscapeText(string text)
		{
			StringBuilder builder = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				if (c == '\\' || c == '(' || c == ')')
					builder.Append('\\');
				builder.Append(c);
			}
			return builder.ToString();
		}

		/// <summary>
		/// The number of leading characters that fit in the width: a line ends after a carriage
		/// return, after the last space that fits, or else at the first character that does not fit.
		/// </summary>
		internal int GetFittedTextLength(string text, double width)
		{
			double lineWidth = 0;
			int lastSpace = -1;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\r')
					return i + 1;
				lineWidth += this.GetCharWidth(text[i]) * this.size / 1000;
				if (lineWidth > width)
					return lastSpace >= 0 ? lastSpace + 1 : i;
				if (text[i] == ' ')
					lastSpace = i;
			}
			return text.Length;
		}

		/// <summary>
		/// Makes a font from a font dictionary of a document.
		/// </summary>
		internal static PDFFontBase CreatePDFFont(PdfStreamObject fontObject)
		{
			PdfDictionary dictionary = fontObject.GetDictionary();
			string subtype = dictionary.GetObjectText("/Subtype", "");
			PDFFontBase font;
			if (subtype == "/Type0")
				font = new Type0Font(fontObject);
			else if (subtype == "/TrueType")
				font = new TrueTypeFont(fontObject, true);
			// The standard 14 fonts come without a font descriptor.
			else if (subtype == "/Type1" && dictionary["/FontDescriptor"] == null)
				font = new PDFFont(fontObject);
			else
				font = new PostScriptFont(fontObject);
			// As for TrueType fonts, a font without a resource name is named after its base font.
			if (font.FontName == "")
				dictionary.SetName("/ResName", dictionary.GetObjectText("/BaseFont", ""));
			return font;
		}

		/// <summary>
		/// Gets a font that can encode the text: the font itself when it can, else a Unicode
		/// TrueType font of the same family and size, kept in the document's font cache.
		/// </summary>
		internal static PDFFontBase CreatePDFFont(PDFFontBase font, string text, Dictionary<string, object> documentFonts)
		{
			if (font.CanEncode(text))
				return font;
			string family = font is PDFFont ? ((PDFFont)font).FamilyName : "Arial";
			string key = "UnicodeFont:" + family + (font.Bold ? ":B" : "") + (font.Italic ? ":I" : "");
			TrueTypeFont unicodeFont = null;
			if (documentFonts != null && documentFonts.ContainsKey(key))
				unicodeFont = documentFonts[key] as TrueTypeFont;
			if (unicodeFont == null)
			{
				System.Drawing.FontStyle style = (font.Bold ? System.Drawing.FontStyle.Bold : 0) | (font.Italic ? System.Drawing.FontStyle.Italic : 0);
				using (System.Drawing.Font systemFont = new System.Drawing.Font(family, 10, style, System.Drawing.GraphicsUnit.Point))
					unicodeFont = new TrueTypeFont(systemFont, true, true);
				if (documentFonts != null)
					documentFonts[key] = unicodeFont;
			}
			return new TrueTypeFont(unicodeFont, font.Size);
		}
	}
}
