/*
 * Builds the widget dictionary for one radio-button item and draws its background and border. A
 * new item starts unchecked, with a zero-size rectangle, the print flag and an empty
 * normal-appearance entry keyed by its export value. It also gets a ZapfDingbats font, black text
 * and a circle check symbol. DrawBackground and DrawBorder choose the shape from CheckSymbolStyle:
 * circle items get ellipses and arcs, and all other styles get rectangles and polygons. DrawBorder
 * returns the rectangle left inside the border and any bevel or inset shadow band, so the content
 * drawn after it can avoid those bands.
 */
using System;

using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDF4NET.Forms
{
    public class PDFRadioButtonItem : PDFCheckWidget
    {		
        public PDFRadioButtonItem() : base()
        {
            // Sets the standard widget entries: /H /I requests inverted highlighting and /AS /Off
            // sets the unchecked state, so a new item starts off.
            RawAnnotation.SetName("/Type", "/Annot");
            RawAnnotation.SetName("/Subtype", "/Widget");
            RawAnnotation.SetName("/H", "/I");
            RawAnnotation.SetName("/AS", "/Off");
            double[] values = new double[] { 0, 0, 0, 0 };
            PDFArray arr = new PDFArray(values);
            RawAnnotation.SetArray("/Rect", arr);
            RawAnnotation.SetInteger("/F", (int)PDFAnnotationFlags.Print );
            PDFDictionary diffList = new PDFDictionary();
            // The /N dictionary gets one key, the export value as a PDF name, mapped to null. The
            // checked appearance is attached later under that name.
            diffList.SetItem((string)("/" + ExportValue), new PDFNull());
            PDFDictionary encodingObject = new PDFDictionary();
            encodingObject.SetDictionary("/N", diffList);
            RawAnnotation.SetDictionary("/AP", encodingObject);

            //default appearance settings
            Font = new PDFFont(PDFFontFace.ZapfDingbats, 1);
            TextColor = new PDFRgbColor(0, 0, 0);
            CheckedNormalAppearance = new PDFAnnotationAppearance();
            UncheckedNormalAppearance = new PDFAnnotationAppearance();
            CheckSymbolStyle = PDFCheckSymbolStyle.Circle;
        }

        /// <summary>
        /// Wraps an existing widget dictionary and sets none of the defaults above.
        /// </summary>
        internal PDFRadioButtonItem(PDFCosObject rawWidget) : base (rawWidget)
        {
        }

        /// <summary>
        /// Does nothing when BackColor is null. Otherwise the whole appearance box is filled, with
        /// an ellipse for circle items and a rectangle for all others.
        /// </summary>
        internal override void DrawBackground(PDFAnnotationAppearance widgetAppearance)
        {
            PDFDeviceColor bgColor = BackColor;

            if (bgColor != null)
            {
                PDFBrush fillBrush = new PDFBrush(bgColor);

                if (CheckSymbolStyle == PDFCheckSymbolStyle.Circle)
                    widgetAppearance.Canvas.DrawEllipse(null, fillBrush, 0, 0, widgetAppearance.Width,
                        widgetAppearance.Height, 0);
                else
                    widgetAppearance.Canvas.DrawRectangle(fillBrush, 0, 0, widgetAppearance.Width,
                        widgetAppearance.Height);
            }
        }

        /// <summary>
        /// Returns the rectangle inside the border, plus the shadow band for Beveled or Inset.
        /// Example: a 20x20 circle item with a solid 2-unit border draws an 18x18 ellipse at (1,1)
        /// and returns (2,2,18,18). Beveled adds a second 2-unit band and returns (4,4,16,16).
        /// </summary>
        internal override PDFRectangle DrawBorder(PDFAnnotationAppearance widgetAppearance, bool isDown)
        {
            PDFDeviceColor borderColor = BorderColor;
            double borderWidth = BorderWidth;
            PDFBorderStyle borderStyle = BorderStyle;
                            
            // A width of -1 means no width was given. It becomes 1 only when a color is set, and a
            // positive width with no color is drawn in black.
            if ((borderWidth == -1) && (borderColor != null)) borderWidth =  1;
            if ((borderWidth > 0) && (borderColor == null)) borderColor = new PDFRgbColor(0, 0, 0);

            double left = 0.0;
            double right = 0.0;
            double top = 0.0;
            double bottom = 0.0;

            if ((borderColor != null) && (borderWidth > 0))
            {
                PDFPen borderPen = new PDFPen(borderColor, borderWidth);

                if (borderStyle == PDFBorderStyle.Underline)
                {
                    // The underline is drawn half a pen width up so the whole stroke stays inside
                    // the box. Only the bottom inset grows.
                    widgetAppearance.Canvas.DrawLine(borderPen, 0, borderWidth/2, 
                        widgetAppearance.Width, borderWidth/2);
                    bottom = borderWidth;
                }
                else
                {
                    if (borderStyle == PDFBorderStyle.Dashed)
                    {
                        borderPen.DashStyle = PDFDashStyle.Custom;
                        // A dash array with one entry gives dashes and gaps of equal length, 3
                        // times the border width. For a width of 2 that is 6 on and 6 off.
                        borderPen.DashPattern = new double[] {3.0 * borderWidth};
                    }

                    if (CheckSymbolStyle == PDFCheckSymbolStyle.Circle)
                        widgetAppearance.Canvas.DrawEllipse(borderPen, null, 
                            borderWidth/2, borderWidth/2,
                            widgetAppearance.Width - borderWidth, widgetAppearance.Height - borderWidth, 0);
                    else
                        widgetAppearance.Canvas.DrawRectangle(borderPen, null, borderWidth/2, borderWidth/2,
                            widgetAppearance.Width - borderWidth, widgetAppearance.Height - borderWidth, 0);

                    bottom = left = right = top = borderWidth;
                }
            }

            // This runs even when no border line was drawn. The shadow band is then placed from an
            // inset of zero.
            if ((borderStyle == PDFBorderStyle.Beveled) || (borderStyle == PDFBorderStyle.Inset))
            {				
                PDFGrayColor topShadowColor = null;
                PDFGrayColor bottomShadowColor = null;
                switch (borderStyle)
                {
                    case PDFBorderStyle.Beveled:
                        // Beveled and Inset use the same two gray levels in opposite roles, and
                        // isDown swaps them again.
                        if (!isDown)
                        {
                            topShadowColor = new PDFGrayColor(0.75293);
                            bottomShadowColor = new PDFGrayColor(0.50195);
                        }
                        else
                        {
                            topShadowColor = new PDFGrayColor(0.50195);
                            bottomShadowColor = new PDFGrayColor(0.75293);
                        }
                        
                        break;
                    case PDFBorderStyle.Inset:
                        if (!isDown)
                        {
                            topShadowColor = new PDFGrayColor(0.50195);
                            bottomShadowColor = new PDFGrayColor(0.75293);
                        }
                        else
                        {
                            topShadowColor = new PDFGrayColor(0.75293);
                            bottomShadowColor = new PDFGrayColor(0.50195);
                        }
                        break;
                }

                if (CheckSymbolStyle == PDFCheckSymbolStyle.Circle)
                {
                    PDFPen penTop = new PDFPen(topShadowColor, borderWidth);
                    PDFPen penBottom = new PDFPen(bottomShadowColor, borderWidth);
                    // Two 180-degree arcs, starting at 45 and 225 degrees, split the ring into two
                    // halves with different shades.
                    widgetAppearance.Canvas.DrawArc(penTop, borderWidth/2 + left, borderWidth/2 + top,
                        widgetAppearance.Width - borderWidth - right, widgetAppearance.Height - borderWidth - bottom,
                        45, 180);
                    widgetAppearance.Canvas.DrawArc(penBottom, borderWidth/2 + left, borderWidth/2 + top,
                        widgetAppearance.Width - borderWidth - right, widgetAppearance.Height - borderWidth - bottom,
                        225, 180);
                }
                else
                {
                    PDFBrush brushTop = new PDFBrush(topShadowColor);
                    PDFBrush brushBottom = new PDFBrush(bottomShadowColor);
                    // L-shaped band, borderWidth thick, along the x = left edge and the y = Height
                    // - bottom edge.
                    PDFPoint[] polyPointsTopShadow = new PDFPoint[]
                    {
                        new PDFPoint(left, top), new PDFPoint(left, widgetAppearance.Height - bottom),
                        new PDFPoint(widgetAppearance.Width - right, widgetAppearance.Height - bottom),
                        new PDFPoint(widgetAppearance.Width - right - borderWidth, 
                        widgetAppearance.Height - bottom - borderWidth),
                        new PDFPoint(left + borderWidth, widgetAppearance.Height - bottom - borderWidth), 
                        new PDFPoint(left + borderWidth, top + borderWidth)
                    };

                    widgetAppearance.Canvas.DrawPolygon(null, brushTop, polyPointsTopShadow, PDFFillMode.NonZeroWinding);

                    // L-shaped band along the y = top edge and the x = Width - right edge.
                    // Together with the first band it makes a full frame.
                    PDFPoint[] polyPointsBottomShadow = new PDFPoint[]
                    {
                        new PDFPoint(left, top), new PDFPoint(widgetAppearance.Width - right, top),
                        new PDFPoint(widgetAppearance.Width - right, widgetAppearance.Height - bottom), 
                        new PDFPoint(widgetAppearance.Width - right - borderWidth, 
                        widgetAppearance.Height - bottom - borderWidth),
                        new PDFPoint(widgetAppearance.Width - right - borderWidth, top + borderWidth), 
                        new PDFPoint(left + borderWidth, top + borderWidth)
                    };

                    widgetAppearance.Canvas.DrawPolygon(null, brushBottom, polyPointsBottomShadow,
                        PDFFillMode.NonZeroWinding);
                }

                // The shadow band is added to every side, so the returned rectangle excludes it as
                // well.
                left += borderWidth;
                top += borderWidth;
                right += borderWidth;
                bottom +=  borderWidth;
            }

            return new PDFRectangle(left, top, widgetAppearance.Width - right, widgetAppearance.Height - bottom);
        }
    }
}
