/*
 * Sets the shared CoderBase.Seed statically, then lets the base constructor read the box header
 * before zvb runs.
 */
namespace App.Buffering
{
	internal sealed partial class TableCoder : BitGrids.CoderBase
	{
		static TableCoder()
		{
			Seed = 1668246642;
		}
		
		private ColorSpaceModels.CacheKind cache;
		private PointKind point;
		private byte[] data;
		
		internal TableCoder(Cloning.ISequenceWriter param0, int param1) : base(param0, param1)
		{
			zvb();
		}
	}
}
