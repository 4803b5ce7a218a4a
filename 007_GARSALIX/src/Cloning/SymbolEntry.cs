/*
 * Stores three integers, Code, Bits and Value; the parameterless constructor chains to set all
 * three to zero.
 */
namespace Cloning
{
	internal class SymbolEntry
	{
		internal int Code;
		internal int Bits;
		internal int Value;
		internal SymbolEntry(): this(0, 0, 0)
		{
		}
		
		internal SymbolEntry(int param0, int param1, int param2)
		{
			this.Code = param0;
			this.Bits = param1;
			this.Value = param2;
		}
	}
}
