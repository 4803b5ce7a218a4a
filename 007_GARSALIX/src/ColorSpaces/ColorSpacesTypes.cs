using System;

namespace ColorSpaces
{
	internal enum ElementKind
	{
		Element0 = 0,
		Element1 = 1,
		Element2 = 2,
	}

	/// <summary>
	/// No member is 0, so a default ElementFlags has no name.
	/// </summary>
	[Flags]
	internal enum ElementFlags
	{
		Flag2 = 2,
		Flag4 = 4,
		Flag16 = 16,
	}

	internal enum ElementState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
		State5 = 5,
	}

	internal enum FontDescriptor
	{
		Type0 = 0,
		Type1 = 1,
		Type2 = 2,
		Type3 = 3,
		Type4 = 4,
		Type5 = 5,
		Type6 = 6,
		Type7 = 7,
		Type8 = 8,
		Type9 = 9,
		Type10 = 10,
		Type11 = 11,
		Type12 = 12,
		Type13 = 13,
	}
}
