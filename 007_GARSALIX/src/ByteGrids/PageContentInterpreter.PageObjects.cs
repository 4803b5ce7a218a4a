/*
 * Extracts texts, images and paths from page content as page objects in drawing order.
 * ExtractPageObjects resets the output list and the path under construction, then parses the
 * content; ProcessOperator handles each operator. Path operators add segments to pathPoints and
 * pathOperators, colour and text-state operators update ActiveGraphicState, and ShowText and
 * PaintXObject append page objects. Operands come off the Operands stack last first, so the
 * helpers put them back into content order. A form XObject is read by a nested interpreter that
 * starts from the current state, layers and form chain and adds its objects to this list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.PageObjects;
using GARSALIX.Components.PDF4NET.Text;

using ErrorCorrection;
using PdfCore;
using ViewerRendering;

namespace ByteGrids
{
    internal partial class PageContentInterpreter
    {
        /// <summary>
        /// The form XObjects being interpreted around this content, so that a form that draws
        /// itself is not entered again.
        /// </summary>
        private List<PDFCosObject> activeForms = new List<PDFCosObject>();

        /// <summary>
        /// When set, images are passed over: only texts and paths are extracted.
        /// </summary>
        internal bool TextOnly;

        /// <summary>
        /// Interprets the content and returns its texts, images and paths in drawing order, with
        /// the points and bounds in the space of the page.
        /// </summary>
        internal List<PDFPageObject> ExtractPageObjects()
        {
            // New lists on each call, so a second extraction does not repeat the objects or path
            // of the first.
            pageObjects = new List<PDFPageObject>();
            pathPoints = new List<PDFPoint[]>();
            pathOperators = new List<PDFPathPageObjectOperatorType>();
            ParseContent();
            return pageObjects;
        }

        /// <summary>
        /// Each case takes exactly the operands its operator uses from Operands; operators not
        /// listed go to the base class.
        /// </summary>
        protected override void ProcessOperator(OperatorType op)
        {
            switch (op)
            {
                // m and l pop two numbers as one point, c pops six as three points.
                case OperatorType.m: AddPathSegment(PDFPathPageObjectOperatorType.MoveTo, PopPoints(1)); break;
                case OperatorType.l: AddPathSegment(PDFPathPageObjectOperatorType.LineTo, PopPoints(1)); break;
                case OperatorType.c: AddPathSegment(PDFPathPageObjectOperatorType.CurveTo, PopPoints(3)); break;
                // v uses the current point as its first control point: from (10,10), "20 20 30 30
                // v" adds CurveTo {(10,10), (20,20), (30,30)}.
                case OperatorType.v:
                    PDFPoint[] points = PopPoints(2);
                    AddPathSegment(PDFPathPageObjectOperatorType.CurveTo, new PDFPoint[] { GetCurrentPoint(), points[0], points[1] });
                    break;
                // y repeats its end point as the second control point: "20 20 30 30 y" adds
                // CurveTo {(20,20), (30,30), (30,30)}.
                case OperatorType.y:
                    points = PopPoints(2);
                    AddPathSegment(PDFPathPageObjectOperatorType.CurveTo, new PDFPoint[] { points[0], points[1], new PDFPoint(points[1].X, points[1].Y) });
                    break;
                // re becomes a closed figure of four segments: "10 20 30 40 re" gives (10,20),
                // (40,20), (40,60), (10,60), then the figure is closed.
                case OperatorType.re:
                    double[] rectangle = PopNumbers(4);
                    AddPathSegment(PDFPathPageObjectOperatorType.MoveTo, new PDFPoint[] { new PDFPoint(rectangle[0], rectangle[1]) });
                    AddPathSegment(PDFPathPageObjectOperatorType.LineTo, new PDFPoint[] { new PDFPoint(rectangle[0] + rectangle[2], rectangle[1]) });
                    AddPathSegment(PDFPathPageObjectOperatorType.LineTo, new PDFPoint[] { new PDFPoint(rectangle[0] + rectangle[2], rectangle[1] + rectangle[3]) });
                    AddPathSegment(PDFPathPageObjectOperatorType.LineTo, new PDFPoint[] { new PDFPoint(rectangle[0], rectangle[1] + rectangle[3]) });
                    ClosePathFigure();
                    break;
                case OperatorType.h: ClosePathFigure(); break;
                // n ends the path without painting it, so its segments are dropped.
                case OperatorType.n:
                    pathPoints = new List<PDFPoint[]>();
                    pathOperators = new List<PDFPathPageObjectOperatorType>();
                    break;
                case OperatorType.S: StrokePath(); break;
                case OperatorType.s: CloseStrokePath(); break;
                case OperatorType.f: FillPathNonZero(); break;
                case OperatorType.fStar: FillPathEvenOdd(); break;
                case OperatorType.B: FillStrokePathNonZero(); break;
                case OperatorType.BStar: FillStrokePathEvenOdd(); break;
                case OperatorType.b: CloseFillStrokePathNonZero(); break;
                case OperatorType.bStar: CloseFillStrokePathEvenOdd(); break;
                case OperatorType.w: ActiveGraphicState.LineWidth = PopNumbers(1)[0]; break;
                // For "[3 2] 0 d" the phase is on top of the stack, so it is popped before the
                // array token.
                case OperatorType.d:
                    ActiveGraphicState.DashPhase = PopNumbers(1)[0];
                    ActiveGraphicState.DashArray = PdfTokenizer.ParseRealArray((byte[])Operands.Pop());
                    break;
                case OperatorType.G: SetDeviceColor(true, PDFDeviceColorSpaceType.DeviceGray, 1); break;
                case OperatorType.g: SetDeviceColor(false, PDFDeviceColorSpaceType.DeviceGray, 1); break;
                case OperatorType.RG: SetDeviceColor(true, PDFDeviceColorSpaceType.DeviceRGB, 3); break;
                case OperatorType.rg: SetDeviceColor(false, PDFDeviceColorSpaceType.DeviceRGB, 3); break;
                case OperatorType.K: SetDeviceColor(true, PDFDeviceColorSpaceType.DeviceCMYK, 4); break;
                case OperatorType.k: SetDeviceColor(false, PDFDeviceColorSpaceType.DeviceCMYK, 4); break;
                case OperatorType.CS: ActiveGraphicState.StrokeColorSpace = GetColorSpace(); break;
                case OperatorType.cs: ActiveGraphicState.FillColorSpace = GetColorSpace(); break;
                case OperatorType.SC:
                // SC and SCN share one path; for a pattern colour only the numeric components are
                // kept.
                case OperatorType.SCN: ActiveGraphicState.StrokeColor = PopColorComponents(); break;
                case OperatorType.sc:
                case OperatorType.scn: ActiveGraphicState.FillColor = PopColorComponents(); break;
                case OperatorType.BT: BeginText(); break;
                case OperatorType.ET: EndText(); break;
                case OperatorType.Tm: SetTextMatrix(); break;
                case OperatorType.Tc: SetCharSpacing(); break;
                case OperatorType.Tw: SetWordSpacing(); break;
                case OperatorType.Tz: SetTextScaling(); break;
                case OperatorType.Ts: ActiveGraphicState.TextRise = PopNumbers(1)[0]; break;
                case OperatorType.Tr: SetTextRenderingMode(); break;
                case OperatorType.TL: SetTextLeading(); break;
                case OperatorType.Tf: SetFont(); break;
                case OperatorType.Td: MoveTextPosition(); break;
                case OperatorType.TD: MoveTextPositionSetLeading(); break;
                case OperatorType.TStar: MoveToNextLine(); break;
                case OperatorType.Tj:
                // Tj and TJ share one path: ShowText splits an array operand itself and reads a
                // plain string as a single part.
                case OperatorType.TJ: ShowText((byte[])Operands.Pop()); break;
                case OperatorType.Tnl:
                    MoveToNextLine();
                    ShowText((byte[])Operands.Pop());
                    break;
                // For aw ac string ", the string is popped first, then ac as character spacing,
                // then aw as word spacing, before the line moves and the text is shown.
                case OperatorType.Tnls:
                    byte[] text = (byte[])Operands.Pop();
                    ActiveGraphicState.CharSpacing = PopNumbers(1)[0];
                    ActiveGraphicState.WordSpacing = PopNumbers(1)[0];
                    MoveToNextLine();
                    ShowText(text);
                    break;
                // BMC and BDC share one path; BeginMarkedContent is left to tell them apart.
                case OperatorType.BMC:
                case OperatorType.BDC: BeginMarkedContent(); break;
                case OperatorType.EMC: EndMarkedContent(); break;
                case OperatorType.Do: PaintXObject(); break;
                default: base.ProcessOperator(op); break;
            }
        }

        /// <summary>
        /// The numeric operands of the operator, in the order they stand in the content.
        /// </summary>
        private double[] PopNumbers(int count)
        {
            // Filled from the end, since the last operand is popped first: "1 2 3" pops 3, 2, 1
            // into slots 2, 1, 0, giving {1, 2, 3}.
            double[] numbers = new double[count];
            for (int i = count - 1; i >= 0; i--)
                numbers[i] = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            return numbers;
        }

        private PDFPoint[] PopPoints(int count)
        {
            // Numbers pair up as x, y: "10 20 30 40" gives the points (10,20) and (30,40).
            double[] numbers = PopNumbers(2 * count);
            PDFPoint[] points = new PDFPoint[count];
            for (int i = 0; i < count; i++)
                points[i] = new PDFPoint(numbers[2 * i], numbers[2 * i + 1]);
            return points;
        }

        /// <summary>
        /// The colour components of SC, SCN, sc and scn; the name of a pattern is left out.
        /// </summary>
        private double[] PopColorComponents()
        {
            List<double> components = new List<double>();
            // The operands are read without being popped; a non-numeric token such as a pattern
            // name is passed over.
            foreach (object operand in Operands)
            {
                byte[] token = (byte[])operand;
                if (PdfTokenizer.GetTokenType(token) == TokenKind.Ev_Numerical_Value)
                    components.Insert(0, StreamFilters.DateFormatter.ParseNumber(token));
            }
            return components.ToArray();
        }

        private void SetDeviceColor(bool stroke, PDFDeviceColorSpaceType type, int components)
        {
            // "1 0 0 rg" sets the fill colour space to DeviceRGB and the fill colour to {1, 0, 0};
            // the device operators set both together.
            double[] color = PopNumbers(components);
            if (stroke)
            {
                ActiveGraphicState.StrokeColorSpace = new PDFDeviceColorSpace(type);
                ActiveGraphicState.StrokeColor = color;
            }
            else
            {
                ActiveGraphicState.FillColorSpace = new PDFDeviceColorSpace(type);
                ActiveGraphicState.FillColor = color;
            }
        }

        /// <summary>
        /// The colour space of CS and cs: a resource of the /ColorSpace dictionary or a device
        /// colour space name.
        /// </summary>
        private PDFColorSpace GetColorSpace()
        {
            byte[] operand = (byte[])Operands.Pop();
            string name = CharacterMap.TextEncoding.GetString(operand, 0, operand.Length);
            PDFDictionary colorSpaces = Resources != null ? Resources.GetDictionary("/ColorSpace", null) : null;
            // A name without a /ColorSpace entry, or content without resources, is read as a
            // colour space name itself, such as /DeviceRGB.
            PDFObject colorSpace = colorSpaces != null ? colorSpaces[name] : null;
            return PDFColorSpace.CreateFromObject(colorSpace ?? new PDFName(name));
        }

        private void AddPathSegment(PDFPathPageObjectOperatorType operatorType, PDFPoint[] points)
        {
            pathPoints.Add(points);
            pathOperators.Add(operatorType);
        }

        /// <summary>
        /// The last point of the path under construction.
        /// </summary>
        private PDFPoint GetCurrentPoint()
        {
            // With no segment yet, the origin stands in as the current point.
            if (pathPoints.Count == 0)
                return new PDFPoint(0, 0);
            PDFPoint[] last = pathPoints[pathPoints.Count - 1];
            // The last point of the last segment, which for a curve is its end point.
            return new PDFPoint(last[last.Length - 1].X, last[last.Length - 1].Y);
        }

        /// <summary>
        /// Tj, TJ, ' and ": the decoded text becomes a text object whose glyph bounds follow the
        /// widths of the font and the text state; the text position moves past the text.
        /// </summary>
        private void ShowText(byte[] operand)
        {
            FontMetricsData font = ActiveGraphicState.FontData;
            // Without a font set by Tf, the text is ignored and the text position does not move.
            if (font == null)
                return;
            List<int> extraSpaces = new List<int>();
            // DecodeText also fills extraSpaces with positions that are used below to line boxes
            // up with characters.
            string text = font.DecodeText(operand, extraSpaces);

            double fontSize = ActiveGraphicState.FontSize;
            // TextScaling is a percentage: 100 gives a factor of 1.
            double horizontalScale = ActiveGraphicState.TextScaling / 100;
            double rise = ActiveGraphicState.TextRise;
            // The ascent is in thousandths of the font size: an ascent of 718 at size 12 gives a
            // box height of 8.616.
            double height = font.Ascent / 1000 * fontSize;
            PDFMatrix matrix = ActiveGraphicState.TextDrawMatrix;
            // runMatrix is taken before the text position moves past the run, so the run and its
            // single-glyph box start where the text begins.
            PDFMatrix runMatrix = new PDFMatrix(matrix);

            // A TJ array is split into its strings and numbers; any other operand is one string
            // part.
            ArrayList parts = operand[0] == '[' ? PdfTokenizer.ParseArrayTokens(operand) : new ArrayList(new object[] { operand });
            List<PDFRectangle> boxes = new List<PDFRectangle>();
            double x = 0;
            foreach (byte[] part in parts)
            {
                if (PdfTokenizer.GetTokenType(part) == TokenKind.Ev_Numerical_Value)
                {
                    // TJ numbers move the next glyph left by thousandths of the font size.
                    x -= StreamFilters.DateFormatter.ParseNumber(part) / 1000 * fontSize * horizontalScale;
                    continue;
                }
                // String tokens start with a marker byte in front of the character codes.
                for (int i = 1; i + font.CodeLength <= part.Length; i += font.CodeLength)
                {
                    // Two-byte codes are read high byte first: 0x01 0x41 gives 321.
                    int code = font.CodeLength == 2 ? part[i] * 256 + part[i + 1] : part[i];
                    double width = font.GetCharWidth(code) * fontSize * horizontalScale;
                    double advance = width + ActiveGraphicState.CharSpacing * horizontalScale;
                    // Word spacing is added only for the single-byte code 32.
                    if (code == 32 && font.CodeLength == 1)
                        advance += ActiveGraphicState.WordSpacing * horizontalScale;
                    // The box covers the glyph width alone; character and word spacing only move
                    // x.
                    boxes.Add(GetUserSpaceBox(matrix, x, rise, width, height));
                    x += advance;
                }
            }
            // The text position moves past the run even when nothing was decoded.
            matrix.Translate(x, 0);
            if (string.IsNullOrEmpty(text))
                return;

            // One glyph a character when the codes and the characters pair up, else one glyph for
            // the whole text.
            List<PDFGlyph> glyphs = new List<PDFGlyph>();
            // An empty box is inserted at each position DecodeText reported, so the boxes can
            // match the characters one to one; a position beyond the current count is ignored.
            foreach (int position in extraSpaces)
                if (position <= boxes.Count)
                    boxes.Insert(position, null);
            if (boxes.Count == text.Length)
            {
                for (int i = 0; i < text.Length; i++)
                    glyphs.Add(new PDFGlyph(text[i].ToString(), boxes[i]));
            }
            else
                glyphs.Add(new PDFGlyph(text, GetUserSpaceBox(runMatrix, 0, rise, x, height)));

            // The size on the page is the length of (0, fontSize) under the run matrix: a matrix
            // scaling by 2 turns size 12 into 24.
            PDFPoint scaledSize = runMatrix.TransformVector(0, fontSize);
            // A colour is made only when both its space and its components are known, else it
            // stays null.
            PDFColor strokeColor = ActiveGraphicState.StrokeColorSpace != null && ActiveGraphicState.StrokeColor != null ? ActiveGraphicState.StrokeColorSpace.CreateColor(ActiveGraphicState.StrokeColor) : null;
            PDFColor fillColor = ActiveGraphicState.FillColorSpace != null && ActiveGraphicState.FillColor != null ? ActiveGraphicState.FillColorSpace.CreateColor(ActiveGraphicState.FillColor) : null;
            PDFTextRun run = new PDFTextRun(text, font.FontName, font.EncodingScheme, fontSize, Math.Sqrt(scaledSize.X * scaledSize.X + scaledSize.Y * scaledSize.Y),
                runMatrix, strokeColor, fillColor, glyphs);
            PDFTextPageObject textObject = new PDFTextPageObject(run);
            textObject.LayerName = GetCurrentLayerName();
            pageObjects.Add(textObject);
        }

        /// <summary>
        /// The bounds of a box of the text space in user space: the lower left corner is the
        /// transformed origin of the box, the sides keep their transformed lengths.
        /// </summary>
        private static PDFRectangle GetUserSpaceBox(PDFMatrix matrix, double x, double y, double width, double height)
        {
            // The box stays axis-aligned at the transformed origin: under a rotated matrix the
            // corners are not rotated, only the side lengths are kept.
            PDFPoint origin = matrix.TransformPoint(x, y);
            PDFPoint horizontal = matrix.TransformVector(width, 0);
            PDFPoint vertical = matrix.TransformVector(0, height);
            double w = Math.Sqrt(horizontal.X * horizontal.X + horizontal.Y * horizontal.Y);
            double h = Math.Sqrt(vertical.X * vertical.X + vertical.Y * vertical.Y);
            return new PDFRectangle(origin.X, origin.Y, origin.X + w, origin.Y + h);
        }

        /// <summary>
        /// Do: an image becomes an image object over the unit square of the current transform; a
        /// form is interpreted with its own resources and matrix, its objects joining this page's.
        /// </summary>
        private void PaintXObject()
        {
            byte[] operand = (byte[])Operands.Pop();
            string name = CharacterMap.TextEncoding.GetString(operand, 0, operand.Length);
            // A name missing from /XObject, or content without resources, paints nothing.
            PDFDictionary xObjects = Resources != null ? Resources.GetDictionary("/XObject", null) : null;
            PDFCosObject xObject = xObjects != null ? xObjects[name] as PDFCosObject : null;
            if (xObject == null)
                return;

            string subtype = xObject.Dictionary.GetText("/Subtype", "");
            // With TextOnly, images are passed over while forms are still read for their texts and
            // paths.
            if (subtype == "/Image" && !TextOnly)
            {
                // The image fills the unit square of the current transform; the bounds are the
                // extremes of its four corners, so a scale of 200 by 100 moved to (50,60) gives
                // left 50, bottom 60, right 250, top 160.
                PDFPoint[] corners = { new PDFPoint(0, 0), new PDFPoint(1, 0), new PDFPoint(0, 1), new PDFPoint(1, 1) };
                ActiveGraphicState.GdiMatrix.TransformPoints(corners);
                double left = Math.Min(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[2].X, corners[3].X));
                double right = Math.Max(Math.Max(corners[0].X, corners[1].X), Math.Max(corners[2].X, corners[3].X));
                double bottom = Math.Min(Math.Min(corners[0].Y, corners[1].Y), Math.Min(corners[2].Y, corners[3].Y));
                double top = Math.Max(Math.Max(corners[0].Y, corners[1].Y), Math.Max(corners[2].Y, corners[3].Y));

                System.Drawing.Bitmap bitmap;
                // The decoder is disposed once the bitmap has been taken from it.
                using (App.Buffering.ImageDecoder decoder = new App.Buffering.ImageDecoder(xObject))
                    bitmap = decoder.GetBitmap();
                PDFImagePageObject image = new PDFImagePageObject(bitmap);
                image.PDFBounds = new PDFRectangle(left, bottom, right, top);
                // DisplayBounds takes the top left corner, then width and height.
                image.DisplayBounds = new DisplayRectangle(left, top, right - left, top - bottom);
                // GetRotationAngle's radians are turned into degrees: pi/2 gives 90.
                image.Orientation = 180 * ActiveGraphicState.GdiMatrix.GetRotationAngle() / Math.PI;
                image.LayerName = GetCurrentLayerName();
                pageObjects.Add(image);
            }
            else if (subtype == "/Form" && !activeForms.Contains(xObject))
            {
                PDFDictionary formResources = xObject.Dictionary.GetDictionary("/Resources", null);
                // A form without /Resources uses the resources of the content that draws it.
                PageContentInterpreter form = new PageContentInterpreter(document, pageRotation, xObject.DecodedStream, formResources ?? Resources, GlobalCache);
                form.TextOnly = TextOnly;
                // The chain is a new list for the form plus the form itself, so forms drawn side
                // by side do not block each other.
                form.activeForms = new List<PDFCosObject>(activeForms);
                form.activeForms.Add(xObject);
                // The open layers go along, so marked content begun around Do names the form's
                // objects too.
                form.markedContentLayers = new List<string>(markedContentLayers);
                App.Buffering.GraphicState state = new App.Buffering.GraphicState(ActiveGraphicState);
                PDFArray formMatrix = xObject.Dictionary.GetArray("/Matrix", null);
                // /Matrix is applied only with exactly six entries, each read as a PDFNumber.
                if (formMatrix != null && formMatrix.Length == 6)
                {
                    double[] elements = new double[6];
                    for (int i = 0; i < 6; i++)
                        elements[i] = ((PDFNumber)formMatrix[i]).Value;
                    state.GdiMatrix.Multiply(new PDFMatrix(elements));
                }
                // The nested interpreter's state stack holds only the state built from the current
                // one.
                form.GraphicsStates.Clear();
                form.GraphicsStates.Push(state);
                // The form's objects join this list at the point of Do, keeping drawing order.
                pageObjects.AddRange(form.ExtractPageObjects());
                form.Dispose();
            }
        }
    }
}
