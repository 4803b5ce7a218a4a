/*
 * Data formats for a submit action, numbered from zero in declared order.
 */
namespace GARSALIX.Components.PDF4NET.Actions
{
	public enum SubmitDataFormat
	{
		FDF = 0,
		HTML = 1,
		XFDF = 2,
		PDF = 3
	}
}
