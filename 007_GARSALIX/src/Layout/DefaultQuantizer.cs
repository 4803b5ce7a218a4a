/*
 * A ModuleSpec subclass that passes nt, nc and type to the base unchanged.
 */
namespace Layout
{
	internal class DefaultQuantizer : App.Buffering.ModuleSpec
	{
		internal DefaultQuantizer(int nt, int nc, byte type) : base(nt, nc, type)
		{
		}
	}
}
