/*
 * Three rendering error codes; Unknown is zero, the value of an unset field.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public enum PDFPageRenderingError
	{
		Unknown = 0,
		TextClipPath = 1,
		InvalidFontData = 2
	}
}
