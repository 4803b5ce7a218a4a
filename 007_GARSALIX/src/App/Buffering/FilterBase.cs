/*
 * Empty base type whose protected constructor lets only subclasses create instances.
 */
namespace App.Buffering
{
	internal class FilterBase
	{
		protected FilterBase()
		{
		}
	}
}
