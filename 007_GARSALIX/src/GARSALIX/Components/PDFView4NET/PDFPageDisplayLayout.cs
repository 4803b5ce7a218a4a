namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// DocumentDefault takes the layout from the document's /PageLayout.
	/// </summary>
	public enum PDFPageDisplayLayout
	{
		DocumentDefault = 0,
		SinglePage = 1,
		OneColumn = 2,
		TwoColumnLeft = 3,
		TwoColumnRight = 4,
		TwoPageLeft = 5,
		TwoPageRight = 6
	}
}
