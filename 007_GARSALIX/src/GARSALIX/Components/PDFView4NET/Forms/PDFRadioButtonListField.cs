using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfFormInternals;
using StreamFilters;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// <i>PDFRadioButtonListField</i> represents the radiobutton field - special type of button field that allows
	/// to create a group of radio buttons.
    /// </summary>
    /// <example>
    /// <code language="CS">
    ///  PDFDocument document = new PDFDocument("radiobutton\\basic.pdf");
    ///  PDFForm form = document.AcroForm;
    ///  form.Fields.Add(new PDFRadioButtonListField("radio"));
    ///  form.Fields["radio"].Widgets.Add(new PDFRadioButtonItem());
    ///  form.Fields["radio"].Widgets.Add(new PDFRadioButtonItem());
    ///  form.Fields["radio"].Widgets[0].PDFRectangle.LLX = 100;
    ///  form.Fields["radio"].Widgets[0].PDFRectangle.LLY = 100;
    ///  form.Fields["radio"].Widgets[0].PDFRectangle.URX = 180;
    ///  form.Fields["radio"].Widgets[0].PDFRectangle.URY = 180;
    ///  form.Fields["radio"].Widgets[1].PDFRectangle.LLX = 200;
    ///  form.Fields["radio"].Widgets[1].PDFRectangle.LLY = 200;
    ///  form.Fields["radio"].Widgets[1].PDFRectangle.URX = 280;
    ///  form.Fields["radio"].Widgets[1].PDFRectangle.URY = 280;
    ///
    ///  document.Save("result.pdf")
    ///  document.Close()
    /// </code>
    /// </example>
    public class PDFRadioButtonListField : PDFField
	{
		#region constructors
		#region public
		/// <summary>
		/// Initialize new instance of the <b>PDFRadioButtonListField</b> class.
		/// </summary>
		/// <param name="name">Field name.</param>
        public PDFRadioButtonListField(string name)
            : base(name)
		{
			// The name is validated before anything is written into the field dictionary.
			ValidateName(name);
			Type = PDFFieldType.RadioButton;

			GetPdfObject().GetDictionary().SetName("/FT", "/Btn");
			GetPdfObject().GetDictionary().SetString("/T", name);
			GetPdfObject().GetDictionary().SetName("/V", "/Off");
			// Field flag bit 32768 marks this button field as a radio group. Bit 16384 is
			// NoToggleToOff.
			GetPdfObject().GetDictionary().SetInt("/Ff", (int)PDFFormFlags.Radio);

			PdfArray kids = new PdfArray();
			GetPdfObject().GetDictionary().SetArray("/Kids", kids);

			SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(GetPdfObject()));
		}
		#endregion
		
		#region internal
		internal PDFRadioButtonListField(string name, PdfStreamObject indirectObject, bool createWidgetFromCoreField)
			: base(name)
		{
			ValidateName(name);
			Type = PDFFieldType.RadioButton;

			LoadPdfObject(indirectObject);

			if (createWidgetFromCoreField)
			{
				// The name is assigned only when the field is built from the core field object.
				this.name = name;
				SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(GetPdfObject()));
			}

			LoadWidgets();
		}
		#endregion
		#endregion
			
		#region properties
		#region public
		/// <summary>
		/// Gets or sets value indicating whenever the selected widget can be deselected by clicking it again.
		/// </summary>
        /// <remarks>
        /// Set this property to <b>false</b> if exactly one radiobutton has to be selected at any given time - in this case the
        /// clicking a selected field will not deselect it but will have the same result as click a not selected field
        /// The value of the field stays the same as long as the user tries to deselect the button by clicking it again.
        /// </remarks>
		public bool NoToggleToOff
		{
			get
			{
				int ff = Flags;
				return ((ff & 16384) == 16384);
			}
			set
			{
				int ff = Flags;
				if (value)
					ff |= 16384;
				else
					ff &= ~16384;
				Flags = ff;
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected widget in the Widgets collection.
		/// </summary>
        /// <example>
        /// <code language="CS">
        ///PDFRadioButtonListField objRadioButtonListField = (PDFRadioButtonListField)document.AcroForm.Fields["radio"];
        ///objRadioButtonListField.OnSelectionAction = new PDFJavascriptAction("mybox.LineWidth = 4");
        ///objRadioButtonListField.OnGetFocusAction = new PDFJavascriptAction("mybox.message = 'Mouseenter'");
        ///objRadioButtonListField.OnKeystrokeAction = new PDFJavascriptAction("mybox.message = 'Keystroke'");
        ///objRadioButtonListField.OnLostFocusAction = new PDFJavascriptAction("mybox.message = 'Mouseexit'");
        ///objRadioButtonListField.OnValidateAction = new PDFJavascriptAction("(AFNumber_Keystroke(20, 2, 1, 0, '', true)||mybox.message == 'Keystroke') ? event.rc : false");
        ///
        ///document.Save("result.pdf");
        ///document.Close();
        /// </code>
        /// <code language="VBNET">
        ///Dim objRadioButtonListField As PDFRadioButtonListField =
        ///        CType(document.AcroForm.Fields("radio"), PDFRadioButtonListField)
        ///objRadioButtonListField.OnSelectionAction = New PDFJavascriptAction("mybox.LineWidth = 4")
        ///objRadioButtonListField.OnGetFocusAction = New PDFJavascriptAction("mybox.message = 'Mouseenter'")
        ///objRadioButtonListField.OnKeystrokeAction = New PDFJavascriptAction("mybox.message = 'Keystroke'")
        ///objRadioButtonListField.OnLostFocusAction = New PDFJavascriptAction("mybox.message = 'Mouseexit'")
        ///objRadioButtonListField.OnValidateAction =
        ///        New PDFJavascriptAction(
        ///                "(AFNumber_Keystroke(20, 2, 1, 0, '', true)||mybox.message == 'Keystroke') ? event.rc : false")
        ///
        ///document.Save("result.pdf")
        ///document.Close()
        /// </code>
        /// </example>
        public int SelectedIndex
		{
			get
			{
				int selectedIndex = -1;
				for (int i = 0; i < Widgets.Count; i++)
				{
					// The first checked item wins. When no item is checked, the result is -1.
					PDFRadioButtonItem item = Widgets[i] as PDFRadioButtonItem;

					if (item.Checked)
					{
						selectedIndex = i;
						break;
					}
				}
				return selectedIndex;
			}
			set
			{
				// -1 is allowed and means clear every button.
				if (value < -1 || value >= Widgets.Count)
				{
					throw new ArgumentOutOfRangeException("SelectedIndex", "Radiobutton' SelectedIndex is out of range.");
				}

				if (value == -1)
				{
					Checked = false;
				}
				else
				{
					PDFRadioButtonItem item = Widgets[value] as PDFRadioButtonItem;
					// Only the chosen item is checked here. Any exclusion of the other items
					// depends on the item's Checked setter.
					item.Checked = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected widget export value. The export value is the value returned to a submit-form action.
		/// </summary>
        /// <example>
        /// <code language="CS">
        ///PDFRadioButtonListField objRadioButtonListField = (PDFRadioButtonListField)document.AcroForm.Fields["radio"];
        /// objRadioButtonListField.SelectedValue = "2";
        ///
        /// document.Save("result.pdf");
        /// document.Close();
        /// </code>
        /// <code language="VBNET">
        /// Dim objRadioButtonListField As PDFRadioButtonListField = _
        ///         CType(document.AcroForm.Fields("radio"), PDFRadioButtonListField)
        /// objRadioButtonListField.SelectedValue = "2"
        ///
        /// document.Save("result.pdf")
        /// document.Close()
        /// </code>
        /// </example>
		public string SelectedValue
		{
			get
			{
				if (SelectedIndex != -1)
				{
					return (Widgets[SelectedIndex] as PDFCheckWidget).ExportValue;
				}

				return null;
			}
			set
			{
				// Null and the string "Off" both clear the selection.
				if (value == null || value == "Off")
				{
					SelectedIndex = -1;
					return;
				}

				bool wasSetted = false;

				// When export values repeat, the first matching widget is selected.
				for (int i = 0; i < Widgets.Count; i++)
					if ((Widgets[i] as PDFCheckWidget).ExportValue == value)
					{
						SelectedIndex = i;
						wasSetted = true;
						break;
					}

				if (!wasSetted)
				{
					// A value that matches no widget throws, but an empty string clears the
					// selection.
					if (value != string.Empty)
					{
						throw new ArgumentOutOfRangeException("SelectedValue", "Field \"" + Name + "\" does not contain the value \"" + value + "\"");
					}
					else
					{
						SelectedIndex = -1;
					}
				}
			}
		}	

		/// <summary>
		/// Check or uncheck all radiobuttons in the list.
		/// </summary>
        /// <example>
        /// <code language="CS">
        /// PDFRadioButtonListField objRadioButtonListField = (PDFRadioButtonListField)document.AcroForm.Fields["radio"];
        /// objRadioButtonListField.Checked = false;
        ///
        /// document.Save("result.pdf");
        /// document.Close();
        /// </code>
        /// <code language="VBNET">
        /// Dim objRadioButtonListField As PDFRadioButtonListField = _
        ///         CType(document.AcroForm.Fields("radio"), PDFRadioButtonListField)
        /// objRadioButtonListField.Checked = False
        ///
        /// document.Save("result.pdf")
        /// document.Close()
        /// </code>
        /// </example>
		public bool Checked
		{
			get
			{
				bool v = false;
				for (int i = 0; i < Widgets.Count; i++)
				{
					PDFRadioButtonItem item = Widgets[i] as PDFRadioButtonItem;
					// The group counts as checked if any one item is checked.
					v = v || item.Checked;
				}
				return v;
			}
			set
			{
				for (int i = 0; i < Widgets.Count; i++)
				{
					PDFRadioButtonItem item = Widgets[i] as PDFRadioButtonItem;
					// Setting true checks every item, not just one.
					item.Checked = value;
				}
			}
		}
		#endregion
		#endregion

        #region methods
		#region protected
		protected override object GetFieldValue()
		{
			for (int i = 0; i < Widgets.Count; i++)
			{
				PDFRadioButtonItem item = Widgets[i] as PDFRadioButtonItem;
				if (item.Checked)
					return item.ExportValue;
			}
			// When nothing is selected, the value is the empty string, not null.
			return "";
		}

		protected override void SetFieldValue(object value)
		{
			if (value == null)
			{
				Checked = false;
				return;			
			}

			Type t = value.GetType();
			if (t == typeof(bool))
			{
				Checked = (bool)value;
				return;
			}

			//all other - convert to string
			string v = value.ToString();

			// Every item is cleared before the match is checked, so a value that matches no item
			// leaves the group unselected.
			Checked = false;

			for (int i = 0; i < Widgets.Count; i++)
			{
				PDFRadioButtonItem item = Widgets[i] as PDFRadioButtonItem;
				if (item.ExportValue == v)
				{
					item.Checked = true;
					break;
				}
			}
		}
		#endregion

		#region internal
		internal override void ImportFromFdf(FDFField field)
		{
			//must set readonly = false
			bool ro = base.ReadOnly;
			// ReadOnly is lifted for the import so that SelectedValue can be set. The saved value
			// is restored before the base import runs.
			base.ReadOnly = false;
			if (field.Value.Length > 0)
			{
				// A leading "/" marks a PDF name. It is removed, and the rest is name-decoded
				// before it is matched against the export values.
				int len = field.Value.StartsWith("/") ? 1 : 0;

				this.SelectedValue = StreamDecoder.DecodeName(field.Value.Substring(len));
			}
			base.ReadOnly = ro;

			base.ImportFromFdf(field);

			// The first field that is present wins. When GetLeft has a value, the others are
			// ignored.
			if (field.GetLeft() != long.MaxValue)
			{
				this.NoToggleToOff = (field.GetLeft() & 16384L) == 16384L;
				return;
			}
			if (field.GetTop() != long.MaxValue && (field.GetTop() & 16384L) == 16384L)
				this.NoToggleToOff = true;
			if (field.GetRight() != long.MaxValue && (field.GetRight() & 16384L) == 16384L)
				this.NoToggleToOff = false;
		}

		internal override void ImportFromXfdf(XFDFField field)
		{
			//must set readonly = false
			bool ro = base.ReadOnly;
			base.ReadOnly = false;

			// The value is used without name decoding. A value that matches no widget throws from
			// SelectedValue, which leaves ReadOnly false.
			this.SelectedValue = field.Value;
			
			base.ReadOnly = ro;
		}
		#endregion
        #endregion
	}
}
