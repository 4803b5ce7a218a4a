/*
 * Declares a three-value enum numbered 0 to 2 and an interface that extends IPointCalculator with
 * margins, box measuring, and two calls that take and return a CodeBlockInfo.
 */
namespace App.Utilities
{
	internal enum CipherMode
	{
		Revision2 = 0,
		Revision3 = 1,
		Revision4 = 2,
	}

	internal interface ILayoutMetrics : App.Buffering.IPointCalculator
	{
		int MarginX { get; }
		int MarginY { get; }
		ColorSpaces.WaveletDecomposition MeasureBox(int t, int c);
		Bookmarks.CodeBlockInfo Arrange(int c, int m, int n, ColorSpaces.WaveletDecomposition sb, Bookmarks.CodeBlockInfo cblk);
		Bookmarks.CodeBlockInfo Place(int c, int m, int n, ColorSpaces.WaveletDecomposition sb, Bookmarks.CodeBlockInfo cblk);
	}
}
