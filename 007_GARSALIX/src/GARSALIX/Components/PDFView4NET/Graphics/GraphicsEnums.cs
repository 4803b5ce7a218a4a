/*
 * Public enums for blend mode, hatch pattern, and X and Y axis direction.
 */
namespace GARSALIX.Components.PDFView4NET.Graphics
{
	public enum PDFBlendMode
	{
		None = 0,
		Normal = 1,
		Multiply = 2,
		Screen = 3,
		Overlay = 4,
		Darken = 5,
		Lighten = 6,
		ColorDodge = 7,
		ColorBurn = 8,
		HardLight = 9,
		SoftLight = 10,
		Difference = 11,
		Exclusion = 12,
		Hue = 13,
		Saturation = 14,
		Color = 15,
		Luminosity = 16
	}

	/// <summary>
	/// None is -1, and the remaining members cover 0 to 5 but are declared out of numeric order.
	/// </summary>
	public enum PDFHatchType
	{
		None = -1,
		BackwardDiagonal = 3,
		ForwardDiagonal = 2,
		Cross = 4,
		DiagonalCross = 5,
		Horizontal = 0,
		Vertical = 1
	}

	/// <summary>
	/// Neither axis enum has a 0 member, so an unset value names no direction.
	/// </summary>
	public enum PDFXAxisDirection
	{
		LeftToRight = 1,
		RightToLeft = -1
	}

	public enum PDFYAxisDirection
	{
		TopToBottom = -1,
		BottomToTop = 1
	}
}
