/*
 * Portfolio view modes, 0 to 2; Details, 0, is the enum default.
 */
namespace GARSALIX.Components.PDF4NET.Portfolios
{
	public enum PDFPortfolioViewMode
	{
		Details = 0,
		Tile = 1,
		Hidden = 2
	}
}
