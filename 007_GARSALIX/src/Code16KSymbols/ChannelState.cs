/*
 * Holds per-channel fields: a rule state, five unsigned values, a marker, an enable flag, an
 * offset, a shift and a reader.
 */
namespace Code16KSymbols
{
	internal class ChannelState
	{
		internal BitGrids.RuleState Rule;
		internal uint Start;
		internal uint End;
		internal uint Lower;
		internal uint Upper;
		internal uint Current;
		internal ushort Marker;
		internal bool Enabled;
		internal int Offset;
		internal byte Shift;
		internal Bits.BitReader Reader;
	}
}
