/*
 * Wraps a count, a terminal flag and a list of SymbolEntry; the parameterless constructor leaves
 * Symbols null.
 */
namespace ColorSpaceModels
{
	using System.Collections.Generic;
	
	internal class SymbolSet
	{
		internal bool IsTerminal;
		internal int Count;
		internal List<Cloning.SymbolEntry> Symbols;
		internal SymbolSet()
		{
		}
		
		internal SymbolSet(bool param0, int param1, Cloning.SymbolEntry[] param2)
		{
			this.IsTerminal = param0;
			this.Count = param1;
			// The list copies the array's references, so the set shares its SymbolEntry objects
			// with the array.
			this.Symbols = new List<Cloning.SymbolEntry>(param2);
		}
	}
}
