/*
 * Padding glyph choice; None is 0, the default of an unset field.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
	public enum PDFPaddingGlyph
	{
		None = 0,
		Kashida = 1
	}
}
