/*
 * Extends IGlyphSource with a GetFont that returns a WaveletDecomposition, plus forward and
 * inverse operations that each take three integers and that decomposition and return a DataBlock.
 */
namespace Transforms
{
	internal interface ITransformSource : WaveletFilters.IGlyphSource
	{
		new ColorSpaces.WaveletDecomposition GetFont(int index, int position);
		Bookmarks.DataBlock Transform(int first, int second, int third, ColorSpaces.WaveletDecomposition font, Bookmarks.DataBlock block);
		Bookmarks.DataBlock InverseTransform(int first, int second, int third, ColorSpaces.WaveletDecomposition font, Bookmarks.DataBlock block);
	}
}
