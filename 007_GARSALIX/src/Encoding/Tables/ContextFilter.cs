/*
 * A filter stage that runs dce once the base filter constructor has finished.
 */
namespace Encoding.Tables
{
	using ColorSpaceModels;
	
	internal partial class ContextFilter : FilterBase
	{
		protected internal ContextFilter(App.Buffering.IPointCalculator param0, Context param1) : base(param0, param1)
		{
			dce();
		}
	}
}
