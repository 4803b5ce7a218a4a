/*
 * Pairs a count with an array of BranchNode objects and has no behaviour.
 */
namespace Cloning
{
	internal class SymbolTable
	{
		internal int Count;
		internal Encoding.Tables.BranchNode[] Entries;
	}
}
