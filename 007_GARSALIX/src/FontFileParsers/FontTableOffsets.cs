/*
 * Plain holder of public integer version, offset and length fields, all zero until set, with no
 * methods.
 */
namespace FontFileParsers
{
	internal class FontTableOffsets
	{
		#region Private Members

		public int Version;
		public int Revision;
		public int TableOffset;
		public int TableLength;
		public int NameOffset;
		public int NameLength;
		public int PostOffset;
		public int PostLength;
		public int GlyphOffset;
		public int GlyphLength;
		public int LocaLength;

		#endregion
	}
}
