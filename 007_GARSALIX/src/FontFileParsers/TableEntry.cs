/*
 * One table directory entry, optionally carrying its raw bytes, with its tag rendered as text.
 */
namespace FontFileParsers
{
	using System.Globalization;

	internal class TableEntry
	{
		internal uint Tag;
		internal uint Checksum;
		internal uint Offset;
		internal uint Length;
		internal byte[] Data;

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}; Tag: {1}; Offset: {2}; Length: {3}", new object[] { this.TagName(), this.Tag, this.Offset, this.Length });
		}

		internal string TagName()
		{
			// Splits Tag into bytes, most significant first, and turns each into a char, so
			// 0x41424344 yields "ABCD".
			return string.Format("{0}{1}{2}{3}", new object[] { (char) ((this.Tag >> 0x18) & 0xff), (char) ((this.Tag >> 0x10) & 0xff), (char) ((this.Tag >> 8) & 0xff), (char) (this.Tag & 0xff) });
		}
	}
}
