using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	/// <summary>
	/// A simple Type 1 font read from an existing document. Widths come from /Widths and
	/// /FirstChar, heights from the font descriptor; text is written in WinAnsiEncoding.
	/// </summary>
	public class PostScriptFont : PDFFontBase
	{
		internal PostScriptFont(PDFCosObject fontDictionaryObject)
		{
			this.FontDictionaryObject = fontDictionaryObject;
		}

		/// <summary>
		/// The width of the WinAnsiEncoding code of the character; 0 outside /FirstChar../LastChar.
		/// </summary>
		public override double GetCharWidth(char charCode)
		{
			PDFArray widths = FontDictionaryObject.Dictionary.GetArray("/Widths", null);
			int code = System.Text.Encoding.GetEncoding(1252).GetBytes(new char[] { charCode })[0] - FontDictionaryObject.Dictionary.GetInt("/FirstChar", 0);
			return (widths != null && code >= 0 && code < widths.Length) ? widths.GetDouble(code) : 0;
		}

		/// <summary>
		/// The cap height of the descriptor (its ascent when it has none, else 750) at the font size.
		/// </summary>
		internal override double AbsoluteHeight
		{
			get
			{
				PDFDictionary descriptor = FontDictionaryObject.Dictionary.GetDictionary("/FontDescriptor", null);
				double height = descriptor != null ? descriptor.GetDouble("/CapHeight", descriptor.GetDouble("/Ascent", 750)) : 750;
				return this.Size * height / 1000;
			}
		}

		internal override double Height
		{
			get { return this.Size; }
		}

		internal override bool IsWordSpacingSupported
		{
			get { return true; }
		}

		internal override byte[] GetEncodedBytes(string text)
		{
			return System.Text.Encoding.GetEncoding(1252).GetBytes("(" + EscapeString(text) + ")");
		}
	}
}
