/*
 * X axis direction as a sign: LeftToRight is +1, RightToLeft -1.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
	public enum PDFXAxisDirection
	{
		LeftToRight = 1,
		RightToLeft = -1
	}
}
