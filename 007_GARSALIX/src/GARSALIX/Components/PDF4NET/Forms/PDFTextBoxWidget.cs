/*
 * Builds the normal appearance stream of a text-box widget. It draws the background and border,
 * writes the inner border rectangle and a nonzero clip, and adds comb dividers. It then sets the
 * /DR and /DA font entries and writes the BT/Tj text operators straight into the raw content
 * stream. A font size of 0 makes the text fit the box: a single line is scaled to the width, and
 * multiline text is wrapped and shrunk to the height. Comb fields place one character per cell.
 * Align is read from the widget and falls back to the field, and changing it rebuilds the
 * appearance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Defines widget for text box field.
    /// </summary>
    public class PDFTextBoxWidget : PDFFieldWidget
    {
        /// <summary>
        /// Creates new PDFTextBoxWidget object.
        /// </summary>
        public PDFTextBoxWidget() : base()
        {
        }

        internal PDFTextBoxWidget(PDFCosObject rawWidget) : base(rawWidget)
        {
        }

        internal PDFTextBoxField TextBoxField
        {
            get { return Field as PDFTextBoxField; }
        }

        /// <summary>
        /// Gets or sets field text align.
        /// </summary>
        public PDFFieldTextAlign Align
        {
            get 
            {
                int align = RawAnnotation.GetInt("/Q", -1);
                // A widget without /Q takes the field's /Q, then 0.
                if(align == -1) align = Field.FieldObject.Dictionary.GetInt("/Q", 0);
                return (PDFFieldTextAlign)align; 
            }
            set 
            {
                if (value != Align)
                {
                    RawAnnotation.SetInteger("/Q", (int)value);
                    RebuildStandardAppearance();
                }
            }
        }

        internal override void RebuildStandardAppearance()
        {
            // An empty widget rectangle leaves the appearance untouched.
            if (this.PDFRectangle.IsEmpty) return;

            PDFRectangle rct = LogicalRectangle;
            if(appearance == null)
            {
                Appearance = new PDFAnnotationAppearance();
                if (rct.Width > 0) Appearance.Width = rct.Width;
                if (rct.Height > 0) Appearance.Height = rct.Height;
            }
            else
            {
                // An existing appearance keeps its resources but gets a bounding box matching the
                // current logical rectangle.
                appearance.GraphicsContainerObject.Dictionary["/BBox"] = new PDFArray(new double[] { 0, 0, rct.Width, rct.Height });
            }

            // The old content is cleared so that a rebuild does not add to it.
            appearance.Canvas.ResetContentStream();

            PDFArray matrix = GetAppearanceMatrix();
            appearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", matrix);

            DrawBackground(appearance);

            PDFRectangle visibleRectangle = DrawBorder(appearance, false);
            // The rectangle returned by DrawBorder is written and clipped before any text, so text
            // cannot cover the border.
            App.Digest.ColorSpaceInfo.WriteRectangle(appearance.Canvas.RawStream.InternalStream, visibleRectangle.LLX, visibleRectangle.LLY, visibleRectangle.Width, visibleRectangle.Height, 0);
            App.Digest.ColorSpaceInfo.ClipNonZero(appearance.Canvas.RawStream.InternalStream);			

            double characterWidth = 0;
            if(TextBoxField.Comb)
            {
                double bwidth = BorderWidth;
                PDFBorderStyle bstyle = BorderStyle;
                if ((bwidth == -1) && (BorderColor != null)) bwidth = 1;
                
                // Example: a width of 100 with MaxLength 5 gives 20-unit cells and dividers at 20,
                // 40, 60 and 80.
                characterWidth = rct.Width/TextBoxField.MaxLength;
                if ((BorderWidth > 0) && (BorderColor != null))
                {
                    PDFPen borderPen = new PDFPen(BorderColor, 1);
                    for (int i = 1; i < TextBoxField.MaxLength; i++)
                        appearance.Canvas.DrawLine(borderPen, i*characterWidth, 0,i*characterWidth, rct.Height);
                }
            }

            // Without a font the appearance keeps only its background, border and dividers, and
            // /DA is not updated.
            if (Font == null) return;

            //Font resources: make acro look for font in the /DR dictionary
            PDFDictionary drObject = RawAnnotation.GetDictionary("/DR", (PDFDictionary)null);
            if (drObject == null)
            {
                drObject = new PDFDictionary();
                RawAnnotation.SetDictionary("/DR", drObject);
            }

            PDFDictionary drFontObject = new PDFDictionary();
            // The /Font entry of /DR is replaced on every rebuild and holds only the current font.
            drObject.SetDictionary("/Font", drFontObject);

            drFontObject.SetCosObject(Font.FontName, Font.FontDictionaryObject);
            // The /DA string is built with an empty resource name.
            string startStr = BuildFontAndColorOperators(Font, "", TextColor);
            RawAnnotation.SetText("/DA", startStr);

            string text = TextBoxField.Text;
            Dictionary<string, object> fontCache = Field.Form != null ? Field.Form.Document.SharedObjectsCache : null;
            // The call may return a different font object that can encode the text. That font gets
            // the same size and is told which text it will show.
            PDFFontBase font = ByteGrids.CharacterMap.GetEncodedFontForText(Font, text, fontCache);
            if (font != Font)
            {
                font.Size = Font.Size;
                font.OnTextShown(text);
            }

            //Normal appearance: fonts, proc set
            PDFDictionary resources = appearance.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", (PDFDictionary)null);
            if (resources == null)
            {
                resources = new PDFDictionary();
                appearance.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }

            PDFDictionary fontObject = resources.GetDictionary("/Font", (PDFDictionary)null);
            if (fontObject == null)
            {
                fontObject = new PDFDictionary();
                resources.SetDictionary("/Font", fontObject);
            }

            int index = 0;
            while (fontObject["/F" + index] != null) index += 1;
            font.ResourceName = "/F" + index;

            fontObject.SetCosObject(font.ResourceName, font.FontDictionaryObject);

            PDFArray resProcSetObject = new PDFArray();
            resProcSetObject.Add(new PDFName("/PDF"));
            resProcSetObject.Add(new PDFName("/Text"));
            resProcSetObject.Add(new PDFName("/ImageC"));
            resProcSetObject.Add(new PDFName("/ImageB"));
            resProcSetObject.Add(new PDFName("/ImageI"));

            resources.SetArray("/ProcSet", resProcSetObject);

            // Opens the marked-content section and the text object. Both are closed by ET and EMC
            // after the text is written.
            global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, "/Tx BMC\nBT\n");
      
            string fstr = BuildFontAndColorOperators(font, font.ResourceName, TextColor);

            bool zeroSize = Font.Size == 0;
            if (zeroSize)
            {
                font.Size = 10;

                if (!TextBoxField.Multiline && text != "")
                {
                    double measwidth = font.MeasureString(text);
                    // Example: with a 104-unit box and the text measuring 200 at size 10, xcoef is
                    // 0.5 and the size becomes 5. The 4 units leave a margin.
                    double xcoef = (rct.Width - 4) / measwidth;
                    font.Size *= xcoef;
                    //Check height also
                    double lh = (font.Metrics.BoundingBox.URY - font.Metrics.BoundingBox.LLY) * font.Size / 1000;
                    // If the scaled line is still as tall as the box, it is shrunk to 80% of the
                    // box height.
                    if (lh >= rct.Height) font.Size *= 0.8 * rct.Height / lh;
                }
                fstr = BuildFontAndColorOperators(font, font.ResourceName, TextColor);
            }

            bool isXFA = Field.Form != null ? Field.Form.FormObject.Dictionary["/XFA"] != null : false ;
            List<string> lines = null;
            double fy = 0;
            double lineSpace = 1.2f; //line space factor
            if (TextBoxField.Multiline)
            {
                PDFTextFormatOptions pdfTextFormatOptions = new PDFTextFormatOptions();
                pdfTextFormatOptions.BreakLongWords = true;
                // Lines wrap within the box width minus the border inset plus 2 units on each
                // side.
                lines = CanvasTextLayout.FormField.PartitionText(text, font, rct.Width - 2 * (visibleRectangle.LLX + 2), pdfTextFormatOptions);
                if (!isXFA)
                    fy = rct.Height - 2 - font.Size * lineSpace;
                else fy = rct.Height - 1 - font.AbsoluteHeight;

                double totalHeight = lines.Count * font.Size * lineSpace;
                if (totalHeight > rct.Height)
                {
                    // Example: 5 lines at size 10 with 1.2 spacing need 60 units. For a 44-unit
                    // box the size becomes 10 * 40 / 60, about 6.67, and the first baseline is
                    // recomputed.
                    font.Size = (font.Size * (rct.Height - 4)) / totalHeight;

                    fstr = BuildFontAndColorOperators(font, font.ResourceName, TextColor);
                    if (!isXFA)
                        fy = rct.Height - 2 - font.Size * lineSpace;
                    else fy = rct.Height - 1 - font.AbsoluteHeight;
                }
            }
            else
            {
                lines = new List<string>();
                lines.Add(text);
                //centers text vertically
                fy = ((rct.Height) - font.AbsoluteHeight) / 2;
            }

            // A negative baseline, when the text is taller than the box, is reset to 1.
            if (fy < 0) fy = 1;

            #region Write text
            global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, fstr);
            global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, "\n");

            double x1 = fy;
            double x2 = 0;
            double x3 = 0;
            if (!TextBoxField.Comb)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    switch (Align)
                    {
                        case PDFFieldTextAlign.Left:
                            x2 = (visibleRectangle.LLX + 2);
                            break;
                        case PDFFieldTextAlign.Center:
                            x2 = ((rct.Width) - font.MeasureString(lines[i])) / 2;
                            break;
                        case PDFFieldTextAlign.Right:
                            x2 = (rct.Width) - (visibleRectangle.LLX + 2) - font.MeasureString(lines[i]);
                            break;
                    }
                    // Td moves are relative. The first move goes to (x2, fy), and each later move
                    // shifts x by the change in alignment offset and y by -size * 1.2.
                    string astr = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", x2 - x3, x1);
                    global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, astr);
                    byte[] bts = font.GetEncodedBytes(lines[i].TrimEnd('\r', '\n'));
                    appearance.Canvas.RawStream.InternalStream.Write(bts, 0, bts.Length);
                    global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, " Tj\n");
                    x3 = x2;
                    x1 = -font.Size * lineSpace;
                }
            }
            else
            {
                int leftShift = 0;
                switch (Align)
                {
                    case PDFFieldTextAlign.Left:
                        leftShift = 0;
                        break;
                    case PDFFieldTextAlign.Right:
                        // Right alignment starts the text in the cell that makes it end in the
                        // last cell. Alignments other than Left and Right start at cell 0.
                        leftShift = TextBoxField.MaxLength - TextBoxField.Text.Length;
                        break;
                }
                double f3 = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    string s = TextBoxField.Text.Substring(i, 1);
                    double w = font.MeasureString(s);
                    // Each character is centred in its cell. With 20-unit cells and a 6-unit
                    // glyph, the first character sits at 7 and the second at 27, a Td step of 20.
                    double f2 = ((leftShift + i) * characterWidth + (characterWidth - w) / 2);
                    string astr = String.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", f2 - f3, x1);
                    global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, astr);
                    byte[] bts = font.GetEncodedBytes(text.Substring(i, 1));
                    appearance.Canvas.RawStream.InternalStream.Write(bts, 0, bts.Length);
                    global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, " Tj\n");
                    f3 = f2;
                    // Only the first move carries the vertical offset, and later characters stay
                    // on the same baseline.
                    x1 = 0;
                }
            }
            #endregion

            //reset font size to 0
            if (zeroSize && Font == font) Font.Size = 0;

            global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, "ET\nEMC\n");

            // The finished content is passed through EncodeStream and labelled /FlateDecode, so
            // these two steps must stay together.
            appearance.Canvas.RawStream.Stream = ByteGrids.CharacterMap.EncodeStream(appearance.Canvas.RawStream.Stream);
            appearance.Canvas.RawStream.Dictionary.SetName("/Filter", "/FlateDecode");
        }
    }
}
