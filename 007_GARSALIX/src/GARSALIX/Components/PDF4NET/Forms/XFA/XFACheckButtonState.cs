/*
 * Check button states; Neutral, two, follows Unchecked and Checked.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFACheckButtonState
	{
		Unchecked = 0,
		Checked = 1,
		Neutral = 2
	}
}
