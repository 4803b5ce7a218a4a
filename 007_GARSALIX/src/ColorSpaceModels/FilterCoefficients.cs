/*
 * A filter stage that calls dec once the base filter is built. Its eight coefficients are mutable
 * statics shared by every instance; Alpha and Beta start at zero.
 */
namespace ColorSpaceModels
{
	internal partial class FilterCoefficients : FilterBase
	{
		internal static double Alpha;
		internal static double Gamma = 1;
		internal static double Delta = 1.4019999504089355;
		internal static double Epsilon = 1;
		internal static double Zeta = -0.3441300094127655;
		internal static double Eta = -0.714139997959137;
		internal static double Theta = 1;
		internal static double Iota = 1.7719999551773071;
		internal static double Beta;
		protected internal FilterCoefficients(App.Buffering.IPointCalculator param0, Encoding.Tables.Context param1) : base(param0, param1)
		{
			dec();
		}
	}
}
