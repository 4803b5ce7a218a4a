/*
 * Text annotation states; NoState is zero and None is seven, two distinct values.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFTextAnnotationState
	{
		NoState = 0,
		Marked = 1,
		Unmarked = 2,
		Accepted = 3,
		Rejected = 4,
		Cancelled = 5,
		Completed = 6,
		None = 7
	}
}
