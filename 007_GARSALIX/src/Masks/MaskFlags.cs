/*
 * Flag bits 1 to 8 with masks; MaskAll, 14, leaves out Flag1.
 */
using System;

namespace Masks
{
	[Flags]
	internal enum MaskFlags
	{
		None = 0,
		Flag1 = 1,
		Flag2 = 2,
		Flag4 = 4,
		Flag8 = 8,
		MaskAll = 14,
		MaskAllAlt = 14,
		HighPair = 12,
		LowPair = 10,
	}
}
