/*
 * A plain data holder of internal short and int fields for versions, metrics, offsets and sizes,
 * plus two byte arrays. The empty constructor leaves every number at zero and both arrays null
 * until a caller sets them.
 */
namespace FontFileParsers
{
	internal class FontTableSet
	{
		#region Private Members

		internal short MajorVersion;
		internal int FileLength;
		internal int TableCount;
		internal short MinorVersion;
		internal short MinCode;
		internal short Flags;
		internal short Style;
		internal short Weight;
		internal short Width;
		internal short Ascent;
		internal short Descent;
		internal short Leading;
		internal short CapHeight;
		internal short XHeight;
		internal short StemWidth;
		internal byte[] HeaderBytes;
		internal byte[] PayloadBytes;
		internal int HeaderOffset;
		internal int DataOffset;
		internal int DataLength;
		internal short RowCount;
		internal short ColumnCount;
		internal short Stride;
		internal short Depth;
		internal int MinValue;
		internal int MaxValue;
		internal int Origin;
		internal int Extent;
		internal int Offset;
		internal int Size;

		#endregion

		public FontTableSet()
		{
		}
	}
}
