/*
 * Wraps a Hashtable that is created at construction, so _cache is non-null afterwards.
 */
using System.Collections;

namespace Cloning
{
	internal class ObjectCache
	{
		Hashtable _cache;

		public ObjectCache()
		{
			_cache = new Hashtable();
		}
	}
}
