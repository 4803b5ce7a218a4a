using System.Collections.Generic;

namespace Jpeg2000Specs
{
	/// <summary>
	/// Component transform of each tile (0 none, 1 reversible, 2 irreversible), with a default for
	/// tiles not listed.
	/// </summary>
	internal class ComponentTransformSpec
	{
		internal int Default;
		internal Dictionary<int, int> Tiles = new Dictionary<int, int>();

		internal int GetTileValue(int tile)
		{
			int value;
			return Tiles.TryGetValue(tile, out value) ? value : Default;
		}
	}
}
