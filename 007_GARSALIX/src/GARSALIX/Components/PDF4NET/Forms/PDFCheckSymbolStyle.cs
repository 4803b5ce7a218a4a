/*
 * Check symbol styles, with Custom as zero and eight named symbols.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
	public enum PDFCheckSymbolStyle
	{
		Custom = 0,
		Check = 1,
		Circle = 2,
		Cross = 3,
		Cross2 = 4,
		Cross3 = 5,
		Diamond = 6,
		Square = 7,
		Star = 8
	}
}
