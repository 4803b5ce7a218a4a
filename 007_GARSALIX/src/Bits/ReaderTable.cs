/*
 * Pairs a count with an array of BitReader objects; nothing here ties Count to the array length.
 */
namespace Bits
{
	internal class ReaderTable
	{
		internal int Count;
		internal BitReader[] Readers;
	}
}
