/*
 * Kind of a page object: text, image or path, numbered 0 to 2.
 */
namespace GARSALIX.Components.PDF4NET.PageObjects
{
	public enum PDFPageObjectType
	{
		Text = 0,
		Image = 1,
		Path = 2
	}
}
