/*
 * Ten brush kinds, numbered one after another from zero.
 */
namespace Brushes
{
	internal enum BrushKind
	{
		Brush1 = 0,
		Brush2 = 1,
		Brush3 = 2,
		Brush4 = 3,
		Brush5 = 4,
		Brush6 = 5,
		Brush7 = 6,
		Brush8 = 7,
		Brush9 = 8,
		Brush10 = 9,
	}
}
