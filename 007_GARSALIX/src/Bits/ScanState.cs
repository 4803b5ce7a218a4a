/*
 * Plain holder of scan parameters, with four slots each for component presence, ids and
 * quantization indexes.
 */
namespace Bits
{
	class ScanState
	{
		internal int frameType;
		internal int spectralStart;
		internal int spectralEnd;
		internal int sampleCount;
		internal int approximation;
		internal bool[] componentPresent = new bool[4];
		internal int[] componentIds = new int[4];
		internal int[] componentQuant = new int[4];

		public ScanState()
		{
		}
	}
}
