/*
 * Adds nothing to FilterBase, so this stage behaves exactly as the base filter does.
 */
namespace Cloning
{
	using ColorSpaceModels;
	
	internal class ArrayFilter : FilterBase
	{
		protected internal ArrayFilter(App.Buffering.IPointCalculator param0, Encoding.Tables.Context param1) : base(param0, param1)
		{
		}
	}
}
