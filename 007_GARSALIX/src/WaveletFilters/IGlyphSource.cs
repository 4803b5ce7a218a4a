/*
 * Declares a contract of integer lookups keyed by an index, two argument-free integer queries, a
 * style setter, and lookups returning a Bookmarks.IntPair and a ColorSpaces.WaveletDecomposition.
 */
namespace WaveletFilters
{
	internal interface IGlyphSource
	{
		int Ascent();
		int Descent();
		int GetAdvance(int index);
		int GetKerning(int index);
		int GetTitle(int index);
		int GetTarget(int index);
		int GetChild(int index, int first, int second);
		int GetSibling(int index, int first, int second);
		void SetStyle(int index, int style);
		int GetBounds(int index, int position);
		int GetOutline(int index, int position);
		int GetIndex(int index);
		int GetWidth(int index);
		Bookmarks.IntPair GetDestination(Bookmarks.IntPair pair);
		ColorSpaces.WaveletDecomposition GetFont(int index, int position);
	}
}
