/*
 * Three placements numbered 0 to 2; Left, zero, is the default.
 */
namespace PdfFormGraphics
{
	internal enum LayoutMode
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}
}
