/*
 * Empty base type whose only constructor is protected, so only subclasses create instances.
 */
namespace App.Utilities
{
	internal class SupportBase
	{
		protected SupportBase()
		{
		}
	}
}
