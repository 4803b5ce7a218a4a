/*
 * Whether an XFA image is linked (zero) or embedded (one).
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFAImageStorageMode
	{
		Link = 0,
		Embed = 1
	}
}
