/*
 * Holds an active flag, a reader, a shift, a bias, a flag and a four-byte scratch array.
 */
namespace ColorSpaces
{
	internal class ScaleState
	{
		internal bool Active;
		internal Bits.BitReader Reader;
		internal int Shift;
		internal int Bias;
		internal bool Flag;
		internal byte[] Scratch = new byte[4];
	}
}
