using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace ByteGrids
{
	internal static partial class CharacterMap
	{
		/// <summary>
		/// Gets a font that can show the text: the font itself when its single-byte encoding holds
		/// every character (or when it is a composite font), else a Unicode TrueType font of the
		/// same face and size, kept in the font cache under the name of the font it replaces.
		/// </summary>
		internal static PDFFontBase GetEncodedFontForText(PDFFontBase font, string text, Dictionary<string, object> fontCache)
		{
			PDFFont standardFont = font as PDFFont;
			TrueTypeFont trueTypeFont = font as TrueTypeFont;
			// The standard fonts are written in WinAnsiEncoding, simple TrueType fonts byte per
			// character; Symbol and ZapfDingbats have no Unicode counterpart.
			System.Text.Encoding encoding = standardFont != null ? System.Text.Encoding.GetEncoding(1252) : TextEncoding;
			if (string.IsNullOrEmpty(text) || !font.IsWordSpacingSupported || (standardFont == null && trueTypeFont == null) ||
				(standardFont != null && standardFont.FontFace > PDFFontFace.Courier) || encoding.GetString(encoding.GetBytes(text)) == text)
				return font;

			string key = "/PDF4NET:UNICODE:" + font.FontName;
			TrueTypeFont unicodeFont = fontCache != null && fontCache.ContainsKey(key) ? fontCache[key] as TrueTypeFont : null;
			if (unicodeFont == null)
			{
				if (trueTypeFont != null)
					unicodeFont = trueTypeFont.CloneFont();
				else
				{
					string[] families = { "Arial", "Times New Roman", "Courier New" };
					System.Drawing.FontStyle style = (font.Bold ? System.Drawing.FontStyle.Bold : 0) | (font.Italic ? System.Drawing.FontStyle.Italic : 0);
					// The system font stays alive: the font program is read from it when needed.
					unicodeFont = new TrueTypeFont(new System.Drawing.Font(families[(int)standardFont.FontFace], 10, style, System.Drawing.GraphicsUnit.Point), true, true);
				}
				if (fontCache != null)
					fontCache[key] = unicodeFont;
			}
			return new TrueTypeFont(unicodeFont, font.Size);
		}
	}
}
