/*
 * Holds a weight, a child symbol table and three byte fields, with no behaviour.
 */
namespace Encoding.Tables
{
	internal class BranchNode
	{
		internal int Weight;
		internal Cloning.SymbolTable Children;
		internal byte Kind;
		internal byte Left;
		internal byte Right;
	}
}
