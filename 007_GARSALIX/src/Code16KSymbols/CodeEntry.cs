/*
 * Record of a prefix, length and first and last bytes; LzDictionary preallocates 4096 of them.
 */
namespace Code16KSymbols
{
	internal class CodeEntry
	{
		int prefix;
		ushort length;
		byte first;
		byte last;
		internal CodeEntry()
		{
		}
	}
}
