/*
 * Anchor values from -1 to 6; Start is the zero default.
 */
namespace CosInternal
{
	internal enum AnchorKind
	{
		Before = -1,
		Start = 0,
		Middle = 1,
		End2 = 2,
		End3 = 3,
		End4 = 4,
		End5 = 5,
		End6 = 6,
	}
}
