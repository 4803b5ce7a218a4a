/*
 * Four enumerations: TableKind numbers seventeen values from 0 to 16, TableState five, and
 * TableOptions is a flags enum with one Enabled bit.
 */
using System;

namespace Buffers
{
	internal enum TableKind
	{
		Item0 = 0,
		Item1 = 1,
		Item2 = 2,
		Item3 = 3,
		Item4 = 4,
		Item5 = 5,
		Item6 = 6,
		Item7 = 7,
		Item8 = 8,
		Item9 = 9,
		Item10 = 10,
		Item11 = 11,
		Item12 = 12,
		Item13 = 13,
		Item14 = 14,
		Item15 = 15,
		Item16 = 16,
	}

	internal enum TableState
	{
		None = 0,
		Loading = 1,
		Ready = 2,
		Dirty = 3,
		Closed = 4,
	}

	[Flags]
	internal enum TableOptions
	{
		Enabled = 1,
	}

	internal enum BlendModeValue
	{
		Normal = 0,
		Value1 = 1,
		Value2 = 2,
	}
}
