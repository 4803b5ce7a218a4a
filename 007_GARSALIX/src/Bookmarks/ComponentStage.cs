namespace Bookmarks
{
	/// <summary>
	/// A stage of the JPEG 2000 component pipeline over the source it reads from; what a derived
	/// stage does not change is answered by the source.
	/// </summary>
	internal abstract class ComponentStage
	{
		private readonly IBookmarkSource source;
		protected int tileIndex;

		protected internal ComponentStage(IBookmarkSource source)
		{
			this.source = source;
		}

		internal virtual int GetShift(int component)
		{
			return source.GetOpen(component);
		}

		internal virtual int GetDepth(int component)
		{
			return source.GetFlags(component);
		}

		internal virtual DataBlock Inverse(DataBlock block, int component)
		{
			return source.GetRange(block, component);
		}

		internal virtual DataBlock Forward(DataBlock block, int component)
		{
			return source.GetPosition(block, component);
		}

		internal virtual void SelectTileMode(int x, int y)
		{
			source.SetStyle(x, y);
		}

		internal int ItemCount()
		{
			return source.ItemCount();
		}

		internal int Depth()
		{
			return source.Depth();
		}
	}
}
