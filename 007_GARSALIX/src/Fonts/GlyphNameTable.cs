using System;

namespace Fonts
{
	/// <summary>
	/// Glyph names with their codes, for finding a named glyph through a TrueType cmap: the
	/// Unicode value for a (3, 1) subtable, the Mac Roman code (StandardCodes) or the WinAnsi
	/// code (AlternateCodes) for a (1, 0) subtable; -1 where an encoding lacks the name.
	/// </summary>
	internal static class GlyphNameTable
	{
		internal static readonly string[] GlyphNames = FontLoader.GlyphNames;
		internal static readonly int[] StandardCodes = CodesIn(FontType.MacRoman);
		internal static readonly int[] AlternateCodes = CodesIn(FontType.Winansi);

		private static int[] CodesIn(FontType encoding)
		{
			string[] names = FontLoader.GetEncodingNames(encoding);
			int[] codes = new int[GlyphNames.Length];
			for (int i = 0; i < codes.Length; i++)
				codes[i] = Array.IndexOf(names, GlyphNames[i]);
			return codes;
		}

		/// <summary>
		/// The Unicode value a glyph name stands for; 0 when it is not known.
		/// </summary>
		internal static int GlyphNameToCode(string name)
		{
			string[] text = FontLoader.GetGlyphTexts(new string[] { name });
			return text[0] != null && text[0].Length == 1 ? text[0][0] : 0;
		}
	}
}
