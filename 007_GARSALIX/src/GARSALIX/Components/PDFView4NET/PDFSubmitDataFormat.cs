/*
 * Four formats for submitted form data; FDF is zero, the default.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public enum PDFSubmitDataFormat
	{
		FDF = 0,
		XFDF = 1,
		HTML = 2,
		PDF = 3
	}
}
