/*
 * Plain data holder with public fields and no logic; Names starts null.
 */
namespace FontFileParsers
{
	internal class NameRecord
	{
		public double MinValue;
		public double MaxValue;
		public int StartIndex;
		public int EndIndex;
		public uint Count;
		public string[] Names;
	}
}
