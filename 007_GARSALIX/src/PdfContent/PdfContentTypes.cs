using System;

namespace PdfContent
{
	[Flags]
	internal enum FlipOptions
	{
		None = 0,
		FlipX = 1,
		FlipY = 2,
	}

	/// <summary>
	/// Members are declared out of order, and only the values matter. No member has 5 or 6.
	/// </summary>
	internal enum StrokeDashStyle
	{
		Custom = 7,
		Dash = 1,
		DashDot = 3,
		DashDotDot = 4,
		Dot = 2,
		Solid = 0,
	}

	/// <summary>
	/// No member is 0. Declaring 2 before 1 does not change the values.
	/// </summary>
	internal enum PaintMode
	{
		Alternate = 2,
		Winding = 1,
	}

	/// <summary>
	/// None, All (move) and the eight handles clockwise from the left edge, then a polygon vertex
	/// and a link. The viewer's callers name the same values as the screen sees them: Move, Shift
	/// and Center are All, MiddleLeft is Left, TopLeft is LeftTop and so on round the box,
	/// Crosshair is Vertex and Hand is Link.
	/// </summary>
	internal enum ResizeHandle
	{
		None = 0,
		All = 1,
		Left = 2,
		LeftTop = 3,
		Top = 4,
		RightTop = 5,
		Right = 6,
		RightBottom = 7,
		Bottom = 8,
		LeftBottom = 9,
		Vertex = 10,
		Link = 11,
		Move = All,
		Shift = All,
		Center = All,
		MiddleLeft = Left,
		TopLeft = LeftTop,
		TopCenter = Top,
		TopRight = RightTop,
		MiddleRight = Right,
		BottomRight = RightBottom,
		BottomCenter = Bottom,
		BottomLeft = LeftBottom,
		FloatingMiddleLeft = LeftBottom,
		Crosshair = Vertex,
		Hand = Link,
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

	/// <summary>
	/// Each value is one of 1, 2, 4 plus one of 8, 16, 32, and the baseline three also add 64. For
	/// example, BottomLeft = 32 + 1 and BaselineCenter = 64 + 8 + 2. There is no [Flags], so a
	/// combination not listed here prints as a number.
	/// </summary>
	internal enum TextAlignment
	{
		TopLeft = 9,
		MiddleLeft = 17,
		BottomLeft = 33,
		TopCenter = 10,
		MiddleCenter = 18,
		BottomCenter = 34,
		TopRight = 12,
		MiddleRight = 20,
		BottomRight = 36,
		BaselineLeft = 73,
		BaselineCenter = 74,
		BaselineRight = 76,
		Left = 1,
		Center = 2,
		Right = 4,
		Top = 8,
		Middle = 16,
		Bottom = 32,
		Baseline = 64,
	}
}
