/*
 * Turns Type 1 font charstrings into glyph outlines. A glyph name is resolved to its charstring
 * bytes through the parser. Interpret decodes those bytes into numbers and operators, and each
 * operator either discards hint data or adds moves, lines, curves and closes to a PathBuilder.
 * Built results are cached in GlyphPaths by glyph name. Subroutine calls, seac accent composition
 * and flex sequences re-enter Interpret with the same operand stack, PostScript stack and path.
 * The flex fields are per-instance state that BuildPath resets, and GetTextGlyphs builds glyphs
 * while holding syncRoot.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;
using ViewerRendering;
using TextSupport;

namespace Fonts
{
	/*
	 * Builds glyph outlines by interpreting Type 1 charstrings.
	 */
	internal class Type1FontGlyphSource : GlyphProvider
	{
		/// <summary>
		/// Lock used by GetTextGlyphs so the cache lookup, the build and the shared flex fields are
		/// handled by one thread at a time.
		/// </summary>
		private object syncRoot;
		private Type1FontParser parser;
		/// <summary>
		/// Set between othersubr 1 and othersubr 0. While it is set, the move operators store their
		/// deltas in flexPoints at flexIndex instead of moving the path.
		/// </summary>
		private bool inFlex;
		private PDFPoint[] flexPoints;
		/// <summary>
		/// Advanced by othersubr 2. Flex curves are drawn only when it reaches 7, which means slots
		/// 0 to 6 have been filled.
		/// </summary>
		private int flexIndex;

		internal Type1FontGlyphSource(Type1FontParser parser)
		{
			this.parser = parser;
			GlyphPaths = new Hashtable();
			CharWidths = new Hashtable();
			// Seven slots: one reference delta plus two curves of three points each.
			flexPoints = new PDFPoint[7];
			Scale = 1d;
			syncRoot = new object();
		}

		internal override double LineSpacing
		{
			get
			{
				// Line spacing and height both come from the parser's font scale.
				return parser.GetFontScale();
			}
		}

		internal override double Height
		{
			get
			{
				return parser.GetFontScale();
			}
		}

		internal override GraphicsPath GetTextPath(string glyphName, int unicodePt)
		{
			// GlyphPaths holds GraphicsPath entries from here and PathBuilder entries from
			// GetTextGlyphs under the same key. An entry of the other type reads as null here, so
			// the glyph is rebuilt and its entry replaced.
			GraphicsPath result = GlyphPaths[glyphName] as GraphicsPath;
			// .notdef is never interpreted and yields null.
			if ((result == null) && (glyphName != ".notdef"))
			{
				byte[] charString = parser.GetCharString(glyphName);
				PathBuilder builder = BuildPath(charString, 0);
				if (builder != null)
				{
					result = builder.ToGraphicsPath();
					GlyphPaths[glyphName] = result;
				}
			}
			return result;
		}

		internal override PathBuilder GetTextGlyphs(string glyphName, int unicodePt)
		{
			// The lock is held across lookup and build so the cache check, BuildPath's reset of
			// the flex fields and the interpretation happen as one step.
			lock (syncRoot)
			{
				PathBuilder result = GlyphPaths[glyphName] as PathBuilder;
				if (result == null)
				{
					result = BuildGlyph(glyphName);
					// A null result (.notdef, or a missing or empty charstring) is not cached, so
					// later requests try again.
					if (result != null)
					{
						GlyphPaths[glyphName] = result;
					}
				}
				return result;
			}
		}

		private PathBuilder BuildGlyph(string glyphName)
		{
			PathBuilder result = null;
			if (glyphName != ".notdef")
			{
				byte[] charString = parser.GetCharString(glyphName);
				result = BuildPath(charString, 0);
			}
			return result;
		}

		private PathBuilder BuildPath(byte[] charString, int level)
		{
			// An absent or empty charstring gives null rather than an empty path.
			if (charString == null || charString.Length == 0)
				return null;
			PathBuilder path = new PathBuilder();
			// Both stacks are created per glyph and shared by every nested subroutine and seac
			// call, so operands a subroutine pushes stay visible to its caller.
			DoubleStack operands = new DoubleStack(2048);
			DoubleStack psStack = new DoubleStack(2048);
			// Clears any flex state left set by a previous glyph.
			inFlex = false;
			flexIndex = 0;
			Interpret(charString, level, operands, psStack, path);
			return path;
		}

		//decodes the charstring numbers and executes its operators
		private void Interpret(byte[] charString, int level, DoubleStack operands, DoubleStack psStack, PathBuilder path)
		{
			// Each byte is either a number or an operator. Multi-byte numbers and the escape
			// operator advance i past the bytes they consume.
			for (int i = 0; i < charString.Length; i++)
			{
				int code = charString[i];
				// Bytes 32 to 246 encode small integers directly: 32 gives -107, 139 gives 0, 246
				// gives 107.
				if (code >= 32 && code <= 246)
				{
					operands.Push(code - 139);
				}
				else if (code >= 247 && code <= 250)
				{
					// A truncated two-byte number clears the operand stack and stops interpreting
					// this charstring.
					if (i + 1 >= charString.Length)
					{
						operands.Clear();
						return;
					}
					// Positive two-byte form covering 108 to 1131: bytes 247, 0 give 108, and 250,
					// 255 give 3*256+255+108 = 1131.
					operands.Push((code - 247) * 256 + charString[i + 1] + 108);
					i++;
				}
				else if (code >= 251 && code <= 254)
				{
					if (i + 1 >= charString.Length)
					{
						operands.Clear();
						return;
					}
					// Negative mirror of the previous form: 251, 0 gives -108, and 254, 255 gives
					// -1131.
					operands.Push(-(code - 251) * 256 - charString[i + 1] - 108);
					i++;
				}
				else
				{
					switch (code)
					{
						case 1:
						case 18:
							// Stem hints do not shape the outline; they only consume operands.
							HStem(operands);
							break;
						case 3:
							VStem(operands);
							break;
						case 4:
							VMoveTo(operands, path);
							break;
						case 5:
							RLineTo(operands, path);
							break;
						case 6:
							HLineTo(operands, path);
							break;
						case 7:
							VLineTo(operands, path);
							break;
						case 8:
							RRCurveTo(operands, path);
							break;
						case 9:
							ClosePath(path);
							break;
						case 10:
							// Recurses into the subroutine at level + 1; CallSubr enforces the
							// depth limit.
							CallSubr(level, operands, psStack, path);
							break;
						case 11:
							// Nothing to do here: a subroutine ends with its byte array, and that
							// ends the nested Interpret call.
							SubrReturn();
							break;
						case 12:
							// Escape operator: the next byte selects the two-byte operator and is
							// skipped by the i++ below. Selectors not listed are ignored.
							switch (charString[i + 1])
							{
								case 1:
									VStem3(operands);
									break;
								case 2:
									HStem3(operands);
									break;
								case 6:
									Seac(operands, psStack, path);
									break;
								case 7:
									Sbw(operands, path);
									break;
								case 12:
									Div(operands);
									break;
								case 16:
									CallOtherSubr(operands, psStack, path);
									break;
								case 17:
									PopFromPostScript(operands, psStack);
									break;
								case 33:
									SetCurrentPointOp(operands);
									break;
							}
							i++;
							break;
						case 13:
							Hsbw(operands, path);
							break;
						case 14:
							EndChar(path);
							break;
						case 21:
							RMoveTo(operands, path);
							break;
						case 22:
							HMoveTo(operands, path);
							break;
						case 28:
							if (i + 2 < charString.Length)
							{
								// The two bytes are combined big-endian and cast to short, so
								// 0xFF, 0xFE gives -2 rather than 65534.
								operands.Push((short)((charString[i + 1] << 8) + charString[i + 2]));
								i += 2;
							}
							else
							{
								operands.Clear();
							}
							break;
						case 30:
							VHCurveTo(operands, path);
							break;
						case 31:
							HVCurveTo(operands, path);
							break;
						case 255:
							// Four-byte big-endian integer. A truncated number clears the operand
							// stack, but the loop carries on.
							if (i + 4 < charString.Length)
							{
								operands.Push((charString[i + 1] << 24) + (charString[i + 2] << 16) +
									(charString[i + 3] << 8) + charString[i + 4]);
								i += 4;
							}
							else
							{
								operands.Clear();
							}
							break;
						// Unknown operators are ignored and leave their operands on the stack.
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Hint values are popped and thrown away. The clear also drops any extra operands below
		/// them.
		/// </summary>
		private void HStem(DoubleStack operands)
		{
			operands.Pop();
			operands.Pop();
			operands.Clear();
		}

		private void HStem3(DoubleStack operands)
		{
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Clear();
		}

		private void VStem(DoubleStack operands)
		{
			operands.Pop();
			operands.Pop();
			operands.Clear();
		}

		private void VStem3(DoubleStack operands)
		{
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Pop();
			operands.Clear();
		}

		/// <summary>
		/// The setcurrentpoint values are discarded and the path position is not changed.
		/// </summary>
		private void SetCurrentPointOp(DoubleStack operands)
		{
			operands.Pop();
			operands.Pop();
			operands.Clear();
		}

		/// <summary>
		/// hsbw: the width on top is dropped, and the side-bearing x becomes the starting point
		/// with y fixed at 0.
		/// </summary>
		private void Hsbw(DoubleStack operands, PathBuilder path)
		{
			operands.Pop();
			double sbx = operands.Pop();
			path.SetCurrentPoint(sbx, 0d);
			operands.Clear();
		}

		/// <summary>
		/// sbw pops width y, width x, then side bearing y and x; only the side bearing is used.
		/// </summary>
		private void Sbw(DoubleStack operands, PathBuilder path)
		{
			operands.Pop();
			operands.Pop();
			double sby = operands.Pop();
			double sbx = operands.Pop();
			path.SetCurrentPoint(sbx, sby);
			operands.Clear();
		}

		/// <summary>
		/// rmoveto, with dy on top of the stack. Inside a flex sequence the delta is stored as the
		/// current flex point instead of moving the path, and the bounds check keeps extra moves
		/// out of the seven slots.
		/// </summary>
		private void RMoveTo(DoubleStack operands, PathBuilder path)
		{
			double dy = operands.Pop();
			double dx = operands.Pop();
			if (inFlex && flexIndex >= 0 && flexIndex < 7)
			{
				flexPoints[flexIndex] = new PDFPoint();
				flexPoints[flexIndex].X = dx;
				flexPoints[flexIndex].Y = dy;
			}
			else
			{
				path.CommitRelativeMove(dx, dy);
			}
			operands.Clear();
		}

		/// <summary>
		/// Horizontal form of the flex-aware move, with dy taken as 0.
		/// </summary>
		private void HMoveTo(DoubleStack operands, PathBuilder path)
		{
			double dx = operands.Pop();
			if (inFlex && flexIndex >= 0 && flexIndex < 7)
			{
				flexPoints[flexIndex] = new PDFPoint();
				flexPoints[flexIndex].X = (float)dx;
				flexPoints[flexIndex].Y = 0d;
			}
			else
			{
				path.CommitRelativeMove(dx, 0d);
			}
			operands.Clear();
		}

		private void VMoveTo(DoubleStack operands, PathBuilder path)
		{
			double dy = operands.Pop();
			if (inFlex && flexIndex >= 0 && flexIndex < 7)
			{
				flexPoints[flexIndex] = new PDFPoint();
				flexPoints[flexIndex].X = 0d;
				flexPoints[flexIndex].Y = dy;
			}
			else
			{
				path.CommitRelativeMove(0d, dy);
			}
			operands.Clear();
		}

		/// <summary>
		/// Line operators add a line by relative deltas from the current point.
		/// </summary>
		private void RLineTo(DoubleStack operands, PathBuilder path)
		{
			double dy = operands.Pop();
			double dx = operands.Pop();
			path.AddRelativeLine(dx, dy);
			operands.Clear();
		}

		private void HLineTo(DoubleStack operands, PathBuilder path)
		{
			double dx = operands.Pop();
			path.AddRelativeLine(dx, 0d);
			operands.Clear();
		}

		private void VLineTo(DoubleStack operands, PathBuilder path)
		{
			double dy = operands.Pop();
			path.AddRelativeLine(0d, dy);
		}

		/// <summary>
		/// The six deltas are popped in reverse, so the first pair pushed becomes dx1, dy1.
		/// </summary>
		private void RRCurveTo(DoubleStack operands, PathBuilder path)
		{
			double dy3 = operands.Pop();
			double dx3 = operands.Pop();
			double dy2 = operands.Pop();
			double dx2 = operands.Pop();
			double dy1 = operands.Pop();
			double dx1 = operands.Pop();
			path.AddRelativeCurve(dx1, dy1, dx2, dy2, dx3, dy3);
			operands.Clear();
		}

		/// <summary>
		/// vhcurveto starts vertically and ends horizontally, so dx1 and dy3 are passed as 0 to the
		/// general curve call.
		/// </summary>
		private void VHCurveTo(DoubleStack operands, PathBuilder path)
		{
			double dx3 = operands.Pop();
			double dy2 = operands.Pop();
			double dx2 = operands.Pop();
			double dy1 = operands.Pop();
			path.AddRelativeCurve(0d, dy1, dx2, dy2, dx3, 0d);
			operands.Clear();
		}

		/// <summary>
		/// hvcurveto is the mirror case, with dy1 and dx3 passed as 0.
		/// </summary>
		private void HVCurveTo(DoubleStack operands, PathBuilder path)
		{
			double dy3 = operands.Pop();
			double dy2 = operands.Pop();
			double dx2 = operands.Pop();
			double dx1 = operands.Pop();
			path.AddRelativeCurve(dx1, 0d, dx2, dy2, 0d, dy3);
			operands.Clear();
		}

		private void ClosePath(PathBuilder path)
		{
			path.AddCloseFigure();
		}

		/// <summary>
		/// endchar only closes the figure; Interpret still runs to the end of the byte array.
		/// </summary>
		private void EndChar(PathBuilder path)
		{
			path.AddCloseFigure();
		}

		//standard encoding accented character: the base glyph, then the accent at its offset
		private void Seac(DoubleStack operands, DoubleStack psStack, PathBuilder path)
		{
			byte[] accentCharString, baseCharString;
			double dx, dy;
			GetSeacCharStrings(operands, out accentCharString, out baseCharString, out dx, out dy);
			// If either component charstring cannot be found, the seac draws nothing.
			if (accentCharString != null && baseCharString != null)
			{
				// The base and accent run at level 0 on the shared stacks and path. StartFigure
				// receives the accent offset (dx, dy) between the two runs.
				Interpret(baseCharString, 0, operands, psStack, path);
				path.StartFigure(dx, dy);
				Interpret(accentCharString, 0, operands, psStack, path);
			}
		}

		private void GetSeacCharStrings(DoubleStack operators, out byte[] aCharString, out byte[] bCharString, out double dx, out double dy)
		{
			int accentCode = 0;
			int baseCode = 0;
			string accentName = "";
			string baseName = "";
			aCharString = bCharString = null;
			dx = dy = 0d;
			// With fewer than four operands both charstrings stay null.
			if (operators.Count >= 4)
			{
				// Leading extra entries are dropped until four remain. These are then read in
				// order as dx, dy, base code and accent code.
				while (operators.Count >= 5)
					operators.Dequeue();
				dx = operators.Dequeue();
				dy = operators.Dequeue();
				baseCode = (int)operators.Dequeue();
				accentCode = (int)operators.Dequeue();
				// Entries are stored as |name*code|. Searching for "*194|" finds the code,
				// LastIndexOf finds the bar before the name, and the substring between them is
				// "acute". A code not in the table gives an empty name.
				int pos = StandardGlyphNames.IndexOf("*" + accentCode.ToString() + "|");
				if (pos != -1)
				{
					int start = StandardGlyphNames.LastIndexOf("|", pos);
					accentName = StandardGlyphNames.Substring(start + 1, pos - start - 1);
				}
				pos = StandardGlyphNames.IndexOf("*" + baseCode.ToString() + "|");
				if (pos != -1)
				{
					int start = StandardGlyphNames.LastIndexOf("|", pos);
					baseName = StandardGlyphNames.Substring(start + 1, pos - start - 1);
				}
				if (accentName.Length > 0 && baseName.Length > 0)
				{
					aCharString = parser.GetCharString(accentName);
					bCharString = parser.GetCharString(baseName);
				}
			}
		}

		private void SubrReturn()
		{
		}

		private void CallSubr(int level, DoubleStack operands, DoubleStack psStack, PathBuilder path)
		{
			// The index is on top; the remaining operands are left for the subroutine to use.
			int subrIndex = (int)operands.Pop();
			byte[] subr = parser.GetSubr(subrIndex);
			// Nesting stops after ten levels, so a subroutine that calls itself cannot recurse
			// without bound. A null subroutine is skipped.
			if (subr != null && level < 10)
			{
				try
				{
					// Any exception inside the subroutine is swallowed, and the outline built so
					// far is kept.
					Interpret(subr, level + 1, operands, psStack, path);
				}
				catch
				{
				}
			}
		}

		private void CallOtherSubr(DoubleStack operands, DoubleStack psStack, PathBuilder path)
		{
			// The othersubr number is on top, then the argument count, which is discarded because
			// each case pops its own arguments.
			int otherSubr = (int)operands.Pop();
			operands.Pop();
			switch (otherSubr)
			{
				case 0:
				{
					// Flex end: pops end y, end x and a third value that is left unused.
					int endY = (int)operands.Pop();
					int endX = (int)operands.Pop();
					operands.Pop();
					// Curves are drawn only when exactly seven points were collected.
					// flexPoints[0] is a reference delta and is added only to the first control
					// point.
					if (flexIndex == 7)
					{
						double refX = flexPoints[0].X;
						double refY = flexPoints[0].Y;
						double x1 = refX + flexPoints[1].X;
						double y1 = refY + flexPoints[1].Y;
						double x2 = flexPoints[2].X;
						double y2 = flexPoints[2].Y;
						double x3 = flexPoints[3].X;
						double y3 = flexPoints[3].Y;
						path.AddRelativeCurve(x1, y1, x2, y2, x3, y3);
						x1 = flexPoints[4].X;
						y1 = flexPoints[4].Y;
						x2 = flexPoints[5].X;
						y2 = flexPoints[5].Y;
						x3 = flexPoints[6].X;
						y3 = flexPoints[6].Y;
						path.AddRelativeCurve(x1, y1, x2, y2, x3, y3);
					}
					inFlex = false;
					flexIndex = 0;
					// The end point goes onto the PostScript stack with x on top, so the following
					// pops return x and then y.
					psStack.Push(endY);
					psStack.Push(endX);
					return;
				}
				case 1:
					// Flex start: later moves are recorded instead of drawn.
					inFlex = true;
					flexIndex = 0;
					return;
				case 2:
					// Each othersubr 2 moves on to the next flex slot.
					flexIndex++;
					return;
				case 3:
					// Pushes 3 so the next pop returns it.
					psStack.Push(3d);
					return;
				default:
					return;
			}
		}

		private void PopFromPostScript(DoubleStack operands, DoubleStack psStack)
		{
			// An empty PostScript stack yields 0 instead of failing.
			if (psStack.Count > 0)
			{
				double value = psStack.Pop();
				operands.Push(value);
				return;
			}
			operands.Push(0d);
		}

		private void Div(DoubleStack operands)
		{
			// The divisor is on top, so 10 2 div gives 5. A zero divisor gives 0.
			double divisor = operands.Pop();
			double dividend = operands.Pop();
			if (divisor == 0d)
			{
				operands.Push(0d);
				return;
			}
			operands.Push(dividend / divisor);
		}

		/// <summary>
		/// Glyph names indexed by standard encoding code, used here by the seac lookup. The bars
		/// before and after every entry let each one be found with the same search.
		/// </summary>
		internal static string StandardGlyphNames = "|space*32|exclam*33|quotedbl*34|numbersign*35|dollar*36|percent*37|ampersand*38|quoteright*39|parenleft*40|parenright*41|asterisk*42|plus*43|comma*44|hyphen*45|period*46|slash*47|zero*48|one*49|two*50|three*51|four*52|five*53|six*54|seven*55|eight*56|nine*57|colon*58|semicolon*59|less*60|equal*61|greater*62|question*63|at*64|A*65|B*66|C*67|D*68|E*69|F*70|G*71|H*72|I*73|J*74|K*75|L*76|M*77|N*78|O*79|P*80|Q*81|R*82|S*83|T*84|U*85|V*86|W*87|X*88|Y*89|Z*90|bracketleft*91|backslash*92|bracketright*93|asciicircum*94|underscore*95|quoteleft*96|a*97|b*98|c*99|d*100|e*101|f*102|g*103|h*104|i*105|j*106|k*107|l*108|m*109|n*110|o*111|p*112|q*113|r*114|s*115|t*116|u*117|v*118|w*119|x*120|y*121|z*122|braceleft*123|bar*124|braceright*125|asciitilde*126|exclamdown*161|cent*162|sterling*163|fraction*164|yen*165|florin*166|section*167|currency1*168|quotesingle*169|quotedblleft*170|guillemotleft*171|guilsinglleft*172|guilsinglright*173|fi*174|fl*175|endash*177|dagger*178|daggerdbl*179|periodcentered*180|paragraph*182|bullet*183|quotesinglbase*184|quotedblbase*185|quotedblright*186|guillemotright*187|ellipsis*188|perthousand*189|questiondown*191|grave*193|acute*194|circumflex*195|tilde*196|macron*197|breve*198|dotaccent*199|dieresis*200|ring*202|cedilla*203|hungarumlaut*205|ogonek*206|caron*207|emdash*208|AE*225|ordfeminine*227|Lslash*232|Oslash*233|OE*234|ordmasculine*235|ae*241|dotlessi*245|lslash*248|oslash*249|oe*250|germandbls*251|";
	}
}
