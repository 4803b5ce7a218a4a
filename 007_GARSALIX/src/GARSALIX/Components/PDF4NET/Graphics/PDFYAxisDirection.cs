/*
 * Y axis direction as a sign: BottomToTop is +1, TopToBottom -1.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
	public enum PDFYAxisDirection
	{
		TopToBottom = -1,
		BottomToTop = 1
	}
}
