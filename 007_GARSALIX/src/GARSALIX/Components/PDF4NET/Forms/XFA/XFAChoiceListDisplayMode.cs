/*
 * Display modes of an XFA choice list, numbered from zero.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFAChoiceListDisplayMode
	{
		UserControl = 0,
		OnEntry = 1,
		Always = 2
	}
}
