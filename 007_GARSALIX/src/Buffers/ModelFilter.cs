/*
 * A filter stage that, after the base filter is built, takes a CodeCache from the context's bid
 * and then runs ddq.
 */
namespace Buffers
{
	using ColorSpaces;
	using ColorSpaceModels;
	
	internal partial class ModelFilter : FilterBase
	{
		private readonly CodeCache cache;
		
		internal int[] Table;
		
		internal int Count;
		protected internal ModelFilter(App.Buffering.IPointCalculator param0, Encoding.Tables.Context param1) : base(param0, param1)
		{
			cache = param1.bid();
			ddq();
		}
	}
}
