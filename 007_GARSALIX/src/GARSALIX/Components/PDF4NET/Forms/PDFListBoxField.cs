/*
 * Builds and loads a choice field without the combo bit, which makes it a list box, and applies
 * FDF data to its selection and to its sort and commit-on-change flags. A new field gets its
 * dictionary entries, an empty /Opt array, a widget parent and a first widget with 10-point
 * Helvetica in black. A loaded field wraps an existing dictionary, adding /Opt when absent, and
 * fills itself from it.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using Content;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents a list box field.
	/// </summary>
	public class PDFListBoxField : PDFListField
	{
		private const int FFSort = 524288;
		private const int FFCommitOnSelChange = 67108864;

		#region Constructors
		/// <summary>
		/// Initializes a new, non-initialized instance of a PDFListBoxField class.
		/// </summary>
		public PDFListBoxField(string name): base(name)
		{
            ValidateName(name);
            this.Type = PDFFieldType.ListBox;

			// No /Ff is written, so the combo bit stays clear; this is what separates the field
			// from the drop-down field.
			this.FieldObject.Dictionary.SetName("/FT", "/Ch");
			this.FieldObject.Dictionary.SetName("/Type", "/Annot");
			this.FieldObject.Dictionary.SetName("/Subtype", "/Widget");
			Double[] rectanglePoints = new Double[4];
            PDFArray rectangleArray = new PDFArray(rectanglePoints);
			this.FieldObject.Dictionary.SetArray("/Rect", rectangleArray);
			this.FieldObject.Dictionary.SetInteger("/F", (int)PDFAnnotationFlags.Print);
			this.FieldObject.Dictionary.SetText("/T", name);
			this.FieldObject.Dictionary.SetArray("/Opt", new PDFArray());

			this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			this.LoadWidgets();
            this.Widgets[0].Font = new Graphics.Fonts.PDFFont(Graphics.Fonts.PDFFontFace.Helvetica, 10.0);
            this.Widgets[0].TextColor = new Graphics.PDFRgbColor(0, 0, 0);
		}
		internal PDFListBoxField(string name, PDFCosObject fieldObject, bool isPageExtraction): base(name)
		{
			this.Type = PDFFieldType.ListBox;
            PDFArray options;

            // Ensures /Opt exists on the loaded dictionary before PopulateField reads it.
            options = fieldObject.Dictionary.GetArray("/Opt", null);
			if (options == null)
			{
				options = new PDFArray();
				fieldObject.Dictionary.SetArray("/Opt", options);
			}
			this.FieldObject = fieldObject;
			// Only page extraction renames the field and sets a new widget parent here.
			if (isPageExtraction == true)
			{
				this.name = name;
				this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			}

			this.LoadWidgets();
			this.PopulateField();
		}
		#endregion


		/// <summary>
		/// Same order and absent-value rule as the drop-down import. The clear step reads
		/// ClearFieldFlags.
		/// </summary>
		internal override void ApplyFdfField(FDFField fdfField)
		{
			bool isReadOnly = this.ReadOnly;
			this.ReadOnly = false;
			this.SelectedValue = fdfField.Value;
			this.ReadOnly = isReadOnly;
			base.ApplyFdfField(fdfField);
			// Example: FieldFlags 524288 sets Sort true and CommitOnSelChange false and returns.
			// With FieldFlags absent, SetFf 67108864 followed by ClearFieldFlags 67108864 leaves
			// CommitOnSelChange false, since clearing runs last.
			if (fdfField.FieldFlags !=  Int64.MaxValue)
			{
				this.Sort =  (fdfField.FieldFlags & FFSort) == FFSort;
				this.CommitOnSelChange = (fdfField.FieldFlags & FFCommitOnSelChange) == FFCommitOnSelChange;
				return;
			}
			else if (fdfField.SetFf != Int64.MaxValue)
			{
				if ((fdfField.SetFf & FFSort) == FFSort) this.Sort = true;
				if ((fdfField.SetFf & FFCommitOnSelChange) == FFCommitOnSelChange) this.CommitOnSelChange = true;
			}

			if (fdfField.ClearFieldFlags != Int64.MaxValue)
			{
				if ((fdfField.ClearFieldFlags & FFSort) == FFSort) this.Sort = false;
				if ((fdfField.ClearFieldFlags & FFCommitOnSelChange) == FFCommitOnSelChange) this.CommitOnSelChange = false;
			}		
		}
	}
}
