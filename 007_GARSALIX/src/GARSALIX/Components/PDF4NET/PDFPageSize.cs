/*
 * Named standard page sizes, numbered 0 to 16 in declaration order with A0 first.
 */
namespace GARSALIX.Components.PDF4NET
{
	public enum PDFPageSize
	{
		A0 = 0,
		A1 = 1,
		A2 = 2,
		A3 = 3,
		A4 = 4,
		A5 = 5,
		B4 = 6,
		B5 = 7,
		Letter = 8,
		Legal = 9,
		Tabloid = 10,
		Ledger = 11,
		Statement = 12,
		Executive = 13,
		Folio = 14,
		Quarto = 15,
		Size10x14 = 16
	}
}
