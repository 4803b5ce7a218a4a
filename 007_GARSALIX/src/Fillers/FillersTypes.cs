/*
 * Two enums: six filler kinds numbered 0 to 5, and an Off/On state.
 */
namespace Fillers
{
	internal enum FillerKind
	{
		Fill0 = 0,
		Fill1 = 1,
		Fill2 = 2,
		Fill3 = 3,
		Fill4 = 4,
		Fill5 = 5,
	}

	internal enum FillerState
	{
		Off = 0,
		On = 1,
	}
}
