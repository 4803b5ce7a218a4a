/*
 * Three form data formats, numbered from zero in declared order.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
	public enum PDFFormDataFormat
	{
		FDF = 0,
		XFDF = 1,
		XML = 2
	}
}
