using System;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Combine values with |. Italic | Bold is 3, and Regular (0) means neither.
	/// </summary>
	[Flags]
	public enum PDFBookmarkDisplayStyle
	{
		Regular = 0,
		Italic = 1,
		Bold = 2,
	}

	public enum PDFDisplayMode
	{
		UseNone = 0,
		UseOutlines = 1,
		UseThumbs = 2,
		FullScreen = 3,
		UseOC = 4,
		UseAttachments = 5,
	}

	public enum PDFDocumentAttachmentRelationship
	{
		Source = 0,
		Data = 1,
		Alternative = 2,
		Supplement = 3,
		Unspecified = 4,
	}

	public enum PDFDocumentSaveFormat
	{
		Regular = 0,
		PDFA1b = 1,
		PDFA2b = 2,
		PDFA2u = 3,
		PDFA3b = 4,
		PDFA3u = 5,
	}

	public enum PDFMagnificationMode
	{
		XYZ = 0,
		Fit = 1,
		FitH = 2,
		FitV = 3,
		FitR = 4,
		FitB = 5,
		FitBH = 6,
		FitBV = 7,
	}

	/// <summary>
	/// None is 5, not 0, so an unassigned PDFNumberingStyle is UpperCaseRoman.
	/// </summary>
	public enum PDFNumberingStyle
	{
		UpperCaseRoman = 0,
		LowerCaseRoman = 1,
		UpperCaseLetter = 2,
		LowerCaseLetter = 3,
		Arabic = 4,
		None = 5,
	}

#if PDF4NET_SECOND_OUTPUTINTENTTYPE // second copy: PDFOutputIntent.cs holds the one that is built
	public enum PDFOutputIntentType
	{
		PDFX = 0,
		PDFA1 = 1,
		Unknown = 2,
	}
#endif

	public enum PDFPageLayout
	{
		SinglePage = 0,
		OneColumn = 1,
		TwoColumnLeft = 2,
		TwoColumnRight = 3,
		TwoPageLeft = 4,
		TwoPageRight = 5,
	}

	public enum PDFPageOrientation
	{
		Portrait = 0,
		Landscape = 1,
	}
}
