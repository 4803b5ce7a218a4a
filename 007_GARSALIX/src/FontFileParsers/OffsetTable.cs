/*
 * Header fields that FontCollectionReader.Load fills before reading the directory.
 */
namespace FontFileParsers
{
	internal class OffsetTable
	{
		public double Version;
		public ushort NumTables;
		public ushort SearchRange;
		public ushort EntrySelector;
		public ushort RangeShift;
	}
}
