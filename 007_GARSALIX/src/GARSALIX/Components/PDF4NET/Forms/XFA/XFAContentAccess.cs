/*
 * Access levels of XFA content, from Open at zero to ReadOnly at three.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFAContentAccess
	{
		Open = 0,
		NonInteractive = 1,
		Protected = 2,
		ReadOnly = 3
	}
}
