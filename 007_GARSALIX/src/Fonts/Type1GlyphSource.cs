/*
 * Turns the byte programs a CffParser supplies for each glyph into outlines, looking glyphs up by
 * name and caching the results. GetCharPath and GetCharGlyph map a character to a glyph name, then
 * GetTextPath or GetTextGlyphs fetch that glyph's program and hand it to ParseCharString.
 * ExecuteCharString decodes numbers onto a DoubleStack and sends operator bytes to handlers that
 * either add relative moves, lines and curves to a PathBuilder or compute on the stack. Subroutine
 * calls and accent composition re-enter ExecuteCharString, with nesting bounded by MaxCallDepth.
 * The glyph cache, the 32 storage registers and the call depth are instance state shared by all
 * decodes, and GetTextPath and GetTextGlyphs do their work under one lock on lockObject.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using TextSupport;
using ViewerRendering;

namespace Fonts
{
    /// <summary>
    /// Of the inherited members, GlyphPaths serves as the cache keyed by glyph name and
    /// ActiveEncoding picks the name mapping; CharWidths and Scale are only initialised here.
    /// </summary>
    internal class Type1GlyphSource : GlyphProvider
    {
        /// <summary>
        /// Bounds how deeply subroutine calls and accent composition may nest. At the limit
        /// CallSubroutine and CallGlobalSubroutine still pop the subroutine number but run nothing,
        /// and EndChar skips composition, so a program that calls itself cannot recurse without
        /// end.
        /// </summary>
        private const int MaxCallDepth = 10;

        /// <summary>
        /// Guards GlyphPaths together with the registers and callDepth fields, which every glyph
        /// decode on this instance shares; GetTextPath and GetTextGlyphs take it before reading the
        /// cache or decoding.
        /// </summary>
        private object lockObject;
        /// <summary>
        /// Source of glyph programs by name, of local and global subroutines, and of the X and Y
        /// scales behind LineSpacing and Height.
        /// </summary>
        private CffParser fontFile;
        /// <summary>
        /// Storage for the Put and Get operators, 32 slots. Unlike callDepth it is not reset in
        /// ParseCharString, so values stored while decoding one glyph remain visible to later
        /// glyphs.
        /// </summary>
        private double[] registers;
        /// <summary>
        /// Current nesting level. ParseCharString resets it to 0, and each nested ExecuteCharString
        /// raises and lowers it inside try/finally, so it returns to its earlier value even when a
        /// nested program throws.
        /// </summary>
        private int callDepth;

        #region Constructors and Destructors

        internal Type1GlyphSource(CffParser font)
        {
            fontFile = font;
            GlyphPaths = new Hashtable();
            CharWidths = new Hashtable();
            Scale = 1d;
            registers = new double[32];
            lockObject = new object();
        }

        #endregion

        #region Methods

        internal override double LineSpacing
        {
            // Line spacing comes from the font's horizontal scale and Height from its vertical
            // scale; neither depends on any glyph.
            get { return fontFile.GetScaleX(); }
        }

        internal override double Height
        {
            get { return fontFile.GetScaleY(); }
        }

        internal override double GetCharWidth(char code)
        {
            // Returns zero for every code, so this source supplies no advance widths.
            return 0;
        }

        internal override GraphicsPath GetCharPath(char code)
        {
            // Without the standard encoding, the glyph name is the character itself as a
            // one-character string. With it, a code inside the encoding table is replaced by that
            // table's entry (code 65 becomes data[65]), while a code at or past the table's length
            // keeps the one-character name.
            string name = Convert.ToString(code);
            if(ActiveEncoding == FontType.Standard)
            {
                string[] data = FontLoader.GetEncodingNames(ActiveEncoding);
                if((int)code < data.Length)
                    name = data[(int)code];
            }
            // -1 is passed as codeId, but GetTextPath ignores that argument and uses the index
            // GetCharString reports instead.
            return GetTextPath(name, -1);
        }

        internal override GraphicsPath GetTextPath(string name, int codeId)
        {
            lock(lockObject)
            {
                // GlyphPaths is shared with GetTextGlyphs, which stores PathBuilder values under
                // the same names. The 'as' cast treats such an entry as absent, so this method
                // rebuilds the glyph and replaces the cached PathBuilder with a GraphicsPath, and
                // GetTextGlyphs does the reverse.
                GraphicsPath path = GlyphPaths[name] as GraphicsPath;
                // .notdef is never decoded here; it yields null unless the cache already holds a
                // GraphicsPath under that name.
                if(path == null && name != ".notdef")
                {
                    int asc = -1;
                    // asc receives an index from the font along with the byte program. It is
                    // passed to ParseCharString as codeId, and CallSubroutine hands it to
                    // GetLocalSubroutine.
                    byte[] charString = fontFile.GetCharString(name, out asc);
                    // Any exception while decoding is swallowed, for example a number whose
                    // operand bytes run past the end of the array. The method then returns null
                    // and caches nothing, so the next request for this name tries again.
                    try
                    {
                        PathBuilder glyph = ParseCharString(charString, asc);
                        if(glyph != null)
                        {
                            path = glyph.ToGraphicsPath();
                            GlyphPaths[name] = path;
                        }
                    }
                    catch(Exception)
                    {
                    }
                }
                return path;
            }
        }

        internal override PathBuilder GetCharGlyph(char code)
        {
            // Same name mapping as GetCharPath, but the result is the PathBuilder form of the
            // glyph rather than a GraphicsPath.
            string name = Convert.ToString(code);
            if(ActiveEncoding == FontType.Standard)
            {
                string[] data = FontLoader.GetEncodingNames(ActiveEncoding);
                if((int)code < data.Length)
                    name = data[(int)code];
            }
            return GetTextGlyphs(name, -1);
        }

        internal override PathBuilder GetTextGlyphs(string name, int codeId)
        {
            lock(lockObject)
            {
                // A failed build or .notdef returns null and is not cached, so such names are
                // decoded again on every call. The codeId argument is not used.
                PathBuilder tg = GlyphPaths[name] as PathBuilder;
                if(tg == null)
                {
                    tg = CreateGlyph(name);
                    if(tg != null)
                        GlyphPaths[name] = tg;
                }
                return tg;
            }
        }

        /// <summary>
        /// Builds a glyph without touching the cache, and GetTextGlyphs stores the result. A
        /// decoding exception is swallowed and yields null.
        /// </summary>
        private PathBuilder CreateGlyph(string name)
        {
            PathBuilder tg = null;
            if(name != ".notdef")
            {
                int asc = -1;
                byte[] charString = fontFile.GetCharString(name, out asc);
                try
                {
                    tg = ParseCharString(charString, asc);
                }
                catch(Exception)
                {
                }
            }
            return tg;
        }

        private PathBuilder ParseCharString(byte[] aCharString, int codeId)
        {
            // A missing or empty program yields null rather than an empty PathBuilder, which the
            // callers treat as no glyph.
            if(aCharString == null || aCharString.Length == 0)
                return null;
            PathBuilder tg = new PathBuilder();
            // One operand stack and one stem counter serve the top-level program and every
            // subroutine and accent component it runs, because both are passed down through each
            // ExecuteCharString call.
            DoubleStack operators = new DoubleStack(64);
            int argumentCount = 0;
            callDepth = 0;
            ExecuteCharString(aCharString, codeId, operators, ref argumentCount, tg);
            return tg;
        }

        /// <summary>
        /// Walks the program byte by byte, pushing numbers and running operators against the shared
        /// stack and PathBuilder. Operand bytes are read without bounds checks, so a program cut
        /// short inside a number throws IndexOutOfRangeException, which the callers' catch blocks
        /// turn into a null glyph.
        /// </summary>
        private void ExecuteCharString(byte[] aCharString, int codeId, DoubleStack operators, ref int argumentCount, PathBuilder graphics)
        {
            // Lets the first stem or move operator drop a leading extra operand once. It is local
            // to this invocation, so every nested program starts with it set again.
            bool firstCall = true;
            int b0 = 0;
            double value = 0;
            for(int index = 0; index < aCharString.Length; ++index)
            {
                b0 = aCharString[index];
                // Single-byte numbers: values 32 to 246 map to b0 - 139, so 139 pushes 0, 32
                // pushes -107 and 246 pushes 107.
                if(b0 >= 32 && b0 <= 246)
                {
                    value = (double)b0 - 139;
                    operators.Push(value);
                }
                else if(b0 >= 247 && b0 <= 250)
                {
                    // Two-byte positive numbers are (b0 - 247) * 256 + b1 + 108, so 247,0 gives
                    // 108 and 250,255 gives 1131; index++ skips the consumed second byte.
                    int b1 = aCharString[index + 1];
                    value = (((b0 - 247) * 256) + b1 + 108);
                    operators.Push(value);
                    index++;
                }
                else if(b0 >= 251 && b0 <= 254)
                {
                    // Two-byte negative numbers mirror the positive form, so 251,0 gives -108 and
                    // 254,255 gives -1131.
                    int b1 = aCharString[index + 1];
                    value = -(b0 - 251) * 256 - b1 - 108;
                    operators.Push(value);
                    index++;
                }
                else
                {
                    // The remaining byte values are operators or longer numbers. Codes 2, 9, 11,
                    // 13, 15, 16 and 17, and any byte not listed, leave the stack untouched.
                    switch(b0)
                    {
                        case 2: //NA
                            break;
                        case 9: //NA
                            break;
                        case 11: //NA
                            break;
                        case 13: //NA
                            break;
                        case 15: //NA
                            break;
                        case 16: //NA
                            break;
                        case 17: //NA
                            break;
                        case 28:
                            // Reads the next two bytes as a signed big-endian 16-bit integer, so
                            // 0xFF,0x38 gives -200.
                            value = (short)((aCharString[index + 1] << 8) | aCharString[index + 2]);
                            operators.Push(value);
                            index += 2;
                            break;
                        case 255:
                            // Reads a 16.16 fixed-point value: a signed 16-bit integer part plus
                            // an unsigned 16-bit fraction over 65536. Bytes 0x00,0x01,0x80,0x00
                            // give 1.5, and index += 4 skips all four operand bytes.
                            short number = (short)((aCharString[index + 1] << 8) + aCharString[index + 2]);
                            int b2 = (aCharString[index + 3] << 8) + aCharString[index + 4];
                            value = number + (b2 / 65536f);
                            operators.Push(value);
                            index += 4;
                            break;
                        case 1:
                            HStem(operators, ref argumentCount, ref firstCall);
                            break;
                        case 3:
                            VStem(operators, ref argumentCount, ref firstCall);
                            break;
                        case 4:
                            VMoveTo(operators, graphics, ref firstCall);
                            break;
                        case 5:
                            RLineTo(operators, graphics);
                            break;
                        case 6:
                            HLineTo(operators, graphics);
                            break;
                        case 7:
                            VLineTo(operators, graphics);
                            break;
                        case 8:
                            RRCurveTo(operators, graphics);
                            break;
                        case 10:
                            CallSubroutine(codeId, operators, ref argumentCount, graphics);
                            break;
                        case 12:
                            // Code 12 is an escape. The following byte selects an arithmetic,
                            // stack or flex operator, and index++ after the inner switch consumes
                            // that byte whether or not it matched a case.
                            switch(aCharString[index + 1])
                            {
                                case 3:
                                    And(operators);
                                    break;
                                case 4:
                                    Or(operators);
                                    break;
                                case 5:
                                    Not(operators);
                                    break;
                                case 9:
                                    Abs(operators);
                                    break;
                                case 10:
                                    Add(operators);
                                    break;
                                case 11:
                                    Sub(operators);
                                    break;
                                case 12:
                                    Div(operators);
                                    break;
                                case 14:
                                    Neg(operators);
                                    break;
                                case 15:
                                    Equal(operators);
                                    break;
                                case 18:
                                    Drop(operators);
                                    break;
                                case 20:
                                    Put(operators);
                                    break;
                                case 21:
                                    Get(operators);
                                    break;
                                case 22:
                                    IfElse(operators);
                                    break;
                                case 23:
                                    PushRandom(operators);
                                    break;
                                case 24:
                                    Mul(operators);
                                    break;
                                case 26:
                                    Sqrt(operators);
                                    break;
                                case 27:
                                    Dup(operators);
                                    break;
                                case 28:
                                    Exchange(operators);
                                    break;
                                case 29:
                                    Index(operators);
                                    break;
                                case 30:
                                    Roll(operators);
                                    break;
                                case 35:
                                    Flex(operators, graphics);
                                    break;
                                case 36:
                                    HFlex1(operators, graphics);
                                    break;
                                case 37:
                                    Flex1(operators, graphics);
                                    break;
                                case 34:
                                    HFlex(operators, graphics);
                                    break;
                            }
                            index++;
                            break;
                        case 14:
                            // Composition happens only when enough operands remain; otherwise this
                            // has no effect and the loop goes on with any bytes that follow.
                            EndChar(codeId, operators, ref argumentCount, graphics);
                            break;
                        case 29:
                            CallGlobalSubroutine(codeId, operators, ref argumentCount, graphics);
                            break;
                        case 23:
                            VStem(operators, ref argumentCount, ref firstCall);
                            break;
                        case 18:
                            HStem(operators, ref argumentCount, ref firstCall);
                            break;
                        case 19:
                            // Hint and counter masks are followed by mask bytes in the program.
                            // The handler returns how many there are, and adding that to index
                            // skips them so they are not read as numbers or operators.
                            index += HintMask(operators, ref argumentCount, ref firstCall);
                            break;
                        case 20:
                            index += CounterMask(operators, ref argumentCount, ref firstCall);
                            break;
                        case 21:
                            RMoveTo(operators, graphics, ref firstCall);
                            break;
                        case 22:
                            HMoveTo(operators, graphics, ref firstCall);
                            break;
                        case 24:
                            RCurveLine(operators, graphics);
                            break;
                        case 25:
                            RLineCurve(operators, graphics);
                            break;
                        case 26:
                            VVCurveTo(operators, graphics);
                            break;
                        case 27:
                            HHCurveTo(operators, graphics);
                            break;
                        case 30:
                            VHCurveTo(operators, graphics);
                            break;
                        case 31:
                            HVCurveTo(operators, graphics);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #region Path construction (for Type 1 Font)

        /// <summary>
        /// Stem hints do not affect drawing. Their operands are only counted into argumentCount,
        /// one per pair, and HintMask and CounterMask later turn that count into a mask length. On
        /// the first stem of a program, an odd operand count means an extra leading value, which is
        /// dequeued before pairing; 5 operands drop one and count 2 stems.
        /// </summary>
        private void HStem(DoubleStack operators, ref int argumentCount, ref bool firstCall)
        {
            if(firstCall && (operators.Count % 2 == 1))
            {
                operators.Dequeue();
                firstCall = false;
            }
            while(operators.Count > 0)
            {
                argumentCount++;
                operators.Pop();
                operators.Pop();
            }
        }

        /// <summary>
        /// Works like HStem. Vertical stems add to the same argumentCount, because the mask length
        /// depends on the total of both kinds.
        /// </summary>
        private void VStem(DoubleStack operators, ref int argumentCount, ref bool firstCall)
        {
            if(firstCall && (operators.Count % 2 == 1))
            {
                operators.Dequeue();
                firstCall = false;
            }
            while(operators.Count > 0)
            {
                ++argumentCount;
                operators.Pop();
                operators.Pop();
            }
        }

        private int HintMask(DoubleStack operators, ref int argumentCount, ref bool firstCall)
        {
            // Stems given right before the mask are counted first through VStem. The mask takes
            // one byte per eight stems, rounded up: 1 to 8 stems give 1 byte, 9 to 16 give 2, and
            // no stems give 0. The stack is cleared afterwards.
            int ret = 0;
            if(operators.Count > 0)
                VStem(operators, ref argumentCount, ref firstCall);
            if(argumentCount > 0)
                ret = ((argumentCount - 1) / 8) + 1;
            operators.Clear();
            return ret;
        }

        private int CounterMask(DoubleStack operators, ref int argumentCount, ref bool firstCall)
        {
            // Computes its byte count exactly as HintMask does.
            int ret = 0;
            if(operators.Count > 0)
                VStem(operators, ref argumentCount, ref firstCall);
            if(argumentCount > 0)
                ret = ((argumentCount - 1) / 8) + 1;
            operators.Clear();
            return ret;
        }

        /// <summary> Moves the current point to a new x, y location.</summary>
        private void RMoveTo(DoubleStack operators, PathBuilder graphics, ref bool firstCall)
        {
            // On the first move, an odd operand count means a leading extra value, dropped before
            // the dx, dy pair is read. Three operands 50, 10, 20 drop 50 and move by (10, 20).
            if(firstCall && operators.Count % 2 == 1)
            {
                operators.Dequeue();
                firstCall = false;
            }
            double b0 = operators.Dequeue();
            double b1 = operators.Dequeue();
            graphics.CommitRelativeMove(b0, b1);
            operators.Clear();
        }

        /// <summary> Moves the current point to a new x, y location.</summary>
        private void HMoveTo(DoubleStack operators, PathBuilder graphics, ref bool firstCall)
        {
            // HMoveTo takes a single operand, so an extra leading value shows up as an even count:
            // operands 50, 10 drop 50 and move by (10, 0). Anything left after the move is
            // cleared.
            if(firstCall && operators.Count % 2 == 0)
            {
                operators.Dequeue();
                firstCall = false;
            }
            double b0 = operators.Dequeue();
            graphics.CommitRelativeMove(b0, 0);
            operators.Clear();
        }

        ///<summary> Moves the current point to a new x, y location.</summary>
        private void VMoveTo(DoubleStack operators, PathBuilder graphics, ref bool firstCall)
        {
            // Same parity rule as HMoveTo, but the single operand is a vertical offset.
            if(firstCall && operators.Count % 2 == 0)
            {
                operators.Dequeue();
                firstCall = false;
            }
            double b0 = operators.Dequeue();
            graphics.CommitRelativeMove(0, b0);
            operators.Clear();
        }

        /// <summary> Appends lines to the current point.</summary>
        private void RLineTo(DoubleStack operators, PathBuilder graphics)
        {
            // Each dx, dy pair adds one relative line, and a lone trailing operand is discarded by
            // Clear. Operands 10, 0, 0, 20 give lines (10, 0) then (0, 20).
            while(operators.Count >= 2)
            {
                double a = operators.Dequeue(); //x
                double a0 = operators.Dequeue(); //y
                graphics.AddRelativeLine(a, a0);
            }
            operators.Clear();
        }

        /// <summary> Appends a horizontal line of the specified length to the current point.</summary>
        private void HLineTo(DoubleStack operators, PathBuilder graphics)
        {
            // An odd count starts with a horizontal line and then alternates vertical and
            // horizontal, one line per operand: 10, 20, 30 draw (10, 0), (0, 20), (30, 0). An even
            // count alternates horizontal then vertical: 10, 20 draw (10, 0), (0, 20). After the
            // parity split, both loops always find an even number of operands left, so each pass
            // consumes exactly two.
            if(operators.Count % 2 == 1)
            {
                double b0 = operators.Dequeue();
                graphics.AddRelativeLine(b0, 0);
                while(operators.Count > 0)
                {
                    double v = operators.Dequeue();
                    graphics.AddRelativeLine(0, v);
                    b0 = operators.Dequeue();
                    graphics.AddRelativeLine(b0, 0);
                }
            }
            else
            {
                while(operators.Count > 0)
                {
                    double v = operators.Dequeue();
                    graphics.AddRelativeLine(v, 0);
                    v = operators.Dequeue();
                    graphics.AddRelativeLine(0, v);
                }
            }
        }

        /// <summary> Appends a vertical line of the specified length to the current point.</summary>
        private void VLineTo(DoubleStack operators, PathBuilder graphics)
        {
            // Mirror of HLineTo with the vertical line first: 10, 20, 30 draw (0, 10), (20, 0),
            // (0, 30).
            if(operators.Count % 2 == 1)
            {
                double v = operators.Dequeue();
                graphics.AddRelativeLine(0, v);
                while(operators.Count > 0)
                {
                    double v1 = operators.Dequeue();
                    graphics.AddRelativeLine(v1, 0);
                    v = operators.Dequeue();
                    graphics.AddRelativeLine(0, v);
                }
            }
            else
            {
                while(operators.Count > 0)
                {
                    double v = operators.Dequeue();
                    graphics.AddRelativeLine(0, v);
                    v = operators.Dequeue();
                    graphics.AddRelativeLine(v, 0);
                }
            }
        }

        /// <summary> Appends a curve to the current point.</summary>
        private void RRCurveTo(DoubleStack operators, PathBuilder graphics)
        {
            // Six operands make one curve, passed in order as three relative offset pairs to
            // AddRelativeCurve. Fewer than six leftovers are discarded.
            while(operators.Count >= 6)
            {
                double a0 = operators.Dequeue();
                double a1 = operators.Dequeue();
                double a2 = operators.Dequeue();
                double a3 = operators.Dequeue();
                double a4 = operators.Dequeue();
                double a5 = operators.Dequeue();
                graphics.AddRelativeCurve(a0, a1, a2, a3, a4, a5);
            }
            operators.Clear();
        }

        /// <summary> Appends several curves to the current point.</summary>
        private void RCurveLine(DoubleStack operators, PathBuilder graphics)
        {
            // While at least eight operands remain, six are taken as a curve; the next two then
            // form a final line. With 8 operands this gives one curve and a line; with 14, two
            // curves and a line.
            while(operators.Count >= 8)
            {
                double a0 = operators.Dequeue();
                double a1 = operators.Dequeue();
                double a2 = operators.Dequeue();
                double a3 = operators.Dequeue();
                double a4 = operators.Dequeue();
                double a5 = operators.Dequeue();
                graphics.AddRelativeCurve(a0, a1, a2, a3, a4, a5);
            }
            double v = operators.Dequeue();
            double v1 = operators.Dequeue();
            graphics.AddRelativeLine(v, v1);
            operators.Clear();
        }

        /// <summary> Appends a curve connecting two Lines.</summary>
        private void RLineCurve(DoubleStack operators, PathBuilder graphics)
        {
            // Mirrors RCurveLine: while at least eight operands remain, two form a line, and the
            // last six form one curve. With 10 operands this gives two lines and then a curve.
            while(operators.Count >= 8)
            {
                double a1 = operators.Dequeue();
                double a5 = operators.Dequeue();
                graphics.AddRelativeLine(a1, a5);
            }
            double a0 = operators.Dequeue();
            double a2 = operators.Dequeue();
            double a3 = operators.Dequeue();
            double a4 = operators.Dequeue();
            double a6 = operators.Dequeue();
            double a7 = operators.Dequeue();
            graphics.AddRelativeCurve(a0, a2, a3, a4, a6, a7);
            operators.Clear();
        }

        /// <summary> Appends a curve between the vertical endpoint tangents.</summary>
        private void VVCurveTo(DoubleStack operators, PathBuilder graphics)
        {
            double v = 0;
            // With an odd count, the extra first value becomes the horizontal offset of the first
            // control point, for the first curve only; v is reset to 0 after it is used. Each
            // group of four makes a curve whose end has no horizontal offset, so 5, 10, 20, 30, 40
            // give offsets (5, 10), (20, 30), (0, 40).
            if(operators.Count % 2 == 1)
            {
                v = operators.Dequeue();
            }
            while(operators.Count >= 4)
            {
                double a0 = operators.Dequeue();
                double a1 = operators.Dequeue();
                double a2 = operators.Dequeue();
                double a3 = operators.Dequeue();
                graphics.AddRelativeCurve(v, a0, a1, a2, 0, a3);
                v = 0;
            }
            operators.Clear();
        }

        /// <summary> Appends a curve between the horizontal endpoint tangents.</summary>
        private void HHCurveTo(DoubleStack operators, PathBuilder graphics)
        {
            double v = 0;
            // Same scheme with the axes swapped: the optional odd first value is the first control
            // point's vertical offset, and each curve ends with no vertical offset. Operands 5,
            // 10, 20, 30, 40 give (10, 5), (20, 30), (40, 0).
            if(operators.Count % 2 == 1)
            {
                v = operators.Dequeue();
            }
            while(operators.Count >= 4)
            {
                double a0 = operators.Dequeue();
                double a1 = operators.Dequeue();
                double a2 = operators.Dequeue();
                double a3 = operators.Dequeue();
                graphics.AddRelativeCurve(a0, v, a1, a2, a3, 0);
                v = 0;
            }
            operators.Clear();
        }

        /// <summary> Alternates between curves with vertical and with horizontal tangents.</summary>
        private void VHCurveTo(DoubleStack operators, PathBuilder graphics)
        {
            int count = operators.Count;
            // Counts of 4 or 5 plus a multiple of 8 start with one curve whose first offset is
            // vertical, then continue in pairs. Counts that are a multiple of 8, or one more,
            // start directly with the pairs. Any other count draws nothing and is only cleared.
            // Operands a, b, c, d give one curve (0, a), (b, c), (d, 0).
            if((((count - 4) % 8) == 0) || (((count - 4) % 8) == 1))
            {
                double v = 0;
                // A fifth operand is removed with Pop and becomes the end point's vertical offset
                // of this single curve. The checks for exactly five remaining operands inside the
                // loops do the same for the last curve of a longer run.
                if(count == 5)
                    v = operators.Pop();
                graphics.AddRelativeCurve(0, operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), v);
                while(operators.Count >= 8)
                {
                    graphics.AddRelativeCurve(operators.Dequeue(), 0, operators.Dequeue(), operators.Dequeue(), 0, operators.Dequeue());
                    v = ((operators.Count == 5) ? operators.Pop() : 0);
                    graphics.AddRelativeCurve(0, operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), v);
                }
            }
            else if((((count) % 8) == 0) || (((count) % 8) == 1))
            {
                while(operators.Count >= 8)
                {
                    graphics.AddRelativeCurve(0, operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), 0);
                    double v = ((operators.Count == 5) ? operators.Pop() : 0);
                    graphics.AddRelativeCurve(operators.Dequeue(), 0, operators.Dequeue(), operators.Dequeue(), v, operators.Dequeue());
                }
            }
            operators.Clear();
        }

        /// <summary> Alternates between curves with horizontal and with vertical tangents.</summary>
        private void HVCurveTo(DoubleStack operators, PathBuilder graphics)
        {
            int count = operators.Count;
            // Mirror of VHCurveTo: the single leading curve and the first curve of each pair begin
            // with a horizontal offset. Operands a, b, c, d give (a, 0), (b, c), (0, d), and a
            // fifth operand becomes the end point's horizontal offset.
            if((((count - 4) % 8) == 0) || (((count - 4) % 8) == 1))
            {
                double v = 0;
                if(count == 5)
                    v = operators.Pop();
                graphics.AddRelativeCurve(operators.Dequeue(), 0, operators.Dequeue(), operators.Dequeue(), v, operators.Dequeue());
                while(operators.Count >= 8)
                {
                    graphics.AddRelativeCurve(0, operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), 0);
                    v = ((operators.Count == 5) ? operators.Pop() : 0);
                    graphics.AddRelativeCurve(operators.Dequeue(), 0, operators.Dequeue(), operators.Dequeue(), v, operators.Dequeue());
                }
            }
            else if(((count % 8) == 0) || ((count % 8) == 1))
            {
                while(operators.Count >= 8)
                {
                    graphics.AddRelativeCurve(operators.Dequeue(), 0, operators.Dequeue(), operators.Dequeue(), 0, operators.Dequeue());
                    double v = ((operators.Count == 5) ? operators.Pop() : 0);
                    graphics.AddRelativeCurve(0, operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), operators.Dequeue(), v);
                }
            }
            operators.Clear();
        }

        /// <summary> Appends two Bezier curve to the current point.</summary>
        private void Flex(DoubleStack operators, PathBuilder graphics)
        {
            // Reads exactly twelve operands as two consecutive six-value curves; anything after
            // the twelfth is discarded by Clear.
            double a0 = operators.Dequeue();
            double a1 = operators.Dequeue();
            double a2 = operators.Dequeue();
            double a3 = operators.Dequeue();
            double a4 = operators.Dequeue();
            double a5 = operators.Dequeue();
            graphics.AddRelativeCurve(a0, a1, a2, a3, a4, a5);

            a0 = operators.Dequeue();
            a1 = operators.Dequeue();
            a2 = operators.Dequeue();
            a3 = operators.Dequeue();
            a4 = operators.Dequeue();
            a5 = operators.Dequeue();
            graphics.AddRelativeCurve(a0, a1, a2, a3, a4, a5);
            operators.Clear();
        }

        /// <summary>
        /// Appends a several curves with horizontal and vertical
        /// tangents at the endpoints.
        /// </summary>
        private void HFlex(DoubleStack operators, PathBuilder graphics)
        {
            // Seven operands make two curves that begin and end level. Only the middle control
            // points carry vertical offsets, a2 in the first curve and -a2 in the second, so the
            // net vertical movement is 0; with a2 = 15 the outline rises 15 and falls back 15.
            double a0 = operators.Dequeue();
            double a1 = operators.Dequeue();
            double a2 = operators.Dequeue();
            double a3 = operators.Dequeue();
            double a4 = operators.Dequeue();
            double a5 = operators.Dequeue();
            double a6 = operators.Dequeue();
            graphics.AddRelativeCurve(a0, 0, a1, a2, a3, 0);
            graphics.AddRelativeCurve(a4, 0, a5, -a2, a6, 0);
            operators.Clear();
        }

        /// <summary>
        /// Appends a line (Line 1)and Bezier curve (Curve 1) with a 
        /// homeoblastic property to the current point.
        /// </summary>
        private void Flex1(DoubleStack operators, PathBuilder graphics)
        {
            // The first ten values are five relative offset pairs shared across the two curves;
            // the eleventh, read after the sums below, supplies one coordinate of the final end
            // point.
            double a0 = operators.Dequeue();
            double a1 = operators.Dequeue();
            double a2 = operators.Dequeue();
            double a3 = operators.Dequeue();
            double a4 = operators.Dequeue();
            double a5 = operators.Dequeue();
            double a6 = operators.Dequeue();
            double a7 = operators.Dequeue();
            double a8 = operators.Dequeue();
            double a9 = operators.Dequeue();
            // The total displacement of the five point pairs decides the axis of the last value.
            // For example, sums of dx=40 and dy=5 make the final operand a horizontal offset with
            // dy -5 to return to the start height; with dx=5 and dy=40 it becomes vertical.
            double a10 = a0 + a2 + a4 + a6 + a8;
            double a11 = a1 + a3 + a5 + a7 + a9;
            double a12 = operators.Dequeue();
            double a13 = 0;
            double a14 = 0;
            // When the two absolute sums are equal, the else branch applies, so the final value is
            // taken as vertical.
            if(Math.Abs(a10) > Math.Abs(a11))
            {
                a13 = a12;
                a14 = -a11;
            }
            else
            {
                a13 = -a10;
                a14 = a12;
            }

            graphics.AddRelativeCurve(a0, a1, a2, a3, a4, a5);
            graphics.AddRelativeCurve(a6, a7, a8, a9, a13, a14);
            operators.Clear();
        }

        /// <summary>
        /// Appends a curve connecting two curves, which behave
        /// homeoblastically as a pair.
        /// </summary>
        private void HFlex1(DoubleStack operators, PathBuilder graphics)
        {
            // Nine operands make two curves. The first ends with vertical offset 0 and the second
            // starts with vertical offset 0, so the second curve's end offset -(a1 + a3 + a7)
            // cancels every rise. With a1 = 5, a3 = 10 and a7 = -3 that offset is -12, and the
            // total vertical movement is 0.
            double a0 = operators.Dequeue();
            double a1 = operators.Dequeue();
            double a2 = operators.Dequeue();
            double a3 = operators.Dequeue();
            double a4 = operators.Dequeue();
            double a5 = operators.Dequeue();
            double a6 = operators.Dequeue();
            double a7 = operators.Dequeue();
            double a8 = operators.Dequeue();
            graphics.AddRelativeCurve(a0, a1, a2, a3, a4, 0);
            graphics.AddRelativeCurve(a5, 0, a6, a7, a8, -(a1 + a3 + a7));
            operators.Clear();
        }

        /// <summary>
        /// Runs the component read from the third operand first, calls StartFigure with dx and dy,
        /// then runs the fourth operand's component. argumentCount is reset in between so the
        /// second component's hint masks are sized only from its own stems. Both components share
        /// the operand stack and together use one level of callDepth.
        /// </summary>
        private void EndChar(int codeId, DoubleStack operators, ref int argumentCount, PathBuilder graphics)
        {
            byte[] aCharString, bCharString;
            double dx, dy;
            ReadAccentComponents(operators, out aCharString, out bCharString, out dx, out dy);
            if(aCharString != null && bCharString != null && callDepth < MaxCallDepth)
            {
                callDepth++;
                try
                {
                    ExecuteCharString(bCharString, codeId, operators, ref argumentCount, graphics);
                    graphics.StartFigure(dx, dy);
                    argumentCount = 0;
                    ExecuteCharString(aCharString, codeId, operators, ref argumentCount, graphics);
                }
                finally
                {
                    callDepth--;
                }
            }
        }

        private void ReadAccentComponents(DoubleStack operators, out byte[] aCharString,
            out byte[] bCharString, out double dx, out double dy)
        {
            int aSubrIndex = 0;
            int bSubrIndex = 0;
            string aKey = string.Empty;
            string bKey = string.Empty;
            aCharString = bCharString = null;
            dx = dy = 0;
            // Fewer than four operands mean no composition. Extra leading operands are dequeued
            // until four remain, which are then read in order as dx, dy, the b code and the a
            // code.
            if(operators.Count >= 4)
            {
                while(operators.Count >= 5)
                    operators.Dequeue();
                dx = operators.Dequeue();
                dy = operators.Dequeue();
                bSubrIndex = (int)operators.Dequeue();
                aSubrIndex = (int)operators.Dequeue();
                // Each code is resolved through the StandardGlyphNames string: the search finds
                // '*', the code and '|', and the name is the text between the preceding '|' and
                // that '*'. For code 65 and a segment '|A*65|' the key is 'A'. A code with no
                // match leaves its key empty.
                int index = Type1FontGlyphSource.StandardGlyphNames.IndexOf("*" + aSubrIndex.ToString() + "|");
                if(index != -1)
                {
                    int num = Type1FontGlyphSource.StandardGlyphNames.LastIndexOf("|", index);
                    aKey = Type1FontGlyphSource.StandardGlyphNames.Substring(num + 1, index - num - 1);
                }
                index = Type1FontGlyphSource.StandardGlyphNames.IndexOf("*" + bSubrIndex.ToString() + "|");
                if(index != -1)
                {
                    int num = Type1FontGlyphSource.StandardGlyphNames.LastIndexOf("|", index);
                    bKey = Type1FontGlyphSource.StandardGlyphNames.Substring(num + 1, index - num - 1);
                }
                // The byte programs are fetched only when both names resolve; otherwise both stay
                // null and EndChar draws nothing. The index reported through asc is not used here.
                if(aKey.Length > 0 && bKey.Length > 0)
                {
                    int asc = 0;
                    aCharString = fontFile.GetCharString(aKey, out asc);
                    bCharString = fontFile.GetCharString(bKey, out asc);
                }
            }
        }

        /// <summary> Executes a local subroutine of the Type1 Font.</summary>
        private void CallSubroutine(int codeId, DoubleStack operators, ref int argumentCount, PathBuilder graphics)
        {
            // The subroutine number is popped before the depth check, so it is consumed even at
            // the limit. The caller's codeId is passed to GetLocalSubroutine with the number, and
            // a null result runs nothing.
            int subNumber = (int)operators.Pop();
            if(callDepth >= MaxCallDepth)
                return;
            byte[] charString = fontFile.GetLocalSubroutine(codeId, subNumber, true);
            if(charString != null)
            {
                callDepth++;
                try
                {
                    ExecuteCharString(charString, codeId, operators, ref argumentCount, graphics);
                }
                finally
                {
                    callDepth--;
                }
            }
        }
        /// <summary> Executes a global subroutine of the Type1 Font.</summary>
        private void CallGlobalSubroutine(int codeId, DoubleStack operators, ref int argumentCount, PathBuilder graphics)
        {
            // Same flow as CallSubroutine, except that the number goes to GetGlobalSubroutine,
            // which takes no codeId.
            int subNumber = (int)operators.Pop();
            if(callDepth >= MaxCallDepth)
                return;
            byte[] charString = fontFile.GetGlobalSubroutine(subNumber, true);
            if(charString != null)
            {
                callDepth++;
                try
                {
                    ExecuteCharString(charString, codeId, operators, ref argumentCount, graphics);
                }
                finally
                {
                    callDepth--;
                }
            }
        }

        #endregion

        #region Arithmetic Operators (for Type 2 Font)

        /// <summary>
        /// Places 1 on the stack if both v1 and v2 are not zero, else places 0 on the stack
        /// </summary>
        private void And(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            if(v1 != 0 && v2 != 0)
            {
                operators.Push(1);
                return;
            }
            operators.Push(0);
        }

        /// <summary>
        /// Places 1 on the stack if either v1 or v2 are not zero, else places 0 on the stack
        /// </summary>
        private void Or(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            if(v1 != 0 || v2 != 0)
            {
                operators.Push(1);
                return;
            }
            operators.Push(0);
        }

        /// <summary>
        /// Logical not of v. Places 1 on the stack if v is zero, else places 0
        /// </summary>
        private void Not(DoubleStack operators)
        {
            double v = operators.Pop();
            if(v != 0)
            {
                operators.Push(0);
                return;
            }
            operators.Push(1);
        }

        /// <summary>
        /// Tests if v1 equals v2. Places 1 on the stack if v1 equals v2, else places 0 on the stack
        /// </summary>
        private void Equal(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            if(v1 == v2)
            {
                operators.Push(1);
                return;
            }
            operators.Push(0);
        }

        /// <summary>
        /// if v3 &lt;= v4 then v1 is placed on the stack, else v2 is placed on the stack
        /// </summary>
        private void IfElse(DoubleStack operators)
        {
            // Operands are popped in reverse, so v1 was pushed first. Pushing 7, 9, 2, 3 leaves 7,
            // because 2 <= 3.
            double v4 = operators.Pop();
            double v3 = operators.Pop();
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            if(v3 <= v4)
            {
                operators.Push(v1);
                return;
            }
            operators.Push(v2);
        }

        /// <summary>
        /// Address in register where index is the first element of the stack and value the second is placed
        /// </summary>
        private void Put(DoubleStack operators)
        {
            // The index is on top and the value beneath it, so pushing 7 then 3 stores 7 in
            // register 3. An index outside 0 to 31 consumes both operands and stores nothing.
            int index = (int)operators.Pop();
            double value = operators.Pop();
            if(index >= 0 && index < this.registers.Length)
                registers[index] = value;
        }

        ///<summary> Recall the value in ptr address in register and place it on the stack </summary>
        private void Get(DoubleStack operators)
        {
            // An out-of-range index is consumed and nothing is pushed, so the stack ends one
            // element shorter than after a successful Get.
            int index = (int)operators.Pop();
            if(index >= 0 && index < this.registers.Length)
                operators.Push(this.registers[index]);
        }

        /// <summary> Place the absolute value of v on the stack </summary>
        private void Abs(DoubleStack operators)
        {
            double v = operators.Pop();
            operators.Push(Math.Abs(v));
        }

        /// <summary> Place the sum of v1 and v2 on the stack </summary>
        private void Add(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            operators.Push(v1 + v2);
        }

        /// <summary> Place the difference of the sum of v1 - v2 on the stack </summary>
        private void Sub(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            operators.Push(v1 - v2);
        }

        /// <summary> Place the division of v1 and v2 on the stack </summary>
        private void Div(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            // Division by zero pushes 0 instead of an infinity or NaN.
            if(v2 == 0)
            {
                operators.Push(0);
                return;
            }
            operators.Push(v1 / v2);
        }

        /// <summary> Place the negation of v on the stack </summary>
        private void Neg(DoubleStack operators)
        {
            double v = operators.Pop();
            operators.Push(-v);
        }

        /// <summary> Place a random number on the stack </summary>
        private void PushRandom(DoubleStack operators)
        {
            // A new Random is created on every call and its value is narrowed to float. A zero
            // result is replaced by 1, so the pushed value is never 0.
            Random random = new Random();
            double v = (float)random.NextDouble();
            if(v == 0)
                v = 1;
            operators.Push(v);
        }

        /// <summary> Place the product of v1 and v2 on the sack </summary>
        private void Mul(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            operators.Push(v1 * v2);
        }

        /// <summary> Place the square root of v1 on the stack </summary>
        private void Sqrt(DoubleStack operators)
        {
            double v = operators.Pop();
            // Negative inputs are clamped to 0 instead of producing NaN, and the root is narrowed
            // to float precision.
            if(v < 0)
                v = 0;
            operators.Push((float)Math.Sqrt(v));
        }

        /// <summary> Pop the top element off the stack </summary>
        private void Drop(DoubleStack operators)
        {
            operators.Pop();
        }

        /// <summary> Exchange the top two elements on the stack </summary>
        private void Exchange(DoubleStack operators)
        {
            double v2 = operators.Pop();
            double v1 = operators.Pop();
            operators.Push(v2);
            operators.Push(v1);
        }

        /// <summary> Place a copy of the element that is idx elements from the top of the stack </summary>
        private void Index(DoubleStack operators)
        {
            int index = (int)operators.Pop();
            // Reads indexer position Count - index - 1 after the index itself has been popped. A
            // negative or too-large index becomes 0, which reads position Count - 1. With three
            // values left and index 2, position 0 is copied.
            if(index < 0 || index >= operators.Count)
                index = 0;
            operators.Push(operators[operators.Count - index - 1]);
        }

        /// <summary> Rotates the top elements of the stack </summary>
        private void Roll(DoubleStack operators)
        {
            // The top value is popped as index and the next one as repeat, and both are always
            // consumed. Rotate runs only when repeat is positive, so a zero or negative repeat
            // leaves the rest of the stack unchanged.
            int index = (int)operators.Pop();
            int repeat = (int)operators.Pop();
            if(repeat > 0)
                operators.Rotate(repeat, index);
        }

        /// <summary> Place a copy of the top element on the stack </summary>
        private void Dup(DoubleStack operators)
        {
            // Pushes a copy of the value Peek returns, leaving the original in place.
            operators.Push(operators.Peek());
        }

        #endregion

        #endregion
    }
}
