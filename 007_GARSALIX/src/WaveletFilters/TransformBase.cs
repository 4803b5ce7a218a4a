namespace WaveletFilters
{
	/// <summary>
	/// Base of the two-band wavelet lifting transforms (DctTransform): the forward (jly) and
	/// inverse (jlz) transform of one line of samples, whose arrays are typed by the subclass.
	/// </summary>
	internal abstract class TransformBase
	{
		internal abstract int iya();

		internal abstract bool jlv();

		internal abstract void jly(object src, int xoffset, int numX, int srcinc, object dst, int yoffset, int numY, int dstinc, object low, int lowOffset, int lowStep);

		internal abstract void jlz(object low, int lowOffset, int numX, int lowStep, object dst, int dstOffset, int numY, int dstinc, object src, int srcOffset, int srcinc);
	}
}
