/*
 * Public enums for PDF annotations: annotation kind, border style, icons, line ending and
 * direction, text state and markup kind, each member with an explicit value.
 */
namespace GARSALIX.Components.PDFView4NET.Annotations
{
	/// <summary>
	/// Unknown is 0, so an unset PDFAnnotationType field reads as Unknown.
	/// </summary>
	public enum PDFAnnotationType
	{
		Unknown = 0,
		Text = 1,
		FreeText = 2,
		Stamp = 3,
		Barcode = 4,
		FileAttachment = 5,
		Rectangle = 6,
		Ellipse = 7,
		Line = 8,
		Measure = 9,
		PolyMeasure = 10,
		Link = 11,
		Ink = 12,
		Polygon = 13,
		PolyLine = 14,
		Highlight = 15,
		Underline = 16,
		StrikeOut = 17,
		Squiggly = 18,
		Popup = 19,
		Widget = 20
	}

	public enum PDFBorderStyle
	{
		Solid = 0,
		Dashed = 1,
		Beveled = 2,
		Inset = 3,
		Underline = 4
	}

	public enum PDFFileAttachmentAnnotationIcon
	{
		Graph = 0,
		Paperclip = 1,
		PushPin = 2,
		Tag = 3,
		Custom = 4
	}

	public enum PDFLineDirection
	{
		TopLeftToBottomRight = 0,
		BottomLeftToTopRight = 1,
		TopRightToBottomLeft = 2,
		BottomRightToTopLeft = 3,
		LeftToRight = 4,
		RightToLeft = 5,
		TopToBottom = 6,
		BottomToTop = 7
	}

	public enum PDFLineEndingStyle
	{
		Square = 0,
		Circle = 1,
		Diamond = 2,
		OpenArrow = 3,
		ClosedArrow = 4,
		/// <summary>
		/// None is 5 rather than 0, so an unset value of this type is Square.
		/// </summary>
		None = 5
	}

	public enum PDFStampAnnotationIcon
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

	public enum PDFTextAnnotationIcon
	{
		Comment = 0,
		Check = 1,
		Circle = 2,
		Cross = 3,
		Help = 4,
		Insert = 5,
		Key = 6,
		NewParagraph = 7,
		Note = 8,
		Paragraph = 9,
		RightArrow = 10,
		RightPointer = 11,
		Star = 12,
		UpArrow = 13,
		UpLeftArrow = 14,
		Custom = 15
	}

	public enum PDFTextAnnotationState
	{
		NoState = 0,
		Marked = 1,
		Unmarked = 2,
		Accepted = 3,
		Rejected = 4,
		Cancelled = 5,
		Completed = 6,
		/// <summary>
		/// None (7) and NoState (0) are different values, so a check against one does not match the
		/// other.
		/// </summary>
		None = 7
	}

	/// <summary>
	/// These values start at 0 and do not line up with the same-named members of PDFAnnotationType,
	/// where Highlight is 15, so a cast between the two types gives a different member.
	/// </summary>
	public enum PDFTextMarkupType
	{
		Highlight = 0,
		Underline = 1,
		Squiggly = 2,
		StrikeOut = 3
	}
}
