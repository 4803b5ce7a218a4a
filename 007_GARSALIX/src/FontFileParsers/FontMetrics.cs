/*
 * Plain holder of per-font metric values, with public fields and no behaviour; Widths starts null.
 */
namespace FontFileParsers
{
	internal class FontMetrics
	{
		public double Ascender;
		public double Descender;
		public ushort UnitsPerEm;
		public ushort Flags;
		public uint FirstCharIndex;
		public uint LastCharIndex;
		public double[] Widths;
		public ushort Weight;
		public int Left;
		public int Right;
	}
}
