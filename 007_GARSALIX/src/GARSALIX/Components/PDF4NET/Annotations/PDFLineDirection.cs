/*
 * Eight line directions: the four diagonals are 0 to 3, and the horizontal and vertical ones are 4
 * to 7.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFLineDirection
	{
		TopLeftToBottomRight = 0,
		BottomLeftToTopRight = 1,
		TopRightToBottomLeft = 2,
		BottomRightToTopLeft = 3,
		LeftToRight = 4,
		RightToLeft = 5,
		TopToBottom = 6,
		BottomToTop = 7
	}
}
