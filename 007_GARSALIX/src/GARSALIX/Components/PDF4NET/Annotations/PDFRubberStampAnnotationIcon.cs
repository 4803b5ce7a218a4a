/*
 * Rubber stamp icons numbered from zero; Custom, at fourteen, follows the fourteen named stamps.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFRubberStampAnnotationIcon
	{
		Approved = 0,
		AsIs = 1,
		Confidential = 2,
		Departmental = 3,
		Draft = 4,
		Experimental = 5,
		Expired = 6,
		Final = 7,
		ForComment = 8,
		ForPublicRelease = 9,
		NotApproved = 10,
		NotForPublicRelease = 11,
		Sold = 12,
		TopSecret = 13,
		Custom = 14
	}
}
