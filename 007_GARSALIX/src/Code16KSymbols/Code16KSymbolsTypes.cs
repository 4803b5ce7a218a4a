using System;

namespace Code16KSymbols
{
	/// <summary>
	/// Implementers must also supply every IAnnotationSource member.
	/// </summary>
	internal interface IActionSource : Images.IAnnotationSource
	{
		ColorSpaces.WaveletDecomposition GetContext(int first, int second);
		Bookmarks.DataBlock Invoke(int first, int second, int third, ColorSpaces.WaveletDecomposition context, Bookmarks.DataBlock points);
		Bookmarks.DataBlock Dispatch(int first, int second, int third, ColorSpaces.WaveletDecomposition context, Bookmarks.DataBlock points);
	}

	/// <summary>
	/// No member is 0. Flag33554432 and Flag33554432Alt share 1 &lt;&lt; 25, so a switch can list
	/// only one of them. Declaration order does not affect the values.
	/// </summary>
	[Flags]
	internal enum ActionFlags
	{
		Flag1 = 1,
		Flag2 = 2,
		Flag4 = 4,
		Flag16384 = 16384,
		Flag32768 = 32768,
		Flag65536 = 65536,
		Flag33554432 = 33554432,
		Flag4096 = 4096,
		Flag8192 = 8192,
		Flag1048576 = 1048576,
		Flag4194304 = 4194304,
		Flag8388608 = 8388608,
		Flag16777216 = 16777216,
		Flag33554432Alt = 33554432,
		Flag131072 = 131072,
		Flag262144 = 262144,
		Flag524288 = 524288,
		Flag2097152 = 2097152,
		Flag67108864 = 67108864,
	}
}
