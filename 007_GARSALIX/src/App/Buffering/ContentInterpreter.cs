/*
 * Interprets the operators of a PDF page content stream, one handler per operator, against a stack
 * of graphics states. Each handler pops its operands from the operand stack, where they sit as raw
 * byte tokens with the last operand on top, so they come off in reverse order. It then parses them
 * with ParseNumber or decodes them as ASCII. Path handlers extend one shared GraphicsPath and keep
 * the current point in currentX/currentY. Text handlers change the state returned by
 * CurrentState() and pass strings on to DrawText. XObject and inline image handlers pass finished
 * objects to RenderForm or RenderXObject. Fonts are looked up in localFonts, then in the /Font
 * resources, and loaded fonts are cached for later lookups. Marked-content handlers count nesting
 * in hiddenContentDepth while hidden optional content is being skipped.
 */
using ColorSpaces;
using Annotations;
using ColorSpaceModels;
using App.Utilities;
using Buffers;
using App.Digest;
using Cloning;
using App.Internals;
using App.Buffering;
using ErrorCorrection;
using PageRenderingErrorEventArgs = GARSALIX.Components.PDFView4NET.PageRenderingErrorEventArgs;
using PDFPageRenderingError = GARSALIX.Components.PDFView4NET.PDFPageRenderingError;
using GARSALIX.Components.PDFRender4NET;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Drawing2D;
using System.Globalization;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Text;
using GARSALIX.Components.PDFRender4NET.Exceptions;

namespace App.Buffering
{
    partial class ContentInterpreter : IDisposable
    {
        /// <summary>
        /// Zero means nothing is being hidden. Starting a hidden /OC section sets this to 1, and
        /// each marked-content section that begins inside it adds one more level.
        /// </summary>
        private int hiddenContentDepth;
        /// <summary>
        /// When true, the next /OC section whose properties say /Visible false starts hiding. It is
        /// cleared at that moment, so an invisible section nested inside a hidden one only deepens
        /// the count and does not restart it.
        /// </summary>
        private bool hideOptionalContent;
        /// <summary>
        /// These flags are volatile so a write from another thread is seen without caching.
        /// </summary>
        internal volatile bool isCancelled;
        internal volatile bool isCompleted;
        private bool renderForPrinting;
        private ContentInterpreterGraphicsState initialState;
        private ContentInterpreterGraphicsState savedState;
        /// <summary>
        /// The constructor pushes the supplied initial state, so the stack starts with exactly one
        /// entry.
        /// </summary>
        private Stack<ContentInterpreterGraphicsState> stateStack;
        /// <summary>
        /// This is the caller's list, held by reference rather than copied.
        /// </summary>
        private List<ContentItem> items;

        /// <summary>
        /// The current point in content-stream coordinates. MoveTo, LineTo, the curve operators and
        /// Rectangle each update it, and segments start from it.
        /// </summary>
        private double currentX;
        private double currentY;

        /// <summary>
        /// The single path under construction for this interpreter. Figures accumulate in it until
        /// it is handed on, for example by AddEvenOddPath.
        /// </summary>
        private GraphicsPath path;
        private bool disposed;
        private byte[] content;
        private PDFDictionary resources;
        /// <summary>
        /// Shared font cache, keyed either by an object number written as an invariant-culture
        /// string or by a composite BaseFont+Subtype+Encoding key.
        /// </summary>
        private Hashtable sharedFonts;
        /// <summary>
        /// Fonts for this interpreter. Fonts built from a direct dictionary are stored under "F:"
        /// plus the resource name, and loaded indirect fonts are stored under their object number.
        /// </summary>
        private Hashtable localFonts;
        private Hashtable imageCache;
        /// <summary>
        /// True only when the constructor created localFonts itself because none was passed in.
        /// </summary>
        private bool ownsLocalFonts;
        /// <summary>
        /// An untyped stack. It mostly holds byte[] tokens, but after BeginInlineImageData it holds
        /// a parsed PDFDictionary instead.
        /// </summary>
        private Stack operands;
        private bool insideText;
        private EventHandler<System.EventArgs> completed;
        private EventHandler<PageRenderingErrorEventArgs> renderingError;
        /// <summary>
        /// Passed to FontResource.Load when an indirect font object is loaded.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> fontSubstitutions;

        /// <summary>
        /// A null localFonts is allowed: a private table is created and ownsLocalFonts records
        /// that. sharedFonts, resources, state and items are stored as given.
        /// </summary>
        internal ContentInterpreter(byte[] content, bool renderForPrinting, PDFDictionary resources, Hashtable sharedFonts, Hashtable localFonts, ContentInterpreterGraphicsState state, List<ContentItem> items, bool hideOptionalContent)
        {
            this.renderForPrinting = renderForPrinting;
            this.resources = resources;
            this.content = content;
            this.sharedFonts = sharedFonts;
            // Eight is only the initial capacity; the stack grows as operands are pushed.
            this.operands = new Stack(8);
            
            if (localFonts == null)
            {
                this.ownsLocalFonts = true;
                this.localFonts = new Hashtable();
            }
            else
            {
                this.ownsLocalFonts = false;
                this.localFonts = localFonts;
            }

            this.imageCache = new Hashtable();
            this.currentX = this.currentY = 0;
            this.path = new GraphicsPath();
            this.stateStack = new Stack<ContentInterpreterGraphicsState>();
            this.initialState = state;

            this.stateStack.Push(this.initialState);
            this.insideText = false;
            this.items = items;
            this.hiddenContentDepth = 0;
            this.hideOptionalContent = hideOptionalContent;
        }

        /// <summary>
        /// FillMode belongs to the whole GraphicsPath, so the even-odd rule applies to every figure
        /// gathered so far, not only the last one.
        /// </summary>
        private void AddEvenOddPath()
        {
            this.path.FillMode = FillMode.Alternate;
            this.AddPathItem(ContentItemKind.EvenOddPath, this.path);
            return;
        }

        private void MoveTo()
        {
            // y is popped first because it was pushed last: for "10 20 m" y is 20 and x is 10.
            this.currentY = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.currentX = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            // Only a new figure is opened here, so the next segment is not joined to the previous
            // figure. No point is added until a line or curve follows.
            this.path.StartFigure();

            return;
        }

        private void LineTo()
        {
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double dx = Math.Abs(x - this.currentX);
            double dy = Math.Abs(y - this.currentY);

            // A segment shorter than 0.001 on both axes is lengthened by 0.01 in x. For example,
            // (5,5) to (5,5) becomes (5,5) to (5.01,5), and the adjusted x also becomes the
            // current point.
            if((dx < 0.001) && (dy < 0.001))
                x += 0.01f;

            this.path.AddLine((float)this.currentX, (float)this.currentY, (float)x, (float)y);
            this.currentX = x;
            this.currentY = y;

            return;
        }

        /// <summary>
        /// The six operands x1 y1 x2 y2 x3 y3 are popped in reverse. The Bézier starts at the
        /// current point, and x3,y3 becomes the new current point.
        /// </summary>
        private void CurveTo()
        {
            double y3 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x3 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double y2 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x2 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double y1 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x1 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());

            this.path.AddBezier((float)this.currentX, (float)this.currentY, (float)x1, (float)y1, (float)x2, (float)y2, (float)x3, (float)y3);
            this.currentX = x3;
            this.currentY = y3;
             
            return;
        }

        /// <summary>
        /// The first control point equals the current point, so only the second control point and
        /// the end point are read from the stack.
        /// </summary>
        private void CurveToV()
        {
            double y3 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x3 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double y2 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x2 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());

            this.path.AddBezier((float)this.currentX, (float)this.currentY, (float)this.currentX, (float)this.currentY, (float)x2, (float)y2, (float)x3, (float)y3);
            this.currentX = x3;
            this.currentY = y3;
        }

        /// <summary>
        /// The second control point equals the end point, so only x1,y1 and x3,y3 are read.
        /// </summary>
        private void CurveToY()
        {
            double y3 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x3 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double y1 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x1 = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.path.AddBezier((float)this.currentX, (float)this.currentY, (float)x1, (float)y1, (float)x3, (float)y3, (float)x3, (float)y3);
            this.currentX = x3;
            this.currentY = y3;
            return;
        }
        private void ClosePath()
        {
            this.path.CloseFigure();
            return;
        }

        /// <summary>
        /// Adds three sides explicitly; CloseFigure supplies the fourth side back to (x,y).
        /// </summary>
        private void Rectangle()
        {
            double height = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double width = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());

            this.path.StartFigure();
            this.path.AddLine((float)x, (float)y, (float)(x + width), (float)y);
            this.path.AddLine((float)(x + width), (float)y, (float)(x + width), (float)(y + height));
            this.path.AddLine((float)(x + width), (float)(y + height), (float)x, (float)(y + height));
            this.path.CloseFigure();
            // The current point is left at (x, y+height). For "0 0 100 50 re" that is (0,50).
            this.currentX = x;
            this.currentY = y + height;
        }

        /// <summary>
        /// The name operand includes its leading slash. The part after the slash goes through
        /// DecodeName, and the slash is put back before the /XObject lookup.
        /// </summary>
        private void InvokeXObject()
        {
            string string1 = ASCIIEncoding.ASCII.GetString((byte[])this.operands.Pop());

            string1 = "/" + StreamFilters.StreamDecoder.DecodeName(string1.Substring(1));
            // Missing resources, a missing /XObject dictionary or an entry that is not a
            // PDFCosObject make the call do nothing.
            if (this.resources != null)
            {
                PDFDictionary dic;
                PDFCosObject obj;
                dic = this.resources.GetDictionary("/XObject", null);

                if (dic != null)
                {
                    obj = dic[string1] as PDFCosObject;

                    if (obj != null)
                    {
                        // Only /Subtype /Form goes to RenderForm. Every other subtype, including a
                        // missing one, goes to RenderXObject together with the name.
                        if (obj.Dictionary.GetString("/Subtype", "") == "/Form")
                            this.RenderForm(obj);
                        else
                            this.RenderXObject(string1, obj);
                    }
                }
            }
        }

        private void BeginInlineImage()
        {
        }

        /// <summary>
        /// Rebuilds the inline image parameters as dictionary source text and parses it. The tokens
        /// collected since the image began are joined between "&lt;&lt;" and "&gt;&gt;", with a
        /// space after each, and parsed by a new PdfDocument.
        /// </summary>
        private void BeginInlineImageData()
        {
            // ToArray returns the top of the stack first, so both loops walk from the end to
            // restore reading order.
            object[] array = this.operands.ToArray();
            // The length is four bytes for the two delimiters, plus each token and one space. For
            // example, the tokens /W and 4 give 4 + 3 + 2 = 9 bytes.
            int length = 4;
            for (int i = array.Length - 1; i >= 0; i--)
            {
                byte[] operand = (byte[])array[i];
                length += operand.Length + 1;
            }
            byte[] buffer = new byte[length];
            // ASCII 60 is '<' and 62 is '>'.
            buffer[0] = 60;
            buffer[1] = 60;
            int position = 2;
            for (int j = array.Length - 1; j >= 0; j--)
            {
                byte[] operand = (byte[])array[j];
                Array.Copy(operand, 0, buffer, position, operand.Length);
                position += operand.Length;
                buffer[position] = 32;
                position++;
            }
            buffer[position] = 62;
            buffer[position + 1] = 62;
            PdfDocument document = new PdfDocument();
            PDFDictionary pDFDictionary = (PDFDictionary)document.ParseObject(buffer, 0L, 0L, true);
            // After parsing, the dictionary is the only operand, which is where EndInlineImage
            // looks for it, beneath the image bytes.
            this.operands.Clear();
            this.operands.Push(pDFDictionary);
        }

        /// <summary>
        /// Expects the image bytes on top and the parameter dictionary beneath them. With fewer
        /// than two operands, or when the lower operand is not a dictionary, nothing is drawn.
        /// </summary>
        private void EndInlineImage()
        {
            if (this.operands.Count > 1)
            {
                byte[] data = (byte[])this.operands.Pop();
                PDFDictionary pDFDictionary = this.operands.Pop() as PDFDictionary;
                if (pDFDictionary != null)
                {
                    pDFDictionary.GetInt("/W", 0);
                    // The raw bytes become the stream data of a new object wrapping the
                    // parameters, rendered under the fixed name EmbeddedImage.
                    PDFCosObject obj = new PDFCosObject(pDFDictionary) { StreamData = data };
                    this.RenderXObject("EmbeddedImage", obj);
                }
            }
        }

        /// <summary>
        /// Each text object starts from the identity text matrix.
        /// </summary>
        private void BeginText()
        {
            this.CurrentState().SetTextMatrix(new PdfMatrix());
        }

        private void EndText()
        {
        }

        /// <summary>
        /// The operands a b c d e f are popped into array[5] down to array[0].
        /// </summary>
        private void SetTextMatrix()
        {
            double[] array = new double[6];
            array[5] = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            array[4] = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            array[3] = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            array[2] = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            array[1] = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            array[0] = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            // A zero a or d is replaced by 0.00001. For example, the rotation [0 1 -1 0 0 0] is
            // stored as [0.00001 1 -1 0.00001 0 0].
            if (array[0] == 0)
                array[0] = 0.00001f;
            if (array[3] == 0)
                array[3] = 0.00001f;
            this.CurrentState().SetTextMatrix(new PdfMatrix(array));
        }

        private void SetCharacterSpacing()
        {
            double value = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.CurrentState().SetCharacterSpacing(value);
        }

        private void SetWordSpacing()
        {
            double value = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.CurrentState().SetWordSpacing(value);
        }

        private void SetHorizontalScaling()
        {
            double value = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.CurrentState().SetHorizontalScaling(value);
        }

        private void SetLeading()
        {
            double value = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.CurrentState().SetTextLeading(value);
        }

        /// <summary>
        /// The parsed number is truncated to int and cast to the mode enum.
        /// </summary>
        private void SetTextRenderingMode()
        {
            double value = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.CurrentState().SetTextRenderingMode((ViewerRendering.TextRenderMode)((int)value));

            // The Clip mode is stored first and only then reported as a TextClipPath rendering
            // error.
            if (this.CurrentState().GetTextRenderingMode() == ViewerRendering.TextRenderMode.Clip)
                this.RaiseRenderingError(PDFPageRenderingError.TextClipPath, "");
        }

        private void SetTextRise()
        {
            double value = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            this.CurrentState().SetTextRise(value);
        }

        /// <summary>
        /// Resolves the font name operand, for example /F1, and stores font, size and name in the
        /// current state. If nothing matches, the font is set to null but the size and name are
        /// still stored. Any exception along the way is caught and reported as InvalidFontData.
        /// </summary>
        private void SetFont()
        {
            try
            {
                double size = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
                string text = ASCIIEncoding.ASCII.GetString((byte[])this.operands.Pop());
                App.Digest.FontResource font = null;
                // Fonts cached under "F:" plus the name, which only the direct-dictionary branch
                // below writes, win over the resource dictionary.
                if (this.localFonts["F:" + text] != null)
                    font = this.localFonts["F:" + text] as App.Digest.FontResource;
                else
                {
                    PDFDictionary pDFDictionary = this.resources.GetDictionary("/Font", null);
                    if (pDFDictionary != null)
                    {
                        PDFCosObject pDFCosObject = pDFDictionary[text] as PDFCosObject;
                        if (pDFCosObject != null)
                        {
                            long objectNumber = pDFCosObject.ObjectNumber;
                            string pDFCosObjectKey = objectNumber.ToString(CultureInfo.InvariantCulture);
                            // An indirect font is shared by object number, except for number 0.
                            if (this.sharedFonts[pDFCosObjectKey] != null && pDFCosObjectKey != "0")
                                font = this.sharedFonts[pDFCosObjectKey] as App.Digest.FontResource;
                            else
                            {
                                // Only a Type1 font with /WinAnsiEncoding and no /FontDescriptor
                                // gets a composite key, for example
                                // "/Helvetica/Type1/WinAnsiEncoding". This lets equal fonts from
                                // different objects share one loaded instance.
                                string text2 = "";
                                if (pDFCosObject.Dictionary["/FontDescriptor"] == null)
                                {
                                    string text3 = pDFCosObject.Dictionary.GetString("/Subtype", "");
                                    string text4 = pDFCosObject.Dictionary.GetString("/BaseFont", "");
                                    string text5 = pDFCosObject.Dictionary.GetString("/Encoding", "");
                                    if (text3 == "/Type1" && text5 == "/WinAnsiEncoding")
                                        text2 = text4 + text3 + text5;
                                }
                                if (text2 != "" && this.sharedFonts[text2] != null)
                                    font = this.sharedFonts[text2] as App.Digest.FontResource;
                                else
                                {
                                    // A newly loaded indirect font is cached under its object
                                    // number in both tables, and under the composite key as well
                                    // when there is one.
                                    font = App.Digest.FontResource.Load(pDFCosObject.Dictionary, true, this.fontSubstitutions);
                                    this.sharedFonts[pDFCosObjectKey] = font;
                                    this.localFonts[pDFCosObjectKey] = font;
                                    if (text2 != "")
                                        this.sharedFonts[text2] = font;
                                }
                            }
                        }
                        else
                        {
                            // The /Font entry is not an indirect object here, so it is used
                            // directly as a dictionary when it is one.
                            PDFDictionary pdfDici = pDFDictionary[text] as PDFDictionary;
                            if (pdfDici == null)
                            {
                                // The names /Arial, /Helv and /Helvetica, and /Arial,Bold below,
                                // fall back to a built-in Type1 WinAnsi Helvetica or
                                // Helvetica-Bold dictionary. Any other unknown name leaves the
                                // font null.
                                if (text == "/Arial" || text == "/Helv" || text == "/Helvetica")
                                {
                                    pdfDici = new PDFDictionary();
                                    pdfDici.SetName("/Type", "/Font");
                                    pdfDici.SetName("/Subtype", "/Type1");
                                    pdfDici.SetName("/Encoding", "/WinAnsiEncoding");
                                    pdfDici.SetName("/BaseFont", "/Helvetica");
                                }
                                if (text == "/Arial,Bold")
                                {
                                    pdfDici = new PDFDictionary();
                                    pdfDici.SetName("/Type", "/Font");
                                    pdfDici.SetName("/Subtype", "/Type1");
                                    pdfDici.SetName("/Encoding", "/WinAnsiEncoding");
                                    pdfDici.SetName("/BaseFont", "/Helvetica-Bold");
                                }
                            }
                            if (pdfDici != null)
                            {
                                font = App.Digest.FontResource.Load(pdfDici);
                                // Fonts from direct or built-in dictionaries are cached only
                                // locally, under "F:" plus the name, so the first lookup finds
                                // them next time.
                                this.localFonts["F:" + text] = font;
                            }
                        }
                    }
                }
                this.CurrentState().SetFont(font);
                this.CurrentState().SetFontSize(size);
                this.CurrentState().SetFontName(text);
            }
            catch (Exception ex)
            {
                this.RaiseRenderingError(PDFPageRenderingError.InvalidFontData, ex.Message);
            }
        }

        /// <summary>
        /// The offset is measured from the start of the current line, not from the current text
        /// position. The line matrix is copied and translated through its linear part. For example,
        /// with a line matrix [2 0 0 2 10 10], "5 0 Td" gives offsetX 10 + 5×2 = 20.
        /// </summary>
        private void MoveTextPosition()
        {
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());

            PdfMatrix matrix = new PdfMatrix(this.CurrentState().GetTextLineMatrix());
            matrix.Translate(x, y);
            this.CurrentState().SetTextMatrix(matrix);
        }

        /// <summary>
        /// Moves down by the leading. With leading 12 and an identity line matrix at y 700, the new
        /// line starts at y 688.
        /// </summary>
        private void MoveToNextLine()
        {
            PdfMatrix matrix = new PdfMatrix(this.CurrentState().GetTextLineMatrix());
            matrix.Translate(0, -this.CurrentState().GetTextLeading());
            this.CurrentState().SetTextMatrix(matrix);
        }

        private void MoveTextPositionSetLeading()
        {
            double y = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double x = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            PdfMatrix matrix = new PdfMatrix(this.CurrentState().GetTextLineMatrix());
            matrix.Translate(x, y);
            this.CurrentState().SetTextMatrix(matrix);
            // The leading becomes -y, so "0 -14 TD" sets a leading of 14.
            this.CurrentState().SetTextLeading(-y);
        }

        private void NextLineShowText()
        {
            byte[] text = (byte[])this.operands.Pop();
            this.MoveToNextLine();
            this.DrawText(text);
        }

        /// <summary>
        /// The operands are word spacing, character spacing and string, so the string is popped
        /// first. Both spacings stay in the state after this operator.
        /// </summary>
        private void NextLineShowTextWithSpacing()
        {
            byte[] text = (byte[])this.operands.Pop();
            double charSpacing = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());
            double wordSpacing = StreamFilters.DateFormatter.ParseNumber((byte[])this.operands.Pop());

            this.CurrentState().SetWordSpacing(wordSpacing);
            this.CurrentState().SetCharacterSpacing(charSpacing);

            this.MoveToNextLine();
            this.DrawText(text);
        }

        /// <summary>
        /// The array's tokens arrive as separate operands. A single operand is drawn as it is. An
        /// empty stack draws nothing.
        /// </summary>
        private void ShowTextArray()
        {
            if (this.operands.Count > 0)
            {
                byte[] bytes = null;
                if (this.operands.Count == 1)
                    bytes = (byte[])this.operands.Pop();
                else
                {
                    MemoryStream memoryStream = new MemoryStream();
                    object[] array = this.operands.ToArray();
                    // Tokens are joined in reading order: byte 41 follows the first token, and
                    // each later token is preceded by a space (byte 32). The combined bytes go to
                    // DrawText.
                    for (int i = array.Length - 1; i >= 0; i--)
                    {
                        bytes = (byte[])array[i];
                        if (i == array.Length - 1)
                        {
                            memoryStream.Write(bytes, 0, bytes.Length);
                            memoryStream.WriteByte(41);
                        }
                        else
                        {
                            memoryStream.WriteByte(32);
                            memoryStream.Write(bytes, 0, bytes.Length);
                        }
                    }
                    bytes = memoryStream.ToArray();
                    memoryStream.Dispose();
                }
                this.DrawText(bytes);
            }
        }

        private void ShowText()
        {
            byte[] text = (byte[])this.operands.Pop();
            this.DrawText(text);
        }

        /// <summary>
        /// Outside hidden content this does nothing. Inside hidden content it adds a level, so the
        /// matching end is counted.
        /// </summary>
        private void BeginMarkedContent()
        {
            if (this.hiddenContentDepth > 0)
                this.hiddenContentDepth++;
        }

        /// <summary>
        /// The operands are the tag and then the properties name, so the name is popped first.
        /// </summary>
        private void BeginMarkedContentWithProperties()
        {
            bool flag = false;
            string text = ASCIIEncoding.ASCII.GetString((byte[])this.operands.Pop());
            string text2 = ASCIIEncoding.ASCII.GetString((byte[])this.operands.Pop());
            // Only an /OC tag with a /Properties dictionary in the resources can start hiding.
            if (text2 == "/OC" && this.resources != null)
            {
                PDFDictionary pDFDictionary = this.resources.GetDictionary("/Properties", null);
                if (pDFDictionary != null)
                {
                    PDFCosObject pDFCosObject = pDFDictionary[text] as PDFCosObject;
                    bool flag2 = true;
                    // A missing or non-boolean /Visible counts as visible, so only an explicit
                    // false hides the section.
                    PDFBoolean pDFBoolean = pDFCosObject != null ? pDFCosObject.Dictionary["/Visible"] as PDFBoolean : null;
                    if (pDFBoolean != null)
                        flag2 = pDFBoolean.Value;
                    // Hiding starts only for an indirect properties object, and only while
                    // hideOptionalContent is still set.
                    if (pDFCosObject != null && !flag2 && this.hideOptionalContent)
                    {
                        this.hideOptionalContent = false;
                        this.hiddenContentDepth = 1;
                        flag = true;
                    }
                }
            }
            // In every case that did not start hiding, a section opened inside hidden content adds
            // one level.
            if (!flag && this.hiddenContentDepth > 0)
                this.hiddenContentDepth++;
        }

        /// <summary>
        /// Only the first call has any effect. It empties localFonts, including a table supplied by
        /// the caller, and drops the other references. sharedFonts keeps its entries.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.localFonts.Clear();
                this.localFonts = null;
                this.sharedFonts = null;
                this.content = null;
                this.resources = null;
                this.operands.Clear();
                this.operands = null;
                this.disposed = true;
            }
        }
    }
}
