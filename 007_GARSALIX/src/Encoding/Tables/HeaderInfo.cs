/*
 * A box coder that sets the shared static Seed and calls dcm after the base constructor has set
 * Kind, Start and Limit.
 */
namespace Encoding.Tables
{
	internal sealed partial class HeaderInfo : BitGrids.CoderBase
	{
		static HeaderInfo()
		{
			Seed = 69686472;
		}
		
		internal short Major;
		internal short Minor;
		internal long Length;
		internal bool Valid;
		internal int Count;
		internal bool Extended;
		internal long Position;
		internal HeaderInfo(Cloning.ISequenceWriter param0, int param1) : base(param0, param1)
		{
			dcm();
		}
	}
}
