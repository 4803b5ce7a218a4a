namespace Filters
{
	/// <summary>
	/// GDI background mix mode (SetBkMode) read from metafile records.
	/// </summary>
	internal enum BackgroundMode
	{
		Opaque = 2
	}
}
