/*
 * Named line dash styles, numbered 0 to 5 with Solid first.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
	public enum PDFDashStyle
	{
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4,
		Custom = 5
	}
}
