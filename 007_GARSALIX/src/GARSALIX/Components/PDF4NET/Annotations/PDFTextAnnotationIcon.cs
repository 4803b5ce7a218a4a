namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Text annotation icons (/Name); every name but Custom is the PDF name without the slash.
	/// </summary>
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
}
