using System;

using PdfFormInternals;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// Represents a PDFPushButtonField.
    /// </summary>
    public class PDFPushButtonField : PDFField
    {
        /// <summary>
        /// Initialize PDFPushButtonField
        /// </summary>
		public PDFPushButtonField(String name)
			: base(name)
        {
            this.ValidateName(name);
            this.Type = PDFFieldType.PushButton;
            this.GetPdfObject().GetDictionary().SetName("/FT", "/Btn");
			this.GetPdfObject().GetDictionary().SetString("/T", name);
			this.GetPdfObject().GetDictionary().SetName("/Type", "/Annot");
			this.GetPdfObject().GetDictionary().SetName("/Subtype", "/Widget");
			// /H /I sets the invert highlight mode. /Ff marks the field as a push button, so
			// GetFieldType reads it back as PushButton.
			this.GetPdfObject().GetDictionary().SetName("/H", "/I");
			double[] rect = new double[4];
			PdfArray widgetRect = new PdfArray(rect);
			this.GetPdfObject().GetDictionary().SetArray("/Rect", widgetRect);
			this.GetPdfObject().GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);

            this.GetPdfObject().GetDictionary().SetInt("/Ff", (int)PDFFormFlags.PushButton);

            this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            this.LoadWidgets();

			// Defaults: white 10 pt Helvetica on grey, a 1 pt solid black border, and the caption
			// "Button".
			this.Widgets[0].Font = new PDFFont(PDFFontFace.Helvetica, 10);
			this.Widgets[0].TextColor = new PDFRgbColor(255, 255, 255);
			this.Widgets[0].BackColor = new PDFRgbColor(192, 192, 192);
			this.Widgets[0].BorderColor = new PDFRgbColor(0, 0, 0);
			this.Widgets[0].BorderWidth = 1;
			this.Widgets[0].BorderStyle = PDFBorderStyle.Solid;
			((PDFPushButtonWidget)this.Widgets[0]).Caption = "Button";
		}

        /// <summary>
        /// Initializes PDFPushButtonField from dictionary and adds it to fields collection if needed
        /// </summary>
        /// <param name="name">Name of the field.</param>
        /// <param name="dict">Field dictionary</param>
        /// <param name="addField">True if field has to be added to fields collection.</param>
        internal PDFPushButtonField(String name, PdfStreamObject dict, bool addField)
            : base(name)
        {
            this.Type = PDFFieldType.PushButton;
            this.LoadPdfObject(dict);
            if (addField)
            {
                this.name = name;
                this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            }

            this.LoadWidgets();
        }

        /// <summary>
        /// Gets the caption for a PDFPushButtonField. 
        /// </summary>
        public string Caption
        {
            get
            {
                string caption = "";

                // Reads the first widget's /MK /CA; it returns "" when /MK is missing and fails if
                // the field has no widgets.
                PDFFieldWidget widget = this.Widgets[0];
                PdfDictionary appearanceDict = widget.GetDictionary().GetSubDictionary("/MK", null);
                if (appearanceDict != null)
                    caption = appearanceDict.GetObjectText("/CA", "");

                return caption;
            }
        }

        /// <summary>
        /// Gets or sets the tooltip of the PDFPushButtonField.
        /// </summary>
        /// <remarks>
        /// When no tooltip is set, the caption of the push button is returned.
        /// </remarks>
        public override string Tooltip
        {
            get
            {
                string tooltip = base.Tooltip;
                if (tooltip == "")
                    tooltip = this.Caption;
                return tooltip;
            }
            set
            {
                base.Tooltip = value;
            }
        }
    }
}
