/*
 * Builds and loads a choice field that is marked as a combo box, and maps its edit and spell-check
 * bits in /Ff onto properties. A new field gets its dictionary entries, an empty /Opt array, a
 * widget parent and a first widget with 10-point Helvetica in black. A loaded field wraps an
 * existing dictionary and fills itself from it. FDF import first writes the selected value with
 * ReadOnly lifted, then lets the base class apply the shared part, then applies the flag entries.
 */
using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;
using Content;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents a drop down list field.
	/// </summary>
	public class PDFDropDownListField : PDFListField
	{
		/// <summary>
		/// Bit masks for /Ff: 131072 is 1&lt;&lt;17, 262144 is 1&lt;&lt;18, 524288 is 1&lt;&lt;19,
		/// 4194304 is 1&lt;&lt;22 and 67108864 is 1&lt;&lt;26.
		/// </summary>
		private const int FFCombo = 131072;
		private const int FFEditable = 262144;
		private const int FFSort = 524288;
		private const int FFDoNotSpellCheck = 4194304;
		private const int FFCommitOnSelChange = 67108864;

		#region Constructors
		/// <summary>
		/// Initializes a new, non-initialized instance of a PDFDropDownListField class.
		/// </summary>
		public PDFDropDownListField(string name): base(name)
		{
            ValidateName(name);
			this.Type = PDFFieldType.DropDownList;

			this.FieldObject.Dictionary.SetName("/FT", "/Ch");
			this.FieldObject.Dictionary.SetName("/Type", "/Annot");
			// Writes /Ff as the combo bit alone, so any earlier flags are replaced; Edit and
			// CheckSpelling later OR their own bits into this value.
			this.FieldObject.Dictionary.SetInteger("/Ff", FFCombo);
			this.FieldObject.Dictionary.SetName("/Subtype", "/Widget");
			Double[] rectanglePoints = new Double[4];
            PDFArray rectangleArray = new PDFArray(rectanglePoints);
            this.FieldObject.Dictionary.SetArray("/Rect", rectangleArray);
			this.FieldObject.Dictionary.SetInteger("/F", (int)PDFAnnotationFlags.Print);
			this.FieldObject.Dictionary.SetText("/T", name);
			this.FieldObject.Dictionary.SetArray("/Opt", new PDFArray());

			// Widgets[0] is read only after LoadWidgets has run, and LoadWidgets runs only after
			// the widget parent is set.
			this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			this.LoadWidgets();
			this.Widgets[0].Font = new Graphics.Fonts.PDFFont(Graphics.Fonts.PDFFontFace.Helvetica, 10.0);
            this.Widgets[0].TextColor = new Graphics.PDFRgbColor(0, 0, 0);
		}
		internal PDFDropDownListField(string name, PDFCosObject fieldObject, bool isPageExtraction): base(name)
		{
			this.Type = PDFFieldType.DropDownList;

            PDFArray filds;

            // Adds an empty /Opt to the passed dictionary when it has none, so PopulateField below
            // always finds an options array; this changes the loaded dictionary itself.
            filds = fieldObject.Dictionary.GetArray("/Opt", null);
            if (filds == null)
            {
                filds = new PDFArray();
                fieldObject.Dictionary.SetArray("/Opt", filds);
            }
			this.FieldObject = fieldObject;
			// Only page extraction renames the field and sets a new widget parent here; otherwise
			// TopParentObject is not set in this constructor.
			if (isPageExtraction == true)
			{
				this.name = name;
                this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			}

			this.LoadWidgets();
			this.PopulateField();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value that indicates wether the text of the field is editable or not.
		/// </summary>
		public bool Edit
		{
			get
			{
				int fieldFlags = Flags;
				return (fieldFlags & FFEditable) == FFEditable;
			}
			set
			{
				int fieldFlags = Flags;
				if (value == true)
					fieldFlags |= FFEditable;
				else
					fieldFlags &= ~FFEditable;
				Flags = fieldFlags;
				// Reads the flag back through the getter and stores it in edit, so that member
				// matches what /Ff now holds.
				this.edit = this.Edit;
			}
		}

        /// <summary>
		/// Gets or sets whether to spell-check the drop-down list item field.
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
		#endregion

		internal override void ApplyFdfField(FDFField fdfField)
		{
			// ReadOnly is lifted only while SelectedValue is written and is then restored to its
			// earlier value, so a read-only field still takes the imported selection.
			bool isReadOnly = this.ReadOnly;
			this.ReadOnly = false;
			this.SelectedValue = fdfField.Value;
			this.ReadOnly = isReadOnly;
			base.ApplyFdfField(fdfField);
			// Int64.MaxValue marks an absent entry. A full FieldFlags value sets all four
			// properties and returns, so SetFf and ClearFieldFlags are then ignored. Example:
			// FieldFlags 262144 gives Edit true, Sort false, CheckSpelling true and
			// CommitOnSelChange false.
			if (fdfField.FieldFlags !=  Int64.MaxValue)
			{
				this.Edit =  (fdfField.FieldFlags & FFEditable) == FFEditable;
				this.Sort =  (fdfField.FieldFlags & FFSort) == FFSort;
				this.CheckSpelling = (fdfField.FieldFlags & FFDoNotSpellCheck) != FFDoNotSpellCheck;
				this.CommitOnSelChange = (fdfField.FieldFlags & FFCommitOnSelChange) == FFCommitOnSelChange;
				return;
			}
			else if (fdfField.SetFf != Int64.MaxValue)
			{
				if ((fdfField.SetFf & FFEditable) == FFEditable) this.Edit = true;
				if ((fdfField.SetFf & FFSort) == FFSort) this.Sort = true;
				// The spell-check bit is inverted: a set do-not-spell-check bit turns
				// CheckSpelling off.
				if ((fdfField.SetFf & FFDoNotSpellCheck) == FFDoNotSpellCheck) this.CheckSpelling = false;
				if ((fdfField.SetFf & FFCommitOnSelChange) == FFCommitOnSelChange) this.CommitOnSelChange = true;
			}

			// Runs after SetFf too, so a clear entry overrides what SetFf just applied. The flags
			// are read from ClearFieldFlags, and only the named flags are cleared.
			if (fdfField.ClearFieldFlags != Int64.MaxValue)
			{
				if ((fdfField.ClearFieldFlags & FFEditable) == FFEditable) this.Edit = false;
				if ((fdfField.ClearFieldFlags & FFSort) == FFSort) this.Sort = false;
				if ((fdfField.ClearFieldFlags & FFDoNotSpellCheck) == FFDoNotSpellCheck) this.CheckSpelling = true;
				if ((fdfField.ClearFieldFlags & FFCommitOnSelChange) == FFCommitOnSelChange) this.CommitOnSelChange = false;
			}		
		}
	}
}
