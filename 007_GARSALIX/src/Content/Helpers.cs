/*
 * Sealed class whose only constructor is private, blocking outside instantiation.
 */
namespace Content
{
	internal sealed class Helpers
	{
		private Helpers() { }
	}
}
