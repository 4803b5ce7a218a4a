/*
 * Holds a key, a kind, a weight, a link, a level, an unsigned array and an object tag.
 */
namespace Images
{
	internal class NodeEntry
	{
		internal uint Key;
		internal byte Kind;
		internal uint Weight;
		internal uint Link;
		internal int Level;
		internal uint[] Values;
		internal object Tag;
	}
}
