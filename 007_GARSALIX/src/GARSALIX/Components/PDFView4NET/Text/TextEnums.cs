/*
 * Public enums choosing whether one hit or all hits are highlighted and whether a search covers
 * the current page or the visible pages.
 */
namespace GARSALIX.Components.PDFView4NET.Text
{
	public enum PDFHighlightSearchResultsMode
	{
		SingleResult = 0,
		AllResults = 1
	}

	public enum PDFSearchTextRange
	{
		CurrentPage = 0,
		VisiblePages = 1
	}
}
