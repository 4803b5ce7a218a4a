/*
 * A cache over a data source that fills the inherited tables at construction.
 */
namespace Cloning 
{
	using System.Collections;	
	
	internal class StreamCache : BitSequences.CacheBase
	{
		private object state;
		private ErrorCorrection.DataSource source;
		private double[] values = new double[32];
		
		internal StreamCache(ErrorCorrection.DataSource param0) : base()
		{
			source = param0;
			
			// The base Dispose clears this table and sets it to null; Aliases is left as it is.
			Cache = new Hashtable();
			Aliases = new Hashtable();
			Scale = 1;
			state = new object();
		}
	}
}
