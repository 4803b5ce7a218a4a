/*
 * Holds the mutable state of one decoding pass: start and finish flags, a phase, a reader table,
 * two unsigned bounds, four symbol tables and small fixed buffers.
 */
namespace Annotations
{
	internal class DecoderState
	{
		internal bool Started;
		internal bool Finished;
		internal int Phase;
		internal Bits.ReaderTable Reader;
		internal uint Low;
		internal uint High;
		internal Cloning.SymbolTable FirstTable;
		internal Cloning.SymbolTable SecondTable;
		internal Cloning.SymbolTable ThirdTable;
		internal Cloning.SymbolTable FourthTable;
		internal int Index;
		internal bool Flag;
		internal byte[] Header = new byte[8];
		internal byte[] Scratch = new byte[4];
	}
}
