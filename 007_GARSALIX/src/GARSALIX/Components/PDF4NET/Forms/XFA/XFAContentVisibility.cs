/*
 * Visibility states of XFA content, numbered from zero with Visible first.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFAContentVisibility
	{
		Visible = 0,
		Hidden = 1,
		Invisible = 2,
		Inactive = 3
	}
}
