namespace Cloning
{
	/// <summary> Implements the (irreversible) 9x7 filter, as specified in the JPEG-2000
	/// part I FCD standard, lossy. The filters use a lifting scheme, as specified
	/// in the standard
	/// 
	/// 
	/// 
	/// </summary>
	internal class IrreversibleLiftingFilter:CosInternal.WaveletFilter
	{
		
		/// <summary>First lifting step constant </summary>
		internal const float Alpha = -1.5861343F;
		
		/// <summary>Second lifting step constant </summary>
		internal const float Beta = - 0.052980117F;
		
		/// <summary>Third lifting step constant </summary>
		internal const float Gamma = 0.8829111F;
		
		/// <summary>Fourth lifting step constant </summary>
		internal const float Delta = 0.44350687F;
		
		/// <summary>Normalizing constant. </summary>
		internal const float Scale = 1.2301741F;
		
		/// <summary>Normalizing constant. </summary>
		internal const float ScaleInverse = 0.8128931F;
		
		/// <summary>
		/// Adds no state. ScaleInverse is 1 / Scale to float precision: 1 / 1.2301741 ≈ 0.8128931,
		/// so scaling followed by unscaling leaves a value unchanged.
		/// </summary>
		public IrreversibleLiftingFilter()
		{
		}
	}
}
