/*
 * Creates list box choice fields, either from scratch or from an existing field dictionary, and
 * applies FDF imports to them. A new field gets a merged field-and-widget dictionary with a zero
 * rectangle, the print flag and an empty /Opt array. It is then split into a parent hierarchy by
 * its dotted name, and its first widget gets a default font, colour and border. A loaded field
 * makes sure /Opt exists before its widgets and items are read.
 */
using System;

using PdfFormInternals;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// Represents a PDFListBoxField.
    /// </summary>
	public class PDFListBoxField : PDFListField
    {
        /// <summary>
        /// Initialize PDFListBoxField
        /// </summary>
		public PDFListBoxField(String name)
			: base(name)
        {
            this.ValidateName(name);
            this.Type = PDFFieldType.ListBox;
            this.GetPdfObject().GetDictionary().SetName("/FT", "/Ch");
            this.GetPdfObject().GetDictionary().SetName("/Type", "/Annot");
			this.GetPdfObject().GetDictionary().SetName("/Subtype", "/Widget");
			// All four coordinates are zero, so the widget has no size until it is given a
			// position.
			double[] rect = new double[4];
			PdfArray widgetRect = new PdfArray(rect);
			this.GetPdfObject().GetDictionary().SetArray("/Rect", widgetRect);
			this.GetPdfObject().GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);
			this.GetPdfObject().GetDictionary().SetString("/T", name);
            this.GetPdfObject().GetDictionary().SetArray("/Opt", new PdfArray());

            // Example: the name "a.b.c" leaves /T as "c" on this dictionary and adds parents "b"
            // and "a", and the topmost one is stored as the annotation object. Widgets are loaded
            // only after this, and the Widgets[0] lines below depend on that order.
            this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            this.LoadWidgets();
			
			this.Widgets[0].Font = new PDFFont(PDFFontFace.Helvetica, 10);
			this.Widgets[0].TextColor = new PDFRgbColor(0, 0, 0);
			this.Widgets[0].BorderWidth = 1;
			this.Widgets[0].BorderStyle = PDFBorderStyle.Solid;
			this.Widgets[0].BorderColor = new PDFRgbColor(0, 0, 0);
		}

        /// <summary>
        /// Initializes PDFListBoxField from dictionary and adds it to fields collection if needed
        /// </summary>
        /// <param name="name">Name of the field.</param>
        /// <param name="dict">Field dictionary</param>
        /// <param name="addField">True if field has to be added to fields collection.</param>
        internal PDFListBoxField(String name, PdfStreamObject dict, bool addField)
            : base(name)
        {
            this.Type = PDFFieldType.ListBox;
            PdfArray list = dict.GetDictionary().GetArray("/Opt", null);
            // The item collection reads /Opt without a null check, so a dictionary that lacks the
            // entry gets an empty array here before anything else reads it.
            if (list == null)
            {
                list = new PdfArray();
                dict.GetDictionary().SetArray("/Opt", list);
            }

            this.LoadPdfObject(dict);
            // The name is stored and the hierarchy is built only when addField is true; otherwise
            // the dictionary keeps the parents it was loaded with.
            if (addField)
            {
                this.name = name;
                this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            }

            this.LoadWidgets();
            this.PopulateField();
        }

        internal override void ImportFromFdf(FDFField field)
        {
            // ReadOnly is cleared around the SelectedValue assignment and restored afterwards,
            // before the base import runs.
            bool readOnly = this.ReadOnly;
            this.ReadOnly = false;

            this.SelectedValue = field.Value;

            this.ReadOnly = readOnly;

            base.ImportFromFdf(field);

            // A mask reads as long.MaxValue when it is absent. A left mask sets both flags from
            // its bits and ends the import. Otherwise top bits switch flags on and right bits
            // switch them off, with right applied last: a Sort bit in both masks leaves Sort
            // false.
            if (field.GetLeft() != long.MaxValue)
            {
                this.Sort = (field.GetLeft() & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort;
                this.CommitOnSelChange = (field.GetLeft() & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange;
                return;
            }
            if (field.GetTop() != long.MaxValue)
            {
                if ((field.GetTop() & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort) this.Sort = true;
                if ((field.GetTop() & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange) this.CommitOnSelChange = true;
            }
            if (field.GetRight() != long.MaxValue)
            {
                if ((field.GetRight() & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort) this.Sort = false;
                if ((field.GetRight() & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange) this.CommitOnSelChange = false;
            }
        }
    }
}
