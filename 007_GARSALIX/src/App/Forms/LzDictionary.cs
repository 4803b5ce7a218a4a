/*
 * Preallocates all 4096 CodeEntry slots, so none is null, plus a 0x1001-byte output buffer;
 * earlyChange is explicitly false and the counters start at zero.
 */
using Code16KSymbols;

namespace App.Forms
{
	internal class LzDictionary
	{
		bool earlyChange = false;
		int codeLength;
		int nextCode;
		int previousCode;
		int bitBuffer;
		int bitCount;
		CodeEntry[] entries;
		byte[] output;
		int outputLength;
		int position;

		internal LzDictionary()
		{
			entries = new CodeEntry[4096];
			for (int j = 0; j < entries.Length; j++)
				entries[j] = new CodeEntry();
			output = new byte[0x1001];
		}
	}
}
