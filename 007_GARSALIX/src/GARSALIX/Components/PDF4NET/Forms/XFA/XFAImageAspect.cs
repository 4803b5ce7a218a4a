/*
 * XFA image aspect modes, numbered from zero with Fit first.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFAImageAspect
	{
		Fit = 0,
		None = 1,
		Actual = 2,
		Width = 3,
		Height = 4
	}
}
