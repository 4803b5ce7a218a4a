/*
 * Four zoom modes; Custom is zero, so an unset mode reads as Custom.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public enum PDFZoomMode
	{
		Custom = 0,
		FitWidth = 1,
		FitHeight = 2,
		FitVisible = 3
	}
}
