/*
 * Three internal enumerations; RuleDirection alone has a negative member, Unset at -1.
 */
namespace BitGrids
{
	internal enum RuleKind
	{
		Rule0 = 0,
		Rule1 = 1,
		Rule2 = 2,
		Rule3 = 3,
	}

	internal enum RuleState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
	}

	internal enum RuleDirection
	{
		Forward = 0,
		Backward = 1,
		Unset = -1,
	}
}
