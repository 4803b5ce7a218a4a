namespace Encoding.Tables 
{
	using System.Collections;
	using System.Runtime.CompilerServices;
	
	internal class HuffmanTable
	{
		/// <summary>
		/// Code length is 1 until something assigns it.
		/// </summary>
		private int codeLength = 1;
		private byte[] startBytes;
		private int start;
		private byte[] endBytes;
		private int end;
		private ArrayList entries;

		internal HuffmanTable()
		{
			entries = new ArrayList();
		}

		public override string ToString()
		{
			// Entries is created in the constructor, so reading Count here never meets null.
			return string.Format("Start: {0}; End: {1}; Code length: {2}; Entries: {3}", new object[] { start, end, codeLength, entries.Count });
		}
	}
}
