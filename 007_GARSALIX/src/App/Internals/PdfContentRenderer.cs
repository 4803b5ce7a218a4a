/*
 * Draws a PDF content stream onto a GDI+ Graphics by running one private method per content
 * operator. Operands build up as raw byte arrays on myStack, and each operator method pops them in
 * reverse order and parses numbers with StreamFilters.DateFormatter.ParseNumber. Path operators
 * extend the GraphicsPath from the current point held in x and y. State operators write into the
 * container at the top of myStackGfx, while transform and text-position operators change gr's
 * transform and keep a PdfMatrix copy in matrix. Fonts are resolved through a per-renderer name
 * cache and a caller-supplied cache keyed by object number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using GARSALIX.Components.PDFEngine;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFRender4NET;
using ColorSpaces;
using ErrorCorrection;
using PageRenderingErrorEventArgs = GARSALIX.Components.PDFView4NET.PageRenderingErrorEventArgs;

namespace App.Internals
{
    internal partial class PdfContentRenderer : IDisposable
    {
        private bool aborted;

        private double dpi;
        private bool ignoreErrors;
        private bool removeWhiteSpace;

        /// <summary>
        /// Graphics-state containers. The constructor seeds it with one state whose Y is startY and
        /// whose X and Y scaling are both dpi.
        /// </summary>
        private Stack myStackGfx;
        /// <summary>
        /// PdfMatrix copy of gr.Transform, refreshed after each transform change so Tm, TD and Td
        /// can reset gr to it before translating.
        /// </summary>
        private PdfMatrix matrix;
        private Graphics gr;
        /// <summary>
        /// Current point of the path being built. cm, cc, cv, cy, cyy and re update it.
        /// </summary>
        private double x;
        private double y;
        /// <summary>
        /// Figures accumulate here across operators until ce clips with them.
        /// </summary>
        private GraphicsPath path;
        private bool disposed;

        private byte[] stream;
        private PDFDictionary parentDict;
        /// <summary>
        /// Font cache supplied by the caller as the constructor's widths argument. It is keyed by
        /// the font's object number as an invariant-culture string.
        /// </summary>
        private Hashtable embeddedFonts;
        /// <summary>
        /// Per-renderer font cache keyed by "F:" plus the font resource name.
        /// </summary>
        private Hashtable widths;
        /// <summary>
        /// Operand stack. It holds raw byte arrays, except after OnParseEmbeddedImage, which leaves
        /// a PDFDictionary on it.
        /// </summary>
        private Stack myStack;
        private bool renderTextAsVector;

        private EventHandler<PageRenderingErrorEventArgs> _PageRenderingError;
        private Dictionary<string, string> fallbackFontDictionary;

        /// <summary>
        /// The Graphics passed in is only borrowed. Dispose never disposes it.
        /// </summary>
        internal PdfContentRenderer(byte[] bytes, PDFDictionary pdfDict, Hashtable widths, Graphics gr, double dpi, double startY, bool ignoreErrors, bool removeWhiteSpace)
        {
            parentDict = pdfDict;
            stream = bytes;
            embeddedFonts = widths;
            this.removeWhiteSpace = removeWhiteSpace;
            this.ignoreErrors = ignoreErrors;
            myStack = new Stack(8);
            this.widths = new Hashtable();
            x = y = 0;
            path = new GraphicsPath();
            this.gr = gr;

            Annotations.ContentRendererGraphicsState esp = new Annotations.ContentRendererGraphicsState();
            esp.Y = startY;
            esp.Scaling = dpi;
            esp.ScalingY = dpi;

            myStackGfx = new Stack();
            myStackGfx.Push(esp);

            renderTextAsVector = false;

            this.dpi = dpi;
        }

        #region Graphics

        private void ce()
        {
            //clips graphic elements using
            //the previously defined path.

            path.FillMode = FillMode.Alternate;

            // Intersecting with the existing clip means successive clips can only shrink the
            // visible area, until Q restores a saved state.
            gr.SetClip(path, CombineMode.Intersect);
        }

        private void cm()
        {
            //pops Y and X from the eval stack
            //and starts a new figure at that position

            y = StreamFilters.DateFormatter.ParseNumber((byte[])myStack.Pop());
            x = StreamFilters.DateFormatter.ParseNumber((byte[])myStack.Pop());

            path.StartFigure();
        }

        private void cc()
        {
            //appends a line to the current path
            //gr does not support current path positional cursoring, therefore we have to
            //store the old x and y before getting new ones and call the corresponding method

            double tY = StreamFilters.DateFormatter.ParseNumber(((byte[])myStack.Pop()));
            double tX = StreamFilters.DateFormatter.ParseNumber(((byte[])myStack.Pop()));

            double er = Math.Abs(tX - x);
            double or = Math.Abs(tY - y);
            // A segment shorter than 0.001 on both axes is nudged 0.01 along X so it is not
            // zero-length. For example, from (10,20) to (10.0005,20) becomes a line to
            // (10.0105,20).
            if (er < 0.001 && or < 0.001)
            {
                tX += 0.01f;
            }

            path.AddLine((float) x, (float) y, (float) tX, (float) tY);

            x = tX;
            y = tY;
        }

        private void cv()
        {
            //appends a Bezier curve to the path

            double tY3 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            // The six operands come off in reverse, so the end point is read before the two
            // control points. The current point is the curve's start.
            double tX3 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tY2 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX2 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tY1 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX1 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            path.AddBezier((float)x, (float)y, (float)tX1, (float)tY1, (float)tX2, (float)tY2, (float)tX3, (float)tY3);

            x = tX3;
            y = tY3;
        }

        private void cy()
        {
            //appends a Bezier curve to the path

            double tY3 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX3 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tY1 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX1 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            // The first control point is the current point itself, so only the second control
            // point and the end point are read from the stack.
            path.AddBezier((float)x, (float)y, (float)x, (float)y, (float)tX1, (float)tY1, (float)tX3, (float)tY3);

            x = tX3;
            y = tY3;
        }

        private void cyy()
        {
            //appends a Bezier curve to the path

            double tY3 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX3 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tY1 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX1 = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            // The second control point equals the end point, so only the first control point and
            // the end point are read from the stack.
            path.AddBezier((float) x, (float) y, (float) tX1, (float) tY1, (float) tX3, (float) tY3, (float) tX3, (float) tY3);

            x = tX3;
            y = tY3;
        }

        private void h()
        {
            //closes a path

            path.CloseFigure();
        }

        private void re()
        {
            //defines a polygon

            double height = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double width = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tY = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double tX = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            // Three sides are added and CloseFigure adds the fourth. For example, 10 20 30 40
            // gives corners (10,20), (40,20), (40,60) and (10,60), and leaves the current point at
            // (10,60).
            path.StartFigure();
            path.AddLine((float)tX, (float)tY, (float)(tX + width), (float)tY);
            path.AddLine((float)(tX + width), (float)tY, (float)(tX + width), (float)(tY + height));
            path.AddLine((float)(tX + width), (float)(tY + height), (float)tX, (float)(tY + height));
            path.CloseFigure();

            x = tX;
            y = tY + height;
        }

        #endregion

        #region Extended Graphics

        private void Do()
        {
            //draws an external object, either a form or an image

            string param = System.Text.Encoding.ASCII.GetString((byte[])myStack.Pop());
            // With no parent dictionary, no /XObject entry or no matching object, the name is
            // popped and nothing is drawn.
            if (parentDict != null)
            {

                PDFDictionary xobject = parentDict.GetDictionary("/XObject", null);
                if (xobject != null)
                {
                    PDFCosObject cosObject = xobject[param] as PDFCosObject;
                    if (cosObject != null)
                    {
                        string subType = cosObject.Dictionary.GetString("/Subtype", "");
                        // Only the "/Form" subtype goes to LOParseForm. Every other subtype,
                        // including a missing one, is treated as an image.
                        if (subType == "/Form")
                        {
                            LOParseForm(cosObject);
                            return;
                        }
                        else
                        {
                            LOParseImage(param, cosObject);

                        }
                    }
                }
            }
        }

        private void BI()
        {
        }

        private void OnParseEmbeddedImage()
        {

            // Stack.ToArray returns the top element first, so walking backwards emits the operands
            // in the order they were pushed.
            object[] p = myStack.ToArray();
            // The 4 reserves the two opening and two closing delimiter bytes. Each entry then adds
            // its length plus one separator byte. For two 2-byte entries that gives 4+3+3=10.
            int size = 4;
            for (int i = p.Length - 1; i >= 0; i--)
            {
                byte[] t = (byte[])p[i];
                size += t.Length + 1;
            }

            byte[] tempStack = new byte[size];
            tempStack[0] = 0x3c;
            tempStack[1] = 0x3c;
            int current = 2;

            for (int i = p.Length - 1; i >= 0; i--)
            {
                byte[] t = (byte[])p[i];
                System.Array.Copy(t, 0, tempStack, current, t.Length);
                current += t.Length;
                tempStack[current] = 0x20;
                current++;
            }
            tempStack[current] = 0x3e;
            tempStack[current + 1] = 0x3e;

            PdfDocument p2 = new PdfDocument();
            // The bytes are parsed as a standalone object and cast to PDFDictionary, so the joined
            // operands must form a dictionary.
            PDFDictionary dic = (PDFDictionary)p2.ParseObject(tempStack, 0, 0, true);

            // Clearing the stack and pushing the dictionary alone sets up ID, which expects the
            // image bytes on top with this dictionary directly below them.
            myStack.Clear();
            myStack.Push(dic);
        }

        private void ID()
        {
            //used for images encapsulated within the PDF file.

            byte[] imageContent = (byte[])myStack.Pop();
            PDFDictionary imageDictionary = (PDFDictionary)myStack.Pop();


            imageDictionary.GetInt("/W", 0);

            PDFCosObject image = new PDFCosObject(imageDictionary) { StreamData = imageContent };
            // The inline image has no resource name, so a fixed name is passed to LOParseImage.
            LOParseImage("EmbeddedImage", image);

        }

        private void q()
        {
            //pushes a Graphics object onto the Graphics stack

            GetTopGraphicsContainer().State = gr.Save();

            // Graphics.Transform returns a copy, so each Matrix taken from it is disposed once its
            // values are copied.
            Matrix m = gr.Transform;
            GetTopGraphicsContainer().Transformation = new PdfMatrix(m);
            matrix = new PdfMatrix(m);
            m.Dispose();
        }

        private void Q()
        {
            //pops a Graphics element from the Graphics stack

            gr.Restore(GetTopGraphicsContainer().State);
            // The transform is restored explicitly from the stored copy after Restore. State is
            // then cleared, so a second Q without an intervening q finds no saved state.
            Matrix m2 = GetTopGraphicsContainer().Transformation.toMatrix();
            gr.Transform = m2;
            m2.Dispose();
            GetTopGraphicsContainer().State = null;
        }

        private void cm2()
        {
            //translates, scales, rotates and/or skews the current matrix
            //does it by accumulation (accurate)

            double[] f = new double[6];
            // The six operands are popped in reverse, so f[0] through f[5] end up in push order.
            f[5] = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            f[4] = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            f[3] = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            f[2] = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            f[1] = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            f[0] = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            // A zero in either diagonal slot is replaced with a tiny nonzero value. For example, 0
            // 1 -1 0 0 0 becomes 0.00001 1 -1 0.00001 0 0.
            if (f[0] == 0) f[0] = 0.000009999999747378752;
            if (f[3] == 0) f[3] = 0.000009999999747378752;

            GetTopGraphicsContainer().Rotation = new PdfMatrix(f[0], f[1], f[2], f[3], f[4], f[5]);

            // This operand is prepended to the current graphics transform, so it stacks on any
            // earlier cm2 since the last q. The field matrix caches the result.
            Matrix ma = GetTopGraphicsContainer().Rotation.toMatrix();
            gr.MultiplyTransform(ma, MatrixOrder.Prepend);
            ma.Dispose();

            ma = gr.Transform;
            matrix = new PdfMatrix(ma);
            ma.Dispose();
        }

        private void w()
        {
            // Line settings from w, J, j and M are only stored on the state container. This code
            // does not apply them to gr.
            double lineWidth = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().LineWidth = lineWidth;
        }

        private void J()
        {
            double cap = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().LineCap = cap;
        }

        private void j()
        {
            double join = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().LineJoin = join;
        }

        private void M()
        {
            double miter = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().MiterLength = miter;
        }
        private void i()
        {
            double i = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().Intent = (App.Digest.BlendMode)(int)i;
        }
        private void gs()
        {
            double flatness = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().LineFlatness = flatness;
        }

        private void Tf()
        {
            //sets current font

            double size = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            string fontName = System.Text.Encoding.ASCII.GetString((byte[])myStack.Pop());

            App.Digest.FontResource font = null;
            // A cached null is treated as a miss, so a font that failed to load is looked up again
            // on each use.
            if (widths[("F:" + fontName)] != null)
            {
                font = widths[("F:" + fontName)] as App.Digest.FontResource;
            }
            else
            {

                PDFDictionary fonts = parentDict.GetDictionary("/Font", null);
                if (fonts != null)
                {

                    long objNum = 0;
                    // The resource entry may be a dictionary directly, which leaves objNum at 0,
                    // or an indirect object whose number keys the shared cache.
                    PDFDictionary tFont = fonts[fontName] as PDFDictionary;
                    if (tFont == null)
                    {
                        PDFCosObject tFontCos = fonts[fontName] as PDFCosObject;
                        if (tFontCos != null)
                        {
                            objNum = tFontCos.ObjectNumber;

                            tFont = tFontCos.Dictionary;
                        }
                    }



                    string key = objNum.ToString(CultureInfo.InvariantCulture);
                    // Key "0" means the font had no object number, so the shared cache is neither
                    // read for it here nor trusted as a hit.
                    if (embeddedFonts[key] != null && key != "0")
                    {
                        font = embeddedFonts[key] as App.Digest.FontResource;
                    }
                    else
                    {
                        if (tFont != null)
                            font = App.Digest.FontResource.Load(tFont, true, fallbackFontDictionary);
                        else
                        {
                            // With no resource entry, the name "/Arial" alone gets a synthesized
                            // Type1 Helvetica dictionary with WinAnsiEncoding. Other unresolved
                            // names leave font null.
                            if (fontName == "/Arial")
                            {
                                tFont = new PDFDictionary();
                                tFont["/BaseFont"] = new PDFName("/Helvetica");
                                tFont["/Encoding"] = new PDFName("/WinAnsiEncoding");
                                tFont["/Type"] = new PDFName("/Font");
                                tFont["/Subtype"] = new PDFName("/Type1");
                            }
                            if (tFont != null)
                                font = App.Digest.FontResource.Load(tFont);
                        }
                        if (font != null)
                            embeddedFonts[key] = font;
                    }
                }
                // The result is cached under the resource name even when null. When /Font is
                // missing entirely, that null is stored as well.
                widths["F:" + fontName] = font;

            }


            GetTopGraphicsContainer().Font = font;
            GetTopGraphicsContainer().FontSize = size;
            GetTopGraphicsContainer().FontName = fontName;

        }

        private void Tm()
        {
            //moves the text position

            double Y = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double X = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            // gr is first reset to the cached matrix, so the translation is applied in that
            // coordinate space rather than on top of any text offset since added to gr.
            Matrix m = matrix.toMatrix();
            gr.Transform = m;
            m.Dispose();
            // matrix temporarily points at the container's Text matrix and gets the translation.
            // It is then replaced with a snapshot of gr.Transform.
            matrix = GetTopGraphicsContainer().Text;
            matrix.Translate((float) X, (float) Y);

            // Prepend applies X,Y in current user space. For example, with a dpi scale of 2, a Tm
            // of 10 5 moves the device origin by 20 and 10.
            gr.TranslateTransform((float) X, (float) Y, MatrixOrder.Prepend);
            m = gr.Transform;
            matrix = new PdfMatrix(m);
            m.Dispose();

        }

        private void TD()
        {
            Matrix m = matrix.toMatrix();
            gr.Transform = m;
            m.Dispose();

            // Moves down by the stored LeadingWidth. A leading of 12 translates by (0,-12) in the
            // current space.
            matrix.Translate(0, -GetTopGraphicsContainer().LeadingWidth);

            gr.TranslateTransform(0, (float)-GetTopGraphicsContainer().LeadingWidth, MatrixOrder.Prepend);
            m = gr.Transform;
            matrix = new PdfMatrix(m);

            m.Dispose();
        }

        private void Td()
        {
            //repositions text graphix

            double Y = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double X = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            Matrix m = matrix.toMatrix();
            gr.Transform = m;
            m.Dispose();
            matrix.Translate(X, Y);

            gr.TranslateTransform((float) X, (float) Y, MatrixOrder.Prepend);
            // The container keeps the negated Y offset of this move.
            GetTopGraphicsContainer().Y = -Y;
            m = gr.Transform;
            matrix = new PdfMatrix(m);

            m.Dispose();

        }


        private void Tj()
        {
            //moves to the next line and draws the text

            byte[] txt = (byte[]) myStack.Pop();

            // Each call advances one line before drawing, so consecutive calls print on successive
            // lines.
            TD();
            ZDrawText(txt);
        }

        private void LowerTick()
        {
            //moves to the next line and draws the text

            byte[] txt = (byte[]) myStack.Pop();

            // After the text, width comes off before cap, so the operands were pushed as cap,
            // width, text. Both values are stored on the state before the line advance.
            double width = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());
            double cap = StreamFilters.DateFormatter.ParseNumber((byte[]) myStack.Pop());

            GetTopGraphicsContainer().LineCap = cap;
            GetTopGraphicsContainer().LineWidth = width;

            TD();

            ZDrawText(txt);
        }

        private void TJ()
        {
            //draws the text sequencialy

            if (myStack.Count > 0)
            {
                byte[] param = null;
                // A single operand is drawn as is. Multiple operands are joined from the bottom of
                // the stack up, and the stack is emptied.
                if (myStack.Count == 1)
                {
                    param = (byte[]) myStack.Pop();
                }
                else
                {
                    MemoryStream ms = new MemoryStream();
                    object[] p = myStack.ToArray();
                    myStack.Clear();
                    for (int i = p.Length - 1; i >= 0; i--)
                    {
                        param = (byte[]) p[i];
                        // The first entry is followed by the byte 0x29, and later entries are each
                        // preceded by a 0x20. Entries A, B and C become A, 0x29, 0x20, B, 0x20, C.
                        if (i == p.Length - 1)
                        {
                            ms.Write(param, 0, param.Length);
                            ms.WriteByte((0x29));
                        }
                        else
                        {
                            ms.WriteByte((0x20));
                            ms.Write(param, 0, param.Length);
                        }
                    }
                    param = ms.ToArray();
                    ms.Dispose();
                }
                ZDrawText(param);
            }
        }

        private void DefaultTick()
        {
            // Draws at the current text position without the line advance that Tj adds.
            byte[] txt = (byte[]) myStack.Pop();
            ZDrawText(txt);
        }




        #endregion

        #region Misc

        public void Dispose()
        {
            // The disposed flag makes repeated calls harmless. Afterwards the cleared fields are
            // null, so the operator methods must not be called again.
            if (!disposed)
            {
                // The renderer's own font table is cleared. The caller-supplied embeddedFonts
                // table is only dereferenced, so its entries stay available to the caller.
                widths.Clear();
                widths = null;
                embeddedFonts = null;
                stream = null;
                parentDict = null;
                myStack.Clear();
                myStack = null;
                disposed = true;
            }
        }

        #endregion


    }
}
