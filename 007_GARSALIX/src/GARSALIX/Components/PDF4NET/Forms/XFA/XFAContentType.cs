/*
 * XFA content value types, with Null as zero and DateTime as seven.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFAContentType
	{
		Null = 0,
		Text = 1,
		Integer = 2,
		Decimal = 3,
		Float = 4,
		Date = 5,
		Time = 6,
		DateTime = 7
	}
}
