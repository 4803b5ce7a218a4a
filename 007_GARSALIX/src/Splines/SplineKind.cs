/*
 * Five spline kinds numbered 0 to 4, matching their names.
 */
namespace Splines
{
	internal enum SplineKind
	{
		Spline0 = 0,
		Spline1 = 1,
		Spline2 = 2,
		Spline3 = 3,
		Spline4 = 4,
	}
}
