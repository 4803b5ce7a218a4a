/*
 * Holds one array of 16-bit glyph indices, null until assigned.
 */
namespace FontFileParsers
{
	internal class GlyphIndexArray
	{
		#region Private Members

		public ushort[] GlyphIndices;

		#endregion
	}
}
