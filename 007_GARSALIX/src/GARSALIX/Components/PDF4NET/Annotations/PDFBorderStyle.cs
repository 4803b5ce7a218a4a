/*
 * Annotation border styles, numbered from zero with Solid first.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFBorderStyle
	{
		Solid = 0,
		Dashed = 1,
		Beveled = 2,
		Inset = 3,
		Underline = 4
	}
}
