using System.Collections.Generic;

namespace Jpeg2000Specs
{
	/// <summary>
	/// Whether the wavelet filter of a tile component is reversible, with a default for those
	/// not listed.
	/// </summary>
	internal class FilterReversibilitySpec
	{
		internal bool Default;
		internal Dictionary<long, bool> Entries = new Dictionary<long, bool>();

		internal bool IsReversible(int tile, int component)
		{
			bool value;
			return Entries.TryGetValue(((long)tile << 32) | (uint)component, out value) ? value : Default;
		}
	}
}
