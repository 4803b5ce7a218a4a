/*
 * KeepBoth, 3, holds the bits of KeepWidth (1) and KeepHeight (2).
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	public enum PDFKeepAspectRatio
	{
		KeepNone = 0,
		KeepWidth = 1,
		KeepHeight = 2,
		KeepBoth = 3
	}
}
