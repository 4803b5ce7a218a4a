/*
 * Push button highlight modes, numbered from zero with None first.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
	public enum PDFPushButtonHighlightMode
	{
		None = 0,
		Invert = 1,
		Outline = 2,
		Push = 3
	}
}
