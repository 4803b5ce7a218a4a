namespace PdfRendering
{
	/// <summary>
	/// Content-stream operator codes. End, DrawImage, DrawTextPath and Unknown are second names
	/// of None, PaintXObject, ShowTextArray and Operand: endobj/endstream stop the interpreter,
	/// the image and text path the interpreter records are the ones the renderer draws (and a
	/// form's /Group alpha reaches), and an unrecognised long keyword (true, false, null) is
	/// pushed as an operand.
	/// </summary>
	internal enum Operator
	{
		None = 0,
		BeginInlineImage = 1,
		BeginMarkedContent = 2,
		BeginMarkedContentWithProperties = 3,
		BeginText = 4,
		Clip = 5,
		ClipEvenOdd = 6,
		CloseFillStroke = 7,
		CloseFillStrokeEvenOdd = 8,
		ClosePath = 9,
		CloseStroke = 10,
		ConcatMatrix = 11,
		CurveTo = 12,
		CurveToV = 13,
		CurveToY = 14,
		EndInlineImage = 15,
		EndMarkedContent = 16,
		EndPath = 17,
		EndText = 18,
		Fill = 19,
		FillEvenOdd = 20,
		FillStroke = 21,
		FillStrokeEvenOdd = 22,
		InlineImageData = 23,
		LineTo = 24,
		MoveText = 25,
		MoveTextSetLeading = 26,
		MoveTo = 27,
		NextLine = 28,
		NextLineShowText = 29,
		NextLineShowTextSpaced = 30,
		Operand = 31,
		PaintShading = 32,
		PaintXObject = 33,
		Rectangle = 34,
		RestoreState = 35,
		SaveState = 36,
		SetCharSpacing = 37,
		SetDash = 38,
		SetExtGState = 39,
		SetFillCmyk = 40,
		SetFillColor = 41,
		SetFillColorN = 42,
		SetFillColorSpace = 43,
		SetFillGray = 44,
		SetFillRgb = 45,
		SetFont = 46,
		SetHorizontalScaling = 47,
		SetLineCap = 48,
		SetLineJoin = 49,
		SetLineWidth = 50,
		SetMiterLimit = 51,
		SetStrokeCmyk = 52,
		SetStrokeColor = 53,
		SetStrokeColorN = 54,
		SetStrokeColorSpace = 55,
		SetStrokeGray = 56,
		SetStrokeRgb = 57,
		SetTextLeading = 58,
		SetTextMatrix = 59,
		SetTextRenderMode = 60,
		SetTextRise = 61,
		SetWordSpacing = 62,
		ShowText = 63,
		ShowTextArray = 64,
		Stroke = 65,
		End = None,
		DrawImage = PaintXObject,
		DrawTextPath = ShowTextArray,
		Unknown = Operand,
	}

	internal enum LineCapStyle
	{
		Butt = 0,
		Round = 1,
		Square = 2,
	}

	internal enum LineJoinStyle
	{
		Miter = 0,
		Round = 1,
		Bevel = 2,
	}
}
