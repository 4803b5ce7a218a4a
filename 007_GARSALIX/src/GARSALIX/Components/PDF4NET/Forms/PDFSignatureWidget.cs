/*
 * Draws the standard appearance of a signature widget as nested form XObjects. Up to three lines
 * come from the signature's contact info, reason and location, and a final line holds the current
 * date and time. Nothing is drawn unless the widget uses the standard appearance and its field
 * holds a signature. Size updates are also ignored for non-standard appearances.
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
    /// Defines widget for signature fields.
    /// </summary>
    public class PDFSignatureWidget : PDFFieldWidget
    {
        /// <summary>
        /// Creates new PDFSignatureWidget object.
        /// </summary>
        public PDFSignatureWidget()
            : base()
        {
        }
        
        internal PDFSignatureWidget(PDFCosObject rawWidget)
            : base(rawWidget)
        {
        }

        internal PDFSignatureField SignatureField
        {
            get { return Field as PDFSignatureField; }
        }

        internal override void UpdateAppearanceSize(double width, double height)
        {
            // A custom appearance keeps its own size.
            if (!isStandardAppearance) return;
            base.UpdateAppearanceSize(width, height);
        }

        internal override void RebuildStandardAppearance()
        {
            if (!isStandardAppearance) return;
            if (SignatureField.Signature == null) return;

            // A new appearance object is built each time, so content from the previous signature
            // is not kept.
            Appearance = new PDFAnnotationAppearance();

            // Keeps the widget marked as having the standard appearance after the assignment
            // above.
            isStandardAppearance = true;

            // A zero-size widget rectangle gets a 100x100 appearance.
            Appearance.Width = this.PDFRectangle.Width > 0 ? this.PDFRectangle.Width : 100;
            Appearance.Height = this.PDFRectangle.Height > 0 ? this.PDFRectangle.Height : 100;

            PDFArray matrix = GetAppearanceMatrix();

            appearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", matrix);
                
            PDFFormXObject xform = new PDFFormXObject();
            xform.GraphicsContainerObject.Dictionary.SetName("/Name", "/n2");
            
            PDFFont font = new PDFFont(PDFFontFace.Helvetica, 10);
            PDFBrush brush = new PDFBrush(TextColor != null ? TextColor : new PDFRgbColor(0, 0, 0));

            string s1 = string.IsNullOrEmpty(SignatureField.Signature.ContactInfo) ? "" : "Digitally signed by " + SignatureField.Signature.ContactInfo;
            string s2 = string.IsNullOrEmpty(SignatureField.Signature.Reason) ? "" : "Reason: " + SignatureField.Signature.Reason;
            string s3 = string.IsNullOrEmpty(SignatureField.Signature.Location) ? "" : "Location: " + SignatureField.Signature.Location;
            // The timestamp is taken when the appearance is rebuilt, not read from the signature.
            // It is never empty, so at least one line is always drawn.
            string s4 = string.Format(CultureInfo.InvariantCulture, "{0}", DateTime.Now);
            double l1 = font.MeasureString(s1);
            double l2 = font.MeasureString(s2);
            double l3 = font.MeasureString(s3);
            double l4 = font.MeasureString(s4);

            double width = Math.Max(l1, l2);
            width = Math.Max(width, l3);
            // The text form is 2 units wider than the longest line, leaving a 1-unit margin from x
            // = 1.
            width = Math.Max(width, l4) + 2.0;
            
            xform.Width = width;
            // Each non-empty line is drawn 10 units below the previous one, starting at y = 1.
            // With only reason, location and time set, y ends at 31, which becomes the form
            // height.
            double y = 1;
            if (s1 != "")
            {
                xform.Canvas.DrawText(s1, font, null, brush, 1, y, 0, PDFTextAlign.TopLeft);
                y += 10D;
            }
            if (s2 != "")
            {
                xform.Canvas.DrawText(s2, font, null, brush, 1, y, 0, PDFTextAlign.TopLeft);
                y += 10D;
            }
            if (s3 != "")
            {
                xform.Canvas.DrawText(s3, font, null, brush, 1, y, 0, PDFTextAlign.TopLeft);
                y += 10D;
            }
            if (s4 != "")
            {
                xform.Canvas.DrawText(s4, font, null, brush, 1, y, 0, PDFTextAlign.TopLeft);
                y += 10D;
            }
            xform.Height = y;

            // An empty 40-unit-high form named /n0 is drawn underneath the text form named /n2.
            PDFFormXObject pxform = new PDFFormXObject();
            pxform.GraphicsContainerObject.Dictionary.SetName("/Name", "/n0");
            pxform.Width = width;
            pxform.Height = 40;
            
            PDFFormXObject patternXform = new PDFFormXObject();
            patternXform.Width = 100;
            patternXform.Height = 100;
            // Both forms are stretched to the 100x100 pattern box, and that box is then stretched
            // to the appearance size. Text scale therefore depends on the widget size.
            patternXform.Canvas.DrawFormXObject(pxform, 0, 0, patternXform.Width, patternXform.Height, 0, PDFContentMirroring.NoMirroring);
            patternXform.Canvas.DrawFormXObject(xform, 0, 0, patternXform.Width, patternXform.Height, 0, PDFContentMirroring.NoMirroring);

            Appearance.Canvas.DrawFormXObject(patternXform, 0, 0, Appearance.Width, Appearance.Height, 0, PDFContentMirroring.NoMirroring);            
        }
    }
}
