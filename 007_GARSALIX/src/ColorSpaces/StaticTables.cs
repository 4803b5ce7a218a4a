/*
 * Defines fixed symbol sets, each a SymbolEntry array wrapped in a SymbolSet. In every array the
 * entries before the first Bits 32 entry form a contiguous run. Each Value in the run equals the
 * previous Value plus two to the power of the previous Bits. The Bits 32 entries mostly start just
 * below the run or where it ends. Sets built with true end with one more entry whose Bits and
 * Value are both zero.
 */
namespace ColorSpaces
{
	using Cloning;
	using ColorSpaceModels;
	
	internal class StaticTables
	{
		/// <summary>
		/// Worked through: 0 plus 2^4 gives 16, 16 plus 2^8 gives 272, and 272 plus 2^16 gives
		/// 65808, the start of the last Bits 32 entry. The entry at -1 lies just below the run.
		/// </summary>
		internal static SymbolEntry[] DefaultEntries = new SymbolEntry[]{new SymbolEntry(1, 4, 0), new SymbolEntry(2, 8, 16), new SymbolEntry(3, 16, 272), new SymbolEntry(0, 32, -1), new SymbolEntry(3, 32, 65808)};
		/// <summary>
		/// Static initialisers run in textual order, so each array must stay above the set built
		/// from it. If an array moved below its set, the set would receive null, the List
		/// constructor would throw ArgumentNullException, and the type's initialisation would fail.
		/// Count comes from Length, so adding an entry keeps it right.
		/// </summary>
		internal static SymbolSet DefaultSet = new SymbolSet(false, DefaultEntries.Length, DefaultEntries);
		/// <summary>
		/// The first three entries have Bits 0 and step by one through 0, 1 and 2. Then 3 plus 2^3
		/// gives 11, and 11 plus 2^6 gives 75, where the second Bits 32 entry starts.
		/// </summary>
		internal static SymbolEntry[] SecondEntries = new SymbolEntry[]{new SymbolEntry(1, 0, 0), new SymbolEntry(2, 0, 1), new SymbolEntry(3, 0, 2), new SymbolEntry(4, 3, 3), new SymbolEntry(5, 6, 11), new SymbolEntry(0, 32, -1), new SymbolEntry(6, 32, 75), new SymbolEntry(6, 0, 0)};
		/// <summary>
		/// Built with true, and like every set so flagged, its array closes with an entry of Bits 0
		/// and Value 0 after the Bits 32 entries.
		/// </summary>
		internal static SymbolSet SecondSet = new SymbolSet(true, SecondEntries.Length, SecondEntries);
		/// <summary>
		/// The run starts at -256 with 8 bits, so it reaches 0 at the second entry; -257 is one
		/// below the start.
		/// </summary>
		internal static SymbolEntry[] ThirdEntries = new SymbolEntry[]{new SymbolEntry(8, 8, -256), new SymbolEntry(1, 0, 0), new SymbolEntry(2, 0, 1), new SymbolEntry(3, 0, 2), new SymbolEntry(4, 3, 3), new SymbolEntry(5, 6, 11), new SymbolEntry(8, 32, -257), new SymbolEntry(7, 32, 75), new SymbolEntry(6, 0, 0)};
		internal static SymbolSet ThirdSet = new SymbolSet(true, ThirdEntries.Length, ThirdEntries);
		internal static SymbolEntry[] FourthEntries = new SymbolEntry[]{new SymbolEntry(1, 0, 1), new SymbolEntry(2, 0, 2), new SymbolEntry(3, 0, 3), new SymbolEntry(4, 3, 4), new SymbolEntry(5, 6, 12), new SymbolEntry(0, 32, -1), new SymbolEntry(5, 32, 76)};
		internal static SymbolSet FourthSet = new SymbolSet(false, FourthEntries.Length, FourthEntries);
		/// <summary>
		/// Here -255 plus 2^8 gives 1, the next Value, and -256 is one below the start.
		/// </summary>
		internal static SymbolEntry[] FifthEntries = new SymbolEntry[]{new SymbolEntry(7, 8, -255), new SymbolEntry(1, 0, 1), new SymbolEntry(2, 0, 2), new SymbolEntry(3, 0, 3), new SymbolEntry(4, 3, 4), new SymbolEntry(5, 6, 12), new SymbolEntry(7, 32, -256), new SymbolEntry(6, 32, 76)};
		internal static SymbolSet FifthSet = new SymbolSet(false, FifthEntries.Length, FifthEntries);
		/// <summary>
		/// The steps shrink towards zero and grow after it: -2048 plus 2^10 is -1024, and so on
		/// down to -32 plus 2^5, which is 0. Then 0 plus 2^7 is 128, rising to 1024 plus 2^10,
		/// which is 2048. -2049 is one below the start.
		/// </summary>
		internal static SymbolEntry[] RangeEntries = new SymbolEntry[]{new SymbolEntry(5, 10, -2048), new SymbolEntry(4, 9, -1024), new SymbolEntry(4, 8, -512), new SymbolEntry(4, 7, -256), new SymbolEntry(5, 6, -128), new SymbolEntry(5, 5, -64), new SymbolEntry(4, 5, -32), new SymbolEntry(2, 7, 0), new SymbolEntry(3, 7, 128), new SymbolEntry(3, 8, 256), new SymbolEntry(4, 9, 512), new SymbolEntry(4, 10, 1024), new SymbolEntry(6, 32, -2049), new SymbolEntry(6, 32, 2048)};
		internal static SymbolSet RangeSet = new SymbolSet(false, RangeEntries.Length, RangeEntries);
		internal static SymbolEntry[] ExtendedEntries = new SymbolEntry[]{new SymbolEntry(4, 9, -1024), new SymbolEntry(3, 8, -512), new SymbolEntry(4, 7, -256), new SymbolEntry(5, 6, -128), new SymbolEntry(5, 5, -64), new SymbolEntry(4, 5, -32), new SymbolEntry(4, 5, 0), new SymbolEntry(5, 5, 32), new SymbolEntry(5, 6, 64), new SymbolEntry(4, 7, 128), new SymbolEntry(3, 8, 256), new SymbolEntry(3, 9, 512), new SymbolEntry(3, 10, 1024), new SymbolEntry(5, 32, -1025), new SymbolEntry(5, 32, 2048)};
		internal static SymbolSet ExtendedSet = new SymbolSet(false, ExtendedEntries.Length, ExtendedEntries);
		/// <summary>
		/// The step sizes vary: -15 plus 2^3 is -7, -7 plus 2^1 is -5, and so on up to 390 plus
		/// 2^8, which is 646. Then 646 plus 2^10 is 1670, where the upper Bits 32 entry starts, and
		/// -16 is one below the start.
		/// </summary>
		internal static SymbolEntry[] SparseEntries = new SymbolEntry[]{new SymbolEntry(8, 3, -15), new SymbolEntry(9, 1, -7), new SymbolEntry(8, 1, -5), new SymbolEntry(9, 0, -3), new SymbolEntry(7, 0, -2), new SymbolEntry(4, 0, -1), new SymbolEntry(2, 1, 0), new SymbolEntry(5, 0, 2), new SymbolEntry(6, 0, 3), new SymbolEntry(3, 4, 4), new SymbolEntry(6, 1, 20), new SymbolEntry(4, 4, 22), new SymbolEntry(4, 5, 38), new SymbolEntry(5, 6, 70), new SymbolEntry(5, 7, 134), new SymbolEntry(6, 7, 262), new SymbolEntry(7, 8, 390), new SymbolEntry(6, 10, 646), new SymbolEntry(9, 32, -16), new SymbolEntry(9, 32, 1670), new SymbolEntry(2, 0, 0)};
		internal static SymbolSet SparseSet = new SymbolSet(true, SparseEntries.Length, SparseEntries);
		internal static SymbolEntry[] DenseEntries = new SymbolEntry[]{new SymbolEntry(8, 4, -31), new SymbolEntry(9, 2, -15), new SymbolEntry(8, 2, -11), new SymbolEntry(9, 1, -7), new SymbolEntry(7, 1, -5), new SymbolEntry(4, 1, -3), new SymbolEntry(3, 1, -1), new SymbolEntry(3, 1, 1), new SymbolEntry(5, 1, 3), new SymbolEntry(6, 1, 5), new SymbolEntry(3, 5, 7), new SymbolEntry(6, 2, 39), new SymbolEntry(4, 5, 43), new SymbolEntry(4, 6, 75), new SymbolEntry(5, 7, 139), new SymbolEntry(5, 8, 267), new SymbolEntry(6, 8, 523), new SymbolEntry(7, 9, 779), new SymbolEntry(6, 11, 1291), new SymbolEntry(9, 32, -32), new SymbolEntry(9, 32, 3339), new SymbolEntry(2, 0, 0)};
		internal static SymbolSet DenseSet = new SymbolSet(true, DenseEntries.Length, DenseEntries);
		internal static SymbolEntry[] BulkEntries = new SymbolEntry[]{new SymbolEntry(7, 4, -21), new SymbolEntry(8, 0, -5), new SymbolEntry(7, 0, -4), new SymbolEntry(5, 0, -3), new SymbolEntry(2, 2, -2), new SymbolEntry(5, 0, 2), new SymbolEntry(6, 0, 3), new SymbolEntry(7, 0, 4), new SymbolEntry(8, 0, 5), new SymbolEntry(2, 6, 6), new SymbolEntry(5, 5, 70), new SymbolEntry(6, 5, 102), new SymbolEntry(6, 6, 134), new SymbolEntry(6, 7, 198), new SymbolEntry(6, 8, 326), new SymbolEntry(6, 9, 582), new SymbolEntry(6, 10, 1094), new SymbolEntry(7, 11, 2118), new SymbolEntry(8, 32, -22), new SymbolEntry(8, 32, 4166), new SymbolEntry(2, 0, 0)};
		internal static SymbolSet BulkSet = new SymbolSet(true, BulkEntries.Length, BulkEntries);
		internal static SymbolEntry[] ShortEntries = new SymbolEntry[]{new SymbolEntry(1, 0, 1), new SymbolEntry(2, 1, 2), new SymbolEntry(4, 0, 4), new SymbolEntry(4, 1, 5), new SymbolEntry(5, 1, 7), new SymbolEntry(5, 2, 9), new SymbolEntry(6, 2, 13), new SymbolEntry(7, 2, 17), new SymbolEntry(7, 3, 21), new SymbolEntry(7, 4, 29), new SymbolEntry(7, 5, 45), new SymbolEntry(7, 6, 77), new SymbolEntry(0, 32, -1), new SymbolEntry(7, 32, 141)};
		internal static SymbolSet ShortSet = new SymbolSet(false, ShortEntries.Length, ShortEntries);
		/// <summary>
		/// The run ends with 41 plus 2^5, which is 73, where the first Bits 32 entry starts. Two
		/// more Bits 32 entries with Code 0 follow.
		/// </summary>
		internal static SymbolEntry[] TinyEntries = new SymbolEntry[]{new SymbolEntry(1, 0, 1), new SymbolEntry(2, 0, 2), new SymbolEntry(3, 1, 3), new SymbolEntry(5, 0, 5), new SymbolEntry(5, 1, 6), new SymbolEntry(6, 1, 8), new SymbolEntry(7, 0, 10), new SymbolEntry(7, 1, 11), new SymbolEntry(7, 2, 13), new SymbolEntry(7, 3, 17), new SymbolEntry(7, 4, 25), new SymbolEntry(8, 5, 41), new SymbolEntry(8, 32, 73), new SymbolEntry(0, 32, -1), new SymbolEntry(0, 32, 0)};
		internal static SymbolSet TinySet = new SymbolSet(false, TinyEntries.Length, TinyEntries);
		internal static SymbolEntry[] MiniEntries = new SymbolEntry[]{new SymbolEntry(1, 0, 1), new SymbolEntry(3, 0, 2), new SymbolEntry(4, 0, 3), new SymbolEntry(5, 0, 4), new SymbolEntry(4, 1, 5), new SymbolEntry(3, 3, 7), new SymbolEntry(6, 1, 15), new SymbolEntry(6, 2, 17), new SymbolEntry(6, 3, 21), new SymbolEntry(6, 4, 29), new SymbolEntry(6, 5, 45), new SymbolEntry(7, 6, 77), new SymbolEntry(0, 32, -1), new SymbolEntry(7, 32, 141)};
		internal static SymbolSet MiniSet = new SymbolSet(false, MiniEntries.Length, MiniEntries);
		/// <summary>
		/// All five ordinary entries have Bits 0, so the run goes from -2 to 2 one at a time and 3
		/// follows it. Unlike most arrays, the Bits 32 entry at -1 falls inside the run rather than
		/// below it.
		/// </summary>
		internal static SymbolEntry[] ZeroEntries = new SymbolEntry[]{new SymbolEntry(3, 0, -2), new SymbolEntry(3, 0, -1), new SymbolEntry(1, 0, 0), new SymbolEntry(3, 0, 1), new SymbolEntry(3, 0, 2), new SymbolEntry(0, 32, -1), new SymbolEntry(0, 32, 3)};
		internal static SymbolSet ZeroSet = new SymbolSet(false, ZeroEntries.Length, ZeroEntries);
		/// <summary>
		/// -24 plus 2^4 is -8, and the run steps up to 9 plus 2^4, which is 25. The values -25 and
		/// 25 sit just outside the two ends.
		/// </summary>
		internal static SymbolEntry[] EdgeEntries = new SymbolEntry[]{new SymbolEntry(7, 4, -24), new SymbolEntry(6, 2, -8), new SymbolEntry(5, 1, -4), new SymbolEntry(4, 0, -2), new SymbolEntry(3, 0, -1), new SymbolEntry(1, 0, 0), new SymbolEntry(3, 0, 1), new SymbolEntry(4, 0, 2), new SymbolEntry(5, 1, 3), new SymbolEntry(6, 2, 5), new SymbolEntry(7, 4, 9), new SymbolEntry(7, 32, -25), new SymbolEntry(7, 32, 25)};
		internal static SymbolSet EdgeSet = new SymbolSet(false, EdgeEntries.Length, EdgeEntries);
	}
}
