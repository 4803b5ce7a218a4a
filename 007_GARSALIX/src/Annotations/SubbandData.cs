namespace Annotations
{
	/// <summary>
	/// Data attached to a JPEG 2000 subband (WaveletDecomposition.Band); nothing reads it yet.
	/// </summary>
	internal class SubbandData
	{
	}
}
