/*
 * Builds the appearance stream for a list box widget from the items of its owning field.
 * CreateAppearance replaces any previous appearance, draws the background and border, and clips to
 * the inner rectangle that the border step returns. When a font is set, it registers the font in
 * the stream resources and in the widget's /DR, and then writes one text line per visible item.
 * The visible window scrolls so that a selected item beyond the first screenful stays visible, and
 * the finished stream is Flate-encoded.
 */
using System;
using System.Globalization;

using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using PdfContent;
using StreamFilters;
using Cryptography;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// The PDFListBoxWidget object is an interactive form field created from a widget dictionary.
    /// </summary>
    public class PDFListBoxWidget : PDFFieldWidget
    {
        /// <summary>
        /// Initializes a new instance of the PDFListBoxWidget class.
        /// </summary>
        public PDFListBoxWidget()
        {
        }

        internal PDFListBoxWidget(PdfStreamObject dict)
            : base(dict)
        {
        }

        internal PDFListBoxField OwnerListField()
        {
            // Returns null when the widget has no field or its field is not a PDFListBoxField.
            // CreateAppearance reads both the items and the selected index through this method.
            return this.Field as PDFListBoxField;
        }

        internal override void CreateAppearance()
        {
            // An empty rectangle leaves any existing appearance untouched.
            if (this.PDFRectangle.IsEmpty())
                return;

            if (this.appearance != null)
            {
                this.appearance.GetAnnotationDictionary().SetMetafile(null);
                this.appearance = null;
            }

            // The change-notification flag is off only while the new appearance object is
            // assigned.
            this.enableAppearanceChangedNotification = false;
            this.Appearance = new PDFAnnotationAppearance();
            this.enableAppearanceChangedNotification = true;
            PDFRectangle rect = this.GetRotatedRectangle();

            if (rect.Width > 0)
                this.Appearance.Width = rect.Width;

            if (rect.Height > 0)
                this.Appearance.Height = rect.Height;

            // set up content stream
            this.appearance.GetAppearanceData().Reset();

            PdfArray matrix = this.GetRotationMatrix();
            this.appearance.GetAnnotationDictionary().GetDictionary().SetArray("/Matrix", matrix);

            this.DrawBackground(this.appearance);
            // DrawBorder returns the area inside the border; the clip path and the text start
            // position below are both taken from it.
            PDFRectangle formRect = this.DrawBorder(this.appearance, false);

            PdfWriter.WriteRotatedRectangle(
                this.appearance.GetAppearanceData().GetContent().GetStreamBuffer(),
                formRect.LLX, formRect.LLY,
                formRect.Width, formRect.Height,
                0);
            PdfWriter.WriteClipNoPaint(this.appearance.GetAppearanceData().GetContent().GetStreamBuffer());

            // Without a font, only the background, border and clip are written, and the stream is
            // left unencoded.
            if (this.Font == null)
                return;

            // set resources for stream
            PdfDictionary res = this.appearance.GetAnnotationDictionary().GetDictionary().GetSubDictionary("/Resources", null);
            if (res == null)
            {
                res = new PdfDictionary();
                this.appearance.GetAnnotationDictionary().GetDictionary().SetDictionaryValue("/Resources", res);
            }
            // Each call puts a fresh /Font dictionary holding only the current font into both
            // /Resources and /DR, replacing any earlier entries.
            PdfDictionary fontsDict = new PdfDictionary();
            res.SetDictionaryValue("/Font", fontsDict);
            fontsDict.SetStreamObject(this.Font.FontName, this.Font.GetFontObject());

            PdfArray PP = new PdfArray();
            PP.Add(new PdfName("/PDF"));
            PP.Add(new PdfName("/Text"));
            PP.Add(new PdfName("/ImageC"));
            PP.Add(new PdfName("/ImageB"));
            PP.Add(new PdfName("/ImageI"));

            res.SetArray("/ProcSet", PP);

            PdfDictionary defaultResources = this.GetDictionary().GetSubDictionary("/DR", null);
            if (defaultResources == null)
            {
                defaultResources = new PdfDictionary();
                this.GetDictionary().SetDictionaryValue("/DR", defaultResources);
            }
            PdfDictionary defaultFontsDict = new PdfDictionary();
            defaultResources.SetDictionaryValue("/Font", defaultFontsDict);
            defaultFontsDict.SetStreamObject(this.Font.FontName, this.Font.GetFontObject());

            double lineHeightScale = 1.2f;
            double lineHeight = this.Font.Size * lineHeightScale;

            // This equals formRect.URY minus the font size, the baseline of the first line; for
            // example, URY 49 and size 10 give 39. A negative result becomes 1.
            double startPosition = rect.Height - (rect.Height - formRect.URY) - this.Font.Size;
            if (startPosition < 0)
                startPosition = 1;

            int maxLinesCount = (int)(formRect.Height / lineHeight);
            int startIndex = 0;
            int endIndex = this.OwnerListField().Items.Count - 1;

            // Example: an inner height of 48 and font size 10 give 4 lines. With 10 items and item
            // 6 selected, items 3 to 6 are drawn; with no selection or item 2 selected, items 0 to
            // 3 are drawn. With zero lines and a selection, the start passes the end and no item
            // is drawn.
            if (maxLinesCount < this.OwnerListField().Items.Count)
                if (this.OwnerListField().SelectedIndex != -1 && this.OwnerListField().SelectedIndex >= maxLinesCount)
                {
                    endIndex = this.OwnerListField().SelectedIndex;
                    startIndex = endIndex - maxLinesCount + 1;
                }
                else
                {
                    endIndex = maxLinesCount - 1;
                }

            StreamDecoder.WriteString(this.appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "/Tx BMC\nBT\n");
            string color = this.BuildDefaultAppearance(this.Font, this.TextColor);
            StreamDecoder.WriteString(this.appearance.GetAppearanceData().GetContent().GetStreamBuffer(), color);

            double line = startPosition;
            // Td moves relative to the previous line start. The first move therefore uses the
            // offset and the start height, and each later move goes 0 across and one line height
            // down.
            double offset = System.Math.Max(formRect.LLX * 2, 2);

            for (int i = startIndex; i <= endIndex; i++)
            {
                string input = "{0:0.######} {1:0.######} Td\n";
                string position = string.Format(CultureInfo.InvariantCulture, input, offset, line);
                StreamDecoder.WriteString(this.appearance.GetAppearanceData().GetContent().GetStreamBuffer(), position);

                byte[] bytes = this.Font.EncodeText(this.OwnerListField().Items[i].Name);
                this.appearance.GetAppearanceData().GetContent().GetStreamBuffer().Write(bytes, 0, bytes.Length);

                StreamDecoder.WriteString(this.appearance.GetAppearanceData().GetContent().GetStreamBuffer(), " Tj\n");

                offset = 0;
                line = -this.Font.Size * lineHeightScale;
            }

            StreamDecoder.WriteString(this.appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "ET\nEMC\n");
            // create stream
            this.appearance.GetAppearanceData().GetContent().SetRawStream(StreamDecoder.Encode(this.appearance.GetAppearanceData().GetContent().GetRawStream(), (StandardSecurityHandler)null, 0));
            this.appearance.GetAppearanceData().GetContent().GetDictionary().SetName("/Filter", "/FlateDecode");
        }
    }
}
