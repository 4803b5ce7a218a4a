namespace WaveletFilters
{
	/// <summary>
	/// Base of the two-band wavelet lifting transforms (DctTransform): the forward (TransformLine) and
	/// inverse (InverseTransformLine) transform of one line of samples, whose arrays are typed by the subclass.
	/// </summary>
	internal abstract class TransformBase
	{
		internal abstract int GetDataType();

		internal abstract bool IsReversible();

		internal abstract void TransformLine(object src, int xoffset, int numX, int srcinc, object dst, int yoffset, int numY, int dstinc, object low, int lowOffset, int lowStep);

		internal abstract void InverseTransformLine(object low, int lowOffset, int numX, int lowStep, object dst, int dstOffset, int numY, int dstinc, object src, int srcOffset, int srcinc);
	}
}
