namespace PdfContent;
using System;
using System.Collections.Generic;
using System.Text;


using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

using PdfFormGraphics;

internal class TextLayoutHelper
{
    /// <summary>
    /// Gets a priority value from the colors of a stroke style and a paint source.
    /// </summary>
    /// <param name="strokeStyle">Stroke style.</param>
    /// <param name="paintSource">Paint source.</param>
    /// <returns>2 if both have a color, 1 if only the stroke style has one, 0 if only the paint source has one, otherwise 3.</returns>
    internal static int GetPriority(StrokeStyle strokeStyle, PaintSource paintSource)
    {
        int result = 3;
        if (strokeStyle != null && strokeStyle.Color != null && paintSource != null && paintSource.Color != null)
            result = 2;
        else if (strokeStyle != null && strokeStyle.Color != null)
            result = 1;
        else if (paintSource != null && paintSource.Color != null)
            result = 0;
        return result;
    }

    /// <summary>
    /// Transforms a reference point of x,y coordinate according to text anchor and baseline position of a font and the baseAngle.
    /// </summary>
    /// <param name="str">String to be measured.</param>
    /// <param name="font">Font to be used.</param>
    /// <param name="pointAnchor">Text center anchor to the reference point.</param>
    /// <param name="x">The reference point x-coordinate and the transformed x-coordinate.</param>
    /// <param name="y">The reference point y-coordinate and the transformed y-coordinate.</param>
    /// <param name="baseAngle">The angle of the string being rotated during the drawing, used as a transformation offset for the points.</param>
    internal static void AlignTextByString(string str, PDFFontBase font, TextAlignment pointAnchor, ref double x, ref double y, double baseAngle)
    {
        double stringWidth = font.MeasureString(str);
        AlignTextByWidth(stringWidth, font, pointAnchor, ref x, ref y, baseAngle);
    }

    /// <summary>
    /// Transforms a reference point (x,y) according to text anchor and baseline position of a font and the baseAngle.
    /// </summary>
    /// <param name="stringWidth">String width.</param>
    /// <param name="font">Font to be used.</param>
    /// <param name="pointAnchor">Text center anchor to the reference point.</param>
    /// <param name="x">The reference point x-coordinate and the transformed x-coordinate.</param>
    /// <param name="y">The reference point y-coordinate and the transformed y-coordinate.</param>
    /// <param name="baseAngle">The angle of the string being rotated during the drawing, used as a transformation offset for the points.</param>
    internal static void AlignTextByWidth(double stringWidth, PDFFontBase font, TextAlignment pointAnchor, ref double x, ref double y, double baseAngle)
    {
        double width = 0.0;
        double baseline = 0.0;
        // Top shifts the point down by the full value from the font, Middle by half of it; with
        // neither flag the offset stays 0.
        if ((pointAnchor & TextAlignment.Top) == TextAlignment.Top)
            baseline = font.GetCapHeight();
        if ((pointAnchor & TextAlignment.Middle) == TextAlignment.Middle)
            baseline = font.GetCapHeight() / 2;
        // Baseline is tested after Top and Middle, so when several vertical flags are set the last
        // matching one wins and Baseline overrides both.
        if ((pointAnchor & TextAlignment.Baseline) == TextAlignment.Baseline)
            baseline = 0.0;
        if ((pointAnchor & TextAlignment.Left) == TextAlignment.Left)
            width = 0.0;
        if ((pointAnchor & TextAlignment.Center) == TextAlignment.Center)
            width = stringWidth / 2;
        // Right is tested last among the horizontal flags, so with a width of 80, Center alone
        // gives an offset of 40, and Center together with Right gives 80.
        if ((pointAnchor & TextAlignment.Right) == TextAlignment.Right)
            width = stringWidth;
        RotateOffset(ref x, ref y, width, baseline, baseAngle);
    }

    /// <summary>
    /// Transforms a reference point (x,y) according to text anchor and baseline position of a font and the baseAngle.
    /// </summary>
    /// <param name="x">The reference point x-coordinate and the transformed x-coordinate.</param>
    /// <param name="y">The reference point y-coordinate and the transformed y-coordinate.</param>
    /// <param name="width">The adjusted offset width along the x-axis.</param>
    /// <param name="baseline">The adjusted offset height along the y-axis.</param>
    /// <param name="baseAngle">The angle of the string being rotated during the drawing, used as a transformation offset for the points.</param>
    internal static void RotateOffset(ref double x, ref double y, double width, double baseline, double baseAngle)
    {
        // The anchor offset is applied before rotation: the left shift by width and the downward
        // shift by baseline are then turned around the original point by baseAngle, so rotated
        // text stays pinned to its anchor.
        double adjustedX = x - width;
        double adjustedY = y + baseline;
        PdfWriter.RotatePoint(x, y, adjustedX, adjustedY, baseAngle, out x, out y);
    }

    /// <summary>
    /// Calculates lines to be wrapped by font.
    /// </summary>
    /// <param name="text">Text to be wrapped.</param>
    /// <param name="font">Font used to measure the text.</param>
    /// <param name="wordWrapBoundary">Maximum width of a line.</param>
    /// <param name="border">Text options whose line spacing value is subtracted from the boundary of each first line.</param>
    /// <returns>The wrapped lines.</returns>
    internal static List<string> WrapTextLines(string text, PDFFontBase font, double wordWrapBoundary, TextOptions border)
    {
        List<string> lines = new List<string>();
        int truncatePos = 0;
        bool firstline = true;

        // Tabs become four spaces and every line break becomes a single '\r', so the fitted-length
        // call sees one kind of break and one character per break.
        StringBuilder textStrb = new StringBuilder(text);
        textStrb.Replace("\t", "    ");
        textStrb.Replace("\r\n", "\r");
        textStrb.Replace("\n", "\r");
        string textbox = textStrb.ToString();

        do
        {
            // Only a line that starts a paragraph loses the line spacing from its boundary; with a
            // boundary of 100 and spacing 5, the first line fits in 95 and the wrapped lines in
            // 100.
            double boundary = firstline ? wordWrapBoundary - border.GetLineSpacing() : wordWrapBoundary;
            // The extra 0.01 keeps text whose measured width equals the boundary from being pushed
            // to the next line by rounding.
            truncatePos = font.GetFittedTextLength(textbox, boundary + 0.01f);
            // A zero length means nothing fits, and the loop stops here so it cannot run forever
            // on the same text; an empty input also ends here with an empty list.
            if (truncatePos == 0)
                break;
            firstline = false;

            // A negative result is taken as its absolute value, so both signs count as the number
            // of characters that fit.
            if (truncatePos < 0)
                truncatePos = -truncatePos;
            string line = textbox.Substring(0, truncatePos);
            lines.Add(line);
            // A line ending in '\r' closes a paragraph, so the next line is measured as a first
            // line again.
            char lastChar = line[line.Length - 1];
            if (lastChar == '\r')
                firstline = true;
            // The whole remaining text fitted, so there is nothing left to wrap.
            if (truncatePos == textbox.Length)
                break;
            textbox = textbox.Substring(truncatePos);
        } while (true);
        return lines;
    }

}

/// <summary>
/// Provides helper functions for some interaction details.
/// </summary>
internal class SelectionHandles
{
    /// <summary>
    /// Draws an resize point mark for widget or default resize point mark for outline.
    /// </summary>
    /// <param name="g">Graphics context of the device.</param>
    /// <param name="point">Bound rectangle of the point.</param>
    internal static void DrawHandles(System.Drawing.Graphics g, System.Drawing.RectangleF point)
        => DrawHandles(g, point, 0xff);

    /// <summary>
    /// Draws specific resize point marks.
    /// </summary>
    /// <param name="g">Graphics context of the device.</param>
    /// <param name="point">Bound rectangle of the point.</param>
    /// <param name="pointResizeMark">Point resize marks, which are defined as:
    /// LB CB RB RC RT CT LT LC.
    /// Each bit represents a point in order, highest bit is for LB while lowest bit is for LC.
    /// </param>
    internal static void DrawHandles(System.Drawing.Graphics g, System.Drawing.RectangleF point, int pointResizeMark)
    {
        // The pen is never used for drawing; only the filled squares appear.
        System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, -1);
        float x = point.X;
        float y = point.Y;
        float width = point.Width;
        float height = point.Height;

        // Bits are read from 0x80 down to 0x01, giving one square per bit; the overload without a
        // mask passes 0xff and draws all eight.
        if ((pointResizeMark & 0x80) == 0x80)
            g.FillRectangle(System.Drawing.Brushes.Black, x, y, (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x40) == 0x40)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x + width / 2 - markSize / 2), y, (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x20) == 0x20)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x + width - markSize + 1), (float)y, (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x10) == 0x10)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x + width - markSize + 1), (float)(y + height / 2 - markSize / 2), (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x08) == 0x08)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x + width - markSize + 1), (float)(y + height - markSize + 1), (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x04) == 0x04)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x + width / 2 - markSize / 2), (float)(y + height - markSize + 1), (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x02) == 0x02)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x), (float)(y + height - markSize + 1), (float)markSize, (float)markSize);
        if ((pointResizeMark & 0x01) == 0x01)
            g.FillRectangle(System.Drawing.Brushes.Black, (float)(x), (float)(y + height / 2 - markSize / 2), (float)markSize, (float)markSize);

        pen.Dispose();
    }

    /// <summary>
    /// Converts a given anchor to a mouse cursor.
    /// </summary>
    /// <param name="anchor">Anchor to be converted.</param>
    /// <param name="normalCursor">Normal cursor if the anchor is null.</param>
    /// <returns>A mouse cursor corresponding to the anchor.</returns>
    internal static System.Windows.Forms.Cursor GetCursorForHandle(ResizeHandle anchor, System.Windows.Forms.Cursor normalCursor)
    {
        // Any handle not listed here, including None, keeps the cursor the caller passed in.
        System.Windows.Forms.Cursor cursor = normalCursor;
        switch (anchor)
        {
            case ResizeHandle.All:
                cursor = System.Windows.Forms.Cursors.SizeAll;
                break;
            case ResizeHandle.Left:
                cursor = System.Windows.Forms.Cursors.SizeWE;
                break;
            case ResizeHandle.LeftTop:
                cursor = System.Windows.Forms.Cursors.SizeNWSE;
                break;
            case ResizeHandle.Top:
                cursor = System.Windows.Forms.Cursors.SizeNS;
                break;
            case ResizeHandle.RightTop:
                cursor = System.Windows.Forms.Cursors.SizeNESW;
                break;
            case ResizeHandle.Right:
                cursor = System.Windows.Forms.Cursors.SizeWE;
                break;
            case ResizeHandle.RightBottom:
                cursor = System.Windows.Forms.Cursors.SizeNWSE;
                break;
            case ResizeHandle.Bottom:
                cursor = System.Windows.Forms.Cursors.SizeNS;
                break;
            case ResizeHandle.LeftBottom:
                cursor = System.Windows.Forms.Cursors.SizeNESW;
                break;
            case ResizeHandle.Vertex:
                cursor = System.Windows.Forms.Cursors.Cross;
                break;
            case ResizeHandle.Link:
                cursor = System.Windows.Forms.Cursors.Hand;
                break;
        }
        return cursor;
    }

    /// <summary>
    /// Gets the resize handle at a point of an annotation.
    /// </summary>
    /// <param name="point">Point on a page.</param>
    /// <param name="annotation">Annotation.</param>
    /// <param name="pageRotation">Used page rotation (the widget point order is based on actual page).</param>
    /// <returns>The resize handle under the point.</returns>
    internal static ResizeHandle HitTestHandle(GARSALIX.Components.PDFView4NET.PDFPoint point, GARSALIX.Components.PDFView4NET.Annotations.PDFAnnotation annotation, GARSALIX.Components.PDFView4NET.PDFPageRotation pageRotation)
    {
        // The return value is ignored; the call is made only for its effect on the annotation.
        annotation.GetBoundingRectangle();
        bool resizable = annotation.IsResizable();

        ResizeHandle anchor = ResizeHandle.None;
        // A point outside the annotation returns None; a point inside that is not on any handle
        // returns All, which means move.
        if (annotation.HitTest(point.X, point.Y))
        {
            anchor = ResizeHandle.All;
            if (resizable)
            {
                PDFRectangle[] bounds = GetAnchorBounds(annotation, 0);

                //Points to linear
                if (annotation.Type == PDFAnnotationType.Measure || (annotation.Type == PDFAnnotationType.Line))
                {
                    if (bounds[1].Contains(point.X, point.Y))
                        anchor = ResizeHandle.LeftTop;
                    else if ((bounds[5].Contains(point.X, point.Y)))
                        anchor = ResizeHandle.RightBottom;
                }
                else
                {
                    // The loop does not stop at the first hit, so where handles overlap the
                    // highest index wins.
                    for (int i = 0; i < bounds.Length; i++)
                        if (bounds[i].Contains(point.X, point.Y))
                        {
                            switch (pageRotation)
                            {
                                case GARSALIX.Components.PDFView4NET.PDFPageRotation.Rotate0Degrees:
                                    // The handle index is offset by 2 into ResizeHandle, and each
                                    // 90° of page rotation moves it two places around the eight
                                    // handles; for example, index 7 on a page rotated 90° gives
                                    // (7+2)%8+2 = 3.
                                    anchor = (ResizeHandle)(i + 2);
                                    break;
                                case GARSALIX.Components.PDFView4NET.PDFPageRotation.Rotate90Degrees:
                                    anchor = (ResizeHandle)((i + 2) % 8 + 2);
                                    break;
                                case GARSALIX.Components.PDFView4NET.PDFPageRotation.Rotate180Degrees:
                                    anchor = (ResizeHandle)((i + 4) % 8 + 2);
                                    break;
                                case GARSALIX.Components.PDFView4NET.PDFPageRotation.Rotate270Degrees:
                                    anchor = (ResizeHandle)((i + 6) % 8 + 2);
                                    break;
                            }
                        }
                }
            }
        }
        return anchor;
    }

    /// <summary>
    /// Gets anchor bounds, there are 8 bounds which correspond to LLX, MLX, URX, RMX, URY, MUY, LLY and LMY.
    /// </summary>
    /// <param name="annotation">Annotation to get bounds.</param>
    /// <param name="extraEdging">Extra edging to the bounds.</param>
    /// <returns>Adjusted 8 bounds which correspond to LLX, MLX, URX, RMX, URY, MUY, LLY and LMY.</returns>
    private static PDFRectangle[] GetAnchorBounds(GARSALIX.Components.PDFView4NET.Annotations.PDFAnnotation annotation, int extraEdging)
    {
        PDFRectangle[] bounds = new PDFRectangle[8];
        // Line and measure annotations use 6-unit squares centred on the two end points in the /L
        // array; the other six slots are empty rectangles that contain no useful point.
        if (annotation.Type == PDFAnnotationType.Measure || annotation.Type == PDFAnnotationType.Line)
        {
            // Reads the line end points from the /L entry
            double[] linepts = null;
            // /L must hold at least four numbers, the two end points in order.
            PdfArray plineRF = annotation.GetDictionary()["/L"] as PdfArray;
            if (plineRF != null)
                linepts = plineRF.ToDoubleArray();

            double x = linepts[0];
            double y = linepts[1];
            double W = linepts[2];
            double H = linepts[3];
            bounds[0] = new PDFRectangle(0, 0, 0, 0);
            bounds[1] = new PDFRectangle(x - 3, y - 3, x + 3, y + 3);
            bounds[2] = new PDFRectangle(0, 0, 0, 0);
            bounds[3] = new PDFRectangle(0, 0, 0, 0);
            bounds[4] = new PDFRectangle(0, 0, 0, 0);
            bounds[5] = new PDFRectangle(W - 3, H - 3, W + 3, H + 3);
            bounds[6] = new PDFRectangle(0, 0, 0, 0);
            bounds[7] = new PDFRectangle(0, 0, 0, 0);
        }
        else
        {
            // Handles lie inside the box in page coordinates with y increasing upward, starting at
            // the left-middle and going clockwise: left-middle, top-left, top-middle, top-right,
            // right-middle, bottom-right, bottom-middle, bottom-left.
            PDFRectangle bound = annotation.GetBoundingRectangle() as PDFRectangle;

            double x = bound.LLX;
            double y = bound.LLY;
            double width = bound.Width;
            double height = bound.Height;
            double rightX = x + width;
            double rightY = y + height;

            // The extraEdging argument does not change any of these bounds.
            bounds[0] = new PDFRectangle(x, y + height / 2 - markSize / 2, x + markSize, y + height / 2 + markSize / 2);
            bounds[1] = new PDFRectangle(x, rightY - markSize, (x + markSize), rightY);
            bounds[2] = new PDFRectangle(x + width / 2 - markSize / 2, rightY - markSize, (x + width / 2 + markSize / 2), rightY);
            bounds[3] = new PDFRectangle(rightX - markSize, rightY - markSize, rightX, rightY);
            bounds[4] = new PDFRectangle(rightX - markSize, y + height / 2 - markSize / 2, (rightX), (y + height / 2 + markSize / 2));
            bounds[5] = new PDFRectangle(rightX - markSize, y, rightX, y + markSize);
            bounds[6] = new PDFRectangle(x + width / 2 - markSize / 2, y, (x + width / 2 + markSize / 2), y + markSize);
            bounds[7] = new PDFRectangle(x, y, x + markSize, y + markSize);
        }
        return bounds;
    }

    /// <summary>
    /// The mark size (visually).
    /// </summary>
    private static double markSize = 7;
}
