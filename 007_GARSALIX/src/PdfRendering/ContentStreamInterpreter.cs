/*
 * Interprets a PDF content stream into a list of drawing operations. The tokenizer reads the bytes
 * one token at a time, and operands pile up on a stack until an operator keyword arrives.
 * ExecuteOperator then sends the keyword to a handler that pops its own operands, updates the
 * stack of graphics states or the path being built, and may append a path, image or save/restore
 * operation to the caller's list. Form XObjects and Type 3 glyphs run in nested interpreters that
 * share the same operation list, caches and active-form list. Each operation gets a copy of the
 * graphics state, and that copy is reused until the state is marked dirty. A run ends by appending
 * an optional end marker, clearing an owned font cache and raising the completed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Globalization;
using System.Threading;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using Fax;
using ViewerRendering;
using Scales;
using Fonts;
using PdfCore;
using PdfFunctions;
using GARSALIX.Components.PDFRender4NET.Exceptions;
using PdfObject = GARSALIX.Components.PDFEngine.PDFObjects.PdfObject;
using DateFormatter = StreamFilters.DateFormatter;
using StreamDecoder = StreamFilters.StreamDecoder;
using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

namespace PdfRendering
{
    internal class ContentStreamInterpreter : IDisposable
    {
        /// <summary>
        /// Nesting count of marked-content sections since a hidden optional-content section began;
        /// zero means no hiding was started by this interpreter. When it drops back to zero,
        /// isVisible is switched back on.
        /// </summary>
        private int hiddenContentDepth;
        /// <summary>
        /// Copied into IsActive on every path and image operation, so operations recorded inside
        /// hidden optional content are still recorded but flagged inactive.
        /// </summary>
        private bool isVisible;
        /// <summary>
        /// When true, RunContentStream appends an Operator.None marker at the end. PaintForm passes
        /// false, so only the outermost run marks the end of the shared list.
        /// </summary>
        private bool appendEndMarker;
        /// <summary>
        /// Checked in the token loop condition, so setting it from another thread stops the run
        /// before the next token is read.
        /// </summary>
        internal volatile bool stopRequested;
        internal volatile bool isRunning;
        /// <summary>
        /// Bottom entry of stateStack. RestoreState refuses to pop it, so CurrentState always has a
        /// state to return.
        /// </summary>
        private PdfGraphicsState initialState;
        /// <summary>
        /// The state copy most recently handed to an operation. It is reused while the current
        /// state's IsDirty is false, so consecutive operations share one object, and PaintForm's
        /// alpha scaling relies on that sharing.
        /// </summary>
        private PdfGraphicsState lastStateSnapshot;
        private Stack<PdfGraphicsState> stateStack;
        /// <summary>
        /// Caller-owned output list. Nested form interpreters receive the same instance and append
        /// into it in drawing order.
        /// </summary>
        private List<OperatorContext> operations;
        private double currentX;
        private double currentY;
        /// <summary>
        /// Path under construction. Painting operators hand this instance to an operation and
        /// replace it with a new one, so the recorded operation keeps the only reference to the old
        /// path.
        /// </summary>
        private GraphicsPath currentPath;
        private bool disposed;
        private byte[] content;
        private PdfDictionary resources;
        /// <summary>
        /// Cross-interpreter font cache keyed by font object id or by a standard-font key (see
        /// SetFont); also passed to the pattern ContentInterpreter.
        /// </summary>
        private Hashtable sharedCache;
        /// <summary>
        /// Holds fonts loaded from stream objects, keyed by object id, and fonts built from direct
        /// dictionaries, keyed "F:" plus the resource name. Nested form interpreters share the same
        /// instance.
        /// </summary>
        private Hashtable fontCache;
        /// <summary>
        /// True only when the constructor created fontCache itself; RunContentStream clears the
        /// cache at the end only in that case.
        /// </summary>
        private bool ownsFontCache;
        /// <summary>
        /// Holds raw token bytes. Between the ID and EI operators it instead holds the inline image
        /// dictionary with the image bytes on top of it.
        /// </summary>
        private Stack operandStack;
        private bool aborted;
        private EventHandler<EventArgs> completedHandler;
        private EventHandler<PageRenderingEventArgs> messageHandler;
        private Dictionary<string, string> fontSubstitutions;
        /// <summary>
        /// Form XObjects currently being executed along this chain of nested interpreters. The list
        /// is shared by reference with each nested interpreter, so a form that paints itself
        /// directly or indirectly is skipped instead of recursing.
        /// </summary>
        private List<PdfStreamObject> activeForms = new List<PdfStreamObject>();
        /// <summary>
        /// The state stack starts with initialState as its only entry, and every operation goes
        /// into the caller's list. A null fontCache makes the interpreter create and own one.
        /// </summary>
        internal ContentStreamInterpreter(byte[] content, bool appendEndMarker, PdfDictionary resources, Hashtable sharedCache, Hashtable fontCache, PdfGraphicsState initialState, List<OperatorContext> operations, bool visible)
        {
            this.appendEndMarker = appendEndMarker;
            this.resources = resources;
            this.content = content;
            this.sharedCache = sharedCache;
            this.operandStack = new Stack(8);
            if (fontCache == null)
            {
                this.ownsFontCache = true;
                this.fontCache = new Hashtable();
            }
            else
            {
                this.ownsFontCache = false;
                this.fontCache = fontCache;
            }
            this.currentX = this.currentY = 0;
            this.currentPath = new GraphicsPath();
            this.stateStack = new Stack<PdfGraphicsState>();
            this.initialState = initialState;
            this.stateStack.Push(this.initialState);
            this.aborted = false;
            this.operations = operations;
            this.hiddenContentDepth = 0;
            this.isVisible = visible;
        }
        /// <summary>
        /// Top of stateStack. The stack is never empty, because RestoreState throws rather than pop
        /// the initial state.
        /// </summary>
        internal PdfGraphicsState CurrentState()
        {
            return this.stateStack.Peek();
        }
        /// <summary>
        /// Adds a handler without locking. The delegate is combined with the value last seen, and
        /// CompareExchange publishes it only if the field still holds that value; otherwise the
        /// loop retries with the newer value, so concurrent adds never lose a handler.
        /// </summary>
        internal void AddCompletedHandler(EventHandler<EventArgs> handler)
        {
            EventHandler<EventArgs> current = this.completedHandler;
            EventHandler<EventArgs> previous;
            do
            {
                previous = current;
                EventHandler<EventArgs> combined = (EventHandler<EventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.completedHandler, combined, previous);
            }
            while (current != previous);
        }
        /// <summary>
        /// Lock-free add for the message event, using the same compare-and-retry loop as
        /// AddCompletedHandler.
        /// </summary>
        internal void AddMessageHandler(EventHandler<PageRenderingEventArgs> handler)
        {
            EventHandler<PageRenderingEventArgs> current = this.messageHandler;
            EventHandler<PageRenderingEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<PageRenderingEventArgs> combined = (EventHandler<PageRenderingEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<EventHandler<PageRenderingEventArgs>>(ref this.messageHandler, combined, previous);
            }
            while (current != previous);
        }
        /// <summary>
        /// Lock-free removal: Delegate.Remove is applied to the value last seen and published with
        /// CompareExchange, retrying if another thread changed the field in between.
        /// </summary>
        internal void RemoveMessageHandler(EventHandler<PageRenderingEventArgs> handler)
        {
            EventHandler<PageRenderingEventArgs> current = this.messageHandler;
            EventHandler<PageRenderingEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<PageRenderingEventArgs> remaining = (EventHandler<PageRenderingEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange<EventHandler<PageRenderingEventArgs>>(ref this.messageHandler, remaining, previous);
            }
            while (current != previous);
        }
        /// <summary>
        /// Sends a message with page index -1; the message is dropped when no handler is attached.
        /// </summary>
        internal void ReportMessage(ErrorCode code, string message)
        {
            if (messageHandler != null)
                this.messageHandler(this, new PageRenderingEventArgs(-1, code, message));
        }
        /// <summary>
        /// Sets isRunning before the thread starts, so a caller that checks isRunning right after
        /// this call already sees true. The thread object is not kept, so completion is signalled
        /// only through the completed event and isRunning.
        /// </summary>
        internal void StartAsync()
        {
            this.isRunning = true;
            Thread thread = new Thread(new ThreadStart(RunContentStream));
            thread.Start();
        }
        /// <summary>
        /// Reads tokens until end of data, an abort or a stop request. Each non-comment token
        /// becomes an operand or an operator call. Inline image data is read directly from the
        /// buffer so the tokenizer never parses binary bytes. The closing steps run even after an
        /// exception.
        /// </summary>
        internal void RunContentStream()
        {
            try
            {
                isRunning = true;
                // ParseTokenOfType returns the position just past the token it read, so position
                // only moves forward.
                int position = 0;
                for (TokenKind kind = PdfTokenizer.PeekTokenType(content, position); kind != TokenKind.Ev_End_Of_Data && !aborted && !stopRequested; kind = PdfTokenizer.PeekTokenType(content, position))
                {
                    byte[] token = PdfTokenizer.ParseTokenOfType(kind, content, position, out position);
                    if (kind == TokenKind.Ev_Keyword)
                    {
                        // ParseOperator maps the keyword bytes to an Operator. Operator.None ends
                        // interpretation of this stream, and keywords it classes as Operand are
                        // kept on the stack like other operands.
                        Operator op = OperatorContext.ParseOperator(token);
                        if (op == Operator.None)
                            break;
                        if (op == Operator.Operand)
                        {
                            operandStack.Push(token);
                            continue;
                        }
                        // For ID, ExecuteOperator replaces the stack with the parsed inline
                        // dictionary and leaves it there. ReadInlineImageData then pushes the raw
                        // image bytes and moves position to the EI keyword, which pops both.
                        ExecuteOperator(op);
                        if (op == Operator.InlineImageData)
                        {
                            PdfDictionary imageDictionary = (PdfDictionary)operandStack.Peek();
                            ReadInlineImageData(imageDictionary, content, ref position);
                        }
                    }
                    else if (kind != TokenKind.Ev_Comment_EOL)
                    {
                        operandStack.Push(token);
                    }
                }
            }
            catch (Exception exception)
            {
                ReportMessage(ErrorCode.UnknownError, exception.Message);
            }
            // Appended after an exception as well, so whoever reads the list still finds the end
            // marker.
            if (this.appendEndMarker)
            {
                OperatorContext endMarker = new OperatorContext(Operator.None);
                this.operations.Add(endMarker);
            }
            isRunning = false;

            // A cache passed in by a parent is left alone here, because other interpreters share
            // it.
            if (this.ownsFontCache)
                this.fontCache.Clear();

            if (this.completedHandler != null)
                this.completedHandler(this, new EventArgs());
        }
        /// <summary>
        /// Each handler pops its own operands from the top, in reverse of their order in the
        /// stream. Operators without a case do nothing. The stack is then cleared, so extra
        /// operands never reach the next operator.
        /// </summary>
        private void ExecuteOperator(Operator op)
        {
            switch (op)
            {
                case Operator.SaveState:
                {
                    this.SaveState();
                    break;
                }
                case Operator.RestoreState:
                {
                    this.RestoreState();
                    break;
                }
                case Operator.ConcatMatrix:
                {
                    this.ConcatMatrix();
                    break;
                }
                case Operator.SetExtGState:
                {
                    this.SetExtGState();
                    break;
                }
                case Operator.SetLineWidth:
                {
                    this.SetLineWidth();
                    break;
                }
                case Operator.SetMiterLimit:
                {
                    this.SetMiterLimit();
                    break;
                }
                case Operator.SetLineCap:
                {
                    this.SetLineCap();
                    break;
                }
                case Operator.SetLineJoin:
                {
                    this.SetLineJoin();
                    break;
                }
                case Operator.SetDash:
                {
                    this.SetDash();
                    break;
                }
                case Operator.SetStrokeColorSpace:
                {
                    this.SetStrokeColorSpace();
                    break;
                }
                case Operator.SetFillColorSpace:
                {
                    this.SetFillColorSpace();
                    break;
                }
                // The colour-space handler pops the pushed name first, and SetStrokeColor then
                // takes all remaining numbers. For example, "1 0 0 RG" leaves [1 0 0 /DeviceRGB]:
                // /DeviceRGB becomes the stroke space and (1,0,0) its components.
                case Operator.SetStrokeRgb:
                {
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceRGB"));
                    this.SetStrokeColorSpace();
                    this.SetStrokeColor();
                    break;
                }
                case Operator.SetStrokeCmyk:
                {
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceCMYK"));
                    this.SetStrokeColorSpace();
                    this.SetStrokeColor();
                    break;
                }
                case Operator.SetStrokeGray:
                {
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceGray"));
                    this.SetStrokeColorSpace();
                    this.SetStrokeColor();
                    break;
                }
                case Operator.SetFillRgb:
                {
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceRGB"));
                    this.SetFillColorSpace();
                    this.SetFillColor();
                    break;
                }
                case Operator.SetFillCmyk:
                {
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceCMYK"));
                    this.SetFillColorSpace();
                    this.SetFillColor();
                    break;
                }
                case Operator.SetFillGray:
                {
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceGray"));
                    this.SetFillColorSpace();
                    this.SetFillColor();
                    break;
                }
                case Operator.SetStrokeColor:
                {
                    this.SetStrokeColor();
                    break;
                }
                case Operator.SetStrokeColorN:
                {
                    this.SetStrokeColorN();
                    break;
                }
                case Operator.SetFillColor:
                {
                    this.SetFillColor();
                    break;
                }
                case Operator.SetFillColorN:
                {
                    this.SetFillColorN();
                    break;
                }
                case Operator.PaintShading:
                {
                    this.PaintShading();
                    break;
                }
                case Operator.EndPath:
                {
                    this.EndPath();
                    break;
                }
                case Operator.Stroke:
                {
                    this.StrokePath();
                    break;
                }
                case Operator.CloseStroke:
                {
                    this.CloseAndStrokePath();
                    break;
                }
                case Operator.Fill:
                {
                    this.FillPath();
                    break;
                }
                case Operator.FillEvenOdd:
                {
                    this.FillPathEvenOdd();
                    break;
                }
                case Operator.FillStroke:
                {
                    this.FillAndStrokePath();
                    break;
                }
                case Operator.FillStrokeEvenOdd:
                {
                    this.FillAndStrokePathEvenOdd();
                    break;
                }
                case Operator.CloseFillStroke:
                {
                    this.CloseFillAndStrokePath();
                    break;
                }
                case Operator.CloseFillStrokeEvenOdd:
                {
                    this.CloseFillAndStrokePathEvenOdd();
                    break;
                }
                case Operator.Clip:
                {
                    this.ClipPath();
                    break;
                }
                case Operator.ClipEvenOdd:
                {
                    this.ClipPathEvenOdd();
                    break;
                }
                case Operator.MoveTo:
                {
                    this.MoveTo();
                    break;
                }
                case Operator.LineTo:
                {
                    this.LineTo();
                    break;
                }
                case Operator.CurveTo:
                {
                    this.CurveTo();
                    break;
                }
                case Operator.CurveToV:
                {
                    this.CurveToV();
                    break;
                }
                case Operator.CurveToY:
                {
                    this.CurveToY();
                    break;
                }
                case Operator.Rectangle:
                {
                    this.AppendRectangle();
                    break;
                }
                case Operator.ClosePath:
                {
                    this.ClosePath();
                    break;
                }
                case Operator.PaintXObject:
                {
                    this.PaintXObject();
                    break;
                }
                case Operator.BeginInlineImage:
                {
                    this.BeginInlineImage();
                    break;
                }
                case Operator.InlineImageData:
                {
                    this.ParseInlineImageDictionary();
                    break;
                }
                case Operator.EndInlineImage:
                {
                    this.EndInlineImage();
                    break;
                }
                case Operator.BeginText:
                {
                    this.BeginText();
                    break;
                }
                case Operator.EndText:
                {
                    this.EndText();
                    break;
                }
                case Operator.SetTextMatrix:
                {
                    this.SetTextMatrix();
                    break;
                }
                case Operator.SetCharSpacing:
                {
                    this.SetCharSpacing();
                    break;
                }
                case Operator.SetWordSpacing:
                {
                    this.SetWordSpacing();
                    break;
                }
                case Operator.SetHorizontalScaling:
                {
                    this.SetHorizontalScaling();
                    break;
                }
                case Operator.SetTextLeading:
                {
                    this.SetTextLeading();
                    break;
                }
                case Operator.SetTextRise:
                {
                    this.SetTextRise();
                    break;
                }
                case Operator.SetTextRenderMode:
                {
                    this.SetTextRenderMode();
                    break;
                }
                case Operator.SetFont:
                {
                    this.SetFont();
                    break;
                }
                case Operator.MoveText:
                {
                    this.MoveText();
                    break;
                }
                case Operator.MoveTextSetLeading:
                {
                    this.MoveTextSetLeading();
                    break;
                }
                case Operator.NextLine:
                {
                    this.NextLine();
                    break;
                }
                case Operator.ShowTextArray:
                {
                    this.ShowTextArray();
                    break;
                }
                case Operator.ShowText:
                {
                    this.ShowText();
                    break;
                }
                case Operator.NextLineShowText:
                {
                    this.NextLineShowText();
                    break;
                }
                case Operator.NextLineShowTextSpaced:
                {
                    this.NextLineShowTextSpaced();
                    break;
                }
                case Operator.BeginMarkedContent:
                {
                    this.BeginMarkedContent();
                    break;
                }
                case Operator.BeginMarkedContentWithProperties:
                {
                    this.BeginMarkedContentWithProperties();
                    break;
                }
                case Operator.EndMarkedContent:
                {
                    this.EndMarkedContent();
                    break;
                }
                default:
                    break;
            }
            // ID is excluded because the inline dictionary it pushes has to survive until EI pops
            // it.
            if (op != Operator.InlineImageData)
                this.operandStack.Clear();
        }
        /// <summary>
        /// Pushes a copy of the current state and records a SaveState operation, so whatever reads
        /// the list can mirror the push.
        /// </summary>
        private void SaveState()
        {
            PdfGraphicsState state = new PdfGraphicsState(this.CurrentState());
            stateStack.Push(state);
            OpcodeOperation operation = new OpcodeOperation(Operator.SaveState);
            operations.Add(operation);
        }
        /// <summary>
        /// Throws when only the initial state is left. RunContentStream catches the exception,
        /// which stops the rest of the stream.
        /// </summary>
        private void RestoreState()
        {
            if (this.stateStack.Count == 1)
                throw new PdfCore.PdfException2("Invalid graphic state restore operation.");

            PdfGraphicsState state = this.stateStack.Pop();
            // The popped state is disposed here. The restored state is marked dirty because
            // lastStateSnapshot was copied from the popped state and no longer matches.
            state.Dispose();
            this.CurrentState().IsDirty = true;
            OpcodeOperation operation = new OpcodeOperation(Operator.RestoreState);
            operations.Add(operation);
        }
        /// <summary>
        /// The six operands a b c d e f are popped in reverse, so values[5] receives f first. The
        /// result is multiplied into the current DeviceMatrix in place.
        /// </summary>
        private void ConcatMatrix()
        {
            double[] values = new double[6];
            PDFMatrix matrix;

            values[5] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[4] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[3] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[2] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[1] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[0] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            matrix = new PDFMatrix(values);
            this.CurrentState().DeviceMatrix.Multiply(matrix);
            this.CurrentState().IsDirty = true;
        }
        /// <summary>
        /// Applies the named ExtGState from the /ExtGState resources. Only /CA, /ca, /BM and /TR
        /// are read, and each is applied only when present; a missing resource or dictionary
        /// changes nothing.
        /// </summary>
        private void SetExtGState()
        {
            PdfDictionary extGStates;
            PdfDictionary extGState;
            PdfGraphicsState state;

            // The popped name keeps its leading slash and is used as the key into the /ExtGState
            // dictionary.
            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());

            if (this.resources != null)
            {
                extGStates = this.resources.GetSubDictionary("/ExtGState", null);
                if (extGStates != null)
                {
                    extGState = extGStates.GetSubDictionary(name, null);

                    if (extGState != null)
                    {
                        state = this.CurrentState();

                        if (extGState["/CA"] != null)
                            state.StrokeAlpha = extGState.GetSingle("/CA", 1d);

                        if (extGState["/ca"] != null)
                            state.FillAlpha = extGState.GetSingle("/ca", 1d);

                        if (extGState["/BM"] != null)
                            state.BlendMode = extGState.GetObjectText("/BM", "/Normal");

                        // An array adds one function per entry that PdfFunction.Create accepts,
                        // and a single function is added alone. These are appended to any transfer
                        // functions already in the state. Only the name /Identity clears the list.
                        if (extGState["/TR"] != null)
                        {
                            PdfArray transferArray = extGState["/TR"] as PdfArray;
                            if (transferArray != null)
                            {
                                for (int index = 0; index < transferArray.Length; index++)
                                {
                                    PdfFunction function = PdfFunction.Create(transferArray[index]);
                                    if (function != null)
                                        state.TransferFunctions.Add(function);
                                }
                            }
                            else
                            {
                                PdfFunction function = PdfFunction.Create(extGState["/TR"]);
                                if (function != null)
                                    state.TransferFunctions.Add(function);
                                else
                                {
                                    string transferName = extGState.GetObjectText("/TR", "/Identity");
                                    if (transferName == "/Identity")
                                        state.TransferFunctions.Clear();
                                }
                            }
                            // Recomputes both colours from the stored raw components, so the new
                            // transfer functions apply to the current colour at once instead of
                            // waiting for the next colour operator.
                            double[] values = state.TransformValues(state.StrokeColorComponents);
                            state.StrokeColor = state.StrokeColorSpace.ToColor(values);
                            values = state.TransformValues(state.FillColorComponents);
                            state.FillColor = state.FillColorSpace.ToColor(values);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The three device spaces are built directly and reset the stroke colour to a new colour
        /// of that space. Any other name is looked up in the /ColorSpace resources, and when the
        /// lookup fails the stored colour space becomes null.
        /// </summary>
        private void SetStrokeColorSpace()
        {
            ColorSpace colorSpace;
            PdfDictionary colorSpaces;
            PdfGraphicsState state;

            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            state = this.CurrentState();
            colorSpace = null;

            if ((name == "/DeviceRGB") || (name == "/DeviceCMYK") || (name == "/DeviceGray"))
            {
                colorSpace = new DeviceColorSpace(name);

                if (name == "/DeviceRGB")
                    state.StrokeColor = new RgbColor();
                if (name == "/DeviceCMYK")
                    state.StrokeColor = new CmykColor();
                if (name == "/DeviceGray")
                    state.StrokeColor = new PdfGrayColor();
            }
            else
            {
                if (resources != null)
                {
                    colorSpaces = this.resources.GetSubDictionary("/ColorSpace", null);
                    if (colorSpaces != null)
                    {
                        PdfObject colorSpaceObject = colorSpaces[name];
                        if (colorSpaceObject != null)
                            colorSpace = ColorSpace.CreateColorSpace("", colorSpaceObject);
                    }
                }
            }
            state.StrokeColorSpace = colorSpace;
        }
        /// <summary>
        /// Works like SetStrokeColorSpace. A bare /Pattern name also gets a pattern colour space
        /// built over DeviceRGB from the array [/Pattern /DeviceRGB].
        /// </summary>
        private void SetFillColorSpace()
        {
            ColorSpace colorSpace;
            PdfDictionary colorSpaces;
            PdfGraphicsState state;

            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());

            state = this.CurrentState();
            colorSpace = null;

            if ((name == "/DeviceRGB") || (name == "/DeviceCMYK") || (name == "/DeviceGray"))
            {
                colorSpace = new DeviceColorSpace(name);

                if (name == "/DeviceRGB")
                    state.FillColor = new RgbColor();
                if (name == "/DeviceCMYK")
                    state.FillColor = new CmykColor();
                if (name == "/DeviceGray")
                    state.FillColor = new PdfGrayColor();
            }
            else
            {
                if (name == "/Pattern")
                {
                    PdfArray patternSpace = new PdfArray();
                    patternSpace.Add(new PdfName("/Pattern"));
                    patternSpace.Add(new PdfName("/DeviceRGB"));
                    colorSpace = new PatternColorSpace("", patternSpace);
                }
                else
                {
                    if (resources != null)
                    {
                        colorSpaces = this.resources.GetSubDictionary("/ColorSpace", null);
                        if (colorSpaces != null)
                        {
                            PdfObject colorSpaceObject = colorSpaces[name];
                            if (colorSpaceObject != null)
                                colorSpace = ColorSpace.CreateColorSpace("", colorSpaceObject);
                        }
                    }
                }
            }
            state.FillColorSpace = colorSpace;
        }
        /// <summary>
        /// Pops every operand and inserts each one at the front, restoring stream order. For "0.2
        /// 0.4 0.6 SC" the pops yield 0.6, 0.4, 0.2 and the list ends as [0.2, 0.4, 0.6].
        /// </summary>
        private void SetStrokeColor()
        {
            ArrayList components = new ArrayList();
            while (true)
            {
                if (operandStack.Count == 0)
                    break;

                double value = DateFormatter.ParseNumber((byte[])this.operandStack.Peek());
                this.operandStack.Pop();
                components.Insert(0, value);
            }
            double[] values = ((double[])components.ToArray(typeof(double)));
            // The raw components are kept so SetExtGState can redo the conversion when transfer
            // functions change. The colour itself comes from the transformed values.
            this.CurrentState().StrokeColorComponents = values;
            values = this.CurrentState().TransformValues(values);
            this.CurrentState().StrokeColor = this.CurrentState().StrokeColorSpace.ToColor(values);
        }
        /// <summary>
        /// Scans down from the top of the stack. Numeric tokens become components, the first
        /// non-numeric token is taken as a pattern name, and a second non-numeric token ends the
        /// scan.
        /// </summary>
        private void SetStrokeColorN()
        {
            ArrayList components = new ArrayList();
            string patternName = null;
            while (true)
            {
                if (operandStack.Count == 0)
                    break;

                string operand = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Peek());
                double value;
                // The token is tested as text with invariant culture, so a name such as /P1 fails
                // to parse and is treated as the pattern name.
                if (double.TryParse(operand, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    this.operandStack.Pop();
                    components.Insert(0, value);
                    continue;
                }
                if (patternName != null)
                    break;
                this.operandStack.Pop();
                patternName = operand;
            }
            double[] values = ((double[])components.ToArray(typeof(double)));
            // With a pattern name, for example "0.5 /P1 SCN", the stroke colour and its components
            // are left unchanged.
            if (patternName == null)
            {
                this.CurrentState().StrokeColorComponents = values;
                values = this.CurrentState().TransformValues(values);
                this.CurrentState().StrokeColor = this.CurrentState().StrokeColorSpace.ToColor(values);
            }
        }
        private void SetFillColor()
        {
            ArrayList components = new ArrayList();
            while (true)
            {
                if (operandStack.Count == 0)
                    break;

                double value = DateFormatter.ParseNumber((byte[])this.operandStack.Peek());

                this.operandStack.Pop();
                components.Insert(0, value);
            }
            double[] values = (double[])components.ToArray(typeof(double));

            this.CurrentState().FillColorComponents = values;
            // Clears PatternName, so a later solid fill no longer carries the pattern set by
            // SetFillColorN.
            this.CurrentState().PatternName = "";
            values = this.CurrentState().TransformValues(values);
            this.CurrentState().FillColor = this.CurrentState().FillColorSpace.ToColor(values);
        }
        /// <summary>
        /// Same operand scan as SetStrokeColorN. Without a pattern name it sets a plain fill
        /// colour. With one, it stores the name and, for a stream pattern with no /Shading entry,
        /// renders one tile into a bitmap that becomes the fill colour.
        /// </summary>
        private void SetFillColorN()
        {
            ArrayList components = new ArrayList();
            string patternName = null;
            while (true)
            {
                if (operandStack.Count == 0)
                    break;

                string operand = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Peek());
                double value;
                if (double.TryParse(operand, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    this.operandStack.Pop();
                    components.Insert(0, value);
                    continue;
                }
                if (patternName != null)
                    break;
                this.operandStack.Pop();
                patternName = operand;
            }
            double[] values = ((double[])components.ToArray(typeof(double)));
            if (patternName == null)
            {
                this.CurrentState().FillColorComponents = values;
                values = this.CurrentState().TransformValues(values);
                this.CurrentState().FillColor = this.CurrentState().FillColorSpace.ToColor(values);
                this.CurrentState().PatternName = "";
            }
            else
            {
                CurrentState().PatternName = patternName;
                if (resources != null)
                {
                    PdfDictionary patterns = resources.GetSubDictionary("/Pattern", null);
                    if (patterns != null)
                    {
                        PdfStreamObject pattern = patterns[patternName] as PdfStreamObject;
                        if (pattern != null && pattern.GetDictionary()["/Shading"] == null)
                        {
                            // /Matrix defaults to the identity and is stored as ShadingMatrix. The
                            // state is marked dirty so the next operation takes a new snapshot
                            // holding it.
                            double[] matrixValues = new double[] { 1, 0, 0, 1, 0, 0 };
                            if (pattern.GetDictionary()["/Matrix"] != null)
                                matrixValues = (pattern.GetDictionary()["/Matrix"] as PdfArray).ToDoubleArray();
                            PDFMatrix patternMatrix = new PDFMatrix(matrixValues);
                            CurrentState().ShadingMatrix = patternMatrix;
                            CurrentState().IsDirty = true;

                            double[] box = (pattern.GetDictionary()["/BBox"] as PdfArray).ToDoubleArray();
                            // Width and height are rounded from the /BBox extent with a minimum of
                            // 1. For /BBox [0 0 10.4 20.6], width is (int)10.9 = 10 and height is
                            // (int)21.1 = 21.
                            int width = (int)Math.Abs(box[2] - box[0] + 0.5);
                            if (width < 1)
                                width = 1;
                            int height = (int)Math.Abs(box[3] - box[1] + 0.5);
                            if (height < 1)
                                height = 1;
                            Bitmap tile = new Bitmap(width, height);
                            // At 72 dpi with PageUnit set to Point, one pattern unit maps to one
                            // pixel, so the tile's content fills the bitmap at the size just
                            // computed.
                            tile.SetResolution(72, 72);
                            Graphics graphics = Graphics.FromImage(tile);
                            graphics.Clear(Color.Transparent);
                            graphics.PageUnit = GraphicsUnit.Point;
                            byte[] patternContent = StreamDecoder.Decode(pattern.GetRawStream(), pattern.GetDictionary().GetObjectText("/Filter", ""));
                            PdfDictionary patternResources = pattern.GetDictionary().GetSubDictionary("/Resources", null);
                            // The tile is drawn synchronously by ContentInterpreter straight onto
                            // the bitmap's Graphics, not recorded into the operation list.
                            ContentInterpreter interpreter = new ContentInterpreter(patternContent, patternResources, sharedCache, graphics, 1, 0, true, false);
                            interpreter.Execute();
                            // The tile is saved as PNG bytes and the GDI objects are disposed, so
                            // the PatternColor holds only the encoded bytes.
                            MemoryStream stream = new MemoryStream();
                            tile.Save(stream, ImageFormat.Png);
                            tile.Dispose();
                            tile = null;
                            graphics.Dispose();
                            graphics = null;
                            byte[] tileData = stream.ToArray();
                            stream.Dispose();
                            patternContent = null;
                            CurrentState().FillColor = new PatternColor(tileData);
                        }
                    }
                }
            }
        }
        private void PaintShading()
        {
            System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
        }
        private void SetLineWidth()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().LineWidth = value;
        }
        private void SetMiterLimit()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().TextRise = value;
        }
        private void SetLineCap()
        {
            // The number is truncated to int and cast to the enum without a range check.
            int value = (int)DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().LineCapStyle = (LineCapStyle)value;
        }
        private void SetLineJoin()
        {
            int value = (int)DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().LineJoinStyle = (LineJoinStyle)value;
        }
        /// <summary>
        /// The phase is on top of the stack and the array token below it. A one-element array is
        /// doubled so on and off lengths match, turning [3] into [3 3]; an empty array stays empty.
        /// </summary>
        private void SetDash()
        {
            double phase = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            byte[] arrayToken = (byte[])this.operandStack.Pop();
            double[] pattern = PdfTokenizer.ParseRealArray(arrayToken);
            if (pattern.Length == 1)
            {
                double[] doubled = new double[2];
                doubled[0] = pattern[0];
                doubled[1] = pattern[0];
                pattern = doubled;
            }
            this.CurrentState().DashPhase = phase;
            this.CurrentState().DashPattern = pattern;
        }
        /// <summary>
        /// Discards the path without recording anything. A clip operator has already recorded its
        /// operation, so this only starts a fresh path.
        /// </summary>
        private void EndPath()
        {
            this.currentPath = new GraphicsPath();
        }
        /// <summary>
        /// The operation keeps the old path instance, and a new one is started so later segments
        /// cannot change what was recorded.
        /// </summary>
        private void StrokePath()
        {
            this.AddPathOperation(Operator.Stroke, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void CloseAndStrokePath()
        {
            this.currentPath.CloseFigure();
            this.AddPathOperation(Operator.CloseStroke, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void FillPath()
        {
            // Winding is GDI+'s nonzero rule and Alternate its even-odd rule; the fill mode is set
            // on the path before it is handed over.
            this.currentPath.FillMode = FillMode.Winding;
            this.AddPathOperation(Operator.Fill, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void FillPathEvenOdd()
        {
            this.currentPath.FillMode = FillMode.Alternate;
            this.AddPathOperation(Operator.FillEvenOdd, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void FillAndStrokePath()
        {
            this.currentPath.FillMode = FillMode.Winding;
            this.AddPathOperation(Operator.FillStroke, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void FillAndStrokePathEvenOdd()
        {
            this.currentPath.FillMode = FillMode.Alternate;
            this.AddPathOperation(Operator.FillStrokeEvenOdd, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void CloseFillAndStrokePath()
        {
            this.currentPath.CloseFigure();
            this.currentPath.FillMode = FillMode.Winding;
            this.AddPathOperation(Operator.CloseFillStroke, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        private void CloseFillAndStrokePathEvenOdd()
        {
            this.currentPath.CloseFigure();
            this.currentPath.FillMode = FillMode.Alternate;
            this.AddPathOperation(Operator.CloseFillStrokeEvenOdd, this.currentPath);
            this.currentPath = new GraphicsPath();
        }
        /// <summary>
        /// Records the clip without replacing currentPath, so the painting or n operator that
        /// follows in the stream is what starts a fresh path.
        /// </summary>
        private void ClipPath()
        {
            // An empty path is replaced by a tiny closed triangle at the current point, for
            // example (5,5), (5.1,5), (5.1,5.1), because AddPathOperation records nothing for a
            // path with no points.
            if (this.currentPath.PointCount == 0)
            {
                float x = (float)currentX;
                float y = (float)currentY;
                this.currentPath.AddLine(x, y, x + 0.1f, y);
                this.currentPath.AddLine(x + 0.1f, y, x + 0.1f, y + 0.1f);
                this.currentPath.CloseFigure();
            }
            this.AddPathOperation(Operator.Clip, this.currentPath);
        }
        /// <summary>
        /// Unlike ClipPath, an empty path is not replaced here, so an even-odd clip on an empty
        /// path records nothing.
        /// </summary>
        private void ClipPathEvenOdd()
        {
            this.currentPath.FillMode = FillMode.Alternate;
            AddPathOperation(Operator.ClipEvenOdd, this.currentPath);
        }
        /// <summary>
        /// Records a path operation together with a state snapshot. Paths with no points are
        /// skipped. A new copy of the state is made only when IsDirty is set, and that copy clears
        /// the flag and becomes lastStateSnapshot; otherwise the previous snapshot is reused.
        /// </summary>
        private void AddPathOperation(Operator op, GraphicsPath path)
        {
            if (path.PointCount > 0)
            {
                PdfGraphicsState state = this.CurrentState();
                if (state.IsDirty)
                {
                    state = new PdfGraphicsState(CurrentState());
                    this.CurrentState().IsDirty = false;
                    this.lastStateSnapshot = state;
                }
                else
                    state = this.lastStateSnapshot;

                PathOperation operation = new PathOperation(op, path, state);
                operation.IsActive = this.isVisible;
                this.operations.Add(operation);
            }
        }
        private void MoveTo()
        {
            // y is on top of the stack, so it is popped before x.
            this.currentY = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.currentX = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            // StartFigure adds no point. A lone move therefore contributes nothing to the path,
            // and the next segment begins a new subpath.
            currentPath.StartFigure();
        }
        private void LineTo()
        {
            double y = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            // A segment shorter than 0.001 on both axes gets 0.01 added to its end x, so it keeps
            // a nonzero length. A line from (10,10) to (10,10) becomes (10,10) to (10.01,10).
            double deltaX = Math.Abs(x - currentX);
            double deltaY = Math.Abs(y - currentY);
            if (deltaX < 0.001 && deltaY < 0.001)
                x += 0.01f;
            this.currentPath.AddLine((float)this.currentX, (float)this.currentY, (float)x, (float)y);
            this.currentX = x;
            this.currentY = y;
        }
        /// <summary>
        /// Cubic Bézier from the current point through two control points; the end point becomes
        /// the new current point.
        /// </summary>
        private void CurveTo()
        {
            double y3 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x3 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double y2 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x2 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double y1 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x1 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            this.currentPath.AddBezier((float)this.currentX, (float)this.currentY, (float)x1, (float)y1, (float)x2, (float)y2, (float)x3, (float)y3);
            this.currentX = x3;
            this.currentY = y3;
        }
        /// <summary>
        /// The first control point is the current point; only the second control point and the end
        /// point are read from the stack.
        /// </summary>
        private void CurveToV()
        {
            double y3 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x3 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double y2 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x2 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            this.currentPath.AddBezier((float)this.currentX, (float)this.currentY, (float)this.currentX, (float)this.currentY, (float)x2, (float)y2, (float)x3, (float)y3);
            this.currentX = x3;
            this.currentY = y3;
        }
        /// <summary>
        /// The second control point equals the end point, so the end coordinates are passed twice.
        /// </summary>
        private void CurveToY()
        {
            double y3 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x3 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double y1 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x1 = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            this.currentPath.AddBezier((float)this.currentX, (float)this.currentY, (float)x1, (float)y1, (float)x3, (float)y3, (float)x3, (float)y3);
            this.currentX = x3;
            this.currentY = y3;
        }
        private void ClosePath()
        {
            currentPath.CloseFigure();
        }
        /// <summary>
        /// Adds a closed four-sided figure. For "10 20 30 40 re" the corners are (10,20), (40,20),
        /// (40,60) and (10,60), and the current point ends at (10,60).
        /// </summary>
        private void AppendRectangle()
        {
            double height = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double width = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double y = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            this.currentPath.StartFigure();

            this.currentPath.AddLine((float)x, (float)y, (float)(x + width), (float)y);
            this.currentPath.AddLine((float)(x + width), (float)y, (float)(x + width), (float)(y + height));
            this.currentPath.AddLine((float)(x + width), (float)(y + height), (float)(x), (float)(y + height));
            this.currentPath.CloseFigure();

            currentX = x;
            currentY = y + height;
        }
        /// <summary>
        /// Looks the name up in the /XObject resources. Form subtypes are executed as content, and
        /// every other stream subtype is decoded as an image. A missing resource or entry draws
        /// nothing.
        /// </summary>
        private void PaintXObject()
        {
            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());

            // The leading slash is removed, the rest is passed through StreamDecoder.DecodeName,
            // and the slash is put back, so names written with escapes match their resource keys.
            name = "/" + StreamDecoder.DecodeName(name.Substring(1));
            if (this.resources != null)
            {
                PdfDictionary xObjects = this.resources.GetSubDictionary("/XObject", null);
                if (xObjects != null)
                {
                    PdfStreamObject xObject = xObjects[name] as PdfStreamObject;
                    if (xObject != null)
                    {
                        string subtype = xObject.GetDictionary().GetObjectText("/Subtype", "");
                        if (subtype == "/Form")
                        {
                            PaintForm(xObject);
                            return;
                        }
                        PaintImage(name, xObject);
                    }
                }
            }
        }
        /// <summary>
        /// Runs a form's content in a nested interpreter that appends to the same operation list.
        /// It returns at once if the same form object is already executing further up the chain.
        /// </summary>
        private void PaintForm(PdfStreamObject form)
        {
            for (int activeIndex = 0; activeIndex < this.activeForms.Count; activeIndex++)
            {
                if (object.ReferenceEquals(this.activeForms[activeIndex], form))
                    return;
            }
            byte[] formContent = StreamDecoder.Decode(form.GetRawStream(), form.GetDictionary().GetObjectText("/Filter", ""));
            // The form's own resources are merged with the parent's, so names the form does not
            // define can still resolve through the parent.
            PdfDictionary formResources = ResourceMerger.MergeResources(form.GetDictionary().GetSubDictionary("/Resources", null), this.resources);

            // The form matrix is multiplied into the current state before SaveState, so
            // RestoreState alone would not undo it; this copy is put back at the end.
            PDFMatrix savedMatrix = new PDFMatrix(CurrentState().DeviceMatrix);

            double[] matrixValues = new double[] { 1, 0, 0, 1, 0, 0 };
            PdfArray matrixArray = form.GetDictionary().GetArray("/Matrix", null);
            if (matrixArray != null)
                matrixValues = matrixArray.ToFloatArray();
            PDFMatrix formMatrix = new PDFMatrix(matrixValues);
            CurrentState().DeviceMatrix.Multiply(formMatrix);
            // The text matrix starts from the combined device matrix for the form's content.
            CurrentState().TextMatrix = new PDFMatrix(CurrentState().DeviceMatrix);
            CurrentState().IsDirty = true;

            // With a /BBox the current state is pushed and a rectangle clip in form space is
            // recorded with it. The matching RestoreState after the nested run removes that clip.
            PdfArray boxArray = form.GetDictionary().GetArray("/BBox", null);
            if (boxArray != null)
            {
                this.SaveState();

                double[] box = boxArray.ToFloatArray();
                GraphicsPath clipPath = new GraphicsPath();
                clipPath.AddLine((float)box[0], (float)box[1], (float)box[2], (float)box[1]);
                clipPath.AddLine((float)box[2], (float)box[1], (float)box[2], (float)box[3]);
                clipPath.AddLine((float)box[2], (float)box[3], (float)box[0], (float)box[3]);
                clipPath.AddLine((float)box[0], (float)box[3], (float)box[0], (float)box[1]);

                this.AddPathOperation(Operator.Clip, clipPath);
            }
            // /Group may be given as a dictionary or as a stream whose dictionary is used.
            PdfDictionary group = form.GetDictionary()["/Group"] as PdfDictionary;
            if (group == null)
            {
                PdfStreamObject groupStream = form.GetDictionary()["/Group"] as PdfStreamObject;
                if (groupStream != null)
                    group = groupStream.GetDictionary();
            }
            // The nested interpreter starts from this copy, so alpha changes made for the group
            // leave the parent's state untouched.
            PdfGraphicsState formState = new PdfGraphicsState(CurrentState());
            double fillAlpha = formState.FillAlpha;
            double strokeAlpha = formState.StrokeAlpha;
            // A group's content starts opaque and is scaled by the alpha below; a form without a group paints with it.
            if (group != null)
            {
                formState.FillAlpha = 1d;
                formState.StrokeAlpha = 1d;
            }
            // Marks where the form's operations begin in the shared list, so only those are scaled
            // afterwards.
            int firstOperation = operations.Count;
            // Runs on the calling thread with no end marker. The nested interpreter shares the
            // caches, the visibility flag's value and the active-form list. The form is pushed
            // onto the list before the run and removed after it.
            ContentStreamInterpreter formInterpreter = new ContentStreamInterpreter(formContent, false, formResources, this.sharedCache, this.fontCache, formState, operations, this.isVisible);
            formInterpreter.activeForms = this.activeForms;
            this.activeForms.Add(form);
            formInterpreter.RunContentStream();
            this.activeForms.RemoveAt(this.activeForms.Count - 1);
            formInterpreter.Dispose();
            if (group != null)
            {
                // Consecutive operations can share one state, which is scaled only once.
                HashSet<PdfGraphicsState> scaledStates = new HashSet<PdfGraphicsState>();
                // Multiplies the alpha of each path and image operation the form recorded by the
                // alpha saved before the run. With a parent fill alpha of 0.5, an operation at 0.8
                // ends at 0.4. Clip and text operations are not in the switch and keep their
                // alpha.
                for (int index = firstOperation; index < operations.Count; index++)
                {
                    switch (operations[index].Operator)
                    {
                        case Operator.Stroke:
                        case Operator.CloseStroke:
                        case Operator.Fill:
                        case Operator.FillEvenOdd:
                        case Operator.FillStroke:
                        case Operator.CloseFillStroke:
                        case Operator.FillStrokeEvenOdd:
                        case Operator.CloseFillStrokeEvenOdd:
                        {
                            PathOperation pathOperation = operations[index] as PathOperation;
                            if (scaledStates.Add(pathOperation.State))
                            {
                                pathOperation.State.FillAlpha = pathOperation.State.FillAlpha * fillAlpha;
                                pathOperation.State.StrokeAlpha = pathOperation.State.StrokeAlpha * strokeAlpha;
                            }
                            break;
                        }
                        case Operator.PaintXObject:
                        {
                            // Operations whose Operator is PaintXObject are read as
                            // ImageOperation, and their graphics state is scaled.
                            ImageOperation imageOperation = operations[index] as ImageOperation;
                            if (scaledStates.Add(imageOperation.GraphicsState))
                            {
                                imageOperation.GraphicsState.FillAlpha = imageOperation.GraphicsState.FillAlpha * fillAlpha;
                                imageOperation.GraphicsState.StrokeAlpha = imageOperation.GraphicsState.StrokeAlpha * strokeAlpha;
                            }
                            break;
                        }
                        default:
                            break;
                    }
                }
            }
            // Pops the state pushed for the /BBox clip, then restores the device matrix saved
            // before the form matrix was applied.
            if (boxArray != null)
                this.RestoreState();
            CurrentState().DeviceMatrix = savedMatrix;
            this.CurrentState().IsDirty = true;
        }
        /// <summary>
        /// Decodes the image stream into a bitmap and records it with a state snapshot. A status
        /// above zero counts as failure and the bitmap is disposed. When the current state is
        /// dirty, a new copy becomes the snapshot; otherwise the last snapshot is reused.
        /// </summary>
        private void PaintImage(string name, PdfStreamObject image)
        {
            bool hasMask = false;
            ImageDecoder decoder = new ImageDecoder(image);
            int status = -1;

            System.Drawing.Bitmap bitmap = decoder.ToBitmap(out hasMask, true, out status);
            if (bitmap != null && status <= 0)
            {
                // The tag carries the resource name, or "EmbeddedImage" for inline images.
                bitmap.Tag = name;

                PdfGraphicsState state = this.CurrentState();
                if (state.IsDirty)
                {
                    state = new PdfGraphicsState(CurrentState());
                    this.CurrentState().IsDirty = true;
                    this.lastStateSnapshot = state;
                }
                else
                    state = this.lastStateSnapshot;

                ImageOperation operation = new ImageOperation(image.GetDictionary(), bitmap, hasMask, state);
                operation.IsActive = this.isVisible;
                operations.Add(operation);
            }
            else if (bitmap != null)
                bitmap.Dispose();
        }
        private void BeginInlineImage()
        {
        }
        /// <summary>
        /// Rebuilds the inline image dictionary from the operands between BI and ID and replaces
        /// the whole stack with the parsed dictionary.
        /// </summary>
        private void ParseInlineImageDictionary()
        {
            Object[] operands = operandStack.ToArray();

            // 4 covers "<<" and ">>", and each operand adds its length plus one space. For "BI /W
            // 4 /H 2 ID" the text is "<</W 4 /H 2 >>": 4 + 3 + 2 + 3 + 2 = 14 bytes.
            int length = 4;
            int index, offset;
            byte[] operand;

            // Stack.ToArray returns the top first, so walking from the end restores the order the
            // operands had in the stream.
            for (index = operands.Length - 1; index >= 0; index--)
            {
                operand = (byte[])operands[index];
                length += operand.Length + 1;
            }

            byte[] dictionaryText = new byte[length];

            dictionaryText[0] = (byte)'<';
            dictionaryText[1] = (byte)'<';
            offset = 2;
            for (index = operands.Length - 1; index >= 0; index--)
            {
                operand = (byte[])operands[index];
                Array.Copy(operand, 0, dictionaryText, offset, operand.Length);
                offset += operand.Length;
                dictionaryText[offset] = (byte)' ';
                offset++;
            }
            dictionaryText[offset] = (byte)'>';
            dictionaryText[offset + 1] = (byte)'>';

            PdfCore.PdfDocument parser = new PdfCore.PdfDocument();
            PdfDictionary imageDictionary = (PdfDictionary)parser.ReadObject(dictionaryText, 0, 0, true);

            operandStack.Clear();
            operandStack.Push(imageDictionary);
        }
        /// <summary>
        /// Reads inline image bytes directly from the content buffer, starting after the ID
        /// keyword. It pushes them above the dictionary and leaves position at the EI keyword so
        /// the tokenizer reads EI next.
        /// </summary>
        private void ReadInlineImageData(PdfDictionary imageDictionary, byte[] data, ref int position)
        {
            // /Filter is tried first and then the abbreviated /F. The text is lowercased so the
            // ASCII85 and ASCIIHex checks match full and abbreviated names in any case.
            string filter = (imageDictionary.GetObjectText("/Filter", "")).ToLower();

            if (filter.Length == 0)
                filter = (imageDictionary.GetObjectText("/F", "")).ToLower();

            bool isAscii85 = (filter.IndexOf("/ascii85decode") != -1) || (filter.IndexOf("/a85") != -1);
            bool isAsciiHex = (filter.IndexOf("/asciihexdecode") != -1) || (filter.IndexOf("/ahx") != -1);

            // Skips the one whitespace byte after ID, and the LF as well when that byte was CR, so
            // a CR LF pair is skipped completely.
            position++;

            if (data[position] == 0xa && data[position - 1] == 0xd)
            {
                position++;
            }

            int start = position;
            int end = position;
            int fallbackEnd = position;
            int width = imageDictionary.GetInt("/W", 0);
            int height = imageDictionary.GetInt("/H", 0);
            int bitsPerComponent = imageDictionary.GetInt("/BPC", 8);
            // Unfiltered 1-bit data has a computable length of ((width + 7) / 8) * height bytes. W
            // 10 and H 3 give 2 * 3 = 6 bytes, clamped to the end of the buffer.
            if (bitsPerComponent == 1 && filter == "")
            {
                int dataLength = ((width + 7) / 8) * height;
                end = start + dataLength;
                if (end > data.Length)
                    end = data.Length;

                position = end;
            }
            else
            {
                // Otherwise the code searches for "EI" followed by a space, CR or LF. The byte
                // before the match decides where the data ends: CR LF, LF, CR and a space are
                // excluded, as is a '>' when the data is ASCIIHex.
                for (; position < data.Length - 1; position++)
                {
                    if (data[position] == (byte)'E' && data[position + 1] == (byte)'I')
                    {
                        // When "EI" is the last two bytes of the buffer, the data ends right
                        // before it.
                        if (position + 2 >= data.Length)
                        {
                            end = position;
                            break;
                        }
                        byte next = data[position + 2];
                        if (next == (byte)' ' || next == 0xd || next == 0xa)
                        {
                            byte previous = data[position - 1];
                            if (previous == 0xa)
                            {
                                if (data[position - 2] == 0xd)
                                    end = position - 2;
                                else
                                    end = position - 1;
                                break;
                            }
                            if (previous == 0xd)
                            {
                                end = position - 1;
                                break;
                            }
                            if (previous == (byte)' ')
                            {
                                // For ASCII85 data, an "EI" after a space counts only if the last
                                // non-whitespace byte before it is '>' or '~'. Otherwise the scan
                                // continues, because such an "EI" is taken to be part of the
                                // encoded data.
                                if (isAscii85)
                                {
                                    int check = position - 2;
                                    while (PdfTokenizer.IsWhitespace(data[check]))
                                        check--;
                                    if (data[check] != (byte)'>' && data[check] != (byte)'~')
                                        continue;
                                }

                                end = position - 1;
                                break;
                            }
                            if (previous == (byte)'>' && isAsciiHex)
                            {
                                end = position - 1;
                                break;
                            }
                            // An "EI" with any other preceding byte is remembered as a fallback
                            // end, and the scan goes on looking for a clearer match.
                            fallbackEnd = position - 1;
                        }
                    }
                }
                // If the scan reached the end without a match, the last fallback is used and
                // position moves to its 'E'. Without a fallback, everything up to the last byte is
                // taken.
                if (position == data.Length - 1 && end - start == 0)
                {
                    if (fallbackEnd == start)
                        end = data.Length - 1;
                    else
                    {
                        end = fallbackEnd;
                        position = fallbackEnd + 1;
                    }
                }
            }
            int imageLength = end - start;
            byte[] imageData = new byte[imageLength];
            Array.Copy(data, start, imageData, 0, imageData.Length);
            operandStack.Push(imageData);
        }
        /// <summary>
        /// Expects the image bytes on top of the stack with the inline dictionary below. With fewer
        /// than two operands, or no dictionary, nothing is painted.
        /// </summary>
        private void EndInlineImage()
        {
            if (operandStack.Count > 1)
            {
                byte[] imageData = (byte[])operandStack.Pop();
                PdfDictionary imageDictionary = operandStack.Pop() as PdfDictionary;
                if (imageDictionary != null)
                {
                    PdfStreamObject image = CreateInlineImageStream(imageDictionary, imageData);
                    PaintImage("EmbeddedImage", image);
                }
            }
        }
        /// <summary>
        /// Converts an inline image dictionary, which may use abbreviated keys and values, into a
        /// regular image stream dictionary holding only the full keys. The result wraps the raw
        /// inline bytes.
        /// </summary>
        private PdfStreamObject CreateInlineImageStream(PdfDictionary inlineDictionary, byte[] data)
        {
            PdfDictionary imageDictionary = new PdfDictionary();
            int bitsPerComponent = inlineDictionary.GetInt("/BPC", -1);

            if (bitsPerComponent == -1)
                bitsPerComponent = inlineDictionary.GetInt("/BitsPerComponent", -1);
            if (bitsPerComponent != -1)
                imageDictionary.SetInt("/BitsPerComponent", bitsPerComponent);

            string colorSpaceName = inlineDictionary.GetObjectText("/CS", "");
            if (colorSpaceName == "")
                colorSpaceName = inlineDictionary.GetObjectText("/ColorSpace", "");

            // /G, /RGB and /CMYK become device space names. Any other name is looked up in the
            // /ColorSpace resources. When that fails, the inline value is copied as written, and
            // inside an array /I and /RGB are expanded, so [/I /RGB 1 <...>] becomes [/Indexed
            // /DeviceRGB 1 <...>].
            if (colorSpaceName != "")
            {
                bool isDeviceSpace = false;
                if (colorSpaceName == "/G")
                {
                    colorSpaceName = "/DeviceGray";
                    isDeviceSpace = true;
                }
                if (colorSpaceName == "/RGB")
                {
                    colorSpaceName = "/DeviceRGB";
                    isDeviceSpace = true;
                }
                if (colorSpaceName == "/CMYK")
                {
                    colorSpaceName = "/DeviceCMYK";
                    isDeviceSpace = true;
                }
                if (isDeviceSpace)
                    imageDictionary.SetName("/ColorSpace", colorSpaceName);
                else
                {
                    PdfObject colorSpace = null;
                    PdfDictionary colorSpaces = resources.GetSubDictionary("/ColorSpace", null);

                    if (colorSpaces != null)
                    {
                        colorSpace = colorSpaces[colorSpaceName];
                        if (colorSpace != null)
                            imageDictionary["/ColorSpace"] = colorSpace;
                    }

                    if (colorSpace == null)
                    {
                        imageDictionary["/ColorSpace"] = inlineDictionary["/CS"] != null ? inlineDictionary["/CS"] : inlineDictionary["/ColorSpace"];
                        PdfArray colorSpaceArray = imageDictionary["/ColorSpace"] as PdfArray;
                        if (colorSpaceArray != null)
                        {
                            for (int index = 0; index < colorSpaceArray.Length; index++)
                            {
                                PdfName entry = colorSpaceArray[index] as PdfName;
                                if (entry != null)
                                {
                                    if (entry.Value == "/I")
                                        entry.Value = "/Indexed";
                                    if (entry.Value == "/RGB")
                                        entry.Value = "/DeviceRGB";
                                }
                            }
                        }
                    }
                }
            }
            PdfArray decode = inlineDictionary["/D"] as PdfArray;
            if (decode == null)
                decode = inlineDictionary["/Decode"] as PdfArray;

            if (decode != null)
                imageDictionary["/Decode"] = decode;

            PdfObject decodeParms = inlineDictionary["/DP"];
            if (decodeParms == null)
                decodeParms = inlineDictionary["/DecodeParms"];

            if (decodeParms != null)
                imageDictionary["/DecodeParms"] = decodeParms;

            PdfObject filter = inlineDictionary["/F"];
            if (filter == null)
                filter = inlineDictionary["/Filter"];

            // A single filter name is expanded, and an abbreviation ExpandFilterName does not know
            // leaves /Filter unset. In an array, each name is rewritten in place.
            if (filter != null)
            {
                PdfName filterName = filter as PdfName;
                if (filterName != null)
                {
                    string fullName = ExpandFilterName(filterName.Value);
                    if (fullName != null)
                        imageDictionary["/Filter"] = new PdfName(fullName);
                }
                else
                {
                    PdfArray filters = filter as PdfArray;
                    if (filters != null)
                    {
                        for (int index = 0; index < filters.Length; index++)
                        {
                            filterName = filters[index] as PdfName;
                            filterName.Value = ExpandFilterName(filterName.Value);
                        }
                        imageDictionary["/Filter"] = filters;
                    }
                }
            }

            int height = inlineDictionary.GetInt("/H", -1);
            if (height == -1)
                height = inlineDictionary.GetInt("/Height", -1);
            if (height != -1)
                imageDictionary.SetInt("/Height", height);

            bool imageMask = inlineDictionary.GetBool("/IM", false);
            if (!imageMask)
                imageMask = inlineDictionary.GetBool("/ImageMask", false);
            // /ImageMask is written only when true, so a missing or false flag leaves the key
            // absent.
            if (imageMask)
                imageDictionary.SetBool("/ImageMask", imageMask);

            int width = inlineDictionary.GetInt("/W", -1);
            if (width == -1)
                width = inlineDictionary.GetInt("/Width", -1);
            if (width != -1)
                imageDictionary.SetInt("/Width", width);

            PdfStreamObject image = new PdfStreamObject(imageDictionary);
            image.SetRawStream(data);
            // The id is 1000000 plus a random value below 100000000, giving a number from 1000000
            // up to 100999999.
            image.SetObjectId(1000000 + new Random().Next(100000000));

            return image;
        }
        /// <summary>
        /// Returns the full filter name for either spelling of the seven listed filters, and null
        /// for any other name.
        /// </summary>
        private string ExpandFilterName(string name)
        {
            string fullName = null;
            if (name == "/ASCIIHexDecode" || name == "/AHx")
                fullName = "/ASCIIHexDecode";
            if (name == "/ASCII85Decode" || name == "/A85")
                fullName = "/ASCII85Decode";
            if (name == "/LZWDecode" || name == "/LZW")
                fullName = "/LZWDecode";
            if (name == "/FlateDecode" || name == "/Fl")
                fullName = "/FlateDecode";
            if (name == "/RunLengthDecode" || name == "/RL")
                fullName = "/RunLengthDecode";
            if (name == "/CCITTFaxDecode" || name == "/CCF")
                fullName = "/CCITTFaxDecode";
            if (name == "/DCTDecode" || name == "/DCT")
                fullName = "/DCTDecode";

            return fullName;
        }
        private void BeginText()
        {
            // Each text object starts from a new PDFMatrix; TextLineMatrix is not touched here.
            CurrentState().TextMatrix = new PDFMatrix();
        }
        private void EndText()
        {
        }
        /// <summary>
        /// Operands are popped in reverse, like ConcatMatrix. A zero a or d is replaced by 0.00001,
        /// so neither axis scale is exactly zero: [0 1 -1 0 0 0] becomes [0.00001 1 -1 0.00001 0
        /// 0].
        /// </summary>
        private void SetTextMatrix()
        {
            PDFMatrix matrix;
            double[] values = new double[6];
            values[5] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[4] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[3] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[2] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[1] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[0] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            if (values[0] == 0)
                values[0] = 0.00001f;
            if (values[3] == 0)
                values[3] = 0.00001f;

            matrix = new PDFMatrix(values);

            CurrentState().TextMatrix = matrix;
        }
        private void SetCharSpacing()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            // The value is stored in WordSpacing, which DrawOutlineText adds to the advance of
            // every glyph.
            this.CurrentState().WordSpacing = value;
        }
        private void SetWordSpacing()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            // The value is stored in TextLeading, which the text drawers add only after byte 32.
            this.CurrentState().TextLeading = value;
        }
        private void SetHorizontalScaling()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            // Stored as TextScalePercent, which the final text scaling divides by 100 for the x
            // axis.
            this.CurrentState().TextScalePercent = value;
        }
        private void SetTextLeading()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            // Stored in HorizontalScaling, which NextLine uses as the downward distance between
            // lines.
            this.CurrentState().HorizontalScaling = value;
        }
        private void SetTextRenderMode()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().RenderMode = (TextRenderMode)((int)value);

            // The clip mode is still stored; only a warning is sent to the message handlers.
            if (CurrentState().RenderMode == TextRenderMode.Clip)
                ReportMessage(ErrorCode.UnsupportedTextRenderMode, "");
        }
        private void SetTextRise()
        {
            double value = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            // Stored in CharacterSpacing, which DrawOutlineText turns into a vertical offset for
            // every glyph.
            this.CurrentState().CharacterSpacing = value;
        }
        /// <summary>
        /// Resolves the named font through the caches, loading it only on a miss. Any exception
        /// becomes a FontError message and leaves the font, size and name of the state unchanged,
        /// because they are assigned only at the end.
        /// </summary>
        private void SetFont()
        {
            try
            {
                double fontSize = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
                string fontName = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());

                PdfFont font = null;
                // The "F:" key holds only fonts built from direct dictionaries or synthesized
                // below; stream fonts are cached by object id.
                if (this.fontCache["F:" + fontName] != null)
                    font = this.fontCache["F:" + fontName] as PdfFont;
                else
                {
                    PdfDictionary fonts = this.resources.GetSubDictionary("/Font", null);
                    if (fonts != null)
                    {
                        PdfStreamObject fontObject = fonts[fontName] as PdfStreamObject;
                        if (fontObject != null)
                        {
                            long objectId = fontObject.GetObjectId();
                            string fontKey = objectId.ToString(CultureInfo.InvariantCulture);

                            // Stream fonts are shared across interpreters by object id. An id of
                            // "0" is never looked up, since it does not identify a single object.
                            if (this.sharedCache[fontKey] != null &&
                                fontKey != "0")
                                font = sharedCache[fontKey] as PdfFont;
                            else
                            {
                                string standardFontKey = "";
                                // A Type1 font with WinAnsiEncoding and no /FontDescriptor gets a
                                // key such as "/Helvetica/Type1/WinAnsiEncoding". Different
                                // objects for the same standard font then share one loaded font.
                                if (fontObject.GetDictionary()["/FontDescriptor"] == null)
                                {
                                    string subtype = fontObject.GetDictionary().GetObjectText("/Subtype", "");
                                    string baseFont = fontObject.GetDictionary().GetObjectText("/BaseFont", "");
                                    string encoding = fontObject.GetDictionary().GetObjectText("/Encoding", "");
                                    if (subtype == "/Type1" && encoding == "/WinAnsiEncoding")
                                        standardFontKey = baseFont + subtype + encoding;
                                }
                                if (standardFontKey != "" && this.sharedCache[standardFontKey] != null)
                                    font = this.sharedCache[standardFontKey] as PdfFont;
                                else
                                {
                                    font = PdfFont.Load(fontObject.GetDictionary(), true, this.fontSubstitutions);
                                    sharedCache[fontKey] = font;
                                    this.fontCache[fontKey] = font;
                                    if (standardFontKey != "")
                                        sharedCache[standardFontKey] = font;
                                }
                            }
                        }
                        else
                        {
                            // A direct dictionary is loaded as given. When the name is missing,
                            // /Arial, /Helv and /Helvetica are synthesized as Helvetica and
                            // /Arial,Bold as Helvetica-Bold. Any other missing name leaves the
                            // font null, and DrawText then draws nothing.
                            PdfDictionary fontDictionary = fonts[fontName] as PdfDictionary;
                            if (fontDictionary == null)
                            {
                                if (fontName == "/Arial" || fontName == "/Helv" || fontName == "/Helvetica")
                                {
                                    fontDictionary = new PdfDictionary();
                                    fontDictionary.SetName("/Type", "/Font");
                                    fontDictionary.SetName("/Subtype", "/Type1");
                                    fontDictionary.SetName("/Encoding", "/WinAnsiEncoding");
                                    fontDictionary.SetName("/BaseFont", "/Helvetica");
                                }
                                if (fontName == "/Arial,Bold")
                                {
                                    fontDictionary = new PdfDictionary();
                                    fontDictionary.SetName("/Type", "/Font");
                                    fontDictionary.SetName("/Subtype", "/Type1");
                                    fontDictionary.SetName("/Encoding", "/WinAnsiEncoding");
                                    fontDictionary.SetName("/BaseFont", "/Helvetica-Bold");
                                }
                            }
                            if (fontDictionary != null)
                            {
                                font = PdfFont.Load(fontDictionary);
                                fontCache["F:" + fontName] = font;
                            }
                        }
                    }
                }
                this.CurrentState().Font = font;
                this.CurrentState().FontSize = fontSize;
                this.CurrentState().FontName = fontName;
            }
            catch (Exception exception)
            {
                ReportMessage(ErrorCode.FontError, exception.Message);
            }
        }
        private void MoveText()
        {
            double y = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            // Translates a copy of the text matrix and stores the copy, so a matrix already held
            // by a snapshot is not changed.
            PDFMatrix matrix = new PDFMatrix(this.CurrentState().TextMatrix);
            matrix.Translate(x, y);

            this.CurrentState().TextMatrix = matrix;
        }
        private void NextLine()
        {
            PDFMatrix matrix = new PDFMatrix(CurrentState().TextMatrix);
            // Moves down by the leading stored in HorizontalScaling; with a leading of 12 the
            // translation is (0, -12).
            matrix.Translate(0, -CurrentState().HorizontalScaling);

            CurrentState().TextMatrix = matrix;
        }
        private void MoveTextSetLeading()
        {
            double y = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            PDFMatrix matrix = new PDFMatrix(CurrentState().TextMatrix);
            matrix.Translate(x, y);
            CurrentState().TextMatrix = matrix;

            // Stores -y as the leading: "0 -14 TD" sets 14, so each later NextLine moves by -14.
            CurrentState().HorizontalScaling = -y;
        }
        private void NextLineShowText()
        {
            byte[] text = (byte[])this.operandStack.Pop();
            this.NextLine();
            this.DrawText(text);
        }
        /// <summary>
        /// The string is on top, then the character spacing, then the word spacing. They land in
        /// WordSpacing and TextLeading, the same properties the single-value setters use.
        /// </summary>
        private void NextLineShowTextSpaced()
        {
            byte[] text = (byte[])this.operandStack.Pop();

            double charSpacing = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double wordSpacing = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());

            CurrentState().TextLeading = wordSpacing;
            CurrentState().WordSpacing = charSpacing;

            this.NextLine();

            this.DrawText(text);
        }
        /// <summary>
        /// An array that arrived as one token is drawn as is. When several tokens arrived, they are
        /// joined in stream order: the first is followed by a ')' byte and each later one is
        /// preceded by a space.
        /// </summary>
        private void ShowTextArray()
        {
            if (operandStack.Count > 0)
            {
                byte[] text = null;
                if (operandStack.Count == 1)
                    text = (byte[])this.operandStack.Pop();
                else
                {
                    MemoryStream stream = new MemoryStream();
                    Object[] parts = this.operandStack.ToArray();
                    for (int index = parts.Length - 1; index >= 0; index--)
                    {
                        text = (byte[])parts[index];
                        if (index == parts.Length - 1)
                        {
                            stream.Write(text, 0, text.Length);
                            stream.WriteByte(41);
                        }
                        else
                        {
                            stream.WriteByte(32);
                            stream.Write(text, 0, text.Length);
                        }
                    }
                    text = stream.ToArray();
                    stream.Dispose();
                }
                this.DrawText(text);
            }
        }
        private void ShowText()
        {
            byte[] text = (byte[])this.operandStack.Pop();
            this.DrawText(text);
        }
        /// <summary>
        /// Draws nothing without a font or at size zero. Type 3 fonts run their glyph procedures;
        /// every other font contributes glyph outlines to a single path.
        /// </summary>
        private void DrawText(byte[] text)
        {
            PdfGraphicsState state = CurrentState();
            PdfFont font = state.Font;
            if (font == null || state.FontSize == 0)
                return;
            if (font.Program is Type3GlyphSource)
            {
                DrawType3Text(font, text);
                return;
            }
            DrawOutlineText(font, text);
        }
        /// <summary>
        /// Builds all glyph outlines into one path in 1000-unit glyph space, moving x (or y for
        /// vertical fonts) by each advance. The path is scaled once to the font size and recorded
        /// as one ShowTextArray operation, whatever the text operator was.
        /// </summary>
        private void DrawOutlineText(PdfFont font, byte[] text)
        {
            if (font.Program == null)
                return;

            PdfGraphicsState state = CurrentState();

            double unitsPerEm = 1000;
            bool vertical = font.EncodingType == FontType.IdentityV;
            ArrayList segments = null;
            // A leading '[' marks an array of strings and numbers. Byte 0 of each string token is
            // skipped, and glyph codes start at index 1.
            if (text[0] == 91)
                segments = PdfTokenizer.ParseArrayTokens(text);
            else
            {
                segments = new ArrayList();
                segments.Add(text);
            }
            double x = 0;
            double y = 0;
            double verticalAdvance = -1000;
            // Vertical IdentityV text starts at (-500, -880), and each glyph moves y by -1000.
            if (vertical)
            {
                x = -500;
                y = -880;
            }
            double advance = 0;
            GraphicsPath textPath = new GraphicsPath();
            for (int segmentIndex = 0; segmentIndex < segments.Count; segmentIndex++)
            {
                text = (byte[])segments[segmentIndex];

                if (PdfTokenizer.GetTokenType(text) == TokenKind.Ev_Numerical_Value)
                {
                    try
                    {
                        // A number inside a text array moves the pen back by its value, so -250
                        // advances x by 250 units.
                        double adjustment = PdfTokenizer.ParseReal(text);
                        if (vertical)
                            y -= adjustment;
                        else
                            x -= adjustment;
                        continue;
                    }
                    catch
                    {
                        byte[] prefixed = new byte[text.Length + 2];

                        prefixed[0] = (byte)'#';
                        prefixed[1] = (byte)')';

                        Array.Copy(text, 0, prefixed, 2, text.Length);

                        text = prefixed;
                    }
                }
                FontType encodingType = font.EncodingType;
                if (font.IsCid)
                {
                    // Shift-JIS bytes after index 0 are decoded with code page 932 and re-encoded
                    // as UTF-16BE behind a '#' byte. The codes are then handled as Unicode
                    // characters.
                    if (encodingType == FontType.ShiftJIS)
                    {
                        System.Text.Encoding shiftJis = System.Text.Encoding.GetEncoding(932);
                        string decoded = shiftJis.GetString(text, 1, text.Length - 1);
                        text = new byte[decoded.Length * 2 + 1];
                        text[0] = (byte)'#';
                        System.Text.Encoding.BigEndianUnicode.GetBytes(decoded, 0, decoded.Length, text, 1);
                        encodingType = FontType.Unicode;
                    }

                    int code = 0;
                    string glyphName = "";
                    // Codes are one byte under identity encoding and two bytes otherwise. With
                    // two-byte codes and length 5 (marker plus 4 bytes), limit is 5 and codes are
                    // read at indices 1 and 3; an odd trailing byte is ignored. With one-byte
                    // codes and length 4, limit becomes 4 and indices 1 to 3 are read.
                    int codeLength = (font.UseIdentityEncoding == true ? 1 : 2);
                    int limit = (text.Length % codeLength == 0 ? text.Length - 1 : text.Length);
                    if (font.UseIdentityEncoding)
                        limit++;

                    for (int index = 1; index < limit; index += codeLength)
                    {
                        if (font.UseIdentityEncoding)
                            code = text[index];
                        else
                            code = text[index] * 256 + text[index + 1];

                        // Without a CID-to-GID map the code itself names the glyph. With a map,
                        // each entry is two big-endian bytes, so code 3 reads map bytes 6 and 7.
                        if (font.CidToGidMap == null || font.CidToGidMap.Length == 0)
                            glyphName = "GID:" + (code).ToString(CultureInfo.InvariantCulture);
                        else
                            if (code * 2 < font.CidToGidMap.Length)
                            {
                                int glyphId = font.CidToGidMap[code * 2] * 256 + font.CidToGidMap[code * 2 + 1];
                                glyphName = "CID2GID:" + (glyphId).ToString(CultureInfo.InvariantCulture);
                            }
                        advance = -1;
                        // The width comes from CidWidths when present. Otherwise the font
                        // program's glyph width is used, with DefaultWidth when that width is 0.
                        if (font.CidWidths != null)
                        {
                            string widthKey = "CID:" + code.ToString(CultureInfo.InvariantCulture);
                            if (font.CidWidths[widthKey] != null)
                                advance = (double)font.CidWidths[widthKey];
                            else
                            {
                                advance = font.Program.GetGlyphWidth(code);
                                if (advance == 0)
                                    advance = font.DefaultWidth;
                            }
                        }
                        else
                            advance = font.DefaultWidth;

                        PathBuilder glyph = null;

                        if (encodingType != FontType.Unicode)
                            glyph = font.Program.GetTextGlyphs(glyphName, code);
                        else
                        {
                            // For Unicode codes the advance comes from the character width divided
                            // by the program's Scale, replacing any width found above.
                            advance = font.Program.GetCharWidth((char)(code)) / font.Program.Scale;
                            glyph = font.Program.GetCharGlyph((char)(code));
                        }

                        // Spacing given in text space is converted to glyph units: a spacing of 1
                        // at size 10 adds 1 * 1000 / 10 = 100 units.
                        advance += state.WordSpacing * unitsPerEm / state.FontSize;
                        if (glyph != null)
                            AddGlyph(textPath, glyph, x / font.Program.LineSpacing, state.CharacterSpacing * unitsPerEm / state.FontSize / font.Program.Height + y / font.Program.Height);

                        if (vertical)
                            y += verticalAdvance;
                        else
                            x += advance;
                    }
                }
                else
                {
                    for (int index = 1; index < text.Length; index++)
                    {
                        // A width of -1 after dividing by Scale falls back to MissingWidth.
                        advance = font.Widths[text[index]] / font.Program.Scale;

                        if (advance == -1)
                            advance = font.MissingWidth;

                        advance += state.WordSpacing * unitsPerEm / state.FontSize;

                        if (text[index] == 32)
                            advance += state.TextLeading * unitsPerEm / state.FontSize;

                        // A standard encoding without differences draws every byte. Otherwise
                        // bytes encoded as "space" are not drawn but still advance.
                        if (font.EncodingType == FontType.Standard && !font.HasDifferences)
                        {
                            PathBuilder glyph = font.Program.GetTextGlyphs(font.Encoding[text[index]], text[index]);
                            AddGlyph(textPath, glyph, x / font.Program.LineSpacing, state.CharacterSpacing * unitsPerEm / state.FontSize / font.Program.Height + y / font.Program.Height);
                        }
                        else
                            if (font.Encoding[text[index]] != "space")
                            {
                                PathBuilder glyph = font.Program.GetTextGlyphs(font.Encoding[text[index]], text[index]);
                                AddGlyph(textPath, glyph, x / font.Program.LineSpacing, state.CharacterSpacing * unitsPerEm / state.FontSize / font.Program.Height + y / font.Program.Height);
                            }
                        if (vertical)
                            y += verticalAdvance;
                        else
                            x += advance;
                    }
                }
            }

            // x is scaled by FontSize/1000 * TextScalePercent/100 * LineSpacing and y by
            // FontSize/1000 * Height. At size 12 and 100 %, a pen x of 500 becomes 6 units.
            Matrix scaling = new Matrix((float)(state.FontSize / unitsPerEm * (state.TextScalePercent / 100) * font.Program.LineSpacing), 0f, 0f, (float)(state.FontSize / unitsPerEm * font.Program.Height), 0f, 0f);
            textPath.Transform(scaling);
            scaling.Dispose();
            textPath.FillMode = FillMode.Winding;
            AddPathOperation(Operator.ShowTextArray, textPath);

            // For horizontal text, the total advance moves TextLineMatrix: an x of 2500 at size 10
            // and 100 % moves it by 25 units. Vertical text leaves the matrix where it was.
            if (!vertical)
            {
                state.TextLineMatrix.Translate(x * ((state.FontSize / unitsPerEm)) * (state.TextScalePercent / 100), 0);
                state.IsDirty = true;
            }
        }
        /// <summary>
        /// Converts a glyph to a path, shifts it by the offset and appends it unconnected to the
        /// text path. Glyphs with no points are skipped, and the temporary path is always disposed.
        /// </summary>
        private void AddGlyph(GraphicsPath textPath, PathBuilder glyph, double offsetX, double offsetY)
        {
            if (glyph != null)
            {
                GraphicsPath glyphPath = glyph.ToGraphicsPath();
                if (glyphPath.PointCount != 0)
                {
                    Matrix translation = new Matrix(1, 0, 0, 1, (float)offsetX, (float)offsetY);
                    glyphPath.Transform(translation);
                    translation.Dispose();

                    textPath.AddPath(glyphPath, false);
                }
                glyphPath.Dispose();
            }
        }
        /// <summary>
        /// Draws Type 3 text by running each glyph's procedure as a form inside a pushed state. The
        /// device matrix carries the text matrix and the font matrix scaled by the font size, and
        /// each glyph's advance is a translation. The final RestoreState discards all of these
        /// matrix changes.
        /// </summary>
        private void DrawType3Text(PdfFont font, byte[] text)
        {
            PdfGraphicsState state = this.CurrentState();
            Type3GlyphSource glyphSource = font.Program as Type3GlyphSource;
            double unitsPerEm = 1000;
            ArrayList segments = null;
            if (text[0] == 91)
                segments = PdfTokenizer.ParseArrayTokens(text);
            else
            {
                segments = new ArrayList();
                segments.Add(text);
            }
            double advance = 0d;
            this.SaveState();
            PDFMatrix fontMatrix = new PDFMatrix(glyphSource.Matrix);
            // The x axis is scaled by the absolute font size and the y axis by the signed size, so
            // a negative size flips only y.
            fontMatrix.Scale(Math.Abs(state.FontSize), state.FontSize);
            this.CurrentState().DeviceMatrix.Multiply(CurrentState().TextMatrix);
            this.CurrentState().DeviceMatrix.Multiply(fontMatrix);
            this.CurrentState().IsDirty = true;
            for (int segmentIndex = 0; segmentIndex < segments.Count; segmentIndex++)
            {
                text = (byte[])segments[segmentIndex];
                if (PdfTokenizer.GetTokenType(text) == TokenKind.Ev_Numerical_Value)
                {
                    try
                    {
                        double adjustment = PdfTokenizer.ParseReal(text);

                        // An array number moves the matrix by -adjustment * 0.001 / a. With a font
                        // matrix a of 0.001, -500 translates by 500 glyph units.
                        this.CurrentState().DeviceMatrix.Translate(-adjustment * 0.001 * 1d / glyphSource.Matrix[0], 0d);
                        this.CurrentState().IsDirty = true;
                        continue;
                    }
                    catch
                    {
                        byte[] prefixed = new byte[text.Length + 2];

                        prefixed[0] = (byte)'#';
                        prefixed[1] = (byte)')';

                        Array.Copy(text, 0, prefixed, 2, text.Length);
                        text = prefixed;
                    }
                }

                for (int index = 1; index < text.Length; index++)
                {
                    advance = font.Widths[text[index]] / font.Program.Scale;
                    // Here the spacing from WordSpacing is added without the 1000 / FontSize
                    // conversion that DrawOutlineText applies.
                    advance += state.WordSpacing;

                    if (text[index] == 32)
                        advance += state.TextLeading * unitsPerEm / state.FontSize;

                    PdfStreamObject charProc = glyphSource.GetCharProc(font.Encoding[text[index]]);

                    if (charProc != null)
                    {
                        // The glyph procedure gets the font's /Resources so names inside it
                        // resolve when it runs through PaintForm.
                        charProc.GetDictionary()["/Resources"] = glyphSource.Resources;
                        PaintForm(charProc);
                    }

                    this.CurrentState().DeviceMatrix.Translate(advance * glyphSource.Matrix[0], 0d);
                    this.CurrentState().IsDirty = true;
                }
            }
            this.RestoreState();
        }
        /// <summary>
        /// Counts nesting only while hiding, so the EMC that closes this section does not end the
        /// hidden region early.
        /// </summary>
        private void BeginMarkedContent()
        {
            if (this.hiddenContentDepth > 0)
                this.hiddenContentDepth++;
        }
        /// <summary>
        /// The properties name is on top of the stack and the tag below it. An /OC section whose
        /// property stream holds a false /Visible boolean starts hiding, but only while content is
        /// visible. Property entries that are not streams are ignored.
        /// </summary>
        private void BeginMarkedContentWithProperties()
        {
            bool startedHiding = false;
            string propertiesName = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            string tag = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());

            if (tag == "/OC" && this.resources != null)
            {
                PdfDictionary properties = this.resources.GetSubDictionary("/Properties", null);

                if (properties != null)
                {
                    PdfStreamObject optionalContent = properties[propertiesName] as PdfStreamObject;
                    bool visible = true;
                    PdfBoolean visibleFlag = optionalContent != null ? optionalContent.GetDictionary()["/Visible"] as PdfBoolean : null;

                    if (visibleFlag != null)
                        visible = visibleFlag.Value;

                    if (optionalContent != null && !visible && this.isVisible == true)
                    {
                        this.isVisible = false;
                        this.hiddenContentDepth = 1;
                        startedHiding = true;
                    }
                }
            }
            // While hiding, every other marked-content section deepens the count. The sequence
            // hidden BDC, BMC, EMC, EMC runs the depth 1, 2, 1, 0, and visibility returns at 0.
            if (!startedHiding && this.hiddenContentDepth > 0)
                this.hiddenContentDepth++;
        }
        /// <summary>
        /// Ignored when no hidden section is open. Otherwise it lowers the depth and makes content
        /// visible again when the depth reaches zero.
        /// </summary>
        private void EndMarkedContent()
        {
            if (this.hiddenContentDepth > 0)
            {
                this.hiddenContentDepth--;

                if (this.hiddenContentDepth == 0 && this.isVisible == false)
                    this.isVisible = true;
            }
        }
        /// <summary>
        /// Runs once, guarded by disposed. It clears the font cache it references, regardless of
        /// ownsFontCache, and drops the references to the caches, content, resources and operand
        /// stack.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.fontCache.Clear();
                this.fontCache = null;
                this.sharedCache = null;
                this.content = null;
                this.resources = null;
                this.operandStack.Clear();
                this.operandStack = null;

                this.disposed = true;
            }
        }
    }
}
