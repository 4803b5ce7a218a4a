/*
 * Maps a content-stream operator token, given as raw bytes, to an Operator value, and holds one
 * operator with an active flag in a disposable object. ParseOperator is static and uses no
 * instance state. It groups the token by length (one, two or three bytes, then two exact longer
 * sequences) and compares bytes in a fixed order, returning on the first match. The instance side
 * only stores an Operator and IsActive. Dispose forwards to the virtual DisposeResources hook,
 * which does nothing here.
 */
using System;

namespace PdfRendering
{
	internal class OperatorContext : IDisposable
	{
		/// <summary>
		/// Set by the one-argument constructor or the Operator property; ParseOperator neither
		/// reads nor writes it.
		/// </summary>
		private Operator operatorCode;
		private bool isActive;
		#region propertym
		internal Operator Operator
		{
			get
			{
				return operatorCode;
			}
			set
			{
				operatorCode = value;
			}
		}

		internal bool IsActive
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive = value;
			}
		}
		#endregion
		/// <summary>
		/// Leaves operatorCode at default(Operator), the enum value whose number is zero, and
		/// IsActive false.
		/// </summary>
		internal OperatorContext()
		{
		}

		internal OperatorContext(Operator op)
		{
			operatorCode = op;
		}

		/// <summary>
		/// Empty cleanup hook that overrides can fill; Dispose is its only caller shown here.
		/// </summary>
		protected virtual void DisposeResources()
		{
			// no implementation
		}

		/// <summary>
		/// Has no disposed flag, so calling Dispose twice runs DisposeResources twice.
		/// </summary>
		public void Dispose()
		{
			DisposeResources();
		}

		/// <summary>
		/// Result rules: null or empty gives None; a recognised byte sequence gives its mapped
		/// value; an unrecognised token of one to three bytes gives EndPath; any other unrecognised
		/// token gives Unknown.
		/// </summary>
		internal static Operator ParseOperator(byte[] token)
		{
			// Null and empty are handled together, and this is the only path that returns None.
			if (token == null || token.Length == 0)
			{
				return Operator.None;
			}
			// A one-byte token that matches none of these cases drops past the later length checks
			// to the final return and yields EndPath, not Unknown.
			if (token.Length == 1)
			{
				if (token[0] == 113)
				{
					return Operator.SaveState;
				}
				if (token[0] == 81)
				{
					return Operator.RestoreState;
				}
				if (token[0] == 119)
				{
					return Operator.SetLineWidth;
				}
				if (token[0] == 77)
				{
					return Operator.SetMiterLimit;
				}
				if (token[0] == 74)
				{
					return Operator.SetLineCap;
				}
				if (token[0] == 106)
				{
					return Operator.SetLineJoin;
				}
				if (token[0] == 100)
				{
					return Operator.SetDash;
				}
				if (token[0] == 75)
				{
					return Operator.SetStrokeCmyk;
				}
				if (token[0] == 107)
				{
					return Operator.SetFillCmyk;
				}
				if (token[0] == 71)
				{
					return Operator.SetStrokeGray;
				}
				if (token[0] == 103)
				{
					return Operator.SetFillGray;
				}
				if (token[0] == 83)
				{
					return Operator.Stroke;
				}
				if (token[0] == 115)
				{
					return Operator.CloseStroke;
				}
				// Two different byte values both map to Fill.
				if (token[0] == 102 || token[0] == 70)
				{
					return Operator.Fill;
				}
				if (token[0] == 66)
				{
					return Operator.FillStroke;
				}
				if (token[0] == 98)
				{
					return Operator.CloseFillStroke;
				}
				if (token[0] == 87)
				{
					return Operator.Clip;
				}
				if (token[0] == 110)
				{
					return Operator.EndPath;
				}
				if (token[0] == 109)
				{
					return Operator.MoveTo;
				}
				if (token[0] == 108)
				{
					return Operator.LineTo;
				}
				if (token[0] == 99)
				{
					return Operator.CurveTo;
				}
				if (token[0] == 118)
				{
					return Operator.CurveToV;
				}
				if (token[0] == 121)
				{
					return Operator.CurveToY;
				}
				if (token[0] == 104)
				{
					return Operator.ClosePath;
				}
				if (token[0] == 39)
				{
					return Operator.NextLineShowText;
				}
				if (token[0] == 34)
				{
					return Operator.NextLineShowTextSpaced;
				}
			}
			// A two-byte token that matches no pair here also ends at the final return and yields
			// EndPath.
			if (token.Length == 2)
			{
				if (token[0] == 103 && token[1] == 115)
				{
					return Operator.SetExtGState;
				}
				if (token[0] == 102 && token[1] == 42)
				{
					return Operator.FillEvenOdd;
				}
				if (token[0] == 66 && token[1] == 42)
				{
					return Operator.FillStrokeEvenOdd;
				}
				if (token[0] == 98 && token[1] == 42)
				{
					return Operator.CloseFillStrokeEvenOdd;
				}
				if (token[0] == 87 && token[1] == 42)
				{
					return Operator.ClipEvenOdd;
				}
				if (token[0] == 99 && token[1] == 109)
				{
					return Operator.ConcatMatrix;
				}
				if (token[0] == 83 && token[1] == 67)
				{
					return Operator.SetStrokeColor;
				}
				if (token[0] == 115 && token[1] == 99)
				{
					return Operator.SetFillColor;
				}
				if (token[0] == 115 && token[1] == 104)
				{
					return Operator.PaintShading;
				}
				if (token[0] == 67 && token[1] == 83)
				{
					return Operator.SetStrokeColorSpace;
				}
				if (token[0] == 99 && token[1] == 115)
				{
					return Operator.SetFillColorSpace;
				}
				if (token[0] == 82 && token[1] == 71)
				{
					return Operator.SetStrokeRgb;
				}
				if (token[0] == 114 && token[1] == 103)
				{
					return Operator.SetFillRgb;
				}
				if (token[0] == 114 && token[1] == 101)
				{
					return Operator.Rectangle;
				}
				if (token[0] == 68 && token[1] == 111)
				{
					return Operator.PaintXObject;
				}
				if (token[0] == 66 && token[1] == 73)
				{
					return Operator.BeginInlineImage;
				}
				if (token[0] == 73 && token[1] == 68)
				{
					return Operator.InlineImageData;
				}
				if (token[0] == 69 && token[1] == 73)
				{
					return Operator.EndInlineImage;
				}
				if (token[0] == 66 && token[1] == 84)
				{
					return Operator.BeginText;
				}
				if (token[0] == 69 && token[1] == 84)
				{
					return Operator.EndText;
				}
				if (token[0] == 84 && token[1] == 109)
				{
					return Operator.SetTextMatrix;
				}
				if (token[0] == 84 && token[1] == 99)
				{
					return Operator.SetCharSpacing;
				}
				if (token[0] == 84 && token[1] == 119)
				{
					return Operator.SetWordSpacing;
				}
				if (token[0] == 84 && token[1] == 122)
				{
					return Operator.SetHorizontalScaling;
				}
				if (token[0] == 84 && token[1] == 76)
				{
					return Operator.SetTextLeading;
				}
				if (token[0] == 84 && token[1] == 114)
				{
					return Operator.SetTextRenderMode;
				}
				if (token[0] == 84 && token[1] == 115)
				{
					return Operator.SetTextRise;
				}
				if (token[0] == 84 && token[1] == 102)
				{
					return Operator.SetFont;
				}
				if (token[0] == 84 && token[1] == 100)
				{
					return Operator.MoveText;
				}
				if (token[0] == 84 && token[1] == 68)
				{
					return Operator.MoveTextSetLeading;
				}
				if (token[0] == 84 && token[1] == 42)
				{
					return Operator.NextLine;
				}
				if (token[0] == 84 && token[1] == 106)
				{
					return Operator.ShowText;
				}
				if (token[0] == 84 && token[1] == 74)
				{
					return Operator.ShowTextArray;
				}
				// This pair is mapped to Unknown on purpose, unlike other unmatched two-byte
				// tokens, which yield EndPath.
				if (token[0] == 98 && token[1] == 121)
				{
					return Operator.Unknown;
				}
			}
			// Unmatched three-byte tokens also fall through to EndPath, because the Length > 3
			// test below does not cover them.
			if (token.Length == 3)
			{
				if (token[0] == 115 && token[1] == 99 && token[2] == 110)
				{
					return Operator.SetFillColorN;
				}
				if (token[0] == 83 && token[1] == 67 && token[2] == 78)
				{
					return Operator.SetStrokeColorN;
				}
				if (token[0] == 66 && token[1] == 77 && token[2] == 67)
				{
					return Operator.BeginMarkedContent;
				}
				if (token[0] == 66 && token[1] == 68 && token[2] == 67)
				{
					return Operator.BeginMarkedContentWithProperties;
				}
				if (token[0] == 69 && token[1] == 77 && token[2] == 67)
				{
					return Operator.EndMarkedContent;
				}
			}
			// The six-byte and nine-byte sequences below are each compared byte by byte in full,
			// and both return End.
			if (token.Length == 6 && token[0] == 101 && token[1] == 110 && token[2] == 100 && token[3] == 111 && token[4] == 98 && token[5] == 106)
			{
				return Operator.End;
			}
			if (token.Length == 9 && token[0] == 101 && token[1] == 110 && token[2] == 100 && token[3] == 115 && token[4] == 116 && token[5] == 114 && token[6] == 101 && token[7] == 97 && token[8] == 109)
			{
				return Operator.End;
			}
			// Catches every unmatched token of four or more bytes: lengths 4, 5, 7, 8 and 10 or
			// more always end here, and lengths 6 and 9 end here when their bytes differ.
			if (token.Length > 3)
			{
				return Operator.Unknown;
			}
			// Reached only by unmatched tokens of one to three bytes, since null and empty
			// returned earlier and longer ones returned above.
			return Operator.EndPath;
		}
	}
}
