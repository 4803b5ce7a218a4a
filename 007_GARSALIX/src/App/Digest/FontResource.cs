using System.Collections;
using System.Runtime.CompilerServices;

namespace App.Digest
{
    internal class FontResource
    {
		private string name;
		private string baseName;
		private string encoding;
		private double[] widths;
		private string[] names;
		private string[] differences;
		private App.Forms.GraphicsMatrix matrix;
		private bool isEmbedded;
		private bool isSymbolic;
		private bool isVertical;
		private Hashtable properties;
		private double size;
		private double ascent;
		private double descent;
		private double leading;
		private double capHeight;
		private double[] bounds;
		private string[] glyphNames;
		/// <summary>
		/// The constructor leaves these reference fields null, including the matrix, widths, code
		/// tables and cache.
		/// </summary>
		private App.CharTables.CodeTableSet codeTables;
		/// <summary>
		/// firstChar is set to 0 explicitly; lastChar is also 0 until assigned.
		/// </summary>
		private int firstChar = 0;
		private int lastChar;
		private byte[] data;
		private BitSequences.CacheBase cache;

		public FontResource()
		{
		}

		internal static FontResource Load(GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary dictionary)
		{
			return Load(dictionary, true, null);
		}

		/// <summary>
		/// Reads the font's names, encoding and widths from its dictionary; the base name drops a
		/// subset prefix such as "ABCDEF+". No font program is read here, so neither the flag nor
		/// the substitute font files are used.
		/// </summary>
		internal static FontResource Load(GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary dictionary, bool loadProgram, System.Collections.Generic.Dictionary<string, string> substitutions)
		{
			FontResource font = new FontResource();
			string baseFont = dictionary.GetString("/BaseFont", "");
			font.name = baseFont.Length > 0 ? StreamFilters.StreamDecoder.DecodeName(baseFont.Substring(1)) : "";
			font.baseName = font.name.Substring(font.name.IndexOf('+') + 1);
			font.encoding = dictionary.GetString("/Encoding", "");
			font.firstChar = dictionary.GetInt("/FirstChar", 0);
			font.lastChar = dictionary.GetInt("/LastChar", 0);
			GARSALIX.Components.PDFEngine.PDFObjects.PDFArray widths = dictionary.GetArray("/Widths", null);
			if (widths != null)
				font.widths = widths.ToDoubleArray();
			return font;
		}
	}	
}
