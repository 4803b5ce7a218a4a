using System.Collections;
using System.Runtime.CompilerServices;

namespace App.Digest
{
    internal class GraphicsState2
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

		public GraphicsState2()
		{
		}
	}	
}
