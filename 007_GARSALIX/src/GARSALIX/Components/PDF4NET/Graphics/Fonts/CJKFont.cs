using System.Text;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	/// <summary>
	/// A composite font that uses one of the predefined CJK fonts and a UCS-2 CMap: each character
	/// is written as its two-byte code, and glyphs take the default width /DW of the descendant.
	/// </summary>
	public class CJKFont : Type0Font
	{
		internal CJKFont(PDFCosObject fontDictionaryObject) : base(fontDictionaryObject)
		{
		}

		public override double GetCharWidth(char charCode)
		{
			PDFArray descendants = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", null);
			PDFDictionary descendant = descendants != null ? descendants.GetDictionary(0) : null;
			return descendant != null ? descendant.GetDouble("/DW", 1000) : 1000;
		}

		internal override byte[] GetEncodedBytes(string text)
		{
			StringBuilder hex = new StringBuilder("<");
			for (int i = 0; i < text.Length; i++)
				hex.Append(((int)text[i]).ToString("X4"));
			return System.Text.Encoding.ASCII.GetBytes(hex.Append(">").ToString());
		}
	}
}
