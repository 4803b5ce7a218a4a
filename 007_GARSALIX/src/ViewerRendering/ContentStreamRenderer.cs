/*
 * Interprets a page's content-stream bytes against a Graphics surface. Execute tokenizes the bytes
 * and pushes operand tokens on a stack, and ExecuteOperator hands each recognised operator to a
 * handler that pops its operands; the stack is then cleared. The handlers share a stack of
 * PdfGraphicsState objects, the GDI+ transform and clip, a current GraphicsPath and current point,
 * and a text-line matrix, so q/Q, BT/ET and path-then-paint sequences must arrive in
 * content-stream order. Paths become strokes, fills and clips, and XObjects are run as nested
 * forms or drawn as decoded bitmaps. Text is painted as filled boxes sized from font widths, not
 * as glyphs. Optional content on form XObjects and in marked-content sections can suppress
 * painting while state tracking goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GARSALIX.Components.PDFRender4NET.Exceptions;
using GARSALIX.Components.PDFEngine;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using Scales;
using PdfCore;
using PdfFunctions;
using Fonts;
using Fax;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using GARSALIX.Components.PDFRender4NET;
using PdfObject = GARSALIX.Components.PDFEngine.PDFObjects.PdfObject;
using DateFormatter = StreamFilters.DateFormatter;
using StreamDecoder = StreamFilters.StreamDecoder;
using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

namespace ViewerRendering
{
    internal class ContentStreamRenderer : IDisposable
    {
        /// <summary>
        /// Nesting count of marked-content sections opened since a hidden optional-content section
        /// began. Zero means no hidden section is open, and EMC bringing it back to zero turns
        /// painting on again.
        /// </summary>
        private int markedContentDepth=0;

        /// <summary>
        /// Gates painting only: strokes, fills, images and text boxes are skipped while it is
        /// false. Paths, colours, matrices and text positions are still updated, so content after a
        /// hidden section starts from the right state.
        /// </summary>
        private bool renderingEnabled;

        /// <summary>
        /// Chooses which optional-content usage DrawForm tests a form XObject against: /Print when
        /// true, /View when false. It is also passed to nested form interpreters.
        /// </summary>
        private bool isPrinting;

        /// <summary>
        /// Stack of PdfGraphicsState. The bottom entry is the one built in the constructor, and
        /// RestoreGraphicsState refuses to pop it, so CurrentState always finds an entry.
        /// </summary>
        private Stack graphicsStateStack;

        /// <summary>
        /// Full GDI+ matrix at the start of the current text line, that is, the text matrix
        /// combined with the CTM. Td, TD and T* reset the Graphics transform to it before moving,
        /// which drops any advance added by text shown on that line.
        /// </summary>
        private PDFMatrix textLineMatrix;

        /// <summary>
        /// The target surface. Its Transform serves as the current transformation matrix, and its
        /// Save/Restore states back both q/Q and BT/ET.
        /// </summary>
        private Graphics graphics;

        /// <summary>
        /// Current point in user space and the start of the next line or curve segment; m, the
        /// segment operators and re set it.
        /// </summary>
        private double currentX;

        private double currentY;

        /// <summary>
        /// Path under construction in user space. Paint operators and n replace it with an empty
        /// path; clip operators leave it in place.
        /// </summary>
        private GraphicsPath currentPath;

        private bool disposed;

        /// <summary>
        /// Content-stream bytes, scanned by Execute from offset zero.
        /// </summary>
        private byte[] contentData;

        /// <summary>
        /// Resource dictionary used for named colour spaces, ExtGStates, XObjects, fonts and
        /// properties. Most lookups test it for null first, but SetFont and CreateInlineImageStream
        /// read it directly.
        /// </summary>
        private PdfDictionary resources;

        /// <summary>
        /// Font cache handed on unchanged to interpreters for nested form XObjects.
        /// </summary>
        private Hashtable fontCache;

        private Hashtable objectCache;

        /// <summary>
        /// Operands waiting for the next operator, held as raw byte[] tokens. Between ID and EI it
        /// also holds the inline-image dictionary and then, above it, the image data.
        /// </summary>
        private Stack operandStack;

        /// <summary>
        /// Copied from the Cancel flag of a raised event. Execute stops before the next token once
        /// it is set, and DrawImage skips drawing.
        /// </summary>
        private bool cancelled;

        /// <summary>
        /// Receives notifications from RaiseProgress and from the catch in Execute; both do nothing
        /// while it is null.
        /// </summary>
        private EventHandler<PageRenderingEventArgs> renderingEvent;

        private Dictionary<string, string> substituteFonts;

        /// <summary>
        /// Builds the initial graphics state with fill and stroke alpha both set to alpha and
        /// pushes it as the bottom of the state stack. render sets whether painting starts enabled,
        /// and printing selects the optional-content usage. The current point starts at the origin
        /// with an empty path.
        /// </summary>
        public ContentStreamRenderer(byte[] content, PdfDictionary resources, Hashtable fontCache, Graphics graphics, double alpha, double lineWidthOffset, bool printing, bool render)
        {
            this.resources = resources;
            this.contentData = content;
            this.fontCache = fontCache;
            this.isPrinting = printing;
            this.operandStack = new Stack(8);
            this.objectCache = new Hashtable();
            this.currentX = (this.currentY = 0.0);
            this.currentPath = new GraphicsPath();
            this.graphics = graphics;
            this.graphicsStateStack = new Stack();
            PdfGraphicsState state = new PdfGraphicsState();
            state.SetFillAlpha(alpha);
            state.SetStrokeAlpha(alpha);
            this.graphicsStateStack.Push(state);
            this.cancelled = false;
            this.markedContentDepth = 0;
            this.renderingEnabled = render;
        }

        /// <summary>
        /// Returns the top of the state stack without removing it. q pushes a copy, so changes made
        /// through this result after q are undone by the matching Q.
        /// </summary>
        public PdfGraphicsState CurrentState()
        {
            return (PdfGraphicsState)this.graphicsStateStack.Peek();
        }

        internal Dictionary<string, string> SubstituteFonts
        {
            set
            {
                this.substituteFonts = value;
            }
        }

        /// <summary>
        /// Reports a code with page index -1 and an empty message. A handler that sets Cancel stops
        /// Execute before the next token, and DrawImage checks the flag right after calling this.
        /// </summary>
        internal void RaiseProgress(ErrorCode code)
        {
            if (this.renderingEvent != null)
            {
                PageRenderingEventArgs args = new PageRenderingEventArgs(-1, code, "");
                this.renderingEvent(this, args);
                this.cancelled = args.Cancel;
            }
        }

        /// <summary>
        /// Main loop: peek the next token type, parse that token and advance position, then either
        /// run it as an operator or push it as an operand. Keywords that OperatorResolver does not
        /// know are kept as operands rather than dropped. Any exception from a handler ends the
        /// whole stream, because the catch lies outside the loop. It is reported with code 999, the
        /// message and the stack trace. Example: "1 0 0 1 50 50 cm" pushes six numbers, and cm then
        /// pops them.
        /// </summary>
        internal void Execute()
        {
            try
            {
                int position = 0;
                TokenKind kind = PdfTokenizer.PeekTokenType(this.contentData, position);
                while (kind != TokenKind.Ev_End_Of_Data && !this.cancelled)
                {
                    byte[] value = PdfTokenizer.ParseTokenOfType(kind, this.contentData, position, out position);
                    if (kind == TokenKind.Ev_Keyword)
                    {
                        OperatorType op = OperatorResolver.GetOperatorType(value);
                        if (op != OperatorType.UnknownOp)
                        {
                            this.ExecuteOperator(op);
                            // ExecuteOperator leaves the stack uncleared for ID, so the dictionary
                            // pushed by BeginInlineImageData is still on top here. The raw image
                            // bytes are then read straight from the content bytes rather than
                            // through the tokenizer, and are pushed for EI.
                            if (op == OperatorType.ID)
                            {
                                PdfDictionary imageDictionary = (PdfDictionary)this.operandStack.Peek();
                                this.ReadInlineImageData(imageDictionary, this.contentData, ref position);
                            }
                        }
                        else
                        {
                            this.operandStack.Push(value);
                        }
                    }
                    else if (kind != TokenKind.Ev_Not_Intialized)
                    {
                        // Only tokens of kind Ev_Not_Intialized are neither pushed nor executed.
                        this.operandStack.Push(value);
                    }
                    kind = PdfTokenizer.PeekTokenType(this.contentData, position);
                }
            }
            catch (Exception ex)
            {
                if (this.renderingEvent != null)
                {
                    PageRenderingEventArgs args = new PageRenderingEventArgs(-1, (ErrorCode)999, ex.Message + "\r\n" + ex.StackTrace);
                    this.renderingEvent(this, args);
                    this.cancelled = args.Cancel;
                }
            }
        }

        /// <summary>
        /// Maps each operator to its handler. The shorthand colour operators (RG, K, G, rg, k, g)
        /// push a device colour-space name on top of their numeric operands. The colour-space
        /// handler pops that name, and the colour handler then takes the numbers that remain.
        /// Resolved operators without a case here only lose their operands.
        /// </summary>
        private void ExecuteOperator(OperatorType op)
        {
            switch (op)
            {
                case OperatorType.q:
                    this.SaveGraphicsState();
                    break;
                case OperatorType.Q:
                    this.RestoreGraphicsState();
                    break;
                case OperatorType.cm:
                    this.ConcatMatrix();
                    break;
                case OperatorType.gs:
                    this.SetExtGState();
                    break;
                case OperatorType.w:
                    this.SetLineWidth();
                    break;
                case OperatorType.M:
                    this.SetMiterLimit();
                    break;
                case OperatorType.J:
                    this.SetLineCapStyle();
                    break;
                case OperatorType.j:
                    this.SetLineJoinStyle();
                    break;
                case OperatorType.d:
                    this.SetDash();
                    break;
                case OperatorType.CS:
                    this.SetStrokingColorSpace();
                    break;
                case OperatorType.cs:
                    this.SetNonStrokingColorSpace();
                    break;
                case OperatorType.RG:
                    // Example: "1 0 0 RG" leaves 1 0 0 under "/DeviceRGB". SetStrokingColorSpace
                    // takes the name, and SetStrokingColor then reads [1, 0, 0].
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceRGB"));
                    this.SetStrokingColorSpace();
                    this.SetStrokingColor();
                    break;
                case OperatorType.K:
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceCMYK"));
                    this.SetStrokingColorSpace();
                    this.SetStrokingColor();
                    break;
                case OperatorType.G:
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceGray"));
                    this.SetStrokingColorSpace();
                    this.SetStrokingColor();
                    break;
                case OperatorType.rg:
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceRGB"));
                    this.SetNonStrokingColorSpace();
                    this.SetNonStrokingColor();
                    break;
                case OperatorType.k:
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceCMYK"));
                    this.SetNonStrokingColorSpace();
                    this.SetNonStrokingColor();
                    break;
                case OperatorType.g:
                    this.operandStack.Push(System.Text.Encoding.ASCII.GetBytes("/DeviceGray"));
                    this.SetNonStrokingColorSpace();
                    this.SetNonStrokingColor();
                    break;
                case OperatorType.SC:
                    this.SetStrokingColor();
                    break;
                case OperatorType.SCN:
                    this.SetStrokingColorN();
                    break;
                case OperatorType.sc:
                    this.SetNonStrokingColor();
                    break;
                case OperatorType.scn:
                    this.SetNonStrokingColorN();
                    break;
                case OperatorType.n:
                    this.EndPath();
                    break;
                case OperatorType.S:
                    this.Stroke();
                    break;
                case OperatorType.s:
                    this.CloseAndStroke();
                    break;
                case OperatorType.f:
                    this.FillNonZero();
                    break;
                case OperatorType.fStar:
                    this.FillEvenOdd();
                    break;
                case OperatorType.B:
                    this.FillAndStrokeNonZero();
                    break;
                case OperatorType.BStar:
                    this.FillAndStrokeEvenOdd();
                    break;
                case OperatorType.b:
                    this.CloseFillAndStrokeNonZero();
                    break;
                case OperatorType.bStar:
                    this.CloseFillAndStrokeEvenOdd();
                    break;
                case OperatorType.W:
                    this.ClipNonZero();
                    break;
                case OperatorType.WStar:
                    this.ClipEvenOdd();
                    break;
                case OperatorType.m:
                    this.MoveTo();
                    break;
                case OperatorType.l:
                    this.LineTo();
                    break;
                case OperatorType.c:
                    this.CurveTo();
                    break;
                case OperatorType.v:
                    this.CurveToV();
                    break;
                case OperatorType.y:
                    this.CurveToY();
                    break;
                case OperatorType.re:
                    this.AppendRectangle();
                    break;
                case OperatorType.h:
                    this.ClosePath();
                    break;
                case OperatorType.Do:
                    this.DrawXObject();
                    break;
                case OperatorType.BI:
                    this.BeginInlineImage();
                    break;
                case OperatorType.ID:
                    this.BeginInlineImageData();
                    break;
                case OperatorType.EI:
                    this.EndInlineImage();
                    break;
                case OperatorType.BT:
                    this.BeginText();
                    break;
                case OperatorType.ET:
                    this.EndText();
                    break;
                case OperatorType.Tm:
                    this.SetTextMatrix();
                    break;
                case OperatorType.Tc:
                    this.SetCharSpacing();
                    break;
                case OperatorType.Tw:
                    this.SetWordSpacing();
                    break;
                case OperatorType.Tz:
                    this.SetHorizontalScaling();
                    break;
                case OperatorType.TL:
                    this.SetLeading();
                    break;
                case OperatorType.Ts:
                    this.SetTextRise();
                    break;
                case OperatorType.Tr:
                    this.SetTextRenderingMode();
                    break;
                case OperatorType.Tf:
                    this.SetFont();
                    break;
                case OperatorType.Td:
                    this.MoveTextPosition();
                    break;
                case OperatorType.TD:
                    this.MoveTextPositionAndSetLeading();
                    break;
                case OperatorType.TStar:
                    this.MoveToNextLine();
                    break;
                case OperatorType.Tj:
                    this.ShowText();
                    break;
                case OperatorType.TJ:
                    this.ShowTextArray();
                    break;
                case OperatorType.Tnl:
                    this.NextLineShowText();
                    break;
                case OperatorType.Tnls:
                    this.SetSpacingNextLineShowText();
                    break;
                case OperatorType.BMC:
                    this.BeginMarkedContent();
                    break;
                case OperatorType.BDC:
                    this.BeginMarkedContentWithProperties();
                    break;
                case OperatorType.EMC:
                    this.EndMarkedContent();
                    break;
            }
            // Every operator except ID ends with an empty stack, so operands never carry into the
            // next operator. ID keeps its dictionary for the inline data and for EI.
            if (op != OperatorType.ID)
            {
                this.operandStack.Clear();
            }
        }

        /// <summary>
        /// Records a GDI+ save point on the outer state, then pushes a copy of that state, which
        /// becomes current. Q later restores through the outer state's save point, bringing back
        /// the transform and clip that were in force at q.
        /// </summary>
        private void SaveGraphicsState()
        {
            this.CurrentState().SetSavedGraphicsState(this.graphics.Save());
            PdfGraphicsState state = new PdfGraphicsState(this.CurrentState());
            this.graphicsStateStack.Push(state);
        }

        /// <summary>
        /// With only the bottom state left, Q throws; Execute catches the exception and the rest of
        /// the stream is not run. Otherwise the popped copy is disposed and the GDI+ state saved by
        /// the matching q is restored.
        /// </summary>
        private void RestoreGraphicsState()
        {
            if (this.graphicsStateStack.Count == 1)
            {
                throw new PdfCore.PdfException2("Invalid graphic state restore operation.");
            }
            ((PdfGraphicsState)this.graphicsStateStack.Pop()).Dispose();
            this.graphics.Restore(this.CurrentState().GetSavedGraphicsState());
        }

        /// <summary>
        /// Operands arrive as "a b c d e f cm", so f is popped first and a last. The matrix is
        /// combined with the Graphics transform through PageRenderer.PrependTransform. The
        /// text-line matrix is then reset to the whole new transform. Example: "2 0 0 2 10 20 cm"
        /// on an identity CTM maps user point (1, 1) to (12, 22).
        /// </summary>
        private void ConcatMatrix()
        {
            double[] values = new double[6];
            values[5] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[4] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[3] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[2] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[1] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[0] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            Matrix matrix = new Matrix((float)values[0], (float)values[1], (float)values[2], (float)values[3], (float)values[4], (float)values[5]);
            PdfRendering.PageRenderer.PrependTransform(this.graphics, matrix);
            matrix.Dispose();
            // Graphics.Transform returns a copy, so this matrix can be disposed once it has been
            // copied into the PDFMatrix.
            matrix = this.graphics.Transform;
            this.textLineMatrix = new PDFMatrix(matrix);
            matrix.Dispose();
        }

        /// <summary>
        /// Looks the name up under /ExtGState and copies only the keys present: /CA to stroke
        /// alpha, /ca to fill alpha, and /BM as a name to the blend mode. A missing resource
        /// dictionary, /ExtGState dictionary or named entry leaves the state unchanged.
        /// </summary>
        private void SetExtGState()
        {
            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            if (this.resources != null)
            {
                PdfDictionary extGStates = this.resources.GetSubDictionary("/ExtGState", null);
                if (extGStates != null)
                {
                    PdfDictionary extGState = extGStates.GetSubDictionary(name, null);
                    if (extGState != null)
                    {
                        PdfGraphicsState state = this.CurrentState();
                        if (extGState["/CA"] != null)
                        {
                            state.SetStrokeAlpha(extGState.GetSingle("/CA", 1.0));
                        }
                        if (extGState["/ca"] != null)
                        {
                            state.SetFillAlpha(extGState.GetSingle("/ca", 1.0));
                        }
                        if (extGState["/BM"] != null)
                        {
                            state.SetBlendMode(extGState.GetObjectText("/BM", "/Normal"));
                        }
                        // Each transfer function from /TR, whether a single object or the entries
                        // of an array, is added to the state's function list; entries that
                        // PdfFunction.Create cannot build are skipped. Both current colours are
                        // then recomputed from their stored raw components. Stroke components go
                        // through GetFillColorSpace and fill components through
                        // GetStrokeColorSpace, the same slots the colour-space handlers write.
                        if (extGState["/TR"] != null)
                        {
                            PdfArray transfers = extGState["/TR"] as PdfArray;
                            if (transfers != null)
                            {
                                for (int i = 0; i < transfers.Length; i++)
                                {
                                    PdfFunction function = PdfFunction.Create(transfers[i]);
                                    if (function != null)
                                    {
                                        state.GetFunctions().Add(function);
                                    }
                                }
                            }
                            else
                            {
                                PdfFunction function2 = PdfFunction.Create(extGState["/TR"]);
                                if (function2 != null)
                                {
                                    state.GetFunctions().Add(function2);
                                }
                            }
                            double[] components = this.CurrentState().ApplyFunctions(this.CurrentState().GetStrokeColorComponents());
                            this.CurrentState().SetStrokeColor(this.CurrentState().GetFillColorSpace().ToColor(components));
                            components = this.CurrentState().ApplyFunctions(this.CurrentState().GetFillColorComponents());
                            this.CurrentState().SetFillColor(this.CurrentState().GetStrokeColorSpace().ToColor(components));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The three device names are built directly, and each also resets the stroke colour to
        /// that space's default colour object. Any other name is looked up under /ColorSpace and
        /// created from the resource; an unknown name, or null resources, stores null. The result
        /// is kept through SetFillColorSpace, the slot that SetStrokingColor and SetStrokingColorN
        /// read back with GetFillColorSpace, so these methods must change together.
        /// </summary>
        private void SetStrokingColorSpace()
        {
            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            PdfGraphicsState state = this.CurrentState();
            ColorSpace colorSpace = null;
            if (name == "/DeviceRGB" || name == "/DeviceCMYK" || name == "/DeviceGray")
            {
                colorSpace = new DeviceColorSpace(name);
                if (name == "/DeviceRGB")
                {
                    state.SetStrokeColor(new RgbColor());
                }
                if (name == "/DeviceCMYK")
                {
                    state.SetStrokeColor(new CmykColor());
                }
                if (name == "/DeviceGray")
                {
                    state.SetStrokeColor(new PdfGrayColor());
                }
            }
            else if (this.resources != null)
            {
                PdfDictionary colorSpaces = this.resources.GetSubDictionary("/ColorSpace", null);
                if (colorSpaces != null)
                {
                    PdfObject value = colorSpaces[name];
                    if (value != null)
                    {
                        colorSpace = ColorSpace.CreateColorSpace("", value);
                    }
                }
            }
            state.SetFillColorSpace(colorSpace);
        }

        /// <summary>
        /// Same lookup for non-stroking colour, plus /Pattern, which becomes a pattern colour space
        /// over DeviceRGB. Only this handler resolves /Pattern by name; a stroking "/Pattern CS"
        /// goes to the resource lookup. The space is stored through SetStrokeColorSpace, the slot
        /// SetNonStrokingColor reads with GetStrokeColorSpace.
        /// </summary>
        private void SetNonStrokingColorSpace()
        {
            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            PdfGraphicsState state = this.CurrentState();
            ColorSpace colorSpace = null;
            if (name == "/DeviceRGB" || name == "/DeviceCMYK" || name == "/DeviceGray")
            {
                colorSpace = new DeviceColorSpace(name);
                if (name == "/DeviceRGB")
                {
                    state.SetFillColor(new RgbColor());
                }
                if (name == "/DeviceCMYK")
                {
                    state.SetFillColor(new CmykColor());
                }
                if (name == "/DeviceGray")
                {
                    state.SetFillColor(new PdfGrayColor());
                }
            }
            else if (name == "/Pattern")
            {
                PdfArray patternSpace = new PdfArray();
                patternSpace.Add(new PdfName("/Pattern"));
                patternSpace.Add(new PdfName("/DeviceRGB"));
                colorSpace = new PatternColorSpace("", patternSpace);
            }
            else if (this.resources != null)
            {
                PdfDictionary colorSpaces = this.resources.GetSubDictionary("/ColorSpace", null);
                if (colorSpaces != null)
                {
                    PdfObject value = colorSpaces[name];
                    if (value != null)
                    {
                        colorSpace = ColorSpace.CreateColorSpace("", value);
                    }
                }
            }
            state.SetStrokeColorSpace(colorSpace);
        }

        /// <summary>
        /// Takes every operand left on the stack as a number and inserts each at the front, so the
        /// array keeps stream order: "0.1 0.2 0.3 SC" gives [0.1, 0.2, 0.3]. Raw components are
        /// stored before transfer functions are applied, so a later gs with /TR recomputes from the
        /// unmodified values.
        /// </summary>
        private void SetStrokingColor()
        {
            ArrayList components = new ArrayList();
            for (;;)
            {
                if (this.operandStack.Count == 0)
                {
                    break;
                }
                double value = DateFormatter.ParseNumber((byte[])this.operandStack.Peek());
                this.operandStack.Pop();
                components.Insert(0, value);
            }
            double[] array = (double[])components.ToArray(typeof(double));
            this.CurrentState().SetStrokeColorComponents(array);
            array = this.CurrentState().ApplyFunctions(array);
            this.CurrentState().SetStrokeColor(this.CurrentState().GetFillColorSpace().ToColor(array));
        }

        /// <summary>
        /// Like SetStrokingColor, but it also accepts a name. Numbers are collected from the top of
        /// the stack down; the first non-number becomes the pattern name, and a second one stops
        /// the scan. When a name is found no colour is set, so the previous stroke colour stays.
        /// Example: "0.5 /P1 SCN" reads the name and then [0.5], and changes nothing.
        /// </summary>
        private void SetStrokingColorN()
        {
            ArrayList components = new ArrayList();
            string patternName = null;
            for (;;)
            {
                if (this.operandStack.Count == 0)
                {
                    break;
                }
                string operand = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Peek());
                double item;
                if (double.TryParse(operand, NumberStyles.Float, CultureInfo.InvariantCulture, out item))
                {
                    this.operandStack.Pop();
                    components.Insert(0, item);
                }
                else
                {
                    if (patternName != null)
                    {
                        break;
                    }
                    this.operandStack.Pop();
                    patternName = operand;
                }
            }
            double[] array = (double[])components.ToArray(typeof(double));
            if (patternName == null)
            {
                this.CurrentState().SetStrokeColorComponents(array);
                array = this.CurrentState().ApplyFunctions(array);
                this.CurrentState().SetStrokeColor(this.CurrentState().GetFillColorSpace().ToColor(array));
            }
        }

        /// <summary>
        /// Non-stroking counterpart of SetStrokingColor; it converts through the space stored by
        /// SetNonStrokingColorSpace.
        /// </summary>
        private void SetNonStrokingColor()
        {
            ArrayList components = new ArrayList();
            for (;;)
            {
                if (this.operandStack.Count == 0)
                {
                    break;
                }
                double value = DateFormatter.ParseNumber((byte[])this.operandStack.Peek());
                this.operandStack.Pop();
                components.Insert(0, value);
            }
            double[] array = (double[])components.ToArray(typeof(double));
            this.CurrentState().SetFillColorComponents(array);
            array = this.CurrentState().ApplyFunctions(array);
            this.CurrentState().SetFillColor(this.CurrentState().GetStrokeColorSpace().ToColor(array));
        }

        /// <summary>
        /// Non-stroking counterpart of SetStrokingColorN. A pattern-name operand leaves the fill
        /// colour unchanged, and numbers are parsed with the invariant culture.
        /// </summary>
        private void SetNonStrokingColorN()
        {
            ArrayList components = new ArrayList();
            string patternName = null;
            for (;;)
            {
                if (this.operandStack.Count == 0)
                {
                    break;
                }
                string operand = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Peek());
                double item;
                if (double.TryParse(operand, NumberStyles.Float, CultureInfo.InvariantCulture, out item))
                {
                    this.operandStack.Pop();
                    components.Insert(0, item);
                }
                else
                {
                    if (patternName != null)
                    {
                        break;
                    }
                    this.operandStack.Pop();
                    patternName = operand;
                }
            }
            double[] array = (double[])components.ToArray(typeof(double));
            if (patternName == null)
            {
                this.CurrentState().SetFillColorComponents(array);
                array = this.CurrentState().ApplyFunctions(array);
                this.CurrentState().SetFillColor(this.CurrentState().GetStrokeColorSpace().ToColor(array));
            }
        }

        private void SetLineWidth()
        {
            this.CurrentState().LineWidth = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
        }

        private void SetMiterLimit()
        {
            DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
        }

        /// <summary>
        /// 0 maps to a flat cap, 1 to round and 2 to square; any other value leaves the current cap
        /// untouched.
        /// </summary>
        private void SetLineCapStyle()
        {
            int style = (int)DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            switch (style)
            {
                case 0:
                    this.CurrentState().SetLineCap(LineCap.Flat);
                    break;
                case 1:
                    this.CurrentState().SetLineCap(LineCap.Round);
                    break;
                case 2:
                    this.CurrentState().SetLineCap(LineCap.Square);
                    break;
            }
        }

        /// <summary>
        /// 0 maps to a miter join, 1 to round and 2 to bevel; other values are ignored.
        /// </summary>
        private void SetLineJoinStyle()
        {
            int style = (int)DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            switch (style)
            {
                case 0:
                    this.CurrentState().SetLineJoin(LineJoin.Miter);
                    break;
                case 1:
                    this.CurrentState().SetLineJoin(LineJoin.Round);
                    break;
                case 2:
                    this.CurrentState().SetLineJoin(LineJoin.Bevel);
                    break;
            }
        }

        /// <summary>
        /// Operands arrive as "[array] phase d", so the phase is popped first. A one-element
        /// pattern is doubled into equal dash and gap, so [3] becomes [3, 3]; an empty array is
        /// stored as it is.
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
            this.CurrentState().SetDashPhase(phase);
            this.CurrentState().SetDashPattern(pattern);
        }

        private void StrokePath(PdfGraphicsState state, Graphics target, GraphicsPath path)
        {
            this.StrokePath(state, target, path, false);
        }

        /// <summary>
        /// With scaleWidth set, the pen width is corrected by the horizontal scale |m11| of the
        /// target transform: it is divided above 1 and multiplied at or below 1. Example: width 2
        /// gives 0.5 at scale 4 and 1 at scale 0.5. A zero scale leaves the width alone.
        /// </summary>
        private void StrokePath(PdfGraphicsState state, Graphics target, GraphicsPath path, bool scaleWidth)
        {
            Pen pen = state.CreatePen();
            if (scaleWidth)
            {
                float[] elements = target.Transform.Elements;
                double scale = Math.Abs((double)elements[0]);
                if (scale > 0.0)
                {
                    if (scale > 1.0)
                    {
                        pen.Width = (float)((double)pen.Width / scale);
                    }
                    else
                    {
                        pen.Width = (float)((double)pen.Width * scale);
                    }
                }
            }
            target.DrawPath(pen, path);
            pen.Dispose();
        }

        /// <summary>
        /// Solid colours fill paths of three or more points. A path of two or fewer points has no
        /// area, so it is drawn as an outline with a zero-width pen, which GDI+ renders one pixel
        /// wide. Pattern colours tile a bitmap decoded from PatternData; without pattern data
        /// nothing is painted.
        /// </summary>
        private void FillPath(PdfGraphicsState state, Graphics target, GraphicsPath path)
        {
            PatternColor pattern = state.GetFillColor() as PatternColor;
            if (pattern == null)
            {
                if (path.PointCount > 2)
                {
                    Brush brush = state.GetFillBrush();
                    target.FillPath(brush, path);
                    return;
                }
                Brush brush2 = state.GetFillBrush();
                Pen pen = new Pen(brush2, 0f);
                target.DrawPath(pen, path);
                pen.Dispose();
                return;
            }
            else
            {
                if (pattern.PatternData != null)
                {
                    // GDI+ needs the source stream for as long as the Bitmap lives, so the stream
                    // is disposed after the brush and the bitmap.
                    MemoryStream memoryStream = new MemoryStream(pattern.PatternData);
                    Bitmap image = new Bitmap(memoryStream);
                    TextureBrush textureBrush = new TextureBrush(image, WrapMode.Tile);
                    target.FillPath(textureBrush, path);
                    textureBrush.Dispose();
                    image.Dispose();
                    memoryStream.Dispose();
                    return;
                }
                return;
            }
        }

        /// <summary>
        /// n discards the path without painting. Clip operators keep the path, so "W n" first clips
        /// and then clears it here.
        /// </summary>
        private void EndPath()
        {
            this.currentPath = new GraphicsPath();
        }

        /// <summary>
        /// Paints only while rendering is enabled, but always replaces the path, so hidden content
        /// leaves no segments for the next paint.
        /// </summary>
        private void Stroke()
        {
            if (this.renderingEnabled)
            {
                this.StrokePath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        private void CloseAndStroke()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.CloseFigure();
                this.StrokePath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        /// <summary>
        /// The nonzero rule is set on the path itself just before filling, because GraphicsPath
        /// carries its own fill mode.
        /// </summary>
        private void FillNonZero()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.FillMode = FillMode.Winding;
                this.FillPath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        /// <summary>
        /// FillMode.Alternate is GDI+'s even-odd rule.
        /// </summary>
        private void FillEvenOdd()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.FillMode = FillMode.Alternate;
                this.FillPath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        /// <summary>
        /// Fills first and strokes second on the same path, so the stroke lies over the fill's
        /// edge.
        /// </summary>
        private void FillAndStrokeNonZero()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.FillMode = FillMode.Winding;
                this.FillPath(this.CurrentState(), this.graphics, this.currentPath);
                this.StrokePath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        private void FillAndStrokeEvenOdd()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.FillMode = FillMode.Alternate;
                this.FillPath(this.CurrentState(), this.graphics, this.currentPath);
                this.StrokePath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        /// <summary>
        /// Closes the open figure first, so the stroke also draws the edge back to the figure's
        /// start.
        /// </summary>
        private void CloseFillAndStrokeNonZero()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.CloseFigure();
                this.currentPath.FillMode = FillMode.Winding;
                this.FillPath(this.CurrentState(), this.graphics, this.currentPath);
                this.StrokePath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        private void CloseFillAndStrokeEvenOdd()
        {
            if (this.renderingEnabled)
            {
                this.currentPath.CloseFigure();
                this.currentPath.FillMode = FillMode.Alternate;
                this.FillPath(this.CurrentState(), this.graphics, this.currentPath);
                this.StrokePath(this.CurrentState(), this.graphics, this.currentPath);
            }
            this.currentPath = new GraphicsPath();
        }

        /// <summary>
        /// Paths whose bounds reach 65536 units in width or height are ignored. The state's path
        /// matrix is prepended only while SetClip runs, and the earlier transform is then put back.
        /// GDI+ fixes a clip in device space when it is set, so the clip survives that restore.
        /// Exceptions here are swallowed, leaving the clip unchanged.
        /// </summary>
        private void ClipNonZero()
        {
            this.currentPath.FillMode = FillMode.Winding;
            RectangleF bounds = this.currentPath.GetBounds();
            if (bounds.Width < 65536f && bounds.Height < 65536f)
            {
                try
                {
                    Matrix transform = this.graphics.Transform;
                    using (Matrix matrix = this.CurrentState().GetPathMatrix().ToGdiMatrix())
                    {
                        this.graphics.MultiplyTransform(matrix, MatrixOrder.Prepend);
                    }
                    // Its figures closed, as a fill closes them: under Mono's libgdiplus a clip of an
                    // open figure comes out empty once another clip meets it.
                    using (GraphicsPath closed = (GraphicsPath)this.currentPath.Clone())
                    {
                        closed.CloseAllFigures();
                        this.graphics.SetClip(closed, CombineMode.Intersect);
                    }
                    this.graphics.Transform = transform;
                    transform.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Even-odd version with the same size limit and transform handling. It has no try/catch,
        /// so a failing SetClip reaches Execute and ends the stream.
        /// </summary>
        private void ClipEvenOdd()
        {
            RectangleF bounds = this.currentPath.GetBounds();
            if (bounds.Width < 65536f && bounds.Height < 65536f)
            {
                Matrix transform = this.graphics.Transform;
                Matrix matrix = this.CurrentState().GetPathMatrix().ToGdiMatrix();
                this.graphics.MultiplyTransform(matrix, MatrixOrder.Prepend);
                matrix.Dispose();
                this.currentPath.FillMode = FillMode.Alternate;
                // Closed, as in ClipNonZero.
                using (GraphicsPath closed = (GraphicsPath)this.currentPath.Clone())
                {
                    closed.CloseAllFigures();
                    this.graphics.SetClip(closed, CombineMode.Intersect);
                }
                this.graphics.Transform = transform;
                transform.Dispose();
            }
        }

        /// <summary>
        /// Operands are "x y m", so y is popped first. StartFigure begins a new subpath without
        /// adding a point; the next segment starts from the stored current point.
        /// </summary>
        private void MoveTo()
        {
            this.currentY = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.currentX = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.currentPath.StartFigure();
        }

        /// <summary>
        /// Adds a line from the current point to (x, y). If the end is within 0.001 of the start on
        /// both axes, x is moved by about 0.01, so the path always gets a segment of nonzero
        /// length. Example: from (10, 10), a target of (10.0005, 10) becomes about (10.0105, 10).
        /// </summary>
        private void LineTo()
        {
            double y = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double x = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double dx = Math.Abs(x - this.currentX);
            double dy = Math.Abs(y - this.currentY);
            if (dx < 0.001 && dy < 0.001)
            {
                x += 0.00999999977648258;
            }
            this.currentPath.AddLine((float)this.currentX, (float)this.currentY, (float)x, (float)y);
            this.currentX = x;
            this.currentY = y;
        }

        /// <summary>
        /// Cubic Bézier from the current point through both given control points; the end point
        /// becomes the current point.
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
        /// v: the first control point is the current point itself, so only the second control point
        /// and the end point are popped.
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
        /// y: the second control point coincides with the end point.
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

        /// <summary>
        /// CloseFigure adds the edge back to the start of the figure; the current point is not
        /// moved.
        /// </summary>
        private void ClosePath()
        {
            this.currentPath.CloseFigure();
        }

        /// <summary>
        /// Operands are "x y w h re", so height comes off first. Three lines plus the closing edge
        /// form a separate closed figure. The current point is left at (x, y + height), so "10 20
        /// 30 40 re" leaves (10, 60).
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
            this.currentPath.AddLine((float)(x + width), (float)(y + height), (float)x, (float)(y + height));
            this.currentPath.CloseFigure();
            this.currentX = x;
            this.currentY = y + height;
        }

        /// <summary>
        /// Looks the name up under /XObject, and only stream objects are drawn. /Subtype /Form runs
        /// as a nested content stream, and every other subtype goes to DrawImage. Missing resources
        /// or entries draw nothing.
        /// </summary>
        private void DrawXObject()
        {
            string name = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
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
                            this.DrawForm(xObject);
                        }
                        else
                        {
                            this.DrawImage(xObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Optional content is checked first. An /OC of type /OCG is used directly, and an /OCMD
        /// uses the first entry of its /OCGs array, or /OCGs itself as a dictionary. In the group's
        /// /Usage, a /PrintState of /OFF hides the form when printing and a /ViewState of /OFF
        /// hides it on screen; both compare case-insensitively.
        /// </summary>
        private void DrawForm(PdfStreamObject form)
        {
            PdfDictionary optionalContent = form.GetDictionary().GetSubDictionary("/OC", null);
            if (optionalContent != null)
            {
                string type = optionalContent.GetObjectText("/Type", "");
                PdfDictionary group = null;
                if (type == "/OCG")
                {
                    group = optionalContent;
                }
                else if (type == "/OCMD")
                {
                    PdfArray groups = optionalContent["/OCGs"] as PdfArray;
                    if (groups != null && groups.Length > 0)
                    {
                        group = (groups[0] as PdfStreamObject).GetDictionary();
                    }
                    else
                    {
                        group = optionalContent.GetSubDictionary("/OCGs", null);
                    }
                }
                if (group != null)
                {
                    PdfDictionary usage = group.GetSubDictionary("/Usage", null);
                    if (usage != null)
                    {
                        PdfDictionary print = usage.GetSubDictionary("/Print", null);
                        if (print != null)
                        {
                            string printState = print.GetObjectText("/PrintState", "");
                            if (printState.ToLower() == "/off" && this.isPrinting)
                            {
                                return;
                            }
                        }
                        PdfDictionary view = usage.GetSubDictionary("/View", null);
                        if (view != null)
                        {
                            string viewState = view.GetObjectText("/ViewState", "");
                            if (viewState.ToLower() == "/off" && !this.isPrinting)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            // /BBox is read as x0 y0 x1 y1 and is required: without it the cast gives null and
            // this call throws into Execute's catch.
            double[] bbox = (form.GetDictionary()["/BBox"] as PdfArray).ToDoubleArray();
            double[] matrixValues = new double[]
            {
                1.0,
                0.0,
                0.0,
                1.0,
                0.0,
                0.0
            };
            // /Matrix is optional; the identity values above are used when it is absent.
            PdfArray matrixArray = form.GetDictionary()["/Matrix"] as PdfArray;
            if (matrixArray != null)
            {
                matrixValues = matrixArray.ToDoubleArray();
            }
            // The stream is decoded using the text of its /Filter entry, and its /Resources are
            // merged with this interpreter's resources by ResourceMerger before the nested run.
            byte[] content = StreamDecoder.Decode(form.GetRawStream(), form.GetDictionary().GetObjectText("/Filter", ""));
            PdfDictionary formResources = ResourceMerger.MergeResources(form.GetDictionary().GetSubDictionary("/Resources", null), this.resources);
            // Save point taken before the form matrix and clip are applied. Restoring it at the
            // end brings back both, so nothing set for or by the form leaks into the caller's
            // state.
            GraphicsState gstate = this.graphics.Save();
            Matrix matrix = new Matrix((float)matrixValues[0], (float)matrixValues[1], (float)matrixValues[2], (float)matrixValues[3], (float)matrixValues[4], (float)matrixValues[5]);
            PdfRendering.PageRenderer.PrependTransform(this.graphics, matrix);
            // Clipped with a path, as in ContentInterpreter.
            GraphicsPath clipBound = new GraphicsPath();
            // Clip rectangle from the BBox in form space: [0 0 100 50] gives a 100 by 50 rectangle
            // at the origin, intersected with the existing clip.
            clipBound.AddRectangle(new RectangleF((float)bbox[0], (float)bbox[1], (float)(bbox[2] - bbox[0]), (float)(bbox[3] - bbox[1])));
            this.graphics.SetClip(clipBound, CombineMode.Intersect);
            // Opacity for the nested run is 1 by default and 0.5 under the /Multiply blend mode. A
            // fill alpha below 1 takes priority over both: /Multiply with fill alpha 0.8 gives
            // 0.8.
            double alpha = 1.0;
            if (this.CurrentState().GetBlendMode() == "/Multiply")
            {
                alpha = 0.5;
            }
            // The form paints at the current fill alpha, as in ContentInterpreter.
            if (this.CurrentState().GetFillAlpha() < 1)
            {
                alpha = this.CurrentState().GetFillAlpha();
            }
            // The nested run draws on this same Graphics, so it starts from the form matrix and
            // BBox clip set above, with the merged resources and the shared font cache.
            var processer = new ContentInterpreter(content, formResources, this.fontCache, this.graphics, alpha, this.CurrentState().GetLineWidthOffset(), true, this.isPrinting);
            processer.Execute();

            // Restore brings back the clip stored at the save point, so the reset only clears
            // whatever the nested run left before that.
            this.graphics.ResetClip();
            this.graphics.Restore(gstate);
        }

        /// <summary>
        /// Draws a decoded image into the unit square of the current transform. It returns early
        /// while rendering is hidden; past that check, the decoder is disposed whether or not the
        /// image is drawn.
        /// </summary>
        private void DrawImage(PdfStreamObject xObject)
        {
            if (!this.renderingEnabled)
            {
                return;
            }
            // /Width and /Height, default 1, feed the resolution estimate and the size tests
            // below; the source rectangles use the bitmap's own size.
            int imageWidth = xObject.GetDictionary().GetInt("/Width", 1);
            int imageHeight = xObject.GetDictionary().GetInt("/Height", 1);
            bool isMask = false;
            ImageDecoder decoder = new ImageDecoder(xObject);
            int errorCode = -1;
            // Decoding can fail without throwing. A positive errorCode is reported through
            // RaiseProgress, and a handler that cancels stops the drawing below.
            var image = decoder.ToBitmap(out isMask, true, out errorCode);
            Bitmap bitmap = image as Bitmap;
            if (errorCode > 0)
            {
                this.RaiseProgress((ErrorCode)errorCode);
            }
            xObject.GetDictionary().GetInt("/BitsPerComponent", isMask ? 1 : 8);
            if (bitmap != null && !this.cancelled)
            {
                string interpolate = xObject.GetDictionary().GetObjectText("/Interpolate", "");
                int width = bitmap.Width;
                int height = bitmap.Height;
                float[] elements = this.graphics.Transform.Elements;
                // Maps (0, 0) and (1, 1) through the current transform. The x and y distances give
                // the device size of the unit square the image fills. Dividing pixels by that size
                // gives an effective resolution: 300 pixels across 150 device units is 72 * 300 /
                // 150 = 144 dpi.
                PointF[] points = new PointF[2];
                points[0] = new PointF(0f, 0f);
                points[1] = new PointF(1f, 1f);
                PointF[] pts = points;
                this.graphics.Transform.TransformPoints(pts);
                double scaleX = Math.Abs((double)(pts[1].X - pts[0].X));
                double scaleY = Math.Abs((double)(pts[1].Y - pts[0].Y));
                double dpiX = Math.Abs((double)(72 * imageWidth / scaleX));
                double dpiY = Math.Abs((double)(72 * imageHeight / scaleY));
                // For indexed masks, palette entries whose red component is 0 take the fill
                // colour, so painted mask bits show in the current non-stroking colour. GDI+
                // returns the palette as a copy, so it must be assigned back for the change to
                // apply.
                if (isMask && (bitmap.PixelFormat == PixelFormat.Format1bppIndexed || bitmap.PixelFormat == PixelFormat.Format4bppIndexed || bitmap.PixelFormat == PixelFormat.Format8bppIndexed))
                {
                    ColorPalette palette = bitmap.Palette;
                    if (palette.Entries.Length > 1)
                    {
                        if (palette.Entries[0].R == 0)
                        {
                            palette.Entries[0] = this.CurrentState().GetFillColor().ToGdiColor();
                        }
                        if (palette.Entries[1].R == 0)
                        {
                            palette.Entries[1] = this.CurrentState().GetFillColor().ToGdiColor();
                        }
                    }
                    bitmap.Palette = palette;
                }
                // 32-bit masks are recoloured pixel by pixel. The bytes lie in memory as B, G, R,
                // A, so the first byte of each pixel is its blue. Pixels whose blue is 0 become
                // opaque fill colour, and all others become fully transparent. Rows are addressed
                // by Stride, which can exceed 4 * width.
                if (isMask && bitmap.PixelFormat == PixelFormat.Format32bppArgb)
                {
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    byte[] pixels = new byte[bitmapData.Stride * height];
                    Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
                    Color gdiColor = this.CurrentState().GetFillColor().ToGdiColor();
                    for (int i = 0; i < height; i++)
                    {
                        for (int j = 0; j < width; j++)
                        {
                            if (pixels[i * bitmapData.Stride + 4 * j] == 0)
                            {
                                pixels[i * bitmapData.Stride + 4 * j] = gdiColor.B;
                                pixels[i * bitmapData.Stride + 4 * j + 1] = gdiColor.G;
                                pixels[i * bitmapData.Stride + 4 * j + 2] = gdiColor.R;
                                pixels[i * bitmapData.Stride + 4 * j + 3] = byte.MaxValue;
                            }
                            else
                            {
                                pixels[i * bitmapData.Stride + 4 * j + 3] = 0;
                            }
                        }
                    }
                    Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
                    bitmap.UnlockBits(bitmapData);
                }
                // Interpolation is bicubic by default and bilinear when /Interpolate reads
                // "false". It is nearest neighbour when both resolutions are below 96, so enlarged
                // low-resolution images keep hard pixel edges. The caller's mode is restored after
                // drawing.
                InterpolationMode interpolationMode = this.graphics.InterpolationMode;
                this.graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                if (interpolate == "false")
                {
                    this.graphics.InterpolationMode = InterpolationMode.Bilinear;
                }
                if (dpiX < 96.0 && dpiY < 96.0)
                {
                    this.graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                }
                // Large, dense images are resampled first: when either resolution exceeds twice
                // the device DPI and a side is over 2000 pixels, the bitmap is scaled to about
                // twice the device resolution. Example: 4000 pixels at 600 dpi on a 96 dpi device
                // gives (int)(4000 * 96 / 600 + 0.5) * 2 = 1280 pixels. Each side is kept at least
                // 1.
                if ((dpiX > (double)(2f * this.graphics.DpiX) || dpiY > (double)(2f * this.graphics.DpiY)) && (imageWidth > 2000 || imageHeight > 2000))
                {
                    int scaledWidth = (int)((double)width * (double)this.graphics.DpiX / dpiX + 0.5) * 2;
                    if (scaledWidth < 1)
                    {
                        scaledWidth = 1;
                    }
                    int scaledHeight = (int)((double)height * (double)this.graphics.DpiY / dpiY + 0.5) * 2;
                    if (scaledHeight < 1)
                    {
                        scaledHeight = 1;
                    }
                    Bitmap scaledBitmap = new Bitmap(scaledWidth, scaledHeight, PixelFormat.Format32bppArgb);
                    Graphics scaledGraphics = Graphics.FromImage(scaledBitmap);
                    scaledGraphics.InterpolationMode = InterpolationMode.Bicubic;
                    scaledGraphics.DrawImage(image, 0, 0, scaledWidth, scaledHeight);
                    scaledGraphics.Dispose();
                    bitmap.Dispose();
                    bitmap = scaledBitmap;
                    width = scaledWidth;
                    height = scaledHeight;
                }
                // The destination (0, 1, 1, -1) is the unit square with y reversed, so the first
                // image row lands at y = 1, the top of PDF image space.
                RectangleF sourceRect = new RectangleF(0f, 0f, (float)width, (float)height);
                RectangleF clipRect = new RectangleF(0f, 1f, 1f, -1f);
                // Images one pixel wide or tall get a three-point destination (upper-left,
                // upper-right, lower-left) and TileFlipXY wrapping. Interpolation at the edges
                // then samples mirrored pixels instead of fading into transparency across the
                // whole image.
                if (imageHeight == 1 || imageWidth == 1)
                {
                    PointF upperLeft = new PointF(0f, 1f);
                    PointF upperRight = new PointF(1f, 1f);
                    PointF lowerLeft = new PointF(0f, 0f);
                    PointF[] destinationPoints = new PointF[]
                    {
                        upperLeft,
                        upperRight,
                        lowerLeft
                    };
                    ImageAttributes imageAttributes = new ImageAttributes();
                    imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
                    this.graphics.DrawImage(bitmap, destinationPoints, sourceRect, GraphicsUnit.Pixel, imageAttributes);
                    imageAttributes.Dispose();
                }
                else
                {
                    this.graphics.DrawImage(bitmap, clipRect, sourceRect, GraphicsUnit.Pixel);
                }
                this.graphics.InterpolationMode = interpolationMode;
                bitmap.Dispose();
            }
            decoder.Dispose();
        }

        /// <summary>
        /// The key/value tokens after BI are pushed as ordinary operands until ID, so nothing is
        /// done here.
        /// </summary>
        private void BeginInlineImage()
        {
        }

        /// <summary>
        /// Rebuilds the inline-image dictionary text from the pending operands. Stack.ToArray lists
        /// the top first, so walking from the end restores stream order. Each token is followed by
        /// a space (32), and the whole is wrapped in the dictionary delimiters 60 60 and 62 62. The
        /// size is 4, plus each token's length plus 1: "/W 8" gives 2 + 3 + 2 + 2 = 9 bytes. The
        /// parsed dictionary replaces the operands.
        /// </summary>
        private void BeginInlineImageData()
        {
            object[] operands = this.operandStack.ToArray();
            int length = 4;
            for (int i = operands.Length - 1; i >= 0; i--)
            {
                byte[] operand = (byte[])operands[i];
                length = length + operand.Length + 1;
            }
            byte[] buffer = new byte[length];
            buffer[0] = 60;
            buffer[1] = 60;
            int offset = 2;
            for (int j = operands.Length - 1; j >= 0; j--)
            {
                byte[] operand2 = (byte[])operands[j];
                Array.Copy(operand2, 0, buffer, offset, operand2.Length);
                offset += operand2.Length;
                buffer[offset] = 32;
                offset++;
            }
            buffer[offset] = 62;
            buffer[offset + 1] = 62;
            PdfCore.PdfDocument parser = new PdfCore.PdfDocument();
            PdfDictionary imageDictionary = (PdfDictionary)parser.ReadObject(buffer, 0L, 0L, true);
            this.operandStack.Clear();
            this.operandStack.Push(imageDictionary);
        }

        /// <summary>
        /// Reads raw inline data straight from the content bytes, skipping the single separator
        /// byte after ID. The scan looks for EI (bytes 69 73) preceded by LF (with an optional CR
        /// before it) or by CR alone. For ASCII85 filters it also accepts a space preceded by 62.
        /// The data stops before that separator, and position is left on the E, so Execute
        /// tokenizes EI next. With no match the data is empty.
        /// </summary>
        private void ReadInlineImageData(PdfDictionary imageDictionary, byte[] data, ref int position)
        {
            string filter = imageDictionary.GetObjectText("/Filter", "").ToLower();
            if (filter.Length == 0)
            {
                filter = imageDictionary.GetObjectText("/F", "").ToLower();
            }
            bool isAscii85 = filter == "/asciidecode85" || filter == "/a85";
            position++;
            int start = position;
            int end = position;
            while (position < data.Length - 1)
            {
                if (data[position] == 69 && data[position + 1] == 73)
                {
                    if (data[position - 1] == 10)
                    {
                        if (data[position - 2] == 13)
                        {
                            end = position - 2;
                            break;
                        }
                        end = position - 1;
                        break;
                    }
                    else if (data[position - 1] == 13)
                    {
                        end = position - 1;
                        break;
                    }
                    else if (data[position - 1] == 32 && isAscii85 && data[position - 2] == 62)
                    {
                        end = position - 1;
                        break;
                    }
                }
                position++;
            }
            byte[] imageData = new byte[end - start];
            Array.Copy(data, start, imageData, 0, imageData.Length);
            this.operandStack.Push(imageData);
        }

        /// <summary>
        /// Pops the data pushed by ReadInlineImageData, then the dictionary beneath it, wraps both
        /// in a stream object and draws it the same way as an image XObject.
        /// </summary>
        private void EndInlineImage()
        {
            byte[] data = (byte[])this.operandStack.Pop();
            PdfDictionary inlineDictionary = (PdfDictionary)this.operandStack.Pop();
            PdfStreamObject stream = this.CreateInlineImageStream(inlineDictionary, data);
            this.DrawImage(stream);
        }

        /// <summary>
        /// Builds a normal image dictionary from the inline one. For each entry the short key
        /// (/BPC, /CS, /D, /DP, /F, /H, /IM, /W) is tried before the full key. Absent keys are left
        /// out rather than defaulted, with -1 marking an absent integer.
        /// </summary>
        private PdfStreamObject CreateInlineImageStream(PdfDictionary inlineDictionary, byte[] data)
        {
            PdfDictionary imageDictionary = new PdfDictionary();
            int bpc = inlineDictionary.GetInt("/BPC", -1);
            int bitsPerComponent = inlineDictionary.GetInt("/BitsPerComponent", -1);
            if (bpc != -1)
            {
                imageDictionary.SetInt("/BitsPerComponent", bpc);
            }
            else if (bitsPerComponent != -1)
            {
                imageDictionary.SetInt("/BitsPerComponent", bitsPerComponent);
            }
            string colorSpace = inlineDictionary.GetObjectText("/CS", "");
            if (colorSpace == "")
            {
                colorSpace = inlineDictionary.GetObjectText("/ColorSpace", "");
            }
            // /G, /RGB and /CMYK expand to device names. Any other name, a full device name
            // included, is looked up in the /ColorSpace resources and dropped if it is not found
            // there.
            if (colorSpace != "")
            {
                bool isDeviceSpace = false;
                if (colorSpace == "/G")
                {
                    colorSpace = "/DeviceGray";
                    isDeviceSpace = true;
                }
                if (colorSpace == "/RGB")
                {
                    colorSpace = "/DeviceRGB";
                    isDeviceSpace = true;
                }
                if (colorSpace == "/CMYK")
                {
                    colorSpace = "/DeviceCMYK";
                    isDeviceSpace = true;
                }
                if (isDeviceSpace)
                {
                    imageDictionary.SetName("/ColorSpace", colorSpace);
                }
                else
                {
                    PdfDictionary colorSpaces = this.resources.GetSubDictionary("/ColorSpace", null);
                    if (colorSpaces != null)
                    {
                        PdfObject value = colorSpaces[colorSpace];
                        if (value != null)
                        {
                            imageDictionary["/ColorSpace"] = value;
                        }
                    }
                }
            }
            PdfArray decode = inlineDictionary["/D"] as PdfArray;
            if (decode == null)
            {
                decode = inlineDictionary["/Decode"] as PdfArray;
            }
            if (decode != null)
            {
                imageDictionary["/Decode"] = decode;
            }
            PdfDictionary decodeParms = inlineDictionary["/DP"] as PdfDictionary;
            if (decodeParms == null)
            {
                decodeParms = inlineDictionary["/DecodeParms"] as PdfDictionary;
            }
            if (decodeParms != null)
            {
                imageDictionary["/DecodeParms"] = decodeParms;
            }
            PdfObject filter = inlineDictionary["/F"];
            if (filter == null)
            {
                filter = inlineDictionary["/Filter"];
            }
            // A single filter name is expanded and stored only when ExpandFilterName recognises
            // it. The names of an array are rewritten in place and the array itself is stored.
            if (filter != null)
            {
                PdfName filterName = filter as PdfName;
                if (filterName != null)
                {
                    string expanded = this.ExpandFilterName(filterName.Value);
                    if (expanded != null)
                    {
                        imageDictionary["/Filter"] = new PdfName(expanded);
                    }
                }
                else
                {
                    PdfArray filters = filter as PdfArray;
                    if (filters != null)
                    {
                        for (int i = 0; i < filters.Length; i++)
                        {
                            filterName = filters[i] as PdfName;
                            filterName.Value = this.ExpandFilterName(filterName.Value);
                        }
                        imageDictionary["/Filter"] = filters;
                    }
                }
            }
            int height = inlineDictionary.GetInt("/H", -1);
            if (height == -1)
            {
                height = inlineDictionary.GetInt("/Height", -1);
            }
            if (height != -1)
            {
                imageDictionary.SetInt("/Height", height);
            }
            bool imageMask = inlineDictionary.GetBool("/IM", false);
            if (!imageMask)
            {
                imageMask = inlineDictionary.GetBool("/ImageMask", false);
            }
            if (imageMask)
            {
                imageDictionary.SetBool("/ImageMask", imageMask);
            }
            int width = inlineDictionary.GetInt("/W", -1);
            if (width == -1)
            {
                width = inlineDictionary.GetInt("/Width", -1);
            }
            if (width != -1)
            {
                imageDictionary.SetInt("/Width", width);
            }
            PdfStreamObject stream = new PdfStreamObject(imageDictionary);
            stream.SetRawStream(data);
            // The object id is 1000000 plus a random value below 100000000, so it lies in
            // [1000000, 101000000).
            stream.SetObjectId(1000000 + new Random().Next(100000000));
            return stream;
        }

        /// <summary>
        /// Returns the full name for either the full or the abbreviated spelling of the seven
        /// filters listed, and null for anything else: "/Fl" and "/FlateDecode" both give
        /// "/FlateDecode".
        /// </summary>
        private string ExpandFilterName(string name)
        {
            string result = null;
            if (name == "/ASCIIHexDecode" || name == "/AHx")
            {
                result = "/ASCIIHexDecode";
            }
            if (name == "/ASCII85Decode" || name == "/A85")
            {
                result = "/ASCII85Decode";
            }
            if (name == "/LZWDecode" || name == "/LZW")
            {
                result = "/LZWDecode";
            }
            if (name == "/FlateDecode" || name == "/Fl")
            {
                result = "/FlateDecode";
            }
            if (name == "/RunLengthDecode" || name == "/RL")
            {
                result = "/RunLengthDecode";
            }
            if (name == "/CCITTFaxDecode" || name == "/CCF")
            {
                result = "/CCITTFaxDecode";
            }
            if (name == "/DCTDecode" || name == "/DCT")
            {
                result = "/DCTDecode";
            }
            return result;
        }

        /// <summary>
        /// Stores a GDI+ save point in the current state's slot and captures the present transform
        /// as the state's CTM. The text-line matrix starts at that CTM, so a Td before any Tm moves
        /// relative to the CTM.
        /// </summary>
        private void BeginText()
        {
            this.CurrentState().SetSavedGraphicsState(this.graphics.Save());
            Matrix matrix = this.graphics.Transform;
            this.CurrentState().SetCtm(new PDFMatrix(matrix));
            this.textLineMatrix = new PDFMatrix(matrix);
            matrix.Dispose();
        }

        /// <summary>
        /// Restores the save point taken at BT and sets the transform back to the CTM stored then,
        /// removing any text matrix and advance applied in between. The slot is cleared afterwards.
        /// </summary>
        private void EndText()
        {
            this.graphics.Restore(this.CurrentState().GetSavedGraphicsState());
            Matrix matrix = this.CurrentState().GetCtm().ToGdiMatrix();
            this.graphics.Transform = matrix;
            matrix.Dispose();
            this.CurrentState().SetSavedGraphicsState(null);
        }

        /// <summary>
        /// Pops f first, as cm does, stores the matrix as the state's text matrix, and sets the
        /// Graphics transform to it combined with the CTM. Example: with an identity CTM, "1 0 0 1
        /// 72 700 Tm" puts the text origin at (72, 700). The text-line matrix takes the same
        /// combined value.
        /// </summary>
        private void SetTextMatrix()
        {
            double[] values = new double[6];
            values[5] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[4] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[3] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[2] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[1] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            values[0] = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetTextMatrix(new PDFMatrix(values[0], values[1], values[2], values[3], values[4], values[5]));
            // Set whole, as in ConcatMatrix.
            Matrix matrix = this.CurrentState().GetCtm().ToGdiMatrix();
            using (Matrix step = this.CurrentState().TextMatrix.ToGdiMatrix())
                matrix.Multiply(step, MatrixOrder.Prepend);
            this.graphics.Transform = matrix;
            this.textLineMatrix = new PDFMatrix(matrix);
            matrix.Dispose();
        }

        private void SetCharSpacing()
        {
            double spacing = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetCharSpacing(spacing);
        }

        private void SetWordSpacing()
        {
            double spacing = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetWordSpacing(spacing);
        }

        /// <summary>
        /// The value is a percentage; DrawTextBox divides it by 100, so 100 means unscaled.
        /// </summary>
        private void SetHorizontalScaling()
        {
            double scaling = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetHorizontalScaling(scaling);
        }

        private void SetLeading()
        {
            double leading = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetLeading(leading);
        }

        /// <summary>
        /// The number is cast straight to TextRenderMode.
        /// </summary>
        private void SetTextRenderingMode()
        {
            double mode = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetTextRenderingMode((TextRenderMode)mode);
        }

        private void SetTextRise()
        {
            double rise = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetTextRise(rise);
        }

        /// <summary>
        /// Operands are "/Name size Tf", so the size is popped first. The font is loaded from its
        /// /Font resource with PdfFont.Load; this method does not consult fontCache. An unknown
        /// name stores a null font, and DrawTextBox then draws nothing.
        /// </summary>
        private void SetFont()
        {
            double size = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            string fontName = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            PdfFont font = null;
            PdfDictionary fonts = this.resources.GetSubDictionary("/Font", null);
            if (fonts != null)
            {
                PdfDictionary fontDictionary = fonts.GetSubDictionary(fontName, null);
                if (fontDictionary != null)
                {
                    font = PdfFont.Load(fontDictionary, false);
                }
            }
            this.CurrentState().SetFont(font);
            this.CurrentState().SetFontSize(size);
            this.CurrentState().SetFontResourceName(fontName);
        }

        private void MoveTextPosition()
        {
            double ty = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double tx = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            Matrix matrix = this.textLineMatrix.ToGdiMatrix();
            this.graphics.Transform = matrix;
            matrix.Dispose();
            this.CurrentState().TextMatrix.Translate(tx, ty);
            this.graphics.TranslateTransform((float)tx, (float)ty, MatrixOrder.Prepend);
            this.textLineMatrix.Translate(tx, ty);
        }

        /// <summary>
        /// Same move as Td with (0, -leading), using the leading last set by TL or TD.
        /// </summary>
        private void MoveToNextLine()
        {
            Matrix matrix = this.textLineMatrix.ToGdiMatrix();
            this.graphics.Transform = matrix;
            matrix.Dispose();
            this.CurrentState().TextMatrix.Translate(0.0, -this.CurrentState().GetLeading());
            this.graphics.TranslateTransform(0f, (float)(-(float)this.CurrentState().GetLeading()), MatrixOrder.Prepend);
            this.textLineMatrix.Translate(0.0, -this.CurrentState().GetLeading());
        }

        /// <summary>
        /// Same move as Td, and it also sets leading to -ty, so "0 -14 TD" gives leading 14 for
        /// later T* lines.
        /// </summary>
        private void MoveTextPositionAndSetLeading()
        {
            double ty = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double tx = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            Matrix matrix = this.textLineMatrix.ToGdiMatrix();
            this.graphics.Transform = matrix;
            matrix.Dispose();
            this.CurrentState().TextMatrix.Translate(tx, ty);
            this.graphics.TranslateTransform((float)tx, (float)ty, MatrixOrder.Prepend);
            this.CurrentState().SetLeading(-ty);
            this.textLineMatrix.Translate(tx, ty);
        }

        /// <summary>
        /// Pops the string, moves to the next line, then shows it.
        /// </summary>
        private void NextLineShowText()
        {
            byte[] text = (byte[])this.operandStack.Pop();
            this.MoveToNextLine();
            this.DrawTextBox(text);
        }

        /// <summary>
        /// Operands arrive as "aw ac string", so the string comes off first, then character
        /// spacing, then word spacing. Both spacings are set before the line move, and the text is
        /// then shown.
        /// </summary>
        private void SetSpacingNextLineShowText()
        {
            byte[] text = (byte[])this.operandStack.Pop();
            double charSpacing = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            double wordSpacing = DateFormatter.ParseNumber((byte[])this.operandStack.Pop());
            this.CurrentState().SetWordSpacing(wordSpacing);
            this.CurrentState().SetCharSpacing(charSpacing);
            this.MoveToNextLine();
            this.DrawTextBox(text);
        }

        /// <summary>
        /// Normally one string operand. When more tokens are pending they are joined in stream
        /// order: the bottom token is written with byte 41 after it, and each later one with a
        /// space (32) before it. The result is shown as one string.
        /// </summary>
        private void ShowText()
        {
            if (this.operandStack.Count <= 0)
            {
                return;
            }
            byte[] text;
            if (this.operandStack.Count == 1)
            {
                text = (byte[])this.operandStack.Pop();
            }
            else
            {
                MemoryStream memoryStream = new MemoryStream();
                object[] operands = this.operandStack.ToArray();
                for (int i = operands.Length - 1; i >= 0; i--)
                {
                    text = (byte[])operands[i];
                    if (i == operands.Length - 1)
                    {
                        memoryStream.Write(text, 0, text.Length);
                        memoryStream.WriteByte(41);
                    }
                    else
                    {
                        memoryStream.WriteByte(32);
                        memoryStream.Write(text, 0, text.Length);
                    }
                }
                text = memoryStream.ToArray();
                memoryStream.Dispose();
            }
            this.DrawTextBox(text);
        }

        /// <summary>
        /// The whole TJ array arrives as one token, and DrawTextBox splits it.
        /// </summary>
        private void ShowTextArray()
        {
            byte[] text = (byte[])this.operandStack.Pop();
            this.DrawTextBox(text);
        }

        /// <summary>
        /// Paints text as a filled box. The width is the advance in thousandths of an em: glyph
        /// widths plus character spacing, plus word spacing on byte 32, minus TJ numbers. The
        /// height is 400 units. Both are scaled by size/1000, and the width also by Tz/100.
        /// Example: size 12, advance 2500 and Tz 100 give a 30 by 4.8 box.
        /// </summary>
        private void DrawTextBox(byte[] text)
        {
            if (!this.renderingEnabled)
            {
                return;
            }
            PdfGraphicsState state = this.CurrentState();
            PdfFont font = state.GetFont();
            // With no font or a zero size nothing is drawn and the position does not advance.
            if (font == null || state.FontSize == 0.0)
            {
                return;
            }
            double unitsPerEm = 1000.0;
            // For CIDFontType2 fonts the glyph widths are computed but not added. The advance then
            // holds only -500 and the TJ numbers, and the closing translate is skipped.
            bool isCidType2 = font.EncodingType == FontType.CIDFontType2;
            ArrayList segments = null;
            // A token starting with byte 91 is a TJ array and is split into its elements; anything
            // else is treated as a single string segment.
            if (text[0] == 91)
            {
                segments = PdfTokenizer.ParseArrayTokens(text);
            }
            else
            {
                segments = new ArrayList();
                segments.Add(text);
            }
            double advance = 0.0;
            if (isCidType2)
            {
                advance = -500.0;
            }
            double glyphWidth = 0.0;
            for (int i = 0; i < segments.Count; i++)
            {
                text = (byte[])segments[i];
                // TJ numbers are subtracted from the advance, so -250 adds 250 units.
                if (PdfTokenizer.GetTokenType(text) == TokenKind.Ev_Numerical_Value)
                {
                    double adjustment = PdfTokenizer.ParseReal(text);
                    advance -= adjustment;
                }
                else if (font.IsCid)
                {
                    // Two-byte codes are read from index 1 on. The end bound keeps j + 1 inside
                    // the token: a 6-byte token and a 5-byte token both read pairs (1, 2) and (3,
                    // 4).
                    int end = text.Length % 2 == 0 ? text.Length - 1 : text.Length;
                    for (int j = 1; j < end; j += 2)
                    {
                        // The code is high byte * 256 + low byte, so bytes 1 and 2 give 258. Its
                        // width is looked up under "CID:258", and 1000 is used when that key is
                        // absent.
                        int cid = (int)text[j] * 256 + (int)text[j + 1];
                        if (font.CidWidths != null)
                        {
                            string key = "CID:" + cid.ToString(CultureInfo.InvariantCulture);
                            if (font.CidWidths[key] != null)
                            {
                                glyphWidth = (double)font.CidWidths[key];
                            }
                            else
                            {
                                glyphWidth = unitsPerEm;
                            }
                        }
                        else
                        {
                            glyphWidth = unitsPerEm;
                        }
                        // Character spacing is in text-space units, so it is multiplied by
                        // 1000/size to match glyph widths: Tc 0.6 at size 12 adds 50.
                        glyphWidth += state.GetCharSpacing() * unitsPerEm / state.FontSize;
                        if (!isCidType2)
                        {
                            advance += glyphWidth;
                        }
                    }
                }
                else
                {
                    // For single-byte fonts, each byte from index 1 to the end indexes
                    // font.Widths. Byte 32 also receives word spacing, since PDF applies Tw only
                    // to that single-byte code.
                    for (int k = 1; k < text.Length; k++)
                    {
                        glyphWidth = font.Widths[(int)text[k]];
                        glyphWidth += state.GetCharSpacing() * unitsPerEm / state.FontSize;
                        if (text[k] == 32)
                        {
                            glyphWidth += state.GetWordSpacing() * unitsPerEm / state.FontSize;
                        }
                        if (!isCidType2)
                        {
                            advance += glyphWidth;
                        }
                    }
                }
            }
            RectangleF rect = new RectangleF(0f, 0f, (float)(advance * (state.FontSize / unitsPerEm) * (state.GetHorizontalScaling() / 100.0)), (float)(400.0 * (state.FontSize / unitsPerEm)));
            this.graphics.FillRectangle(state.GetFillBrush(), rect);
            if (!isCidType2)
            {
                // Moves the Graphics transform but not the text-line matrix, so a following Td or
                // T* still starts from the beginning of the line.
                this.graphics.TranslateTransform((float)(advance * (state.FontSize / unitsPerEm) * (state.GetHorizontalScaling() / 100.0)), 0f, MatrixOrder.Prepend);
            }
        }

        /// <summary>
        /// BMC never starts hiding. It only deepens the count while a hidden section is open, so
        /// that its EMC is matched.
        /// </summary>
        private void BeginMarkedContent()
        {
            if (this.markedContentDepth > 0)
            {
                this.markedContentDepth++;
            }
        }

        /// <summary>
        /// Operands are "tag properties BDC", so the properties name is popped first. A /OC tag
        /// whose /Properties entry is a stream object with no /Visible key hides what follows, if
        /// painting is on. Rendering then stops and the depth becomes 1. Otherwise, inside a hidden
        /// section, the depth just grows. Example: hidden BDC (1), BMC (2), EMC (1), EMC (0) turns
        /// painting back on.
        /// </summary>
        private void BeginMarkedContentWithProperties()
        {
            bool hidden = false;
            string propertiesName = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            string tag = System.Text.Encoding.ASCII.GetString((byte[])this.operandStack.Pop());
            if (tag == "/OC" && this.resources != null)
            {
                PdfDictionary properties = this.resources.GetSubDictionary("/Properties", null);
                if (properties != null)
                {
                    PdfStreamObject property = properties[propertiesName] as PdfStreamObject;
                    if (property != null && property.GetDictionary()["/Visible"] == null && this.renderingEnabled)
                    {
                        this.renderingEnabled = false;
                        this.markedContentDepth = 1;
                        hidden = true;
                    }
                }
            }
            if (!hidden && this.markedContentDepth > 0)
            {
                this.markedContentDepth++;
            }
        }

        /// <summary>
        /// EMC outside a hidden section does nothing. Inside one, reaching depth zero turns
        /// painting back on.
        /// </summary>
        private void EndMarkedContent()
        {
            if (this.markedContentDepth > 0)
            {
                this.markedContentDepth--;
                if (this.markedContentDepth == 0 && !this.renderingEnabled)
                {
                    this.renderingEnabled = true;
                }
            }
        }

        /// <summary>
        /// Drops references to the caches, content, resources and operand stack, and marks the
        /// instance disposed, so a second call does nothing. Handlers must not run afterwards,
        /// since the operand stack is then null.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.objectCache.Clear();
                this.objectCache = null;
                this.fontCache = null;
                this.contentData = null;
                this.resources = null;
                this.operandStack.Clear();
                this.operandStack = null;
                this.disposed = true;
            }
        }
    }
}
