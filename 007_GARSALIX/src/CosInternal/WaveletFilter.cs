namespace CosInternal
{
	/// <summary>
	/// A JPEG 2000 wavelet filter, as the subband tree (WaveletDecomposition) records it for each
	/// decomposition level.
	/// </summary>
	internal class WaveletFilter
	{
	}
}
