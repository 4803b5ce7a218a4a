/*
 * Interprets a PDF content stream and paints it onto a GDI+ Graphics surface. Execute reads the
 * byte buffer token by token and pushes operands on a stack. When a keyword resolves to a known
 * operator, ExecuteOperator calls one handler, which pops its operands, and the stack is then
 * cleared. Graphics state lives on a stack of PdfGraphicsState objects whose bottom entry is never
 * popped, while the path being built, the current point and the text line matrix are fields shared
 * by the handlers. Form XObjects and tiling patterns are run by nested interpreters that share
 * openStreams, so a stream already being drawn is not entered again, and errors go out through the
 * Notified event, whose handler can cancel the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFRender4NET;
using GARSALIX.Components.PDFRender4NET.Exceptions;
using GARSALIX.Components.PDFView4NET;

namespace ViewerRendering
{
    internal partial class ContentInterpreter : IDisposable
    {
        /// <summary>
        /// The opacity the interpreter was created with.
        /// </summary>
        double opacity;

        /// <summary>
        /// overprint is pushed into the state before every stroke and fill and is handed on to
        /// nested form interpreters; printing decides whether an optional content group's print
        /// state or its view state can suppress a form.
        /// </summary>
        bool overprint, printing;

        /// <summary>
        /// A stack of states.
        /// </summary>
        Stack stateStack;

        /// <summary>
        /// The transform at the start of the current text line.
        /// </summary>
        PDFMatrix textLineMatrix;
        /// <summary>
        /// A currently used GDI surface.
        /// </summary>
        System.Drawing.Graphics graphics;
        /// <summary>
        /// A current position.
        /// </summary>
        double currentX;
        /// <summary>
        /// currentX and currentY hold the current point in user space; LineTo and the curve
        /// operators start their segment here, and AppendRectangle leaves the point at (x, y +
        /// height).
        /// </summary>
        double currentY;
        /// <summary>
        /// The path under construction; every painting operator and n consume it and then replace
        /// it with a new empty GraphicsPath, so each path is painted at most once.
        /// </summary>
        GraphicsPath currentPath;
        /// <summary>
        /// Set by Dispose so that a second call does nothing.
        /// </summary>
        bool disposed;
        /// <summary>
        /// A content stream.
        /// </summary>
        byte[] content;
        /// <summary>
        /// A resources dictionary.
        /// </summary>
        PdfDictionary resources;

        /// <summary>
        /// A fonts table.
        /// </summary>
        Hashtable fonts;
        /// <summary>
        /// Cache keyed by "F:" plus the font resource name; it is created per interpreter, whereas
        /// fonts is passed in, shared with nested interpreters and keyed by object id.
        /// </summary>
        Hashtable fontCache;

        /// <summary>
        /// A buffer containing individual stream operands.
        /// </summary>
        Stack operands;
        /// <summary>
        /// Copied from the Cancel flag of a raised Notified event; Execute tests it before every
        /// token and leaves the loop once it is true.
        /// </summary>
        bool cancelled;

        /// <summary>
        /// Passed to PdfFont.Load when a font dictionary is found; it is only set through
        /// SubstituteFonts, and nested form or pattern interpreters are created without it.
        /// </summary>
        Dictionary<string, string> substituteFonts;

        /// <summary>
        /// Object ids of the forms and patterns whose content is being interpreted, shared with nested interpreters.
        /// </summary>
        HashSet<long> openStreams = new HashSet<long>();

        /// <summary>
        /// Content stream parser.
        /// </summary>
        internal ContentInterpreter(byte[] buffer, PdfDictionary resources, Hashtable fonts, System.Drawing.Graphics gr, double opacity, double lineWidthOffset, bool overprint, bool printing)
        {
            this.resources = resources;
            this.content = buffer;
            this.fonts = fonts;
            this.printing = printing;
            this.overprint = overprint;
            // Operands stay as raw token bytes until a handler pops and parses them; between ID
            // and EI the stack instead holds a parsed dictionary and then the image data array.
            this.operands = new Stack(0x8);
            this.fontCache = new Hashtable();
            this.currentX = this.currentY = 0.0;
            this.currentPath = new GraphicsPath();
            this.graphics = gr;
            this.stateStack = new Stack();
            // The bottom state carries the caller's opacity as both fill and stroke alpha, plus
            // the line width offset; RestoreGraphicsState refuses to pop it, so CurrentState
            // always has an entry to return.
            PdfGraphicsState item = new PdfGraphicsState();
            item.SetLineWidthOffset(lineWidthOffset);
            item.SetFillAlpha(opacity);
            item.SetStrokeAlpha(opacity);
            this.stateStack.Push(item);
            this.cancelled = false;
            this.opacity = opacity;
        }

        /// <summary>
        /// A ref to the current render state.
        /// </summary>
        internal PdfGraphicsState CurrentState() { return (PdfGraphicsState)stateStack.Peek(); }

        /// <summary>
        /// Raised with page number -1, both for decoder error codes through RaiseNotified and for
        /// exceptions caught in Execute; a subscriber can set Cancel to stop interpreting.
        /// </summary>
        internal event EventHandler<PageRenderingEventArgs> Notified;

        /// <summary>
        /// Must be assigned before Execute for SetFont to pass the mapping to font loading.
        /// </summary>
        internal Dictionary<string, string> SubstituteFonts { set { this.substituteFonts = value; } }

        /// <summary>
        /// A method which informs interested parties, that error has happened.
        /// </summary>
        internal void RaiseNotified(Scales.ErrorCode code)
        {
            // Without a subscriber the error is dropped and cancelled keeps its value.
            if (this.Notified != null)
            {
                // Create a new event object.
                PageRenderingEventArgs e = new PageRenderingEventArgs(-1, code, "");

                // Raise the event.
                this.Notified(this, e);

                // Copying Cancel back lets the subscriber stop Execute at the next token, for
                // example after an image decoding error.
                this.cancelled = e.Cancel;
            }
        }

        /// <summary>
        /// Interprets the content stream.
        /// </summary>
        internal void Execute()
        {
            // index is the byte offset into content; ParseTokenOfType returns the offset after the
            // token through its out parameter, so each pass of the loop consumes exactly one
            // token.
            int index = 0;
            // Declared outside the try so that the exception report can name the operator that was
            // running.
            OperatorType current = OperatorType.UnknownOp;
            try
            {
                // Read the basic token.
                PdfCore.TokenKind type = PdfCore.PdfTokenizer.PeekTokenType(content, index);
                // The loop ends at the end of data or as soon as a Notified handler has cancelled.
                while (type != PdfCore.TokenKind.Ev_End_Of_Data && !cancelled)
                {
                    byte[] item = PdfCore.PdfTokenizer.ParseTokenOfType(type, content, index, out index);
                    if (type == PdfCore.TokenKind.Ev_Keyword)
                    {
                        // Handle the operation.
                        current = OperatorResolver.GetOperatorType(item);
                        // An unknown keyword is pushed like any operand and is discarded when the
                        // next known operator clears the stack.
                        if (current != OperatorType.UnknownOp)
                        {
                            // Operation handle.
                            ExecuteOperator(current);
                            // After ID the handler leaves the parsed dictionary on top of the
                            // stack; the image bytes that follow cannot be tokenized, so they are
                            // read directly and index is moved to the EI keyword, which the next
                            // pass then tokenizes.
                            if (current == OperatorType.ID)
                            {
                                // Read the image data. These are not handled in usual way.
                                PdfDictionary dictionary = (PdfDictionary)operands.Peek();
                                ReadInlineImageData(dictionary, content, ref index);
                            }
                        }
                        else
                        {
                            // fill the stack with current operand
                            operands.Push(item);
                        }
                    }
                    else if (type != PdfCore.TokenKind.Ev_Not_Intialized)
                        // This should be an operand.
                        operands.Push(item);
                    // Peek only classifies the next token; ParseTokenOfType at the top of the loop
                    // consumes it.
                    type = PdfCore.PdfTokenizer.PeekTokenType(content, index);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an unmatched Q or a Pop on an empty operand stack, ends
                // the whole stream; the report carries the message, stack trace, byte offset and
                // operator.
                if (Notified != null)
                {
                    // Raise the event.
                    var e = new PageRenderingEventArgs(-1, Scales.ErrorCode.Unknown, ex.Message + "\r\n" + ex.StackTrace + "\r\nContent stream index: " + index + "\r\nCurrent operator: " + current);
                    Notified(this, e);

                    cancelled = e.Cancel;
                }
            }
        }

        /// <summary>
        /// Finds a proper method to handle operator.
        /// </summary>
        void ExecuteOperator(OperatorType item)
        {
            // Handlers pop from the top of the stack, so the last operand written in the stream is
            // the first one read.
            switch (item)
            {
                case OperatorType.q: SaveGraphicsState(); break;
                case OperatorType.Q: RestoreGraphicsState(); break;
                case OperatorType.cm: ConcatMatrix(); break;
                case OperatorType.gs: SetExtGState(); break;
                case OperatorType.w: SetLineWidth(); break;
                case OperatorType.M: SetMiterLimit(); break;
                case OperatorType.J: SetLineCapStyle(); break;
                case OperatorType.j: SetLineJoinStyle(); break;
                case OperatorType.d: SetDash(); break;
                case OperatorType.CS: SetStrokingColorSpace(); break;
                case OperatorType.cs: SetNonStrokingColorSpace(); break;
                // The RG, K and G shortcuts push the device colour space name above the numbers;
                // the colour space handler pops it and resets the colour, then the colour handler
                // takes the remaining numbers. For example 1 0 0 RG leaves 1, 0, 0, /DeviceRGB;
                // the name is popped first, then the three components.
                case OperatorType.RG: { operands.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceRGB")); SetStrokingColorSpace(); SetStrokingColor(); } break;
                case OperatorType.K: { operands.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceCMYK")); SetStrokingColorSpace(); SetStrokingColor(); } break;
                case OperatorType.G: { operands.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceGray")); SetStrokingColorSpace(); SetStrokingColor(); } break;
                // The non-stroking shortcuts rg, k and g follow the same pattern with the
                // non-stroking handlers.
                case OperatorType.rg: { operands.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceRGB")); SetNonStrokingColorSpace(); SetNonStrokingColor(); } break;
                case OperatorType.k: { operands.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceCMYK")); SetNonStrokingColorSpace(); SetNonStrokingColor(); } break;
                case OperatorType.g: { operands.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceGray")); SetNonStrokingColorSpace(); SetNonStrokingColor(); } break;
                case OperatorType.SC: SetStrokingColor(); break;
                case OperatorType.SCN: SetStrokingColorN(); break;
                case OperatorType.sc: SetNonStrokingColor(); break;
                case OperatorType.scn: SetNonStrokingColorN(); break;
                case OperatorType.sh: PaintShading(); break;
                case OperatorType.n: EndPath(); break;
                case OperatorType.S: StrokePath(); break;
                case OperatorType.s: CloseAndStrokePath(); break;
                case OperatorType.f: FillPath(); break;
                case OperatorType.fStar: FillPathEvenOdd(); break;
                case OperatorType.B: FillAndStrokePath(); break;
                case OperatorType.BStar: FillAndStrokePathEvenOdd(); break;
                case OperatorType.b: CloseFillAndStrokePath(); break;
                case OperatorType.bStar: CloseFillAndStrokePathEvenOdd(); break;
                case OperatorType.W: ClipPath(); break;
                case OperatorType.WStar: ClipPathEvenOdd(); break;
                case OperatorType.m: MoveTo(); break;
                case OperatorType.l: LineTo(); break;
                case OperatorType.c: CurveTo(); break;
                case OperatorType.v: CurveToV(); break;
                case OperatorType.y: CurveToY(); break;
                case OperatorType.re: AppendRectangle(); break;
                case OperatorType.h: ClosePath(); break;
                case OperatorType.Do: PaintXObject(); break;

                case OperatorType.BI: BeginInlineImage(); break;
                case OperatorType.ID: BeginInlineImageData(); break;
                case OperatorType.EI: EndInlineImage(); break;

                case OperatorType.BT: BeginText(); break;
                case OperatorType.ET: EndText(); break;
                case OperatorType.Tm: SetTextMatrix(); break;
                case OperatorType.Tc: SetCharSpacing(); break;
                case OperatorType.Tw: SetWordSpacing(); break;
                case OperatorType.Tz: SetHorizontalScaling(); break;
                case OperatorType.TL: SetLeading(); break;
                case OperatorType.Ts: SetTextRise(); break;
                case OperatorType.Tr: SetTextRenderingMode(); break;
                case OperatorType.Tf: SetFont(); break;
                case OperatorType.Td: MoveTextPosition(); break;
                case OperatorType.TD: MoveTextPositionSetLeading(); break;
                case OperatorType.TStar: MoveToNextLine(); break;
                case OperatorType.Tj: ShowText(); break;
                case OperatorType.TJ: ShowTextArray(); break;
                case OperatorType.Tnl: NextLineShowText(); break;
                case OperatorType.Tnls: NextLineShowTextWithSpacing(); break;
            }
            // The inline image dictionary stays on the stack for the image data.
            if (item != OperatorType.ID)
                operands.Clear();
        }

        #region RB

        /// <summary>
        /// Saves the current graphical state. [q]
        /// </summary>
        void SaveGraphicsState()
        {
            // Save the gs.
            this.CurrentState().SetSavedGraphicsState(graphics.Save());

            // The GDI+ save token was stored on the entry that stays below the new top; Q pops the
            // top and restores the surface from the token on the entry beneath it.
            PdfGraphicsState item = new PdfGraphicsState(this.CurrentState());

            // Save the state to the stack.
            this.stateStack.Push(item);
        }
        /// <summary>
        /// Restores the graphical state from the stack. [Q]
        /// </summary>
        void RestoreGraphicsState()
        {
            // A count of 1 means only the constructor's state is left, so an unmatched Q throws
            // and Execute's catch reports it and stops the stream.
            if (this.stateStack.Count == 1) // Welformed restore operator requires two saves, because we use one initial save. We cannot allow to pop whole stack.
                throw new PdfCore.PdfException2("Invalid graphic state restore operation.");
            
            // Free the struct.
            PdfGraphicsState gs = (PdfGraphicsState)this.stateStack.Pop();
            // The popped state is disposed before the surface returns to the token saved on what
            // is now the current entry.
            gs.Dispose();
            
            // Restore the graphical state.
            graphics.Restore(this.CurrentState().GetSavedGraphicsState());
        }

        /// <summary>
        /// Operands a b c d e f are popped in reverse, filling item from index 5 down to 0. The
        /// matrix is applied in three places: the state's path matrix, the Graphics transform,
        /// where it is prepended so it acts in the current user space, and the CTM.
        /// </summary>
        void ConcatMatrix()
        {
            double[] item = new double[6];
            item[5] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[4] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[3] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[2] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[1] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[0] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());

            // Create a matrix.
            PDFMatrix cm = new PDFMatrix(item[0], item[1], item[2], item[3], item[4], item[5]);
            
            // The path matrix translation is what Fill subtracts when it positions a pattern tile.
            this.CurrentState().GetPathMatrix().Multiply(cm);
            using (Matrix miMat = cm.ToGdiMatrix())
                PdfRendering.PageRenderer.PrependTransform(graphics, miMat);
            this.CurrentState().GetCtm().Multiply(cm);
            // Resetting the text line matrix to the new CTM means a later Td starts from the
            // transformed origin.
            textLineMatrix = new PDFMatrix(this.CurrentState().GetCtm());
        }
        /// <summary>
        /// Copies stroke alpha CA, fill alpha ca, blend mode BM and transfer functions TR from a
        /// named ExtGState entry into the current state; a missing resource dictionary, ExtGState
        /// dictionary or name changes nothing.
        /// </summary>
        void SetExtGState()
        {
            string name = System.Text.Encoding.ASCII.GetString((byte[])operands.Pop());

            // Get the content of the ExtGState dictionary.
            if (resources != null)
            {
                PdfDictionary extGStates = resources.GetSubDictionary("/ExtGState", null);
                if (extGStates != null)
                {
                    PdfDictionary gs = extGStates.GetSubDictionary(name, null);
                    if (gs != null)
                    {
                        PdfGraphicsState state = CurrentState();
                        // Each key is applied only when present, so absent keys leave the current
                        // values in place.
                        if (gs["/CA"] != null)
                            state.SetStrokeAlpha(gs.GetSingle("/CA", 1.0));
                        if (gs["/ca"] != null)
                            state.SetFillAlpha(gs.GetSingle("/ca", 1.0));
                        if (gs["/BM"] != null)
                            state.SetBlendMode(gs.GetObjectText("/BM", "/Normal"));
                        if (gs["/TR"] != null)
                        {
                            // TR may be an array of functions or a single function; created
                            // functions are appended to the state's list, so a second gs adds to
                            // the functions from the first.
                            PdfArray array_ = gs["/TR"] as PdfArray;
                            if (array_ != null)
                            {
                                for (int i = 0; i < array_.Length; i++)
                                {
                                    PdfFunctions.PdfFunction function = PdfFunctions.PdfFunction.Create(array_[i]);
                                    if (function != null) state.GetFunctions().Add(function);
                                }
                            }
                            else
                            {
                                var function_ = PdfFunctions.PdfFunction.Create(gs["/TR"]);
                                if (function_ != null) state.GetFunctions().Add(function_);
                            }

                            // Colours already set are recomputed at once from their stored raw
                            // components, so the new transfer functions also affect them.
                            double[] matrix = this.CurrentState().ApplyFunctions(this.CurrentState().GetStrokeColorComponents());
                            this.CurrentState().SetStrokeColor(this.CurrentState().GetFillColorSpace().ToColor(matrix));
                            matrix = this.CurrentState().ApplyFunctions(this.CurrentState().GetFillColorComponents());
                            this.CurrentState().SetFillColor(this.CurrentState().GetStrokeColorSpace().ToColor(matrix));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Pops the colour space name. Device names build a DeviceColorSpace and reset the stroke
        /// colour to that model's default object; any other name is looked up in the /ColorSpace
        /// resources, and an unknown name leaves the space null.
        /// </summary>
        void SetStrokingColorSpace()
        {
            string item = System.Text.Encoding.ASCII.GetString((byte[])operands.Pop());
            
            PdfGraphicsState state = this.CurrentState();
            ColorSpace colorSpace = null;
            if (item == "/DeviceRGB" || item == "/DeviceCMYK" || item == "/DeviceGray")
            {
                colorSpace = new DeviceColorSpace(item);
                if (item == "/DeviceRGB")
                    state.SetStrokeColor(new RgbColor());
                if (item == "/DeviceCMYK")
                    state.SetStrokeColor(new CmykColor());
                if (item == "/DeviceGray")
                    state.SetStrokeColor(new PdfGrayColor());
            }
            else
            {
                if (resources != null)
                {
                    // Obtain the resource.
                    var colorSpaces = resources.GetSubDictionary("/ColorSpace", null);
                    if (colorSpaces != null)
                    {
                        // Obtain the object.
                        PdfObject dict = colorSpaces[item];
                        if (dict != null)
                            colorSpace = ColorSpace.CreateColorSpace("", dict);
                    }
                }
            }
            state.SetFillColorSpace(colorSpace);
        }
        void SetNonStrokingColorSpace()
        {
            string item = System.Text.Encoding.ASCII.GetString((byte[])operands.Pop());

            PdfGraphicsState state = this.CurrentState();
            ColorSpace colorSpace = null;
            if (item == "/DeviceRGB" || item == "/DeviceCMYK" || item == "/DeviceGray")
            {
                colorSpace = new DeviceColorSpace(item);
                if (item == "/DeviceRGB")
                    state.SetFillColor(new RgbColor());
                if (item == "/DeviceCMYK")
                    state.SetFillColor(new CmykColor());
                if (item == "/DeviceGray")
                    state.SetFillColor(new PdfGrayColor());
            }
            else if (item == "/Pattern")
            {
                // A bare /Pattern name builds a pattern colour space over DeviceRGB; which pattern
                // is used is decided later by scn.
                var array = new PdfArray();
                array.Add(new PdfName("/Pattern"));
                array.Add(new PdfName("/DeviceRGB"));
                colorSpace = new PatternColorSpace("", array);
            }
            else
            {
                if (resources != null)
                {
                    // Obtain the resource.
                    var colorSpaces = resources.GetSubDictionary("/ColorSpace", null);
                    if (colorSpaces != null)
                    {
                        // Obtain the object.
                        PdfObject dict = colorSpaces[item];
                        if (dict != null)
                            colorSpace = ColorSpace.CreateColorSpace("", dict);
                    }
                }
            }
            state.SetStrokeColorSpace(colorSpace);
        }

        /// <summary>
        /// Pops every remaining operand as a number and inserts each at the front so the list is
        /// back in stream order; for example 0.2 0.4 0.6 SC yields {0.2, 0.4, 0.6}. The raw
        /// components are stored before transfer functions are applied, so SetExtGState can
        /// recompute the colour from them.
        /// </summary>
        void SetStrokingColor()
        {
            ArrayList pool = new ArrayList();
            while (true)
            {
                if (operands.Count == 0)
                    break;

                double dirty = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Peek());

                operands.Pop();
                // Inserting at index 0 reverses the pop order.
                pool.Insert(0, dirty);
            }

            double[] arr = (double[])pool.ToArray(typeof(double));
            CurrentState().SetStrokeColorComponents(arr);
            arr = CurrentState().ApplyFunctions(arr);
            CurrentState().SetStrokeColor(CurrentState().GetFillColorSpace().ToColor(arr));
        }

        /// <summary>
        /// Works like SetStrokingColor, but the first non-number met from the top is taken as a
        /// pattern name. A second non-number stops the scan and is left on the stack for
        /// ExecuteOperator to clear. When a pattern name is found the stroke colour is not changed.
        /// </summary>
        void SetStrokingColorN()
        {
            ArrayList pool = new ArrayList();
            string pattern = null;
            while (true)
            {
                if (operands.Count == 0)
                    break;

                string value_ = System.Text.Encoding.ASCII.GetString((byte[])operands.Peek());
                // Invariant culture, so a decimal point parses the same in every locale; a name
                // such as /P1 fails the parse and is treated as a pattern name.
                if (double.TryParse(value_, NumberStyles.Float, CultureInfo.InvariantCulture, out double dirty))
                {
                    operands.Pop();
                    pool.Insert(0, dirty);
                }
                else
                {
                    if (pattern != null)
                        break;

                    operands.Pop();
                    pattern = value_;
                }
            }
            double[] arr = (double[])pool.ToArray(typeof(double));
            if (pattern == null)
            {
                CurrentState().SetStrokeColorComponents(arr);
                arr = CurrentState().ApplyFunctions(arr);
                CurrentState().SetStrokeColor(CurrentState().GetFillColorSpace().ToColor(arr));
            }
        }
        /// <summary>
        /// Same collection of numbers as SetStrokingColor, stored as fill components.
        /// </summary>
        void SetNonStrokingColor()
        {
            ArrayList pool = new ArrayList();
            while (true)
            {
                if (operands.Count == 0)
                    break;

                double dirty = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Peek());
                operands.Pop();
                pool.Insert(0, dirty);
            }
            double[] arr = (double[])pool.ToArray(typeof(double));
            CurrentState().SetFillColorComponents(arr);
            // A plain colour clears the pattern name; Fill looks at that name to decide whether a
            // missing pattern image means nothing is painted.
            CurrentState().SetPatternName("");
            arr = CurrentState().ApplyFunctions(arr);
            CurrentState().SetFillColor(CurrentState().GetStrokeColorSpace().ToColor(arr));
        }
        /// <summary>
        /// Collects numbers and at most one name as SetStrokingColorN does. With a name, a tiling
        /// pattern stream is rendered into a bitmap by a nested interpreter and becomes the fill
        /// colour.
        /// </summary>
        void SetNonStrokingColorN()
        {
            ArrayList pool = new ArrayList();
            string pattern = null;
            while (true)
            {
                if (operands.Count == 0)
                    break;

                string value_ = System.Text.Encoding.ASCII.GetString((byte[])operands.Peek());
                if (double.TryParse(value_, NumberStyles.Float, CultureInfo.InvariantCulture, out double dirty))
                {
                    operands.Pop();
                    pool.Insert(0, dirty);
                }
                else
                {
                    if (pattern != null)
                        break;

                    operands.Pop();
                    pattern = value_;
                }
            }
            double[] arr = (double[])pool.ToArray(typeof(double));
            // Without a pattern name this behaves like sc and returns.
            if (pattern == null)
            {
                CurrentState().SetFillColorComponents(arr);
                arr = CurrentState().ApplyFunctions(arr);
                CurrentState().SetFillColor(CurrentState().GetStrokeColorSpace().ToColor(arr));
                CurrentState().SetPatternName("");
                return;
            }

            // The name is recorded first, so when the pattern is missing, is a shading pattern or
            // is already being drawn, the fill colour keeps its previous value; if that value is
            // not a PatternColor, Fill then paints nothing.
            CurrentState().SetPatternName(pattern);
            if (resources != null)
            {
                // Obtain the resource.
                var patterns = resources.GetSubDictionary("/Pattern", null);
                if (patterns != null)
                {
                    // Obtain the object.
                    PdfStreamObject tile = patterns[pattern] as PdfStreamObject;
                    // Only stream patterns without /Shading are rendered, and openStreams stops a
                    // pattern from drawing itself through its own content.
                    if (tile != null && tile.GetDictionary()["/Shading"] == null && !openStreams.Contains(tile.GetObjectId()))
                    {
                        // Obtain the matrix and apply it before rendering the operator.
                        var matrix = new double[] { 1, 0, 0, 1, 0, 0 };
                        // Identity unless the pattern has /Matrix; the matrix is kept in the state
                        // so Fill can place and transform the tile.
                        if (tile.GetDictionary()["/Matrix"] != null)
                            matrix = (tile.GetDictionary()["/Matrix"] as PdfArray).ToDoubleArray();
                        CurrentState().SetPatternMatrix(new PDFMatrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]));
                        
                        double[] bbox = (tile.GetDictionary()["/BBox"] as PdfArray).ToDoubleArray();
                        // The pattern cell is rendered to a bitmap at screen resolution and tiled later.
                        int width = (int)(Math.Abs(bbox[2] - bbox[0]) * 96.0 / 72.0 + 0.5);
                        int height = (int)(Math.Abs(bbox[3] - bbox[1]) * 96.0 / 72.0 + 0.5);
                        
                        // The bitmap takes its resolution from the page Graphics; the cell is
                        // cleared to white, drawn in point units, and mapped from its BBox by
                        // ApplyPageRotation with rotation 0.
                        Bitmap patternImage = new Bitmap(width, height, this.graphics);
                        Graphics gfx = Graphics.FromImage(patternImage);
                        gfx.Clear(Color.White);
                        gfx.PageUnit = GraphicsUnit.Point;
                        PageGeometry.ApplyPageRotation(bbox[0], bbox[1], bbox[2], bbox[3], 0, gfx);
                        // The stream is decoded using its /Filter value and run by a nested
                        // interpreter with opacity 1, line width offset 0, overprint on and
                        // printing off.
                        byte[] buffer = StreamFilters.StreamDecoder.Decode(tile.GetRawStream(), tile.GetDictionary().GetObjectText("/Filter", ""));
                        PdfDictionary tileResources = tile.GetDictionary().GetSubDictionary("/Resources", null);
                        var render = new ContentInterpreter(buffer, tileResources, this.fonts, gfx, 1.0, 0.0, true, false);
                        // The nested interpreter shares openStreams, and the tile id is present
                        // only while it runs, so a form or pattern inside the tile that leads back
                        // to it is skipped; finally removes the id even if Execute throws.
                        render.openStreams = this.openStreams;
                        long tileId = tile.GetObjectId();
                        openStreams.Add(tileId);
                        try
                        {
                            render.Execute();
                        }
                        finally
                        {
                            openStreams.Remove(tileId);
                        }

                        // The finished cell is kept as PNG bytes in a PatternColor, and Fill
                        // builds a new bitmap from them for each fill.
                        var ms = new MemoryStream();
                        patternImage.Save(ms, ImageFormat.Png);
                        patternImage.Dispose();
                        gfx.Dispose();

                        byte[] image = ms.ToArray();
                        ms.Dispose();

                        CurrentState().SetFillColor(new PatternColor(image));
                    }
                }
            }
        }
        void PaintShading() // Shadings.
        {
            string item = System.Text.Encoding.ASCII.GetString((byte[])operands.Pop());
            if (resources != null)
            {
                // Obtain the resource.
                PdfDictionary shadings = resources.GetSubDictionary("/Shading", null);
                if (shadings != null)
                {
                    // Obtain the object.
                    PdfStreamObject shading = shadings[item] as PdfStreamObject;

                    if (shading != null)
                    {
                        int type = shading.GetDictionary().GetInt("/ShadingType", 0);
                    }
                }
            }
        }

        void SetLineWidth()
        {
            this.CurrentState().LineWidth = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
        }
        void SetMiterLimit()
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetFlatness(index);
        }
        /// <summary>
        /// The operand is truncated to int, so 1.7 selects Round; values outside 0 to 2 leave the
        /// cap unchanged.
        /// </summary>
        void SetLineCapStyle() // Line cap style.
        {
            double operand = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            switch ((int)operand)
            {
                case 0: CurrentState().SetLineCap(LineCap.Flat); break;
                case 1: CurrentState().SetLineCap(LineCap.Round); break;
                case 2: CurrentState().SetLineCap(LineCap.Square); break;
                default: break;
            }
        }
        /// <summary>
        /// Same truncation as the cap style; values outside 0 to 2 leave the join unchanged.
        /// </summary>
        void SetLineJoinStyle() // Line join style.
        {
            double operand = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            switch ((int)operand)
            {
                case 0: CurrentState().SetLineJoin(LineJoin.Miter); break;
                case 1: CurrentState().SetLineJoin(LineJoin.Round); break;
                case 2: CurrentState().SetLineJoin(LineJoin.Bevel); break;
                default: break;
            }
        }
        /// <summary>
        /// The operand below the phase is the raw array token, parsed as reals. A one-element array
        /// such as [3] becomes {3, 3}, equal dashes and gaps, while an empty array is stored as it
        /// is.
        /// </summary>
        void SetDash() // Dash style.
        {
            // Phase.
            double phase = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            byte[] item = (byte[])operands.Pop();
            double[] pattern = PdfCore.PdfTokenizer.ParseRealArray(item);

            if (pattern.Length == 1)
                pattern = new double[] { pattern[0], pattern[0] };

            CurrentState().SetDashPhase(phase);
            CurrentState().SetDashPattern(pattern);
        }

        /// <summary>
        /// Stroke without scaling the pen to the transform, as used by the path painting operators.
        /// </summary>
        void Stroke(PdfGraphicsState state, System.Drawing.Graphics gfx, GraphicsPath path) // executes the stroking operator.
        {
            Stroke(state, gfx, path, false);
        }
        /// <summary>
        /// When measurable is set, as for stroked text, the pen width follows the horizontal scale
        /// of the Graphics transform: above 1 it is divided by ten times the scale, otherwise
        /// multiplied by it. With width 1, a scale of 2 gives 0.05 and a scale of 0.5 gives 0.5.
        /// </summary>
        void Stroke(PdfGraphicsState state, System.Drawing.Graphics gfx, GraphicsPath path, bool measurable)
        {
            state.SetOverprintEnabled(this.overprint);
            Pen pen = state.CreatePen();
            // adjust pen line width based on scale factor in CTM
            if (measurable)
            {
                // The Transform getter returns a copy, which is disposed once its scale has been
                // read.
                Matrix curMatrix = gfx.Transform;
                double fScale = MatrixGeometry.GetScale(new PDFMatrix(curMatrix)).X;
                curMatrix.Dispose();

                if (fScale > 0)
                {
                    if (fScale > 1)
                        pen.Width = (float)(pen.Width / (fScale * 10));
                    else
                        pen.Width = (float)(pen.Width * fScale);
                }
            }

            RectangleF bound = path.GetBounds();
            // A path whose bounds are 0.05 units or less in both width and height is not drawn.
            if (bound.Width > 0.05 || bound.Height > 0.05)
                gfx.DrawPath(pen, path);
            pen.Dispose();
        }
        /// <summary>
        /// Non-pattern fills use the state's brush. Paths with more than two points and non-zero
        /// width and height are filled; any other path, such as a single line or a flat rectangle,
        /// is outlined with a zero-width pen so it still shows as a thin line.
        /// </summary>
        void Fill(PdfGraphicsState state, System.Drawing.Graphics gfx, GraphicsPath path) // fill operator.
        {
            state.SetOverprintEnabled(this.overprint);
            PatternColor pattern = state.GetFillColor() as PatternColor;
            if (pattern == null)
            {
                // A pattern was chosen but no image was made for it, so nothing is painted.
                if (state.GetPatternName() != "")
                    return;
                RectangleF bounds = path.GetBounds();
                if (path.PointCount > 2 && bounds.Height > 0 && bounds.Width > 0) // for complex paths
                {
                    Brush brush1 = state.GetFillBrush();
                    gfx.FillPath(brush1, path);
                    return;
                }
                // for thin or simple line segments
                Brush brush = state.GetFillBrush();
                Pen pen = new Pen(brush, 0);
                gfx.DrawPath(pen, path);
                pen.Dispose();
                return;
            }

            // The cached PNG is tiled over the path. The brush is shifted by the pattern matrix
            // offset minus the path matrix offset, and the pattern matrix without translation is
            // prepended, so the tile is scaled or rotated first and then shifted; offsets (100,
            // 50) and (20, 10) give a shift of (80, 40).
            if (pattern.PatternData != null)
            {
                // The pattern bitmap is tiled over the path.
                MemoryStream ms = new MemoryStream(pattern.PatternData);
                Bitmap bmp = new Bitmap(ms);
                TextureBrush brush = new TextureBrush(bmp, WrapMode.Tile);

                // translate it according to the pattern matrix.
                PDFMatrix patternMatrix = new PDFMatrix(state.GetPatternMatrix());
                patternMatrix.TX = 0;
                patternMatrix.TY = 0;
                var imgBaseX = state.GetPatternMatrix().TX;
                var imgBaseY = state.GetPatternMatrix().TY;
                brush.TranslateTransform((float)(imgBaseX - state.GetPathMatrix().TX), (float)(imgBaseY - state.GetPathMatrix().TY), MatrixOrder.Prepend);
                Matrix mt = patternMatrix.ToGdiMatrix();
                brush.MultiplyTransform(mt, MatrixOrder.Prepend);

                mt.Dispose();

                // The transform and state are put back after the fill, so the pattern fill leaves
                // the surface as it was.
                Matrix orig = gfx.Transform;
                var gs = gfx.Save();
                // just filling, not fill and stroke.
                gfx.FillPath(brush, path);
                gfx.Restore(gs);
                gfx.Transform = orig;

                orig.Dispose();
                brush.Dispose();
                bmp.Dispose();
                ms.Dispose();
            }
        }
        /// <summary>
        /// n discards the path without painting; a clip set by a preceding W has already been
        /// applied and stays.
        /// </summary>
        void EndPath()
        {
            this.currentPath = new GraphicsPath();
        }
        void StrokePath()
        {
            Stroke(this.CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        void CloseAndStrokePath()
        {
            currentPath.CloseFigure();
            Stroke(this.CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        void FillPath()
        {
            // Winding is the nonzero rule for f; the even-odd variants use Alternate.
            currentPath.FillMode = FillMode.Winding;
            Fill(CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        void FillPathEvenOdd() // for eofill
        {
            // Alternate is the even-odd rule.
            currentPath.FillMode = FillMode.Alternate;
            Fill(CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        /// <summary>
        /// The fill is painted before the stroke, so the outline lies over the interior.
        /// </summary>
        void FillAndStrokePath()
        {
            currentPath.FillMode = FillMode.Winding;
            Fill(CurrentState(), graphics, currentPath);
            Stroke(this.CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        void FillAndStrokePathEvenOdd() // for B*
        {
            currentPath.FillMode = FillMode.Alternate;
            Fill(CurrentState(), graphics, currentPath);
            Stroke(this.CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        /// <summary>
        /// The figure is closed before both fill and stroke, so the stroke also draws the closing
        /// edge.
        /// </summary>
        void CloseFillAndStrokePath()
        {
            currentPath.CloseFigure();
            currentPath.FillMode = FillMode.Winding;
            Fill(CurrentState(), graphics, currentPath);
            Stroke(this.CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        void CloseFillAndStrokePathEvenOdd()
        {
            currentPath.CloseFigure();
            currentPath.FillMode = FillMode.Alternate;
            Fill(CurrentState(), graphics, currentPath);
            Stroke(this.CurrentState(), graphics, currentPath);
            this.currentPath = new GraphicsPath();
        }
        /// <summary>
        /// Only paths with bounds greater than 0 and below 65536 units in both directions change
        /// the clip, which is intersected with the current one and lasts until the Graphics state
        /// is restored.
        /// </summary>
        void ClipPath() // should set the clipping path to intersection of itself and the added one.
        {
            RectangleF realRect = currentPath.GetBounds();

            if (realRect.Width < 65536 && realRect.Height < 65536 &&
                realRect.Width > 0 && realRect.Height > 0)
            {
                currentPath.FillMode = FillMode.Winding;

                graphics.Save();
                graphics.SetClip(currentPath, CombineMode.Intersect);
            }
        }
        /// <summary>
        /// Sets the even-odd rule and intersects the clip with the path regardless of its bounds.
        /// </summary>
        void ClipPathEvenOdd() // for W*
        {
            currentPath.FillMode = FillMode.Alternate;
            graphics.SetClip(currentPath, CombineMode.Intersect);
        }

        /// <summary>
        /// Pops y then x. StartFigure adds no point; the subpath's first point comes from the next
        /// segment, which starts at the stored current point.
        /// </summary>
        void MoveTo()
        {
            currentY = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            currentX = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            currentPath.StartFigure();
        }
        /// <summary>
        /// A segment shorter than 0.001 in both x and y gets its end x moved by about 0.01, giving
        /// it a non-zero length; for example 10 10 m 10 10 l adds a line from (10, 10) to (10.01,
        /// 10).
        /// </summary>
        void LineTo()
        {
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());

            double minDiff = 0.001;
            double xDiff = Math.Abs(x - currentX);
            double yDiff = Math.Abs(y - currentY);
            if (xDiff < minDiff && yDiff < minDiff)
                x += 0.009999999776482582;
            currentPath.AddLine((float)currentX, (float)currentY, (float)x, (float)y);
            currentX = x;
            currentY = y;
        }
        /// <summary>
        /// Pops the end point, then the second and first control points; the Bezier starts at the
        /// current point, which then moves to the end point.
        /// </summary>
        void CurveTo()
        {
            double y_ = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x_ = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double starty = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double startx = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            currentPath.AddBezier((float)currentX, (float)currentY, (float)startx, (float)starty, (float)x, (float)y, (float)x_, (float)y_);
            currentX = x_;
            currentY = y_;
        }
        /// <summary>
        /// Pops the second control point and the end point; the current point moves to the end
        /// point.
        /// </summary>
        void CurveToV()
        {
            // The first control point is the current point.
            double y_ = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x_ = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            currentPath.AddBezier((float)currentX, (float)currentY, (float)currentX, (float)currentY, (float)x, (float)y, (float)x_, (float)y_);
            currentX = x_;
            currentY = y_;
        }
        /// <summary>
        /// Pops the first control point and the end point, which also serves as the second control
        /// point.
        /// </summary>
        void CurveToY()
        {
            // The second control point is the end point.
            double y_ = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x_ = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            currentPath.AddBezier((float)currentX, (float)currentY, (float)x, (float)y, (float)x_, (float)y_, (float)x_, (float)y_);
            currentX = x_;
            currentY = y_;
        }
        /// <summary>
        /// Only closes the figure; currentX and currentY keep the last segment's end rather than
        /// returning to the subpath start.
        /// </summary>
        void ClosePath()
        {
            currentPath.CloseFigure();
        }
        /// <summary>
        /// Pops height, width, y and x, and adds three edges; CloseFigure adds the fourth. Negative
        /// sizes give the mirrored rectangle.
        /// </summary>
        void AppendRectangle()
        {
            double height = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double width = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());

            currentPath.StartFigure();
            currentPath.AddLine((float)x, (float)y, (float)(x + width), (float)y);
            currentPath.AddLine((float)(x + width), (float)y, (float)(x + width), (float)(y + height));
            currentPath.AddLine((float)(x + width), (float)(y + height), (float)x, (float)(y + height));
            currentPath.CloseFigure();

            // For example 0 0 10 20 re leaves the current point at (0, 20).
            currentX = x;
            currentY = y + height;
        }
        /// <summary>
        /// Names missing from /XObject, or not bound to a stream, are ignored.
        /// </summary>
        void PaintXObject()
        {
            string item = System.Text.Encoding.ASCII.GetString((byte[])operands.Pop());
            if (resources != null)
            {
                // Obtain the resource.
                var xobjects = resources.GetSubDictionary("/XObject", null);
                if (xobjects != null)
                {
                    // Obtain the object.
                    PdfStreamObject stream = xobjects[item] as PdfStreamObject;
                    if (stream != null)
                    {
                        string subtype = stream.GetDictionary().GetObjectText("/Subtype", "");
                        // Form XObjects are run as content; every other subtype goes to the image
                        // decoder.
                        if (subtype == "/Form")
                        {
                            DrawForm(stream);
                            return;
                        }
                        DrawImageXObject(item, stream);
                    }
                }
            }
        }
        /// <summary>
        /// Runs a form XObject's content in a nested interpreter on the same Graphics after the
        /// optional content check, the /Matrix transform and the /BBox clip.
        /// </summary>
        void DrawForm(PdfStreamObject item)
        {
            // A form that is already being drawn cannot contain itself.
            if (openStreams.Contains(item.GetObjectId()))
                return;

            // Optional content: an /OCG dictionary is used directly; for an /OCMD the first /OCGs
            // array entry's dictionary is used, or /OCGs itself when it is a dictionary. A print
            // state of off skips the form when printing, a view state of off skips it on screen.
            PdfDictionary oc = item.GetDictionary().GetSubDictionary("/OC", null);
            if (oc != null)
            {
                string type = oc.GetObjectText("/Type", "");
                PdfDictionary ocg = null;
                if (type == "/OCG")
                    ocg = oc;
                else if (type == "/OCMD")
                {
                    var ocgs = oc["/OCGs"] as PdfArray;
                    if (ocgs != null && ocgs.Length > 0)
                        ocg = (ocgs[0] as PdfStreamObject).GetDictionary();
                    else
                        ocg = oc.GetSubDictionary("/OCGs", null);
                }
                if (ocg != null)
                {
                    var usage = ocg.GetSubDictionary("/Usage", null);
                    if (usage != null)
                    {
                        // rendering is meant for printing
                        var print = usage.GetSubDictionary("/Print", null);
                        if (print != null)
                        {
                            var printState = print.GetObjectText("/PrintState", "");
                            // The state names are compared lower-cased, so /OFF and /Off also
                            // count.
                            if (printState.ToLower() == "/off" && this.printing)
                                return;
                        }

                        var view = usage.GetSubDictionary("/View", null);
                        if (view != null)
                        {
                            var viewState = view.GetObjectText("/ViewState", "");
                            if (viewState.ToLower() == "/off" && !this.printing)
                                return;
                        }
                    }
                }
            }

            // /BBox must be present; /Matrix defaults to identity.
            double[] bound = (item.GetDictionary()["/BBox"] as PdfArray).ToDoubleArray();
            var matrix = new double[] { 1, 0, 0, 1, 0, 0 };
            PdfArray array_ = item.GetDictionary()["/Matrix"] as PdfArray;
            if (array_ != null)
                matrix = array_.ToDoubleArray();
            byte[] buffer = StreamFilters.StreamDecoder.Decode(item.GetRawStream(), item.GetDictionary().GetObjectText("/Filter", ""));

            // The form's /Resources are combined with this interpreter's by ResourceMerger before
            // the nested run.
            PdfDictionary formResources = ResourceMerger.MergeResources(item.GetDictionary().GetSubDictionary("/Resources", null), resources);

            // Restoring this token afterwards undoes both the form matrix and the BBox clip.
            GraphicsState saved = graphics.Save();
            var formMatrix = new Matrix((float)matrix[0], (float)matrix[1], (float)matrix[2], (float)matrix[3], (float)matrix[4], (float)matrix[5]);
            PdfRendering.PageRenderer.PrependTransform(graphics, formMatrix);
            // Clipped with a path, as the annotation clip: under Mono's libgdiplus a RectangleF
            // clip under the flipped page comes out empty once intersected.
            var clip = new GraphicsPath();
            clip.AddRectangle(new RectangleF((float)bound[0], (float)bound[1], (float)(bound[2] - bound[0]), (float)(bound[3] - bound[1])));
            graphics.SetClip(clip, CombineMode.Intersect);

            // Opacity for the form: 1, or 0.5 under a /Multiply blend mode, replaced by the fill
            // alpha when that is below 1. Multiply with fill alpha 0.8 gives 0.8; Multiply with
            // alpha 1 gives 0.5.
            var formOpacity = 1.0;
            if (this.CurrentState().GetBlendMode() == "/Multiply")
                formOpacity = 0.5;
            if (this.CurrentState().GetFillAlpha() < 1)
                formOpacity = this.CurrentState().GetFillAlpha();

            // The nested interpreter receives the fonts table, line width offset, overprint,
            // printing and blend mode, but starts with its own operand stack, state stack, path
            // and font cache.
            var render = new ContentInterpreter(buffer, formResources, this.fonts, graphics, formOpacity, this.CurrentState().GetLineWidthOffset(), this.overprint, this.printing);
            render.CurrentState().SetBlendMode(this.CurrentState().GetBlendMode());
            // Sharing openStreams and adding the id only while Execute runs lets a nested form
            // reach this one's id and skip itself.
            render.openStreams = this.openStreams;
            long formId = item.GetObjectId();
            openStreams.Add(formId);
            try
            {
                render.Execute();
            }
            finally
            {
                openStreams.Remove(formId);
            }

            graphics.ResetClip();

            graphics.Restore(saved);
        }
        /// <summary>
        /// Draws an image XObject into the unit square of the current transform. A stencil mask
        /// paints its marked samples in the fill colour.
        /// </summary>
        void DrawImageXObject(string name, PdfStreamObject image)
        {
            bool isMask;
            int error;
            Bitmap bitmap;
            // The decoder is disposed right after conversion; the bitmap it returns is disposed at
            // the end of this method.
            using (Fax.ImageDecoder decoder = new Fax.ImageDecoder(image))
                bitmap = decoder.ToBitmap(out isMask, true, out error);
            // A positive error code is reported through Notified, and a bitmap that was still
            // returned is drawn.
            if (error > 0)
                RaiseNotified((Scales.ErrorCode)error);
            if (bitmap == null)
                return;
            // For an indexed stencil mask every palette entry with non-zero alpha takes the
            // current fill colour and keeps its alpha; Palette returns a copy, so it must be
            // assigned back to take effect.
            if (isMask && (bitmap.PixelFormat & PixelFormat.Indexed) != 0)
            {
                ColorPalette palette = bitmap.Palette;
                Color fill = CurrentState().GetFillColor().ToGdiColor();
                for (int i = 0; i < palette.Entries.Length; i++)
                    if (palette.Entries[i].A > 0)
                        palette.Entries[i] = Color.FromArgb(palette.Entries[i].A, fill);
                bitmap.Palette = palette;
            }
            // The destination points map the bitmap's top-left, top-right and bottom-left corners
            // to (0, 1), (1, 1) and (0, 0), so the image fills the unit square of the current
            // transform with its top row at y = 1.
            graphics.DrawImage(bitmap, new PointF[] { new PointF(0, 1), new PointF(1, 1), new PointF(0, 0) });
            bitmap.Dispose();
        }

        /// <summary>
        /// BI needs no action; its key and value tokens stay on the operand stack because
        /// ExecuteOperator only clears after a known operator and keywords like /W are operands.
        /// </summary>
        void BeginInlineImage()
        {
            // Begin inline image. The dictionary entries are collected by the ID operator.
        }
        /// <summary>
        /// When ID runs, the stack holds the tokens written between BI and ID. They are copied into
        /// one buffer in stream order, with two opening and two closing bytes and one separator
        /// after each token, and then parsed as a dictionary. For tokens /W, 8, /H, 8 the size is 4
        /// + 3 + 2 + 3 + 2 = 14.
        /// </summary>
        void BeginInlineImageData()
        {
            // Begin inline image data.

            // Get all the operators on the stack and create an inline dictionary with them.
            // This is not very nice, it requires us to use functionality from a lower level.
            object[] items = operands.ToArray();
            int size = 4; // Exclusive and inclusive bracket.
            // Stack.ToArray lists the top first, so walking from the end visits the tokens in
            // stream order.
            for (int i = items.Length - 1; i >= 0; i--)
            {
                byte[] item = (byte[])items[i];
                size += item.Length + 1; // + separator (space).
            }

            // Create a buffer.
            byte[] buffer = new byte[size];
            buffer[0] = 60;
            buffer[1] = 60;
            int index = 2;
            // The same reverse walk fills the buffer after the two opening bytes.
            for (int i = items.Length - 1; i >= 0; i--)
            {
                byte[] item = (byte[])items[i];
                Array.Copy(item, 0, buffer, index, item.Length);
                index += item.Length;
                buffer[index] = 32;
                index++;
            }
            buffer[index] = 62;
            buffer[index + 1] = 62;

            // Obtain the dictionary.
            var parser = new PdfCore.PdfDocument();
            // The buffer is parsed from offset 0 and the result is cast to a dictionary.
            PdfDictionary dictionary = (PdfDictionary)parser.ReadObject(buffer, 0, 0, true);

            // Keep the dictionary on the stack for the image data.
            operands.Clear();
            // Only the dictionary stays; ExecuteOperator skips its clear after ID, so Execute can
            // Peek it.
            operands.Push(dictionary);
        }
        /// <summary>
        /// Finds the raw bytes between ID and EI. The scan looks for EI followed by 32, 13 or 10
        /// and then checks the byte before it: a line end ends the data before that line end, a
        /// space ends it before the space, and any other byte sets exactEndIndex. When no EI is
        /// found, the data is empty.
        /// </summary>
        void ReadInlineImageData(PdfDictionary dict, byte[] buffer, ref int index)
        {
            // Obtain the filters.
            string filters = dict.GetObjectText("/Filter", "").ToLower();
            if (filters.Length == 0)
                filters = dict.GetObjectText("/F", "").ToLower();

            // isAscii only decides whether a space before EI ends the data.
            bool isAscii = filters.IndexOf("/asciidecode85") != -1 || filters.IndexOf("/a85") != -1;

            // Obtain the data.
            index++;
            if (buffer[index] == 10 && buffer[index - 1] == 13)
                index++;
            int startIndex = index;
            int endIndex = index;
            int exactEndIndex = index;
            while (index < buffer.Length - 1)
            {
                // On a match the loop breaks with index on the E of EI, so Execute's next token is
                // the EI operator.
                if (buffer[index] == 69 && buffer[index + 1] == 73 && index + 2 < buffer.Length && (buffer[index + 2] == 32 || buffer[index + 2] == 13 || buffer[index + 2] == 10)) // EI
                {
                    if (buffer[index - 1] == 10)
                    {
                        if (buffer[index - 2] == 13)
                        {
                            endIndex = index - 2;
                            break;
                        }
                        else
                        {
                            endIndex = index - 1;
                            break;
                        }
                    }
                    else if (buffer[index - 1] == 13)
                    {
                        endIndex = index - 1;
                        break;
                    }
                    else if (buffer[index - 1] == 32)
                    {
                        // Only for ASCII. We check a previous character >. If it's there, it's true.
                        if (isAscii)
                        {
                            int ii = index - 2;
                            while (PdfCore.PdfTokenizer.IsWhitespace(buffer[ii])) ii--;
                            if (buffer[ii] == 62 || buffer[ii] == 126)
                            {
                                endIndex = index - 1;
                                break;
                            }
                        }
                        else
                        {
                            endIndex = index - 1;
                            break;
                        }
                    }
                    else
                    {
                        exactEndIndex = index - 1;
                        break;
                    }
                }
                index++;
            }
            // lastIndex is the data length; when no line-end or space case set endIndex, the
            // length is taken from exactEndIndex.
            int lastIndex = endIndex - startIndex;
            if (lastIndex == 0)
                lastIndex = exactEndIndex - startIndex;
            byte[] data = new byte[lastIndex];
            Array.Copy(buffer, startIndex, data, 0, data.Length);
            // The data goes on top of the dictionary, and EI pops them in that order.
            operands.Push(data);
        }
        /// <summary>
        /// Pops the data and then the dictionary, builds a stream object and draws it like an image
        /// XObject, so inline images share the decoder, the mask recolouring and the unit-square
        /// placement.
        /// </summary>
        void EndInlineImage()
        {
            byte[] imgData = (byte[])operands.Pop();
            PdfDictionary imgDict = (PdfDictionary)operands.Pop();

            PdfStreamObject img = CreateInlineImage(imgDict, imgData);

            DrawImageXObject("EmbeddedImage", img);
        }

        /// <summary>
        /// Turns inline image keys into a stream dictionary. Abbreviated keys are read first and
        /// full keys as fallback, and only keys that are present are copied.
        /// </summary>
        PdfStreamObject CreateInlineImage(PdfDictionary dict, byte[] imgData)
        {
            PdfDictionary newDict = new PdfDictionary();

            int bpc = dict.GetInt("/BPC", -1);
            if (bpc == -1)
                bpc = dict.GetInt("/BitsPerComponent", -1);
            if (bpc != -1)
                newDict.SetInt("/BitsPerComponent", bpc);

            string colorSpaceName = dict.GetObjectText("/CS", "");
            if (colorSpaceName == "")
                colorSpaceName = dict.GetObjectText("/ColorSpace", "");
            if (colorSpaceName != "")
            {
                var isDeviceColor = false;
                // The abbreviations G, RGB and CMYK expand to device names; other names are looked
                // up in the /ColorSpace resources, or copied unresolved when no such resources
                // exist.
                if (colorSpaceName == "/G")
                {
                    colorSpaceName = "/DeviceGray";
                    isDeviceColor = true;
                }
                if (colorSpaceName == "/RGB")
                {
                    colorSpaceName = "/DeviceRGB";
                    isDeviceColor = true;
                }
                if (colorSpaceName == "/CMYK")
                {
                    colorSpaceName = "/DeviceCMYK";
                    isDeviceColor = true;
                }

                if (isDeviceColor)
                    newDict.SetName("/ColorSpace", colorSpaceName);
                else
                {
                    var colorSpaces = resources.GetSubDictionary("/ColorSpace", null);
                    if (colorSpaces != null)
                    {
                        PdfObject colorSpace = colorSpaces[colorSpaceName];
                        if (colorSpace != null)
                            newDict["/ColorSpace"] = colorSpace;
                    }
                    else
                        newDict["/ColorSpace"] = dict["/CS"] != null ? dict["/CS"] : dict["/ColorSpace"];
                }
            }

            PdfArray decodeArr = dict["/D"] as PdfArray;
            if (decodeArr == null)
                decodeArr = dict["/Decode"] as PdfArray;
            if (decodeArr != null)
                newDict["/Decode"] = decodeArr;

            PdfDictionary decodeParams = dict["/DP"] as PdfDictionary;
            if (decodeParams == null)
                decodeParams = dict["/DecodeParms"] as PdfDictionary;
            if (decodeParams != null)
                newDict["/DecodeParms"] = decodeParams;

            // Decode.
            // Filter should be a wrapper ObjectName.
            PdfObject obj = dict["/F"];
            // /F is tried before /Filter; a single name or each array entry is expanded by
            // NormalizeFilterName.
            if (obj == null)
                obj = dict["/Filter"];
            if (obj != null)
            {
                PdfName name = obj as PdfName;
                if (name != null)
                {
                    string normName = NormalizeFilterName(name.Value);
                    if (normName != null)
                        newDict["/Filter"] = new PdfName(normName);
                }
                else
                {
                    PdfArray nameArr = obj as PdfArray;
                    if (nameArr != null)
                    {
                        // Array entries are renamed in place and the same array is stored in the
                        // new dictionary.
                        for (int i = 0; i < nameArr.Length; i++)
                        {
                            name = nameArr[i] as PdfName;
                            name.Value = NormalizeFilterName(name.Value);
                        }
                        newDict["/Filter"] = nameArr;
                    }
                }
            }

            int h = dict.GetInt("/H", -1);
            if (h == -1)
                h = dict.GetInt("/Height", -1);
            if (h != -1)
                newDict.SetInt("/Height", h);

            bool im = dict.GetBool("/IM", false);
            if (!im)
                im = dict.GetBool("/ImageMask", false);
            if (im)
                newDict.SetBool("/ImageMask", im);

            int w = dict.GetInt("/W", -1);
            if (w == -1)
                w = dict.GetInt("/Width", -1);
            if (w != -1)
                newDict.SetInt("/Width", w);

            var img = new PdfStreamObject(newDict);
            img.SetRawStream(imgData);
            // Random.Next(100000000) returns 0 to 99999999, so the id lies between 1000000 and
            // 100999999.
            img.SetObjectId(1000000 + new Random().Next(100000000));
            return img;
        }
        /// <summary>
        /// Maps a full or abbreviated filter name to its full form, for example /Fl to
        /// /FlateDecode; any other name yields null.
        /// </summary>
        string NormalizeFilterName(string item)
        {
            // Normalize
            string name = null;
            if (item == "/ASCIIHexDecode" || item == "/AHx")
                name = "/ASCIIHexDecode";
            if (item == "/ASCII85Decode" || item == "/A85")
                name = "/ASCII85Decode";
            if (item == "/LZWDecode" || item == "/LZW")
                name = "/LZWDecode";
            if (item == "/FlateDecode" || item == "/Fl")
                name = "/FlateDecode";
            if (item == "/RunLengthDecode" || item == "/RL")
                name = "/RunLengthDecode";
            if (item == "/CCITTFaxDecode" || item == "/CCF")
                name = "/CCITTFaxDecode";
            if (item == "/DCTDecode" || item == "/DCT")
                name = "/DCTDecode";
            return name;
        }

        /// <summary>
        /// BT saves the Graphics state on the current entry and records the current transform as
        /// both the CTM and the text line matrix, so Tm, Td and T* start from the transform in
        /// effect at BT.
        /// </summary>
        void BeginText()
        {
            this.CurrentState().SetSavedGraphicsState(graphics.Save());
            Matrix matrix = graphics.Transform;
            this.CurrentState().SetCtm(new PDFMatrix(matrix));

            textLineMatrix = new PDFMatrix(matrix);

            matrix.Dispose();
        }
        /// <summary>
        /// ET restores the state saved by BT and then sets the transform back to the CTM, dropping
        /// every text position change; the saved token is cleared.
        /// </summary>
        void EndText()
        {
            graphics.Restore(this.CurrentState().GetSavedGraphicsState());
            Matrix ctm = this.CurrentState().GetCtm().ToGdiMatrix();
            graphics.Transform = ctm;
            ctm.Dispose();
            this.CurrentState().SetSavedGraphicsState(null);
        }
        /// <summary>
        /// Tm replaces rather than adds: the Graphics transform becomes the text matrix prepended
        /// to the CTM, and that also becomes the new line start.
        /// </summary>
        void SetTextMatrix() // Text matrix.
        {
            double[] item = new double[6];
            item[5] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[4] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[3] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[2] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[1] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            item[0] = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            // A zero a or d becomes 0.00001; for example 0 1 -1 0 0 0 Tm is stored as 0.00001 1 -1
            // 0.00001 0 0.
            if (item[0] == 0)
                item[0] = 0.000009999999747378752;
            if (item[3] == 0)
                item[3] = 0.000009999999747378752;
            this.CurrentState().SetTextMatrix(new PDFMatrix(item[0], item[1], item[2], item[3], item[4], item[5]));
            // Set whole, as in ConcatMatrix.
            Matrix mtx = this.CurrentState().GetCtm().ToGdiMatrix();
            using (Matrix step = this.CurrentState().TextMatrix.ToGdiMatrix())
                mtx.Multiply(step, MatrixOrder.Prepend);
            graphics.Transform = mtx;
            // Later Td and T* moves start from this transform.
            textLineMatrix = new PDFMatrix(mtx);
            mtx.Dispose();
        }
        /// <summary>
        /// Tc in unscaled text units; DrawOutlineText adds it to each advance as Tc times 1000
        /// divided by the font size.
        /// </summary>
        void SetCharSpacing()
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetCharSpacing(index);
        }
        void SetWordSpacing()
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetWordSpacing(index);
        }
        /// <summary>
        /// A percentage; DrawOutlineText divides it by 100, so 100 keeps glyph widths as they are.
        /// </summary>
        void SetHorizontalScaling()
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetHorizontalScaling(index);
        }
        /// <summary>
        /// Leading read by T*, ' and ".
        /// </summary>
        void SetLeading()
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetLeading(index);
        }
        /// <summary>
        /// Truncated to int and cast; DrawOutlineText paints for the fill, stroke and
        /// fill-and-stroke modes and their clip variants, and paints nothing for other modes.
        /// </summary>
        void SetTextRenderingMode() // Text rendering mode.
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetTextRenderingMode((TextRenderMode)(int)index);
        }
        /// <summary>
        /// Rise in text units; DrawOutlineText adds it to each glyph's vertical offset in
        /// thousandths.
        /// </summary>
        void SetTextRise()
        {
            double index = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            this.CurrentState().SetTextRise(index);
        }
        /// <summary>
        /// Pops size and then the resource name. The font is found in the per-interpreter cache by
        /// name, then in the shared fonts table by object id, and otherwise loaded from its
        /// dictionary; the result, even null, is cached by name.
        /// </summary>
        void SetFont() // Text font.
        {
            double size = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            string subpath = System.Text.Encoding.ASCII.GetString((byte[])operands.Pop());
            // Font.
            Fonts.PdfFont font = null;
            // Try to find the cached font.
            if (this.fontCache[("F:" + subpath)] != null)
            {
                // Obtain the font from cache.
                font = this.fontCache[("F:" + subpath)] as Fonts.PdfFont;
            }
            else
            {
                // Font is missing in cache; find it in the resources.
                var fontResources = this.resources.GetSubDictionary("/Font", null);
                if (fontResources != null)
                {
                    long id = 0L;

                    // Obtain the font.
                    PdfDictionary fontDict = fontResources[subpath] as PdfDictionary;
                    if (fontDict == null)
                    {
                        // Font is an object.
                        var fontObject = fontResources[subpath] as PdfStreamObject;
                        if (fontObject != null)
                        {
                            id = fontObject.GetObjectId();
                            fontDict = fontObject.GetDictionary();
                        }
                    }
                    // Obtain the unique number of the font.
                    string key = id.ToString(CultureInfo.InvariantCulture);
                    // A directly embedded font dictionary keeps id 0, so key "0" is never read
                    // from fonts and such a font is loaded on each cache miss.
                    if (this.fonts[key] != null && key != "0")
                        font = this.fonts[key] as Fonts.PdfFont;
                    else
                    {
                        // Font dictionaries found in the resources are loaded with the
                        // substitution map.
                        if (fontDict != null)
                        {
                            // We have got the font dictionary.
                            font = Fonts.PdfFont.Load(fontDict, true, this.substituteFonts);
                        }
                        else
                        {
                            // Default substitution mechanism will be used.
                            if (subpath == "/Arial")
                            {
                                // A name missing from /Font gets a Helvetica Type1 substitute with
                                // WinAnsiEncoding only when it is /Arial; any other missing name
                                // caches null, and DrawText then skips its text.
                                fontDict = new PdfDictionary();
                                fontDict["/BaseFont"] = new PdfName("/Helvetica");
                                fontDict["/Encoding"] = new PdfName("/WinAnsiEncoding");
                                fontDict["/Type"] = new PdfName("/Font");
                                fontDict["/Subtype"] = new PdfName("/Type1");
                            }
                            if (fontDict != null)
                                font = Fonts.PdfFont.Load(fontDict);
                        }
                        // Build a mapping between id and font.
                        if (font != null)
                            this.fonts[key] = font;
                    }
                }

                // Cache the row.
                this.fontCache[("F:" + subpath)] = font;
            }
            // Size and name are stored even when the font is null.
            this.CurrentState().SetFont(font);
            this.CurrentState().SetFontSize(size);
            this.CurrentState().SetFontResourceName(subpath);
        }

        /// <summary>
        /// Td first resets the transform to the saved line start, so each move is relative to the
        /// start of the current line, not the end of the text drawn since. After 10 0 Td and some
        /// text, 0 -12 Td lands 12 units below that line's start.
        /// </summary>
        void MoveTextPosition()
        {
            double ty = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double tx = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            // This strange creation is to stop accumulating error.
            Matrix mtx = textLineMatrix.ToGdiMatrix();
            graphics.Transform = mtx;
            mtx.Dispose();
            // The text matrix in the state is moved by the same amount, apart from the Graphics
            // transform.
            this.CurrentState().TextMatrix.Translate(tx, ty);
            graphics.TranslateTransform((float)tx, (float)ty, MatrixOrder.Prepend);
            mtx = graphics.Transform;
            textLineMatrix = new PDFMatrix(mtx);
            mtx.Dispose();
        }
        /// <summary>
        /// T* moves by (0, -leading) from the line start; with leading 14 the next line is 14 text
        /// units lower.
        /// </summary>
        void MoveToNextLine()
        {
            // This strange creation is to stop accumulating error.
            Matrix mtx = textLineMatrix.ToGdiMatrix();
            graphics.Transform = mtx;
            mtx.Dispose();
            this.CurrentState().TextMatrix.Translate(0.0, -this.CurrentState().GetLeading());
            graphics.TranslateTransform(0, (float)(-this.CurrentState().GetLeading()), MatrixOrder.Prepend);
            mtx = graphics.Transform;
            textLineMatrix = new PDFMatrix(mtx);
            mtx.Dispose();
        }
        /// <summary>
        /// TD is Td plus setting the leading to -ty.
        /// </summary>
        void MoveTextPositionSetLeading()
        {
            double ty = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double tx = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            // This strange creation is to stop accumulating error.
            Matrix mtx = textLineMatrix.ToGdiMatrix();
            graphics.Transform = mtx;
            mtx.Dispose();
            this.CurrentState().TextMatrix.Translate(tx, ty);
            graphics.TranslateTransform((float)tx, (float)ty, MatrixOrder.Prepend);
            // For example 0 -14 TD sets the leading to 14, so a following T* moves another 14
            // units down.
            this.CurrentState().SetLeading(-ty);
            mtx = graphics.Transform;
            textLineMatrix = new PDFMatrix(mtx);
            mtx.Dispose();
        }
        /// <summary>
        /// ' pops its string, moves to the next line and then shows the string.
        /// </summary>
        void NextLineShowText()
        {
            byte[] item = (byte[])operands.Pop();

            // Move the text position to the next line before drawing text.
            MoveToNextLine();

            // Draw the text.
            DrawText(item);
        }
        /// <summary>
        /// " takes word spacing, character spacing and string, popped in reverse; both spacings
        /// remain set for later text.
        /// </summary>
        void NextLineShowTextWithSpacing()
        {
            byte[] item = (byte[])operands.Pop();
            double charSpace = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());
            double wordSpace = StreamFilters.DateFormatter.ParseNumber((byte[])operands.Pop());

            this.CurrentState().SetWordSpacing(wordSpace);
            this.CurrentState().SetCharSpacing(charSpace);

            // Move the text position to the next line before drawing text.
            MoveToNextLine();

            // Draw the text.
            DrawText(item);
        }
        /// <summary>
        /// Tj normally has one string operand; an empty stack draws nothing.
        /// </summary>
        void ShowText() // Draw text
        {
            if (operands.Count > 0)
            {
                byte[] item = null;
                if (operands.Count == 1)
                {
                    // Single value.
                    item = (byte[])operands.Pop();
                }
                else
                {
                    // When several tokens are on the stack they are joined in stream order: the
                    // first token, a ')' byte, then each further token preceded by a space.
                    var joined = new MemoryStream();

                    object[] items_ = operands.ToArray();
                    for (int i = items_.Length - 1; i >= 0; i--)
                    {
                        item = (byte[])items_[i];
                        if (i == items_.Length - 1)
                        {
                            joined.Write(item, 0, item.Length);
                            joined.WriteByte((byte)')');
                        }
                        else
                        {
                            joined.WriteByte((byte)0x20);
                            joined.Write(item, 0, item.Length);
                        }
                    }
                    item = joined.ToArray();
                    joined.Dispose();
                }
                DrawText(item);
            }
        }
        /// <summary>
        /// The whole TJ array token is passed on; the drawing methods detect its leading bracket
        /// and split it.
        /// </summary>
        void ShowTextArray() // Draw text
        {
            byte[] item = (byte[])operands.Pop();
            DrawText(item);
        }

        /// <summary>
        /// Returns when no font is set or the size is zero, which GDI+ cannot use.
        /// </summary>
        void DrawText(byte[] buffer) // Text showing.
        {
            PdfGraphicsState state = this.CurrentState();
            Fonts.PdfFont font = state.GetFont();
            if (font == null || state.FontSize == 0) // GDI+ will throw exception if font size is zero.
                return;

            // The state is handed to the font program as its metrics source before glyphs are
            // read.
            font.Program.Metrics = state;

            if (font.Program is Fonts.Type3GlyphSource)
            {
                this.DrawType3Text(font, buffer);
                return;
            }

            this.DrawOutlineText(font, buffer);
        }

        /// <summary>
        /// Builds one GraphicsPath for the string in thousandths of text space. hUnit and vUnit are
        /// the pen position; each glyph is appended at that position divided by LineSpacing. The
        /// finished path is scaled by FontSize / 1000 times LineSpacing and by Tz / 100
        /// horizontally, painted according to Tr, and the Graphics transform advances by the total
        /// horizontal distance.
        /// </summary>
        void DrawOutlineText(Fonts.PdfFont font, byte[] buffer)
        {
            var state = this.CurrentState();
            const double unitsPerEm = 1000.0;

            // Boolean indicates, whether this font uses horizontal or vertical metrics.
            bool vertical = font.EncodingType == Fonts.FontType.IdentityV;

            ArrayList items = null;
            // String tokens keep a first byte that the glyph loops skip by starting at index 1; a
            // TJ array is split into its string and number tokens.
            if (buffer[0] == (byte)'[')
            {
                // TJ is used, there are special cases.
                items = PdfCore.PdfTokenizer.ParseArrayTokens(buffer);
            }
            else
            {
                items = new ArrayList();
                items.Add(buffer);
            }

            // The current glyph position, in thousandths of text space.
            double hUnit = 0;
            // Vertical writing starts the pen at (-500, -880) thousandths and moves down with each
            // glyph.
            double vUnit = 0;
            const double verticalAdvance = -1000.0;
            if (vertical)
            {
                hUnit = -500.0;
                vUnit = -880.0;
            }

            double advance = 0;
            // Glyph offsets are divided by LineSpacing because the final scale multiplies by it
            // again.
            double lineSpacing = font.Program.LineSpacing;

            var path = new GraphicsPath();

            for (int index = 0; index < items.Count; index++)
            {
                buffer = (byte[])items[index];
                // In TJ a number moves the pen back by that many thousandths: -250 adds 250 to
                // hUnit in horizontal text, or subtracts -250 from vUnit in vertical text.
                if (PdfCore.PdfTokenizer.GetTokenType(buffer) == PdfCore.TokenKind.Ev_Numerical_Value) // TJ operand.
                {
                    bool adjusted = true;
                    try
                    {
                        double move = PdfCore.PdfTokenizer.ParseReal(buffer);
                        if (vertical)
                            vUnit -= move;
                        else
                            hUnit -= move;
                    }
                    catch
                    {
                        // Not a number after all; show it as a string.
                        byte[] added = new byte[buffer.Length + 2];
                        // A token classed as numeric that ParseReal rejects gets two bytes
                        // prefixed and is drawn as a string.
                        added[0] = 35;
                        added[1] = 41;
                        Array.Copy(buffer, 0, added, 2, buffer.Length);
                        buffer = added;
                        adjusted = false;
                    }
                    if (adjusted)
                        continue;
                }
                Fonts.FontType encodingType = font.EncodingType;
                if (font.IsCid)
                {
                    // Custom-encoded CID strings are decoded from byte 1 with code page 932,
                    // re-encoded as big-endian UTF-16 after a one-byte prefix, and then treated as
                    // Unicode.
                    if (encodingType == Fonts.FontType.Custom)
                    {
                        // The string is Shift-JIS encoded; convert it to two-byte Unicode.
                        System.Text.Encoding e = System.Text.Encoding.GetEncoding(932);
                        string text = e.GetString(buffer, 1, buffer.Length - 1);
                        buffer = new byte[text.Length * 2 + 1];
                        buffer[0] = 35;
                        System.Text.Encoding.BigEndianUnicode.GetBytes(text, 0, text.Length, buffer, 1);
                        encodingType = Fonts.FontType.Unicode;
                    }
                    //Double-byte string
                    int code = 0;
                    string trace = "";
                    // Codes are big-endian byte pairs starting at byte 1; a 5-byte token gives
                    // pairs 1-2 and 3-4, while a 4-byte token gets lastIdx 3 and only pair 1-2.
                    int lastIdx = buffer.Length % 2 == 0 ? buffer.Length - 1 : buffer.Length;
                    for (int z = 1; z < lastIdx; z += 2) //According to 5.6.3, here using CID
                    {
                        advance = 0;
                        code = (buffer[z] * 256 + buffer[z + 1]);
                        // trace names the glyph for GetTextPath: the code itself as GID when there
                        // is no CIDToGIDMap, otherwise the two-byte GID read from the map at twice
                        // the code.
                        if (font.CidToGidMap == null || font.CidToGidMap.Length == 0)
                        {
                            trace = "GID:" + code.ToString(CultureInfo.InvariantCulture);
                        }
                        else if (code * 2 < font.CidToGidMap.Length)
                        {
                            int gid = (font.CidToGidMap[code * 2] * 256 + font.CidToGidMap[code * 2 + 1]);
                            trace = "CID2GID:" + gid.ToString(CultureInfo.InvariantCulture);
                        }
                        // The width comes from /W entries keyed "CID:" plus the code, else from
                        // the font program only when Tc is 0.
                        if (font.CidWidths != null)
                        {
                            string key = "CID:" + code.ToString(CultureInfo.InvariantCulture);
                            if (font.CidWidths[key] != null)
                                advance = (double)font.CidWidths[key];
                            else if (state.GetCharSpacing() == 0)
                                advance = font.Program.GetGlyphWidth(code); //Width record in font program
                        }
                        else if (state.GetCharSpacing() == 0)
                            advance = font.Program.GetGlyphWidth(code); //Width record in font program

                        // A zero width falls back to the default width DW.
                        if (advance == 0) advance = font.DefaultWidth; // There is no width stored, using DW.

                        GraphicsPath glyph = null;
                        if (encodingType != Fonts.FontType.Unicode)
                            glyph = font.Program.GetTextPath(trace, code);
                        else
                        {
                            // Unicode strings take the width and path from the character, scaled
                            // by the program's Scale.
                            advance = font.Program.GetCharWidth((char)code) / font.Program.Scale;
                            glyph = font.Program.GetCharPath((char)code);
                        }

                        // Tc in thousandths of the font size: Tc 0.5 at 10 points adds 50.
                        advance += state.GetCharSpacing() * unitsPerEm / state.FontSize;

                        if (glyph != null)
                        {
                            glyph.GetBounds();
                            // The rise is converted to thousandths like Tc; rise 2 at 10 points
                            // adds 200, divided by LineSpacing with the pen position.
                            AppendGlyph(path, glyph, hUnit / lineSpacing, state.GetTextRise() * unitsPerEm / state.FontSize / lineSpacing + vUnit / lineSpacing);
                        }
                        // Vertical CID text moves down by the cap height; horizontal text moves by
                        // the advance.
                        if (vertical) vUnit -= font.CapHeight;
                        else hUnit += advance;
                    }
                }
                else //Simple Font
                {
                    bool doublebyte = false;

                    if (buffer.Length > 2)
                    {
                        // A simple-font string whose first two data bytes are a byte order mark is
                        // decoded to text with DecodeText and drawn character by character.
                        doublebyte = ((buffer[1] == 0xFF && buffer[2] == 0xFE) || (buffer[1] == 0xFE && buffer[2] == 0xFF)); //This is for truetype font with utf16 and big endian encoding
                    }
                    if (doublebyte)
                    {
                        var t2 = new byte[buffer.Length - 1];
                        Array.Copy(buffer, 1, t2, 0, t2.Length);
                        string t3 = StreamFilters.DateFormatter.DecodeText(t2);
                        for (int y = 0; y < t3.Length; y++)
                        {
                            // The character width comes from the font program divided by Scale, or
                            // MissingWidth when it is zero.
                            advance = font.Program.GetCharWidth(t3[y]) / font.Program.Scale;
                            if (advance == 0) advance = font.MissingWidth;
                            advance += state.GetCharSpacing() * unitsPerEm / state.FontSize;
                            if (buffer[y] == 32) advance += state.GetWordSpacing() * unitsPerEm / state.FontSize;
                            GraphicsPath glyph_1 = font.Program.GetCharPath(t3[y]);
                            if (glyph_1 != null)
                            {
                                glyph_1.GetBounds();
                                AppendGlyph(path, glyph_1, hUnit / lineSpacing, state.GetTextRise() * unitsPerEm / state.FontSize / lineSpacing + vUnit / lineSpacing);
                            }
                            if (vertical) vUnit += verticalAdvance;
                            else hUnit += advance;
                        }
                    }
                    else
                    {
                        for (int x = 1; x < buffer.Length; x++)
                        {
                            // Single-byte codes take their width from /Widths divided by Scale;
                            // for width 500 and Scale 1 the pen moves 500 thousandths, 5 units at
                            // 10 points. Code 32 also adds word spacing.
                            advance = font.Widths[buffer[x]] / font.Program.Scale;
                            advance += state.GetCharSpacing() * unitsPerEm / state.FontSize;
                            if (buffer[x] == 32) advance += state.GetWordSpacing() * unitsPerEm / state.FontSize;

                            // The glyph is looked up by the encoding's entry for the code, with
                            // the code as fallback key.
                            GraphicsPath glyph_2 = font.Program.GetTextPath(font.Encoding[buffer[x]], buffer[x]);
                            if (glyph_2 != null)
                            {
                                glyph_2.GetBounds();
                                AppendGlyph(path, glyph_2, hUnit / lineSpacing, state.GetTextRise() * unitsPerEm / state.FontSize / lineSpacing + vUnit / lineSpacing);
                            }
                            if (vertical) vUnit += verticalAdvance;
                            else hUnit += advance;
                        }
                    }
                }
            }

            //Scale down to font space
            var trans = new Matrix((float)(state.FontSize / unitsPerEm * (state.GetHorizontalScaling() / 100.0) * lineSpacing), 0, 0, (float)(state.FontSize / unitsPerEm * lineSpacing), 0, 0);
            // At 12 points, Tz 100 and LineSpacing 1 the scale is 0.012, so an advance of 500
            // thousandths becomes 6 units.
            path.Transform(trans);
            trans.Dispose();
            path.FillMode = FillMode.Winding;
            // Stroked text goes through the measurable stroke, which scales the pen to the
            // transform.
            if (state.GetTextRenderingMode() == TextRenderMode.Stroke || state.GetTextRenderingMode() == TextRenderMode.StrokeClip)
                Stroke(state, graphics, path, true);
            if (state.GetTextRenderingMode() == TextRenderMode.Fill || state.GetTextRenderingMode() == TextRenderMode.FillClip)
                Fill(state, graphics, path);
            if (state.GetTextRenderingMode() == TextRenderMode.FillStroke || state.GetTextRenderingMode() == TextRenderMode.FillStrokeClip)
            {
                Fill(state, graphics, path);
                Stroke(state, graphics, path, true);
            }
            // Horizontal text then moves the Graphics transform by hUnit times FontSize / 1000
            // times Tz / 100, so the next string continues where this one ended; vertical text
            // leaves the transform as it is.
            path.Dispose();

            //TJ is different
            if (!vertical)
                graphics.TranslateTransform((float)(hUnit * (state.FontSize / unitsPerEm) * (state.GetHorizontalScaling() / 100.0)), 0, MatrixOrder.Prepend);
        }

        /// <summary>
        /// Draws Type 3 text from glyph bitmaps. The font matrix is prepended to the Graphics
        /// transform, each bitmap is drawn into a box taken from the font BBox, and the transform
        /// advances after every glyph. At the end the inverted font matrix is prepended, removing
        /// the font matrix while keeping the accumulated advances.
        /// </summary>
        void DrawType3Text(Fonts.PdfFont font, byte[] buffer)
        {
            var state = this.CurrentState();
            var type3Font = font.Program as Fonts.Type3GlyphSource;

            ArrayList items = null;
            if (buffer[0] == (byte)'[')
            {
                // TJ is used, there are special cases.
                items = PdfCore.PdfTokenizer.ParseArrayTokens(buffer);
            }
            else
            {
                items = new ArrayList();
                items.Add(buffer);
            }

            double width = 0;

            // The same matrix object is used first as is and then, after Invert, to undo itself.
            Matrix fontMatrix = new Matrix((float)type3Font.Matrix[0], (float)type3Font.Matrix[1], (float)type3Font.Matrix[2], (float)type3Font.Matrix[3], (float)type3Font.Matrix[4], (float)type3Font.Matrix[5]);
            graphics.MultiplyTransform(fontMatrix, MatrixOrder.Prepend);
            fontMatrix.Invert();

            for (int x = 0; x < items.Count; x++)
            {
                buffer = (byte[])items[x];
                if (PdfCore.PdfTokenizer.GetTokenType(buffer) == PdfCore.TokenKind.Ev_Numerical_Value) // TJ operand.
                {
                    bool adjusted = true;
                    try
                    {
                        double move = PdfCore.PdfTokenizer.ParseReal(buffer);
                        // A TJ number moves the transform by -move times FontSize / 1000 times the
                        // BBox width times Tz / 100, in font-matrix space.
                        graphics.TranslateTransform((float)(-move * state.FontSize * 0.001 * (type3Font.BBox[2] - type3Font.BBox[0]) * (state.GetHorizontalScaling() / 100.0)), 0, MatrixOrder.Prepend);
                    }
                    catch
                    {
                        // Not a number after all; show it as a string.
                        byte[] added = new byte[buffer.Length + 2];
                        added[0] = 35;
                        added[1] = 41;
                        Array.Copy(buffer, 0, added, 2, buffer.Length);
                        buffer = added;
                        adjusted = false;
                    }
                    if (adjusted)
                        continue;
                }
                for (int y = 1; y < buffer.Length; y++)
                {
                    // The glyph width in glyph space from /Widths, plus Tc and Tw scaled by
                    // LineSpacing divided by the font size.
                    width = font.Widths[buffer[y]];
                    width += state.GetCharSpacing() * type3Font.LineSpacing / state.FontSize;
                    if (buffer[y] == 32) width += state.GetWordSpacing() * type3Font.LineSpacing / state.FontSize;

                    // The bitmap is looked up by the encoding's glyph name for the code; a missing
                    // glyph still advances.
                    Bitmap glyph = type3Font.GetBitmap(font.Encoding[buffer[y]]);
                    if (glyph != null)
                    {
                        // Destination points for the bitmap's top-left, top-right and bottom-left
                        // corners, taken from the font BBox.
                        var o = new PointF((float)type3Font.BBox[0], (float)(type3Font.BBox[3] * state.FontSize));
                        var a = new PointF((float)(type3Font.BBox[2] * state.FontSize), (float)(type3Font.BBox[3] * state.FontSize));
                        var a2 = new PointF((float)type3Font.BBox[0], (float)type3Font.BBox[1]);
                        var ary = new PointF[] { o, a, a2 }; // Dest points.

                        var rect_ = new RectangleF(0, 0, glyph.Width, glyph.Height);

                        var iaSrc = new ImageAttributes();
                        // The wrap mode controls how GDI+ samples pixels at the bitmap's edges
                        // while scaling it.
                        iaSrc.SetWrapMode(WrapMode.TileFlipXY);
                        graphics.DrawImage(glyph, ary, rect_, GraphicsUnit.Pixel, iaSrc); // Main draw.
                        // Drawn repeatedly to make the glyph look stronger.
                        graphics.DrawImage(glyph, ary, rect_, GraphicsUnit.Pixel, iaSrc);
                        graphics.DrawImage(glyph, ary, rect_, GraphicsUnit.Pixel, iaSrc);
                        iaSrc.Dispose();
                    }
                    // Advances by width times font size times Tz / 100 in font-matrix space.
                    graphics.TranslateTransform((float)(width * state.FontSize * state.GetHorizontalScaling() / 100.0), 0, MatrixOrder.Prepend);
                }
            }

            // Remove the font matrix again, keeping the advance of the drawn glyphs.
            graphics.MultiplyTransform(fontMatrix, MatrixOrder.Prepend);
            // The matrix was inverted and used above, so it is only released here.
            fontMatrix.Dispose();
        }

        /// <summary>
        /// Moves the glyph path in place, copies it into the text path without joining figures, and
        /// moves it back, so the glyph object returns to its original position; null or empty
        /// glyphs are ignored.
        /// </summary>
        void AppendGlyph(GraphicsPath path, GraphicsPath glyph, double x, double y)
        {
            if (glyph == null || glyph.PointCount == 0)
                return;

            // Move the glyph to its position, add it and move it back.
            var translate = new Matrix(1, 0, 0, 1, (float)x, (float)y);
            // Transform changes the glyph's own points, which is why the reverse move below is
            // needed.
            glyph.Transform(translate);

            path.AddPath(glyph, false);

            translate = new Matrix(1, 0, 0, 1, (float)-x, (float)-y);
            glyph.Transform(translate);
        }
        #endregion

        /// <summary>
        /// Dispose all used resources.
        /// </summary>
        public void Dispose()
        {
            // Drops references and clears the font cache and operand stack; the Graphics passed in
            // is not disposed, and Execute cannot run afterwards because content and operands are
            // null.
            if (!this.disposed)
            {
                this.fontCache.Clear();
                this.fontCache = null;
                this.fonts = null;
                this.content = null;
                this.resources = null;
                this.operands.Clear();
                this.operands = null;
                this.disposed = true;
            }
        }
    }
}
