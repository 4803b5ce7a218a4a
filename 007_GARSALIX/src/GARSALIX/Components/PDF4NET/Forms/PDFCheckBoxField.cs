/*
 * Models a check box form field whose state is spread across one or more check box widgets. The
 * public constructor builds a new button field dictionary that also serves as its own widget
 * annotation, registers it through ActionHandler to obtain a top parent, and then loads and styles
 * the first widget. The internal constructor wraps an existing field object instead. Reading
 * Checked or the field value looks at all widgets and reports any checked one, while writing
 * updates them. FDF and XFDF import assign Value with ReadOnly cleared for the duration.
 */
using System;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics;
using Content;

namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Represents a check box field that users can check or uncheck.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A PDF check box field may have several widgets. Each widget represents a check box with check box state and export value.
    /// </para>
    /// </remarks>
    public class PDFCheckBoxField : PDFField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCheckBoxField"/> class with the specifed name.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        public PDFCheckBoxField(string name)
            : base(name)
        {
            ValidateName(name);

            Type = PDFFieldType.CheckBox;

            // /FT /Btn together with /Type /Annot and /Subtype /Widget merges the field and its
            // widget into one dictionary. Both /AS and /V start at /Off, so a new box is
            // unchecked.
            FieldObject.Dictionary.SetName("/FT", "/Btn");
            FieldObject.Dictionary.SetText("/T", name);
            FieldObject.Dictionary.SetName("/Type", "/Annot");
            FieldObject.Dictionary.SetName("/Subtype", "/Widget");
            FieldObject.Dictionary.SetName("/H", "/I");
            FieldObject.Dictionary.SetName("/AS", "/Off");
            FieldObject.Dictionary.SetName("/V", "/Off");

            // All four coordinates are 0.0, so the widget starts with an empty rectangle.
            double[] zeroRect = new double[4];
            PDFArray rect = new PDFArray(zeroRect);

            FieldObject.Dictionary.SetArray("/Rect", rect);
            FieldObject.Dictionary.SetInteger("/F", (int)PDFAnnotationFlags.Print);

            // The normal appearance dictionary gets a /Yes key holding a PDFNull placeholder, so
            // /Yes is the name of the on state. The real checked and unchecked appearances are
            // assigned to the widget below.
            PDFDictionary ap_n = new PDFDictionary();
            PDFNull yesObj = new PDFNull();
            ap_n.SetItem("/Yes", yesObj);
            
            PDFDictionary ap = new PDFDictionary();
            ap.SetDictionary("/N", ap_n);

            FieldObject.Dictionary.SetDictionary("/AP", ap);

            TopParentObject = ActionHandler.AddNewFieldWidgetParent(FieldObject);

            LoadWidgets();

            // Widgets[0] exists at this point because the field dictionary is itself a widget. The
            // ZapfDingbats font at size 0.0 and black text color are used to draw the check
            // symbol.
            Widgets[0].Font = new PDFFont(PDFFontFace.ZapfDingbats, 0.0);
            Widgets[0].TextColor = new PDFRgbColor((byte)0, (byte)0, (byte)0);
            (Widgets[0] as PDFCheckBoxWidget).CheckSymbolStyle = PDFCheckSymbolStyle.Check;

            (Widgets[0] as PDFCheckBoxWidget).CheckedNormalAppearance = new PDFAnnotationAppearance();
            (Widgets[0] as PDFCheckBoxWidget).UncheckedNormalAppearance = new PDFAnnotationAppearance();             
        }

        internal PDFCheckBoxField(string name, PDFCosObject fieldObject, bool isPageExtraction)
            : base(name)
        {
            Type = PDFFieldType.CheckBox;
            FieldObject = fieldObject;
            // Only page extraction stores the name directly and registers the object for a new top
            // parent. Otherwise TopParentObject is not set by this constructor.
            if (isPageExtraction)
            {
                this.name = name;
                TopParentObject = ActionHandler.AddNewFieldWidgetParent(FieldObject);
            }

            LoadWidgets();
        }

        /// <summary>
        /// Determines whether the check box field is checked. 
        /// If more than one widget exist, this property will return <c>true</c> if any widget is checked.
        /// </summary>
        public bool Checked
        {
            // Logical OR over all widgets: the result is true if any widget is checked, and an
            // empty widget list gives false.
            get
            {
                bool res = false;

                for (int i = 0; i < Widgets.Count; i++)
                {
                    PDFCheckBoxWidget widget = Widgets[i] as PDFCheckBoxWidget;
                    res = res || widget.Checked ;
                }

                return res;
            }
            // Every widget receives the same state, and RefreshXfaForm runs once after the loop.
            set
            {
                for (int i = 0; i < Widgets.Count; i++)
                {
                    PDFCheckBoxWidget widget = Widgets[i] as PDFCheckBoxWidget;
                    widget.Checked = value;
                }

                RefreshXfaForm();
            }
        }

        /// <summary>
        /// Gets the form field value.
        /// </summary>
        /// <returns>Field value.</returns>
        protected override object GetFieldValue()
        {
            // Returns the export value of the first checked widget in list order, or an empty
            // string when none is checked. With widgets exporting A and B and only B checked, the
            // result is B.
            for (int i = 0; i < Widgets.Count; i++)
            {
                PDFCheckBoxWidget widget = Widgets[i] as PDFCheckBoxWidget;
                if (widget.Checked)
                    return widget.ExportValue;
            }

            return "";
        }

        /// <summary>
        /// Sets the form field value.
        /// </summary>
        /// <param name="value">Field value.</param>
        protected override void SetFieldValue(object value)
        {
            // A null value unchecks every widget and a bool checks or unchecks all of them. Any
            // other value is converted to text and matched against the export values.
            if (value == null)
            {
                Checked = false;
                return;
            }
            
            if (value.GetType() == typeof(bool))
            {
                Checked = (bool)value; 
                return;
            }
            string valueStr = value.ToString();

            // All widgets are cleared first, then only the first widget whose ExportValue equals
            // the string is checked, so at most one widget ends up checked. A string that matches
            // nothing leaves every widget unchecked.
            Checked = false;
            for (int i = 0; i < Widgets.Count; i++)
            {
                PDFCheckBoxWidget widget = Widgets[i] as PDFCheckBoxWidget;
                if (widget.ExportValue == valueStr)
                {
                    widget.Checked = true;
                    return;
                }
            }
        }

     

        internal override void ApplyFdfField(FDFField fdfField)
        {
            // ReadOnly is saved and switched off so the Value assignment runs on an editable
            // field, then restored afterwards.
            bool readOnly = ReadOnly;
            ReadOnly = false;
            // An empty FDF value leaves the current state untouched. One leading slash is stripped
            // because FDF name values carry it, so /Yes becomes Yes before it is assigned.
            if (fdfField.Value.Length > 0)
            {
                int i = fdfField.Value.StartsWith("/") ? 1:0;
                Value = fdfField.Value.Substring(i);
            }
            ReadOnly = readOnly;
            base.ApplyFdfField(fdfField);
        }



        internal override void ApplyXfdfField(XFDFField xfdfField)
        {
            bool readOnly = ReadOnly;
            ReadOnly = false;
            // Unlike the FDF path, the XFDF value is assigned as is: no empty check, no slash
            // stripping, and no call to the base method.
            Value = xfdfField.Value;
            ReadOnly = readOnly;
        }
    }
}
