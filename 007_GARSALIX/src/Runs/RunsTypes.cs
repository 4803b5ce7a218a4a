/*
 * Four enums numbered from zero, plus RunFlags, a flags enum whose only bit is 1, so its zero
 * value has no name.
 */
using System;

namespace Runs
{
	internal enum RunKind
	{
		Run0 = 0,
		Run1 = 1,
		Run2 = 2,
		Run3 = 3,
		Run4 = 4,
	}

	[Flags]
	internal enum RunFlags
	{
		Flag1 = 1,
	}

	internal enum RunState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
	}

	internal enum RunSpacing
	{
		Space0 = 0,
		Space1 = 1,
		Space2 = 2,
		Space3 = 3,
		Space4 = 4,
	}

	internal enum RunAlignment
	{
		Align0 = 0,
		Align1 = 1,
		Align2 = 2,
		Align3 = 3,
		Align4 = 4,
		Align5 = 5,
	}
}
