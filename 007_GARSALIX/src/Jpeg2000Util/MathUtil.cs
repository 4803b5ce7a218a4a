namespace Jpeg2000Util
{
	internal static class MathUtil
	{
		/// <summary>
		/// The integer base-2 logarithm: the position of the highest set bit, 8 gives 3.
		/// </summary>
		internal static int Log2(int value)
		{
			int log = -1;
			while (value > 0)
			{
				value >>= 1;
				log++;
			}
			return log;
		}
	}
}
