namespace CosInternal
{
	/// <summary> This class implements the reversible (i.e. integer) 5X3 filter, as specified
	/// in the JPEG-2000 part I FCD standard. The analysis and synthesis operations
	/// are performed using the lifting scheme.
	/// 
	/// 
	/// 
	/// </summary>
	internal class ReversibleLiftingFilter:WaveletFilter
	{
		/// <summary>
		/// Adds no fields; the constructor only runs the base constructor.
		/// </summary>
		public ReversibleLiftingFilter()
		{
		}
	}
}
