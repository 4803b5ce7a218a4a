/*
 * Path construction steps of a path page object, numbered 0 to 3.
 */
namespace GARSALIX.Components.PDF4NET.PageObjects
{
	public enum PDFPathPageObjectOperatorType
	{
		MoveTo = 0,
		LineTo = 1,
		CurveTo = 2,
		ClosePath = 3
	}
}
