/*
 * Creates text box fields and maps their properties onto the field dictionary: the /V, /DV and
 * /MaxLen entries and bits of the field flags. Multiline, Password and Comb exclude each other.
 * FileSelect turns off Password, Multiline and spell checking and turns scrolling on. Each setter
 * enforces this by clearing the conflicting flags after setting its own. Value changes go through
 * SetFieldValue, which writes /V and notifies every widget, and FDF and XFDF imports use it with
 * ReadOnly lifted while they assign.
 */
using System;
using System.Collections.Generic;

using PdfFormInternals;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// Represents a PDFTextBoxField.
    /// </summary>
	public class PDFTextBoxField : PDFField
    {
        /// <summary>
        /// Initialize PDFTextBoxField
        /// </summary>
		public PDFTextBoxField(String name)
			: base(name)
        {
            this.ValidateName(name);
            this.Type = PDFFieldType.TextBox;
            this.GetPdfObject().GetDictionary().SetName("/FT", "/Tx");
            this.GetPdfObject().GetDictionary().SetName("/Type", "/Annot");
			this.GetPdfObject().GetDictionary().SetName("/Subtype", "/Widget");
			double[] rect = new double[4];
			PdfArray widgetRect = new PdfArray(rect);
			this.GetPdfObject().GetDictionary().SetArray("/Rect", widgetRect);
			this.GetPdfObject().GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);
			this.GetPdfObject().GetDictionary().SetString("/T", name);

            // Scrolling on means the DontScroll bit is cleared.
            this.ScrollLongText = true;
            this.ReadOnly = false;

            // The hierarchy built from the dotted name must exist before LoadWidgets, and
            // Widgets[0] exists only after LoadWidgets has run.
            this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));

            this.LoadWidgets();
			
			this.Widgets[0].Font = new PDFFont(PDFFontFace.Helvetica, 10);
			this.Widgets[0].TextColor = new PDFRgbColor(0, 0, 0);
			this.Widgets[0].BorderWidth = 1;
			this.Widgets[0].BorderStyle = PDFBorderStyle.Solid;
			this.Widgets[0].BorderColor = new PDFRgbColor(0, 0, 0);
		}

        /// <summary>
        /// Initializes PDFTextBoxField from dictionary and adds it to fields collection if needed
        /// </summary>
        /// <param name="name">Name of the field.</param>
        /// <param name="dict">Field dictionary</param>
        /// <param name="addField">True if field has to be added to fields collection.</param>
        internal PDFTextBoxField(String name, PdfStreamObject dict, bool addField)
            : base(name)
        {
            this.Type = PDFFieldType.TextBox;
            this.LoadPdfObject(dict);
            // With addField false, the dictionary is used as loaded, without building a parent
            // hierarchy from its name.
            if (addField)
            {
                this.name = name;
                this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            }

            this.LoadWidgets();
        }

        /// <summary>
        /// Default value to which the field reverts when a reset-form action is executed.
        /// </summary>
        public String DefaultValue
        {
            get
            {
                // A missing /DV reads as the empty string, the same as an empty default.
                return this.GetPdfObject().GetDictionary().GetObjectText("/DV", "");
            }
            set
            {
                // Null removes /DV instead of storing an empty string.
                if (value != null)
                    this.GetPdfObject().GetDictionary().SetString("/DV", value);
                else
                    this.GetPdfObject().GetDictionary().Remove("/DV");
            }
        }

        /// <summary>
        /// Gets or sets the text of the text field.
        /// </summary>
        public String Text
        {
            set
            {
                // The virtual SetFieldValue is used here; FreeTextBoxField overrides it to copy
                // the text to its annotation.
                this.SetFieldValue(value);
            }
            get
            {
                return this.GetPdfObject().GetDictionary().GetObjectText("/V", "");
            }
        }

        /// <summary>
        /// Indicates whether the text field can display multiple lines of text or single line.
        /// </summary>
        public bool Multiline
        {
            set
            {
                int flags = this.Flags;
                if (value)
                    flags = flags | (int)PDFFormFlags.Multiline;
                else
                    flags = flags & ~(int)PDFFormFlags.Multiline;
                this.Flags = flags;
                // Turning Multiline on clears Password and Comb. Those setters only clear other
                // flags when their own bit ends up set, so clearing them here does not loop back.
                if (this.Multiline)
                {
                    this.Password = false;
                    this.Comb = false;
                }
            }
            get
            {
                int flags = this.Flags;
                return (flags & (int)PDFFormFlags.Multiline) == (int)PDFFormFlags.Multiline;
            }
        }

        /// <summary>
        /// Indicates whether the text will scroll if the content of the text box exceeds the width of the widget.
        /// </summary>
        public bool ScrollLongText
        {
            // The property is the inverse of the DontScroll bit: true clears the bit and false
            // sets it.
            set
            {
                int flags = this.Flags;
                if (value)
                    flags = flags & ~(int)PDFFormFlags.DontScroll;
                else
                    flags = flags | (int)PDFFormFlags.DontScroll;
                this.Flags = flags;
            }
            get
            {
                int flags = this.Flags;
                return !((flags & (int)PDFFormFlags.DontScroll) == (int)PDFFormFlags.DontScroll);
            }
        }

        /// <summary>
        /// Indicates whether to enable spell check for this text box.
        /// </summary>
        public bool CheckSpelling
        {
            // The property is the inverse of the DontSpellCheck bit.
            set
            {
                int flags = this.Flags;
                if (value)
                    flags = flags & ~(int)PDFFormFlags.DontSpellCheck;
                else
                    flags = flags | (int)PDFFormFlags.DontSpellCheck;
                this.Flags = flags;
            }
            get
            {
                int flags = this.Flags;
                return !((flags & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck);
            }
        }

        /// <summary>
        /// Indicates whether the text box is a password field.
        /// </summary>
        public bool Password
        {
            set
            {
                int flags = this.Flags;
                if (value)
                    flags = flags | (int)PDFFormFlags.Password;
                else
                    flags = flags & ~(int)PDFFormFlags.Password;
                this.Flags = flags;
                // Example: with Multiline on, setting Password to true sets the Password bit and
                // then clears Multiline and Comb.
                if (this.Password)
                {
                    this.Multiline = false;
                    this.Comb = false;
                }
            }
            get
            {
                int flags = this.Flags;
                return (flags & (int)PDFFormFlags.Password) == (int)PDFFormFlags.Password;
            }
        }

        /// <summary>
        /// Indicates whether to distribute the text box's text evenly.
        /// </summary>
        /// <remarks>The text box must have set the MaxLen attribute for this attribute to have any effect.</remarks>
        public bool Comb
        {
            set
            {
                int flags = this.Flags;
                if (value)
                    flags = flags | (int)PDFFormFlags.Comb;
                else
                    flags = flags & ~(int)PDFFormFlags.Comb;
                this.Flags = flags;
                // Comb takes precedence in the same way: Multiline and Password are cleared after
                // the Comb bit is set.
                if (this.Comb)
                {
                    this.Multiline = false;
                    this.Password = false;
                }
            }
            get
            {
                int flags = this.Flags;
                return (flags & (int)PDFFormFlags.Comb) == (int)PDFFormFlags.Comb;
            }
        }

        /// <summary>
        /// Indicates whether this text box field is used to select paths of files.
        /// </summary>
        public bool FileSelect
        {
            set
            {
                int flags = this.Flags;
                if (value)
                    flags = flags | (int)PDFFormFlags.FileSelect;
                else
                    flags = flags & ~(int)PDFFormFlags.FileSelect;
                this.Flags = flags;
                // FileSelect turns off spell checking, turns scrolling on, and clears Password and
                // Multiline; Comb is left unchanged.
                if (this.FileSelect)
                {
                    this.CheckSpelling = false;
                    this.ScrollLongText = true;
                    this.Password = false;
                    this.Multiline = false;
                }
            }
            get
            {
                int flags = this.Flags;
                return (flags & (int)PDFFormFlags.FileSelect) == (int)PDFFormFlags.FileSelect;
            }
        }

        /// <summary>
        /// Maximum number of characters that may be entered in the text box.
        /// </summary>
        public int MaxLength
        {
            set
            {
                // The entry is written only when the value differs from the current one. A missing
                // /MaxLen reads as 0, so setting 0 on a field without /MaxLen adds no entry.
                if (this.MaxLength != value)
                    this.GetPdfObject().GetDictionary().SetInt("/MaxLen", value);
            }
            get
            { 
                return this.GetPdfObject().GetDictionary().GetInt("/MaxLen", 0);
            }
        }

        protected override void SetFieldValue(object value)
        {
            // Null becomes the empty string; any other object becomes its ToString text, so 42
            // gives "42".
            string s = value != null ? value.ToString() : "";

            this.GetPdfObject().GetDictionary().SetString("/V", s);

            // Every widget receives a PDFField.Value change notification after /V is written.
            for (int i = 0; i < (this.Widgets.Count); i++)
                this.Widgets[i].NotifyPropertyChanged("PDFField.Value", true);
        }

        internal override void ImportFromFdf(FDFField field)
        {
            // ReadOnly is lifted for the value assignments and restored before the base import
            // runs.
            bool readOnly = this.ReadOnly;
            this.ReadOnly = false;

            // Value and Text are both assigned; Text writes /V through SetFieldValue.
            this.Value = field.Value;
            this.Text = field.Value;

            this.ReadOnly = readOnly;

            base.ImportFromFdf(field);

            // A left mask, when present (not long.MaxValue), sets all five flags and skips the top
            // and right masks. The order of the setters matters: with both the Multiline and Comb
            // bits set, Multiline becomes true, then Comb becomes true and clears it, leaving Comb
            // alone.
            if (field.GetLeft() != long.MaxValue)
            {
                this.Multiline = (field.GetLeft() & (int)PDFFormFlags.Multiline) == (int)PDFFormFlags.Multiline;
                this.Password = (field.GetLeft() & (int)PDFFormFlags.Password) == (int)PDFFormFlags.Password;
                this.CheckSpelling = !((field.GetLeft() & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck);
                this.ScrollLongText = !((field.GetLeft() & (int)PDFFormFlags.DontScroll) == (int)PDFFormFlags.DontScroll);
                this.Comb = (field.GetLeft() & (int)PDFFormFlags.Comb) == (int)PDFFormFlags.Comb;
                return;
            }
            // Top bits only switch features on (spell checking and scrolling off), and right bits
            // do the opposite. Right is applied last, so it wins when a bit appears in both masks.
            if (field.GetTop() != long.MaxValue)
            {
                if ((field.GetTop() & (int)PDFFormFlags.Multiline) == (int)PDFFormFlags.Multiline) this.Multiline = true;
                if ((field.GetTop() & (int)PDFFormFlags.Password) == (int)PDFFormFlags.Password) this.Password = true;
                if ((field.GetTop() & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck) this.CheckSpelling = false;
                if ((field.GetTop() & (int)PDFFormFlags.DontScroll) == (int)PDFFormFlags.DontScroll) this.ScrollLongText = false;
                if ((field.GetTop() & (int)PDFFormFlags.Comb) == (int)PDFFormFlags.Comb) this.Comb = true;
            }
            if (field.GetRight() != long.MaxValue)
            {
                if ((field.GetRight() & (int)PDFFormFlags.Multiline) == (int)PDFFormFlags.Multiline) this.Multiline = false;
                if ((field.GetRight() & (int)PDFFormFlags.Password) == (int)PDFFormFlags.Password) this.Password = false;
                if ((field.GetRight() & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck) this.CheckSpelling = true;
                if ((field.GetRight() & (int)PDFFormFlags.DontScroll) == (int)PDFFormFlags.DontScroll) this.ScrollLongText = true;
                if ((field.GetRight() & (int)PDFFormFlags.Comb) == (int)PDFFormFlags.Comb) this.Comb = false;
            }
        }

        internal override void ImportFromXfdf(XFDFField field)
        {
            bool readOnly = this.ReadOnly;
            this.ReadOnly = false;

            // The XFDF import sets only the value and the text; it leaves the flags alone and does
            // not call the base import.
            this.Value = field.Value;
            this.Text = field.Value;

            this.ReadOnly = readOnly;
        }
    }
}
