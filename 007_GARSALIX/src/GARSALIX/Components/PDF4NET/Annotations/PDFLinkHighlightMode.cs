/*
 * Highlight modes of a link annotation, numbered from zero with None.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFLinkHighlightMode
	{
		None = 0,
		Invert = 1,
		Outline = 2,
		Push = 3
	}
}
