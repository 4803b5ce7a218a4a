/*
 * Text markup kinds, numbered from zero in declared order.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFTextMarkupType
	{
		Highlight = 0,
		Underline = 1,
		Squiggly = 2,
		StrikeOut = 3
	}
}
