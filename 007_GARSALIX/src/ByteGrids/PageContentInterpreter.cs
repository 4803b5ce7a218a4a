/*
 * Turns page content operators into page objects and tracks text and marked-content state as they
 * are read. Path painting methods take the accumulated pathPoints and pathOperators and move every
 * point through the active GdiMatrix. They wrap the result in a PDFPathPageObject with colors,
 * line settings and the current layer name, append it to pageObjects, then start fresh lists for
 * the next path. Text operators pop their numeric operands last one first and update the matrices,
 * spacing, leading and font of ActiveGraphicState. Each BeginMarkedContent pushes one layer name
 * and each EMC pops one, so GetCurrentLayerName reports the innermost open section.
 */
using System.Collections.Generic;
using System.Drawing;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.PageObjects;

using Annotations;
using ErrorCorrection;

namespace ByteGrids
{
    internal partial class PageContentInterpreter : Content.ContentParserBase
    {
        private int pageRotation;

        private PDFDocument document;
        /// <summary>
        /// Stack of layer names with one entry per open marked-content section; an empty string
        /// stands for a section that is not optional content.
        /// </summary>
        private List<string> markedContentLayers;

        /// <summary>
        /// Output list; each painting method appends one path object to it.
        /// </summary>
        private List<PDFPageObject> pageObjects;
        /// <summary>
        /// pathPoints and pathOperators run in parallel: operator i belongs to point array i, which
        /// ClosePathFigure relies on when it indexes points by an operator's position. This
        /// constructor does not create these lists, so they must be set before any painting method
        /// runs.
        /// </summary>
        private List<PDFPoint[]> pathPoints;
        private List<PDFPathPageObjectOperatorType> pathOperators;

        internal PageContentInterpreter(PDFDocument document, int pageRotation, byte[] contentStream, PDFDictionary resources, Cloning.ObjectDictionary globalCache) :
            base(contentStream, resources, globalCache)
        {
            this.document = document;
            this.pageRotation = pageRotation;

            markedContentLayers = new List<string>();
        }

        private void CloseStrokePath() //path close-stroke
        {
            // Closing comes before transforming so the added start point is transformed once
            // together with the rest; closing after the loop would copy an already transformed
            // point and transform it again. An empty operator list, or one already ending in
            // ClosePath, gets no extra close.
            if (pathOperators.Count > 0 && pathOperators[pathOperators.Count - 1] != PDFPathPageObjectOperatorType.ClosePath)
                ClosePathFigure();

            // The call's result is not stored, so the points are transformed within the arrays
            // held in pathPoints.
            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            // A stroke color is built only when both the color space and the components are
            // present; otherwise StrokeColor stays unset on the page object.
            if (ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null)
                pathPageObject.StrokeColor = ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor);
            pathPageObject.LineWidth = ActiveGraphicState.LineWidth;
            pathPageObject.DashPhase = ActiveGraphicState.DashPhase;
            // The dash array is passed by reference, so the page object and the graphic state
            // share one array.
            pathPageObject.DashArray = ActiveGraphicState.DashArray;
            pathPageObject.LayerName = GetCurrentLayerName();
            pageObjects.Add(pathPageObject);

            // Replacing the lists starts the next path empty, while the page object keeps the
            // arrays its constructor made with ToArray.
            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        /// <summary>
        /// Same steps as CloseStrokePath except that the figure is left open and no ClosePath is
        /// appended.
        /// </summary>
        private void StrokePath() //path stroke
        {
            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            if (ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null)
                pathPageObject.StrokeColor = ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor);
            pathPageObject.LineWidth = ActiveGraphicState.LineWidth;
            pathPageObject.DashPhase = ActiveGraphicState.DashPhase;
            pathPageObject.DashArray = ActiveGraphicState.DashArray;
            pathPageObject.LayerName = GetCurrentLayerName();
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void FillPathNonZero() //path fill nZ
        {
            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            // Fill-only objects get a fill mode and fill color, but no line width or dash
            // settings, which stay at the page object's field defaults of 0 and null.
            pathPageObject.FillMode = PDFFillMode.NonZeroWinding;
            if (ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null)
                pathPageObject.FillColor = ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor);
            pathPageObject.LayerName = GetCurrentLayerName();
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void FillPathEvenOdd() //path fill EO
        {
            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            // Differs from FillPathNonZero only in this fill mode.
            pathPageObject.FillMode = PDFFillMode.EvenOdd;
            if (ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null)
                pathPageObject.FillColor = ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor);
            pathPageObject.LayerName = GetCurrentLayerName();
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void CloseFillStrokePathNonZero() //path close-fill-stroke nZ
        {
            // Combines the close step of CloseStrokePath with both colors and the line settings,
            // using the non-zero fill mode.
            if (pathOperators.Count > 0 && pathOperators[pathOperators.Count - 1] != PDFPathPageObjectOperatorType.ClosePath)
                ClosePathFigure();

            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            pathPageObject.FillMode = PDFFillMode.NonZeroWinding;
            if (ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null)
                pathPageObject.StrokeColor = ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor);
            if (ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null)
                pathPageObject.FillColor = ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor);
            pathPageObject.LayerName = GetCurrentLayerName();
            pathPageObject.LineWidth = ActiveGraphicState.LineWidth;
            pathPageObject.DashPhase = ActiveGraphicState.DashPhase;
            pathPageObject.DashArray = ActiveGraphicState.DashArray;
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void CloseFillStrokePathEvenOdd() //path close-fill-stroke EO
        {
            // Same as CloseFillStrokePathNonZero except for the even-odd fill mode set below.
            if (pathOperators.Count > 0 && pathOperators[pathOperators.Count - 1] != PDFPathPageObjectOperatorType.ClosePath)
                ClosePathFigure();

            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            pathPageObject.FillMode = PDFFillMode.EvenOdd;
            if (ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null)
                pathPageObject.StrokeColor = ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor);
            if (ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null)
                pathPageObject.FillColor = ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor);
            pathPageObject.LayerName = GetCurrentLayerName();
            pathPageObject.LineWidth = ActiveGraphicState.LineWidth;
            pathPageObject.DashPhase = ActiveGraphicState.DashPhase;
            pathPageObject.DashArray = ActiveGraphicState.DashArray;
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void FillStrokePathNonZero() //path fill-stroke nZ
        {
            // Fills and strokes without closing, so no ClosePath is added before the points are
            // transformed.
            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            pathPageObject.FillMode = PDFFillMode.NonZeroWinding;
            if (ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null)
                pathPageObject.StrokeColor = ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor);
            if (ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null)
                pathPageObject.FillColor = ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor);
            pathPageObject.LayerName = GetCurrentLayerName();
            pathPageObject.LineWidth = ActiveGraphicState.LineWidth;
            pathPageObject.DashPhase = ActiveGraphicState.DashPhase;
            pathPageObject.DashArray = ActiveGraphicState.DashArray;
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void FillStrokePathEvenOdd() //path fill-stroke EO
        {
            for (int i = 0; i < pathPoints.Count; i++)
                ActiveGraphicState.GdiMatrix.TransformPoints(pathPoints[i]);

            PDFPathPageObject pathPageObject = new PDFPathPageObject(pathPoints, pathOperators);
            pathPageObject.FillMode = PDFFillMode.EvenOdd;
            if (ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null)
                pathPageObject.StrokeColor = ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor);
            if (ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null)
                pathPageObject.FillColor = ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor);
            pathPageObject.LayerName = GetCurrentLayerName();
            pathPageObject.LineWidth = ActiveGraphicState.LineWidth;
            pathPageObject.DashPhase = ActiveGraphicState.DashPhase;
            pathPageObject.DashArray = ActiveGraphicState.DashArray;
            pageObjects.Add(pathPageObject);

            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
        }

        private void BeginText() //BT 
        {
            // BT and ET both reset the text matrices from GdiMatrix, dropping any earlier Td or Tm
            // movement; each gets its own new object, so later in-place translations do not alter
            // GdiMatrix.
            ActiveGraphicState.TextMatrix = new PDFMatrix(ActiveGraphicState.GdiMatrix);
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.GdiMatrix);
        }

        private void EndText() //ET 
        {
            ActiveGraphicState.TextMatrix = new PDFMatrix(ActiveGraphicState.GdiMatrix);
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.GdiMatrix);
        }

        private void SetTextMatrix() //Tm = a b c d e f
        {
            double[] operands = new double[6];
            // Operands come off the stack last one first: f is popped before e, so the array is
            // filled from index 5 down to 0 to rebuild the a b c d e f order.
            operands[5] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            operands[4] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            operands[3] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            operands[2] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            operands[1] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            operands[0] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());

            // Tm replaces the text matrix: it restarts from GdiMatrix and combines in the operand
            // matrix, instead of building on the previous text matrix.
            ActiveGraphicState.TextMatrix = new PDFMatrix(ActiveGraphicState.GdiMatrix);

            PDFMatrix textMatrix = new PDFMatrix(operands);
            ActiveGraphicState.TextMatrix.Multiply(textMatrix);
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }

        private void SetCharSpacing() //Tc charSpace
        {
            double charSpacing = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            ActiveGraphicState.CharSpacing = charSpacing;
        }

        private void SetWordSpacing() //Tw wordSpace
        {
            double wordSpacing = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            ActiveGraphicState.WordSpacing = wordSpacing;
        }

        private void SetTextScaling() //Tz scale
        {
            double textScale = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            ActiveGraphicState.TextScaling = textScale;
        }

        private void SetTextRenderingMode() //Tr render
        {
            // Truncating cast: a parsed 2.0 or 2.7 both become 2.
            int textRenderingMode = (int)StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            ActiveGraphicState.TextRenderingMode = textRenderingMode;
        }

        private void SetTextLeading() //TL leading
        {
            double leading = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            ActiveGraphicState.TextLeading = leading;
        }

        private void SetFont() //Tf font size
        {
            // The size is the last operand, so it is popped before the font name; for /F1 12 Tf,
            // 12 comes off first, then /F1.
            double fontSize = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            byte[] operand = (byte[])Operands.Pop();
            string fontLabel = CharacterMap.TextEncoding.GetString(operand, 0, operand.Length); //eg: F1

            FontMetricsData pdfFont = null;
            // If the resources have no /Font dictionary or no entry for the label, FontData
            // becomes null while the size and label are still stored.
            PDFDictionary pageFonts = Resources.GetDictionary("/Font", null);
            if (pageFonts != null)
            {
                PDFCosObject pdfFontCosObject = pageFonts[fontLabel] as PDFCosObject;
                if (pdfFontCosObject != null)
                {
                    // Fonts are cached by source object ID across pages, so one font object is
                    // parsed only once; a copied font (source ID 0, as in an extracted page) is keyed by itself.
                    object fontObjectID = pdfFontCosObject.SourceObjectID == 0 ? (object)pdfFontCosObject : pdfFontCosObject.SourceObjectID.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // A cached entry that is not a FontMetricsData becomes null through the as
                    // cast instead of raising an exception.
                    if (GlobalCache[fontObjectID] != null)
                        pdfFont = GlobalCache[fontObjectID] as FontMetricsData;
                    else
                    {
                        pdfFont = FontMetricsData.CreateFont(pdfFontCosObject.Dictionary);
                        GlobalCache[fontObjectID] = pdfFont;
                    }
                }
            }

            ActiveGraphicState.FontData = pdfFont;
            ActiveGraphicState.FontSize = fontSize;
            ActiveGraphicState.FontLabel = fontLabel;
        }

        private void MoveTextPosition() //Td tx ty
        {
            double ty = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            double tx = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            // Td moves the current text matrix in place relative to where it is; TextDrawMatrix is
            // then rebuilt so it starts at the new line position.
            ActiveGraphicState.TextMatrix.Translate(tx, ty);
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }

        private void MoveToNextLine() //T* : eqv to 0,-leading
        {
            // Example: after a leading of 14 has been set, T* calls Translate(0, -14) and moves
            // one line down.
            ActiveGraphicState.TextMatrix.Translate(0.0, -ActiveGraphicState.TextLeading);
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }

        private void MoveTextPositionSetLeading() //TD tx ty
        {
            double ty = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            double tx = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            ActiveGraphicState.TextMatrix.Translate(tx, ty);
            // TD also sets the leading to the negated ty: 0 -14 TD moves down by 14 and leaves
            // TextLeading at 14, so a later T* moves by the same step.
            ActiveGraphicState.TextLeading = -ty;
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }

        private void BeginMarkedContent() // BDC Tag (MC);
        {
            string mCProp = ""; //eg: /Tag 
            // The top operand is the last one written: the properties name in /OC /MC0 BDC, or the
            // tag itself when only one operand is on the stack.
            byte[] operandA = (byte[])Operands.Pop();
            string operatorValue = CharacterMap.TextEncoding.GetString(operandA, 0, operandA.Length);
            if (Operands.Count > 0)
            {
                byte[] operandB = (byte[])Operands.Pop();
                mCProp = CharacterMap.TextEncoding.GetString(operandB, 0, operandB.Length);
            }

            // Sections other than /OC still push an entry, an empty one, so EndMarkedContent's pop
            // stays balanced and GetCurrentLayerName reports empty inside them, even when they are
            // nested in a layer.
            if (mCProp != "/OC")
                operatorValue = "";
            else
            {

                // The resource name is swapped for the /Name of the matching /Properties entry;
                // when either dictionary is missing, the resource name itself, such as /MC0,
                // becomes the layer name.
                PDFDictionary propDict = Resources.GetDictionary("/Properties", null);
                if (propDict != null)
                {
                    PDFDictionary ocDict = propDict.GetDictionary(operatorValue, null);
                    if (ocDict != null)
                        operatorValue = ocDict.GetText("/Name", "");
                }
            }

            markedContentLayers.Add(operatorValue);
        }

        /// <summary>
        /// The layer of the innermost open marked-content section; empty outside any.
        /// </summary>
        private string GetCurrentLayerName()
        {
            return markedContentLayers.Count > 0 ? markedContentLayers[markedContentLayers.Count - 1] : "";
        }

        /// <summary>
        /// Closes the current figure: a ClosePath operator back to the figure's first point.
        /// </summary>
        private void ClosePathFigure()
        {
            // An empty path has no figure to close.
            if (pathPoints.Count == 0)
                return;
            // The last MoveTo marks where the current figure starts: with MoveTo, LineTo,
            // ClosePath, MoveTo, LineTo, start is 3 and the closing point copies pathPoints[3][0].
            // Without any MoveTo, the first point array is used.
            int start = pathOperators.LastIndexOf(PDFPathPageObjectOperatorType.MoveTo);
            PDFPoint[] figure = pathPoints[start < 0 ? 0 : start];
            // The closing point gets its own one-point array, keeping one point array per operator
            // alongside the ClosePath added next.
            pathPoints.Add(new PDFPoint[] { new PDFPoint(figure[0].X, figure[0].Y) });
            pathOperators.Add(PDFPathPageObjectOperatorType.ClosePath);
        }

        private void EndMarkedContent() // EMC
        {
            // An EMC with no open section is ignored instead of throwing.
            if (markedContentLayers.Count > 0)
                markedContentLayers.RemoveAt(markedContentLayers.Count - 1);
        }
    }
}
