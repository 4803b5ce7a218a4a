/*
 * Declares the queries a bookmark source answers: counts, index bounds and per-index values.
 * GetOpen, GetFlags, GetRange, GetPosition and SetStyle supply the defaults of ComponentStage's
 * virtual members.
 */
namespace Bookmarks
{
	internal interface IBookmarkSource
	{
		int PageCount();
		int CurrentPage();
		int Depth();
		int ItemCount();
		int FirstIndex();
		int LastIndex();
		int GetTitle(int index);
		int GetTarget(int index);
		int GetChild(int index, int position);
		int GetSibling(int index, int position);
		int GetLevel(int index);
		void SetStyle(int index, int style);
		int GetStyle(int index);
		int GetFlags(int index);
		IntPair GetDestination(IntPair pair);
		int GetOpen(int index);
		DataBlock GetPosition(DataBlock block, int index);
		DataBlock GetRange(DataBlock block, int index);
	}
}
