namespace GARSALIX.Components.PDF4NET.Forms
{
	using System;
	using GARSALIX.Components.PDF4NET.Cos;
	using GARSALIX.Components.PDF4NET.PDFFile;
	using GARSALIX.Components.PDF4NET.Annotations;
	using GARSALIX.Components.PDF4NET.Graphics.Fonts;
	using GARSALIX.Components.PDF4NET.Graphics;
	/// <summary>
	/// Push button field
	/// </summary>
	public class PDFPushButtonField:
		PDFField
	{
		/// <summary>
		/// Constructs a new field with the specified name in the PDF document
		/// </summary>
		/// <param name="name">The name of the field</param>
		public PDFPushButtonField(string name) :
			base(name)
		{
			// Sets the field up as a widget annotation merged into the field dictionary, with
			// invert highlighting (/H /I).
			this.ValidateName(name);
			this.Type = PDFFieldType.PushButton;
			this.FieldObject.Dictionary.SetName("/FT", "/Btn");
			this.FieldObject.Dictionary.SetText("/T", name);
			this.FieldObject.Dictionary.SetName("/Type", "/Annot");
			this.FieldObject.Dictionary.SetName("/Subtype", "/Widget");
			this.FieldObject.Dictionary.SetName("/H", "/I");
			double []rect = {0, 0, 0, 0};
			PDFArray rectangle = new PDFArray(rect);
			this.FieldObject.Dictionary.SetArray("/Rect", rectangle);
			// Flag 4 makes the annotation print; field flag 65536 marks the button field as a push
			// button.
			this.FieldObject.Dictionary.SetInteger("/F", (int)PDFAnnotationFlags.Print);
			this.FieldObject.Dictionary.SetInteger("/Ff", 65536);

			// The top parent is taken from the field object itself, so the field is its own root.
			this.TopParentObject=global::Content.ActionHandler.AddNewFieldWidgetParent(this.FieldObject);

			LoadWidgets();
			// The first widget gets Helvetica 10 in black as default text style.
			this.Widgets[0].Font = new PDFFont(PDFFontFace.Helvetica,10);
			this.Widgets[0].TextColor = new PDFRgbColor(0,0,0);

		}

		internal PDFPushButtonField(string name,
			PDFCosObject fieldObject,
			bool isPageExtraction) :
			base(name)
		{
			this.Type = PDFFieldType.PushButton;
			this.FieldObject = fieldObject;

			// Only during page extraction are the name and top parent set here; otherwise they
			// come from the base setup.
			if (isPageExtraction)
			{
				this.name = name;
				this.TopParentObject=global::Content.ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
			}

			LoadWidgets();
		}

		/// <summary>
		/// Gets the caption of the push button
		/// </summary>
		public string Caption
		{
			get
			{
				string retVal = "";
				// The caption comes from the first widget's /MK /CA entry and is empty when there
				// is no /MK dictionary.
				PDFFieldWidget widget = this.Widgets[0];
				PDFDictionary dicMK = widget.RawAnnotation.GetDictionary("/MK",null);
				if (dicMK!=null)
					retVal = dicMK.GetText("/CA","");
				return retVal;
			}
		}

		/// <summary>
		/// Gets or sets the hint text/tool tip text of a field.
		/// </summary>
		public override string Tooltip
		{
			get
			{
				string retVal = base.Tooltip;
				// An empty tooltip falls back to the caption, so reading it may return text that
				// was never set as a tooltip.
				if (retVal == "")
					retVal = this.Caption;
				return retVal;
			}
			set
			{
				base.Tooltip = value;
			}
		}

	}
}
