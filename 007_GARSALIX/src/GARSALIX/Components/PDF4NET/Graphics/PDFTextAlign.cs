namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Text alignment flags: one horizontal and one vertical flag combine into the named
	/// corner and middle positions. Justify stretches the lines of a text box to its width.
	/// </summary>
	[System.Flags]
	public enum PDFTextAlign
	{
		Left = 1,
		CenterX = 2,
		Right = 4,
		Top = 8,
		CenterY = 16,
		Bottom = 32,
		Justify = 64,
		HCenter = CenterX,
		HorizontalLeftOfTextBox = Left,
		HorizontalCenterOfTextBox = CenterX,
		HorizontalRightOfTextBox = Right,
		HorizontalJustifyOfTextBox = Justify,
		TopLeft = Top | Left,
		TopCenter = Top | CenterX,
		TopRight = Top | Right,
		MiddleLeft = CenterY | Left,
		MiddleCenter = CenterY | CenterX,
		MiddleRight = CenterY | Right,
		BottomLeft = Bottom | Left,
		BottomCenter = Bottom | CenterX,
		BottomRight = Bottom | Right
	}
}
