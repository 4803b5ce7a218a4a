using System;
using System.Drawing;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using Content;

namespace App.Forms
{
    /// <summary>
    /// Mirrors the field value into the free-text annotation's Contents; a null value becomes an
    /// empty string in both places.
    /// </summary>
    internal class AnnotationTextField : PDFTextBoxField
    {
        private PDFFreeTextAnnotation annotation;
        internal AnnotationTextField(string name, PDFFreeTextAnnotation baseAnnotation)
            : base(name)
        {
            this.Type = PDFFieldType.TextBox;
            annotation = baseAnnotation;
        }
        protected override void SetFieldValue(object value)
        {
            if (value == null)
                value = "";
            base.SetFieldValue(value);
            annotation.Contents = value.ToString();
        }
    }
}

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents a text box field that allows the user to enter text in a box.
	/// </summary>
	public class PDFTextBoxField : PDFField
	{
		/// <summary>
		/// Text field /Ff bits: 4096 is bit 13, 8192 bit 14, 1048576 bit 21, 4194304 bit 23,
		/// 8388608 bit 24, 16777216 bit 25 and 33554432 bit 26.
		/// </summary>
		private const int FFMultiline = 4096;
		private const int FFPassword = 8192;
		private const int FFFileSelect = 1048576;
		private const int FFDoNotSpellCheck = 4194304;
		private const int FFDoNotScroll = 8388608;
		private const int FFComb = 16777216;
		private const int FFRichText = 33554432;

		#region Constructors
		/// <summary>
		/// Initializes a new, non-initialized instance of a PDFTextBoxField class.
		/// </summary>
        public PDFTextBoxField(string name)
            : base(name)                  
        {
            ValidateName(name);
			this.Type = PDFFieldType.TextBox;

			this.FieldObject.Dictionary.SetName("/FT", "/Tx");
			this.FieldObject.Dictionary.SetName("/Type", "/Annot");
			this.FieldObject.Dictionary.SetName("/Subtype", "/Widget");
			Double[] rectanglePoints = new Double[4];
            PDFArray rectangleArray = new PDFArray(rectanglePoints);
            this.FieldObject.Dictionary.SetArray("/Rect", rectangleArray);
			this.FieldObject.Dictionary.SetInteger("/F", (int)PDFAnnotationFlags.Print);
			this.FieldObject.Dictionary.SetText("/T", name);

            // New text boxes start with the do-not-scroll bit cleared.
            ScrollLongText = true;
			this.ReadOnly = false;
			this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			this.LoadWidgets();
            this.Widgets[0].Font = new Graphics.Fonts.PDFFont(Graphics.Fonts.PDFFontFace.Helvetica, 10.0);
			this.Widgets[0].TextColor = new Graphics.PDFRgbColor(0, 0, 0);
		}

		internal PDFTextBoxField(string name, PDFCosObject fieldObject, bool isPageExtraction): base(name)
		{                  
			this.Type = PDFFieldType.TextBox;
			this.FieldObject = fieldObject;
			if (isPageExtraction == true)
			{
				this.name = name;
				this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			}
			this.LoadWidgets();
        }
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the text in the text box field.
		/// </summary>
		public String Text
		{
			get
			{
                // /TV takes precedence over /V when reading; the text is empty when neither
                // exists.
                string tValue = FieldObject.Dictionary.GetText("/TV", null);
                if (tValue == null)
                    tValue = FieldObject.Dictionary.GetText("/V", "");

				return tValue;
			}
			set
			{
                string tValue = FieldObject.Dictionary.GetText("/TV", null);

                // /V is updated only when there is no /TV yet; once /TV exists, only /TV changes.
                if (tValue == null)
                    SetFieldValue(value);

                if (value != null)
                    FieldObject.Dictionary.SetText("/TV", value);
                else
                    FieldObject.Dictionary.RemoveItem("/TV");

				for (int i = 0; i < this.Widgets.Count; i++)
                    this.Widgets[i].RebuildStandardAppearance();
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether a field can contain multiple lines of text.
		/// </summary>
		public bool Multiline
		{
			get
			{
				int fieldFlags = Flags;
				return (fieldFlags & FFMultiline) == FFMultiline;
			}
			set
			{
				int fieldFlags = Flags;
				if (value == true)
					fieldFlags |= FFMultiline;
				else
					fieldFlags &= ~FFMultiline;
				Flags = fieldFlags;
				// Multiline, Password and Comb exclude one another: turning one on turns the other
				// two off. Turning one off leaves the others as they are.
				if (this.Multiline)
				{
					this.Password = false;
					this.Comb = false;
				}
			}
		}

        /// <summary>
		/// Gets or sets whether to allow text to scroll. When disabled, text cannot scroll past the boundaries of the text box field.
		/// </summary>
		public bool ScrollLongText
        {
            get
            {
                int fieldFlags = Flags;
                // The stored bit means do-not-scroll, so true means the bit is clear.
                return (fieldFlags & FFDoNotScroll) != FFDoNotScroll;
            }
            set
            {
                int flags = Flags;
                if (value == true)
                    flags &= ~FFDoNotScroll;
                else
                    flags |= FFDoNotScroll;
                this.Flags = flags;
            }
        }

		/// <summary>
		/// Gets or sets a value that indicates whether to spell-check the content of this field.
		/// </summary>
		public bool CheckSpelling
        {
            get
            {
                int fieldFlags = Flags;
                return (fieldFlags & FFDoNotSpellCheck) != FFDoNotSpellCheck;
            }
            set
            {
                int fieldFlags = Flags;
                if (value == true)
                    fieldFlags &= ~FFDoNotSpellCheck;
                else
                    fieldFlags |= FFDoNotSpellCheck;
                Flags = fieldFlags;
            }
        }

		/// <summary>
		/// Gets or sets a value that indicates if the characters in this field are hidden.
		/// </summary>
		public bool Password
		{
			get
			{
				int fieldFlags = Flags;
				return (fieldFlags & FFPassword) == FFPassword;
			}
			set
			{
				int fieldFlags = Flags;
				if (value == true)
					fieldFlags |= FFPassword;
				else
					fieldFlags &= ~FFPassword;
				Flags = fieldFlags;
				if (this.Password)
				{
					this.Multiline = false;
					this.Comb = false;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that indicated whether to divide the field into equally spaced portions. The number of portions is specified by the MaxLength property.
		/// </summary>
		public bool Comb
		{
			get
			{
				int fieldFlags = Flags;
				return (fieldFlags & FFComb) == FFComb;
			}
			set
			{
				int fieldFlags = Flags;
				if (value == true)
                    fieldFlags |= FFComb;
				else
					fieldFlags &= ~FFComb;
				Flags = fieldFlags;
				if (this.Comb)
				{
					this.Multiline = false;
					this.Password = false;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the value of the field is a file select pathname.
		/// </summary>
		public bool FileSelect
		{
			get
			{
				int fieldFlags = Flags;
				return (fieldFlags & FFFileSelect) == FFFileSelect;
			}
			set
			{
				int fieldFlags = Flags;
				if (value == true)
					fieldFlags |= FFFileSelect;
				else
					fieldFlags &= ~FFFileSelect;
				Flags = fieldFlags;
				// File select also turns on scrolling and turns off spell check, password and
				// multiline.
				if (this.FileSelect)
				{
					this.CheckSpelling = false;
					this.ScrollLongText = true;
					this.Password = false;
					this.Multiline = false;
				}
			}
		}


		/// <summary>
		/// Gets or sets the default value of the field.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				return this.FieldObject.Dictionary.GetText("/DV", null);
			}
			set
			{
                // Null removes /DV instead of storing an empty string.
                if (value == null)
                {
                    this.FieldObject.Dictionary.RemoveItem("/DV");
                    return;
                }
				this.FieldObject.Dictionary.SetText("/DV", value);
			}
		}

		/// <summary>
		/// Gets or sets the rich text flag of the field.
		/// </summary>
        internal bool RichText
		{
			get
			{
				int fieldFlags = Flags;
				return (fieldFlags & FFRichText) == FFRichText;
			}
			set
			{
				int fieldFlags = Flags;
				if (value == true)
					fieldFlags |= FFRichText;
				else
					fieldFlags &= ~FFRichText;
				Flags = fieldFlags;
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters that can be entered in the field.
		/// </summary>
		public int MaxLength
		{
			get
			{
				// A missing /MaxLen reads as 0.
				return this.FieldObject.Dictionary.GetInt("/MaxLen", 0);
			}
			set
			{
				// Writes only on change, so setting 0 on a field without /MaxLen adds no entry.
				if (this.MaxLength != value)
					this.FieldObject.Dictionary.SetInteger("/MaxLen", value);
			}
		}
		#endregion


		#region Internal Methods

		/// <summary>
		/// Sets the value of the field.
		/// </summary>
		/// <param name="value">Field value.</param>
		protected override void SetFieldValue(object value)
		{
			// Reference comparison; an equal string held in a different object still counts as a
			// change and rebuilds.
			if(value != this.Value)
			{
				if (value != null)
				{
					String resultCheck = value.ToString();
                    // UTF-16BE with a FE FF byte order mark. Example: "Ab" becomes 2 + 2 * 2 = 6
                    // bytes.
                    byte[] final = new byte[2 + resultCheck.Length * 2];
                    final[0] = 0xFE;
                    final[1] = 0xFF;
                    System.Text.Encoding.BigEndianUnicode.GetBytes(resultCheck, 0, resultCheck.Length, final, 2);
                    PDFString unicodeString = new PDFString(resultCheck);
                    unicodeString.BinaryValue = final;
                    this.FieldObject.Dictionary["/V"] = unicodeString ;
				}
				else
					this.FieldObject.Dictionary.RemoveItem("/V");
                // Every widget is redrawn and the XFA data refreshed after the value changes.
                for (int i = 0; i < this.Widgets.Count; i++)
                    this.Widgets[i].RebuildStandardAppearance();
				this.RefreshXfaForm();
			}
		}

		#endregion

		internal override void ApplyFdfField(FDFField fdfField)
		{
			bool isReadOnly = this.ReadOnly;
			this.ReadOnly = false;
			// Value and then Text are set, so both /V and /TV hold the imported value.
			this.Value = fdfField.Value;
			this.Text = fdfField.Value;
			this.ReadOnly = isReadOnly;
			base.ApplyFdfField(fdfField);
			// Int64.MaxValue means absent. A full /Ff value wins and returns; otherwise SetFf
			// sets the flags it names, and then the clear step, which reads ClearFieldFlags,
			// clears only the flags it names.
			if (fdfField.FieldFlags !=  Int64.MaxValue)
			{
				this.Multiline = (fdfField.FieldFlags & FFMultiline) == FFMultiline;
				this.Password =  (fdfField.FieldFlags & FFPassword) == FFPassword;
				this.CheckSpelling = (fdfField.FieldFlags & FFDoNotSpellCheck) != FFDoNotSpellCheck;
				this.ScrollLongText = (fdfField.FieldFlags & FFDoNotScroll) != FFDoNotScroll;
				this.Comb = (fdfField.FieldFlags & FFComb) == FFComb;				
				return;
			}
			else if (fdfField.SetFf != Int64.MaxValue)
			{
				if ((fdfField.SetFf & FFMultiline) == FFMultiline) this.Multiline = true;
				if ((fdfField.SetFf & FFPassword) == FFPassword) this.Password = true;
				if ((fdfField.SetFf & FFDoNotSpellCheck) == FFDoNotSpellCheck) this.CheckSpelling = false;
				if ((fdfField.SetFf & FFDoNotScroll) == FFDoNotScroll) this.ScrollLongText = false;
				if ((fdfField.SetFf & FFComb) == FFComb) this.Comb = true;
			}

			if (fdfField.ClearFieldFlags != Int64.MaxValue)
			{
				if ((fdfField.ClearFieldFlags & FFMultiline) == FFMultiline) this.Multiline = false;
				if ((fdfField.ClearFieldFlags & FFPassword) == FFPassword) this.Password = false;
				if ((fdfField.ClearFieldFlags & FFDoNotSpellCheck) == FFDoNotSpellCheck) this.CheckSpelling = true;
				if ((fdfField.ClearFieldFlags & FFDoNotScroll) == FFDoNotScroll) this.ScrollLongText = true;
				if ((fdfField.ClearFieldFlags & FFComb) == FFComb) this.Comb = false;
			}
		}

        /// <summary>
        /// XFDF import sets only the value; no flags are imported.
        /// </summary>
        internal override void ApplyXfdfField(XFDFField xfdfField)
        {
            bool isReadOnly = this.ReadOnly;
            this.ReadOnly = false;
            this.Value = xfdfField.Value;
            this.Text = xfdfField.Value;
            this.ReadOnly = isReadOnly;
        }
	}
}
