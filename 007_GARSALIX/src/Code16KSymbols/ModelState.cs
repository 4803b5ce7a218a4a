/*
 * Gathers the mutable state of one model pass: started, enabled, reversed, typical and complete
 * flags, a rule kind, a template, flag bits, width and height, eight symbol tables, nine
 * ScratchBuffer slots and chunk info. The tables, buffers and chunk start null; only Scratch is
 * allocated, at four bytes per instance. Each ScratchBuffer later assigned brings its own 512-byte
 * array.
 */
namespace Code16KSymbols
{
	internal class ModelState
	{
		internal bool Started;
		internal bool Enabled;
		internal bool Reversed;
		internal Buffers.TableState State;
		internal bool Typical;
		internal BitGrids.RuleKind Rule;
		internal int Template;
		internal uint Flags;
		internal int Width;
		internal int Height;
		internal Cloning.SymbolTable FirstTable;
		internal Cloning.SymbolTable SecondTable;
		internal Cloning.SymbolTable ThirdTable;
		internal Cloning.SymbolTable FourthTable;
		internal Cloning.SymbolTable FifthTable;
		internal Cloning.SymbolTable SixthTable;
		internal Cloning.SymbolTable SeventhTable;
		internal Cloning.SymbolTable EighthTable;
		internal Buffers.ScratchBuffer FirstBuffer;
		internal Buffers.ScratchBuffer SecondBuffer;
		internal Buffers.ScratchBuffer ThirdBuffer;
		internal Buffers.ScratchBuffer FourthBuffer;
		internal Encoding.Tables.ChunkInfo Chunk;
		internal Buffers.ScratchBuffer FifthBuffer;
		internal Buffers.ScratchBuffer SixthBuffer;
		internal Buffers.ScratchBuffer SeventhBuffer;
		internal Buffers.ScratchBuffer EighthBuffer;
		internal Buffers.ScratchBuffer NinthBuffer;
		internal bool Complete;
		internal byte[] Scratch = new byte[4];
	}
}
