using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Graphics.Shadings;
using Content;


namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Implements an object representing an interactive form field in a PDF document.
	/// </summary>
	public class PDFField : IDisposable
	{
		#region Private fields

		private PDFCosObject fieldObject;
		private PDFCosObject topParentObject;
		private bool isCalculated;
		protected bool updateInProgress;
		private PDFForm form;
		private PDFFieldWidgetCollection widgetCollection;
		private PDFFieldType type;
		
		protected string name;
		protected object value;
		private PDFJavaScriptAction keyPressAction;
		private PDFJavaScriptAction formatAction;
		private PDFJavaScriptAction validateAction;
		private PDFJavaScriptAction calculateAction;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFField"/> class.
		/// </summary>
		/// <param name="name">Field name.</param>
		internal PDFField(string name)
		{
			this.name = name;

			this.widgetCollection = new PDFFieldWidgetCollection(this);
			this.type = PDFFieldType.Unknown;

			this.fieldObject = new PDFCosObject();
		}

		#endregion

		#region Properties

		#region Internal properties

		/// <summary>
		/// Gets or sets the fields cos object.
		/// </summary>
		/// <value>The cos object.</value>
		internal PDFCosObject FieldObject
		{
			get
			{
				return this.fieldObject;
			}
			set
			{
				this.fieldObject = value;

				// Builds the fully qualified name by joining the /T values from the leaf up
				// through /Parent, for example "a" under "b" gives "b.a".
				string result = "";
                PDFCosObject current = fieldObject;
                bool firstPart = true;
                // The visited set stops the walk on a cyclic /Parent chain.
                HashSet<PDFCosObject> visited = new HashSet<PDFCosObject>();
                // Get the full qualified name
                while (visited.Add(current))
                {
					string part = current.Dictionary.GetText("/T", "");
					// An empty /T on an ancestor ends the name there; an empty leaf /T is still
					// added as a part.
					if(part == "" && firstPart == false) break;
                    if (result != "")
                        result = part + "." + result;
                    else
                        result = part;
                    PDFCosObject par = current.Dictionary.GetCosObject("/Parent", null);
					firstPart = false;
                    if (par == null)
						break;
                    current = par;
                }
                this.name = result;

				// Action properties are refreshed from /AA whenever the underlying object changes.
				this.ReloadFieldActionsIfNecessary();
			}
		}
		/// <summary>
		/// Gets or sets the field's top parent object.
		/// </summary>
		/// <value>The top parent object.</value>
		internal PDFCosObject TopParentObject
		{
			get
			{
				return this.topParentObject;
			}
			set
			{
				this.topParentObject = value;
			}
		}
		/// <summary>
		/// Gets the fields chain.
		/// </summary>
		/// <value>The fields chain.</value>
		internal List<PDFCosObject> FieldChain
		{
			get
			{
				List<PDFCosObject> chain = new List<PDFCosObject>();
				chain.Add(this.fieldObject);

				// Collects the ancestors from root to leaf, leaving out the node that owns /Fields
				// and stopping at a repeated parent.
				PDFCosObject parent = this.fieldObject;
				HashSet<PDFCosObject> visited = new HashSet<PDFCosObject>();
				visited.Add(parent);
				while(true)
				{
					// Find father
					PDFCosObject par = parent.Dictionary.GetCosObject("/Parent", null);
					if(par == null || !visited.Add(par)) break;
					parent = par;

					// Check if we reached a parent of all parents (with Fields key)
					PDFArray kids = parent.Dictionary.GetArray("/Fields", null);
					if(kids != null) break;

					// Add to chain
					chain.Insert(0, parent);
				}

				return chain;
			}
		}
		/// <summary>
		/// Gets or sets whether field is calculated.
		/// </summary>
		/// <value>Whether field is calculated.</value>
		internal bool IsCalculated
		{
			get { return this.isCalculated; }
			set { this.isCalculated = value; }
		}

		/// <summary>
		/// Gets or sets the flags specifying various characteristics of a field.
		/// </summary>
		/// <value>Bit-wise flags of the field.</value>
		internal int Flags
		{
			get { return this.fieldObject.Dictionary.GetInt("/Ff", 0); }
			set { this.fieldObject.Dictionary.SetInteger("/Ff", value); }
		}

		/// <summary>
		/// Gets or sets whether the form's update is in progress.
		/// </summary>
		/// <value>Whether this field is in update mode.</value>
		internal bool UpdateInProgress
		{
			get { return this.updateInProgress; }
			set { this.updateInProgress = value; }
		}

		#endregion

		/// <summary>
		/// Gets the dictionary representing this field.
		/// </summary>
		/// <value>Dictionary representing this field.</value>
		public PDFDictionary Dictionary
		{
			get { return this.fieldObject.Dictionary; }
		}
		/// <summary>
		/// Gets the form this field belongs to.
		/// </summary>
		/// <value>Form this field belongs to.</value>
		public PDFForm Form
		{
			get { return this.form; }
			internal set { this.form = value; }
		}
		/// <summary>
		/// Gets the collection of widgets comprizing this form field.
		/// </summary>
		/// <value>Collection of widgets comrizing this form.</value>
		public PDFFieldWidgetCollection Widgets
		{
			get { return this.widgetCollection; }
		}
		/// <summary>
		/// Gets or sets the type of the form field.
		/// </summary>
		/// <value>The form field type.</value>
		public PDFFieldType Type
		{
			get { return this.type; }
			internal set { this.type = value; }
		}
		/// <summary>
		/// Gets or sets the name of this field.
		/// </summary>
		/// <value>Name of this field.</value>
		public string Name
		{
			get { return this.name; }
			set
			{
				//== validate name
				this.ValidateName(value);
				// The field is detached from the form before /T changes and merged again under the
				// new name afterwards.
				if (this.Form != null)
				{
					// If the new name is already taken, the existing entry is replaced with this
					// field in the form and on every page.
					if (this.Form.Fields[value] != null)
					{
						this.Form.Fields.ReplaceItem(this, value);
						for (int i = 0; i < this.Form.Document.Pages.Count; i++)
							this.Form.Document.Pages[i].Fields.ReplaceItem(this, value);
					}
					this.Form.RemoveField(this);
				}
				//-- set name
				this.FieldObject.Dictionary.SetText("/T", value);
				//-- refresh top parent
				this.topParentObject = ActionHandler.AddNewFieldWidgetParent(this.fieldObject);
				if (this.Form != null)
					this.Form.MergeField(this, value);
				//-- set new name
				this.name = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the form field.
		/// </summary>
		/// <value>Field value.</value>
		public object Value
		{
			get { return this.GetFieldValue(); }
			set { this.SetFieldValue(value); }
		}
		/// <summary>
		/// Gets or sets the tooltip text of the field.
		/// </summary>
		/// <value>Field tooltip.</value>
		public virtual string Tooltip
		{
			get { return this.fieldObject.Dictionary.GetText("/TU", ""); }
			set { this.fieldObject.Dictionary.SetText("/TU", value == null ? "" : value); }
		}
		/// <summary>
		/// Gets or sets the user name of the form field.
		/// </summary>
		/// <value>User friendly name mapping.</value>
		public string MappingName
		{
			get { return this.fieldObject.Dictionary.GetText("/TM", ""); }
			set { this.fieldObject.Dictionary.SetText("/TM", value == null ? "" : value); }
		}
		/// <summary>
		/// Gets or sets whether this field is readonly.
		/// </summary>
		/// <value>Whether this field is readonly.</value>
		public bool ReadOnly
		{
			get
			{
				int flags = this.Flags;
				// Bit 1 of /Ff is ReadOnly, bit 2 is Required and bit 3 is NoExport (masks 1, 2
				// and 4).
				return (flags & 1) == 1;
			}
			set
			{
				int flags = this.Flags;

				// Only this bit is changed, so other flag bits are kept.
				if(value) flags |= 1;
				else flags &= ~1;

				this.Flags = flags;
			}
		}
		/// <summary>
		/// Gets or sets whether this field is required.
		/// </summary>
		/// <value>Whether this field is required.</value>
		public bool Required
		{
			get
			{
				int flags = this.Flags;
				return (flags & 2) == 2;
			}
			set
			{
				int flags = this.Flags;

				if(value) flags |= 2;
				else flags &= ~2;

				this.Flags = flags;
			}
		}
		/// <summary>
		/// Gets or sets whether this field is exported by a form export.
		/// </summary>
		/// <value>Whether this field is exported by a form export.</value>
		public bool NoExport
		{
			get
			{
				int flags = this.Flags;
				return (flags & 4) == 4;
			}
			set
			{
				int flags = this.Flags;

				if(value) flags |= 4;
				else flags &= ~4;

				this.Flags = flags;
			}
		}
		/// <summary>
		/// Gets or sets the key press JavaScript action.
		/// </summary>
		/// <value>The key press JavaScript action.</value>
		public PDFJavaScriptAction KeyPressAction
		{
			get { return this.keyPressAction; }
			set
			{
				this.keyPressAction = value;
				this.SetFieldAction("/K", keyPressAction);
			}
		}
		/// <summary>
		/// Gets or sets the format JavaScript action.
		/// </summary>
		/// <value>The format JavaScript action.</value>
		public PDFJavaScriptAction FormatAction
		{
			get { return this.formatAction; }
			set
			{
				this.formatAction = value;
				this.SetFieldAction("/F", formatAction);
			}
		}
		/// <summary>
		/// Gets or sets the validate JavaScript action.
		/// </summary>
		/// <value>The validate JavaScript action.</value>
		public PDFJavaScriptAction ValidateAction
		{
			get { return this.validateAction; }
			set
			{
				this.validateAction = value;
				this.SetFieldAction("/V", validateAction);
			}
		}
		/// <summary>
		/// Gets or sets the calculate JavaScript action.
		/// </summary>
		/// <value>The calculate JavaScript action.</value>
		public PDFJavaScriptAction CalculateAction
		{
			get { return this.calculateAction; }
			set
			{
				this.calculateAction = value;
				this.SetFieldAction("/C", calculateAction);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the value of the form field.
		/// </summary>
		/// <returns>The form field value.</returns>
		protected virtual object GetFieldValue()
		{
			return this.fieldObject.Dictionary.GetText("/V", "");
		}
		/// <summary>
		/// Sets the value of the form field.
		/// </summary>
		/// <param name="value">Form field value.</param>
		protected virtual void SetFieldValue(object value)
		{
			// This compares references, not text, so an equal string that is a different instance
			// is still written.
			if(value != this.Value)
			{
				// Set new value
				string stringValue = value != null ? value.ToString() : "";
				this.fieldObject.Dictionary.SetText("/V", stringValue);
			}
		}
		/// <summary>
		/// Creates visual appearance for the field.
		/// </summary>
		protected internal virtual void CreateAppearance()
		{
		}
		/// <summary>
		/// Replaces corresponding widget annotation with this field's annotation.
		/// </summary>
		internal void BindWidgetAnnotation()
		{
			// If this is a widget and is linked with a widget annotation, to create a composite
			// field, re-link the annotation and the widget
			if(this.fieldObject.Dictionary.GetText("/Subtype", "") == "/Widget")
			{
				// The widget's position in the page /Annots is taken before relinking, so the new
				// annotation object can go back into the same slot.
				int addedIndex = -1;
				// Assumes at least one widget has been loaded; index 0 is read without a count
				// check.
				if(this.widgetCollection[0].Page != null &&
					this.widgetCollection[0].Page.Annotations != null)
					addedIndex = this.widgetCollection[0].Page.Annotations.IndexOf(this.widgetCollection[0]);

				PDFCosObject cosAnnot = ActionHandler.Process(this.fieldObject);

				// If we found annotation relinked it
				if(cosAnnot != null)
				{
					this.widgetCollection[0].AnnotationObject = cosAnnot;

					// Replace in page so that it would reflect the changes
					if(addedIndex != -1)
					{
						PDFArray annotsArray = this.widgetCollection[0].Page.Dictionary.GetArray("/Annots", null);
						// /Annots is updated by hand so the page refers to the relinked object
						// rather than the stale one.
						annotsArray[addedIndex] = cosAnnot;
					}
				}
			}
		}
		/// <summary>
		/// Validates the field partial name.
		/// </summary>
		/// <param name="name">Field partial name.</param>
		internal void ValidateName(string name)
		{
			//== CHECK FOR EMPTY VALUE
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name", "Name cannot be null or empty.");
			//== CHECK FOR INCORRECT PARAMETER
			string[] names = name.Split(new char[] { '.' });
			// Every dot-separated part must hold non-blank text, so "a..b", ".a" and "a. " are all
			// rejected.
			foreach (string itm in names)
				if (itm.Trim() == "") throw new ArgumentException("Invalid field name \"" + name + "\". Empty string is not allowed between dots (.)", "name");
		}
		/// <summary>
		/// Fills the widgets collection.
		/// </summary>
		internal void LoadWidgets()
		{
			string subtype = fieldObject.Dictionary.GetText("/Subtype", "");

			// A field merged with its widget is its own single annotation; otherwise each /Kids
			// entry becomes a widget.
			if(subtype == "/Widget")
			{
				PDFFieldWidget annotation = CreateFieldWidget(this.fieldObject);
				this.widgetCollection.Add(annotation);
			}
			else
			{
				PDFArray kidsArray = this.fieldObject.Dictionary.GetArray("/Kids", null);

				if(kidsArray != null)
				{
					for(int i = 0; i < kidsArray.Length; i++)
					{
						PDFCosObject rawWidget = kidsArray.GetCosObject(i);

						PDFFieldWidget annotation = CreateFieldWidget(rawWidget);
						this.widgetCollection.Add(annotation);
					}
				}
			}
		}
		/// <summary>
		/// Creates the field widget.
		/// </summary>
		/// <param name="rawWidget">The raw widget.</param>
		/// <returns></returns>
		private PDFFieldWidget CreateFieldWidget(PDFCosObject rawWidget)
		{
			PDFFieldWidget widget = null;

			// The widget class follows the field type, so Type must be set before LoadWidgets is
			// called.
			switch(this.type)
			{
				case PDFFieldType.TextBox: widget = new PDFTextBoxWidget(rawWidget); break;
				case PDFFieldType.PushButton: widget = new PDFPushButtonWidget(rawWidget); break;
				case PDFFieldType.CheckBox: widget = new PDFCheckBoxWidget(rawWidget); break;
				case PDFFieldType.RadioButton: widget = new PDFRadioButtonItem(rawWidget); break;
				case PDFFieldType.DropDownList: widget = new PDFDropDownListWidget(rawWidget); break;
				case PDFFieldType.ListBox: widget = new PDFListBoxWidget(rawWidget); break;
				case PDFFieldType.Signature: widget = new PDFSignatureWidget(rawWidget); break;
				case PDFFieldType.Unknown: widget = new PDFFieldWidget(rawWidget); break;
			}

			return widget;
		}
		/// <summary>
		/// Reloads the field actions if necessary.
		/// </summary>
		private void ReloadFieldActionsIfNecessary()
		{
			PDFDictionary actionsDictionary = FieldObject.Dictionary.GetDictionary("/AA", null);

			if(actionsDictionary != null)
			{
				// Calculate
				PDFDictionary calculateDictionary = actionsDictionary.GetDictionary("/C", null);
				// Actions are only added here, never cleared, so an earlier action stays when the
				// new object has no entry for that key.
				if(calculateDictionary != null) this.calculateAction = new PDFJavaScriptAction(calculateDictionary);

				// Format
				PDFDictionary formatDictionary = actionsDictionary.GetDictionary("/F", null);
				if(formatDictionary != null) this.formatAction = new PDFJavaScriptAction(formatDictionary);

				// Validate
				PDFDictionary vaalidateDictionary = actionsDictionary.GetDictionary("/V", null);
				if(vaalidateDictionary != null) this.validateAction = new PDFJavaScriptAction(vaalidateDictionary);

				// Keypress
				PDFDictionary keyDictionary = actionsDictionary.GetDictionary("/K", null);
				if(keyDictionary != null) this.keyPressAction = new PDFJavaScriptAction(keyDictionary);
			}
		}
		/// <summary>
		/// Sets as field action.
		/// </summary>
		/// <param name="actionKey">The action key.</param>
		/// <param name="action">The action.</param>
		private void SetFieldAction(string actionKey, PDFAction action)
		{
			// A null action removes the key, and /AA is deleted once it is empty.
			if(action != null)
			{
				PDFDictionary actionsDictionary = FieldObject.Dictionary.GetDictionary("/AA", null);
				if(actionsDictionary == null)
				{
					actionsDictionary = new PDFDictionary();
					FieldObject.Dictionary.SetDictionary("/AA", actionsDictionary);
				}

				actionsDictionary.SetDictionary(actionKey, action.Dictionary);
			}
			else
			{
				PDFDictionary actionsDictionary = FieldObject.Dictionary.GetDictionary("/AA", null);
				if(actionsDictionary != null)
				{
					actionsDictionary.RemoveItem(actionKey);
					if(actionsDictionary.Count == 0)
						FieldObject.Dictionary.RemoveItem("/AA");
				}
			}
		}
		/// <summary>
		/// Load FDF field for this form instance
		/// </summary>
		/// <param name="fdfField"></param>
		internal virtual void ApplyFdfField(FDFField fdfField)
		{
			// long.MaxValue marks a value that is absent. A full flag set overrides everything,
			// and the set and clear masks are used only without it.
			if(fdfField.FieldFlags != long.MaxValue)
			{
				this.ReadOnly = (fdfField.FieldFlags & 1) == 1;
				this.Required = (fdfField.FieldFlags & 2) == 2;
				this.NoExport = (fdfField.FieldFlags & 4) == 4;
			}
			else
			{
				if(fdfField.SetFf != long.MaxValue)
				{
					if((fdfField.SetFf & 1) == 1) this.ReadOnly = true;
					if((fdfField.SetFf & 2) == 2) this.Required = true;
					if((fdfField.SetFf & 4) == 4) this.NoExport = true;
				}

				if(fdfField.ClearFieldFlags != long.MaxValue)
				{
					// Each clear mask is applied after the set mask and turns off the bits it
					// lists. Bits it does not list are left as they are.
					if((fdfField.ClearFieldFlags & 1) == 1) this.ReadOnly = false;
					if((fdfField.ClearFieldFlags & 2) == 2) this.Required = false;
					if((fdfField.ClearFieldFlags & 4) == 4) this.NoExport = false;
				}
			}
		}
		/// <summary>
		/// Load XFDF field for this form instance
		/// </summary>
		/// <param name="xfdfField"></param>
		internal virtual void ApplyXfdfField(XFDFField xfdfField)
		{
			this.Value = xfdfField.Value;
		}
		/// <summary>
		/// Sets the XML value of the field.
		/// </summary>
		/// <param name="xmlValue">The XML value.</param>
		internal virtual void SetXmlValue(string xmlValue)
		{
			this.Value = xmlValue;
		}
		/// <summary>
		/// Refreshes the XFA field data according to the field.
		/// </summary>
		internal void RefreshXfaForm()
		{
			// This is skipped while a form update is in progress, so syncing does not feed back
			// into itself, and when the form has no XFA data.
			if (this.UpdateInProgress == false && this.Form != null && this.Form.XFAForm.RawXFAData != null)
				this.Form.XFAForm.SyncField(this);
		}
		/// <summary>
		/// A widget matches when its left, top, width and height are each within 4 units of the
		/// given rectangle; the first widget that matches is enough.
		/// </summary>
		internal bool IsAtPosition(DisplayRectangle position)
		{
			PDFFieldWidgetCollection collection = this.Widgets;
			for (int k = 0; k < collection.Count; k++)
			{
				DisplayRectangle displayRectangle = collection[k].DisplayRectangle;
				double left = displayRectangle.Left;
				double top = displayRectangle.Top;
				double width = displayRectangle.Width;
				double height = displayRectangle.Height;
				float tolerancePoint = 4f;
				float heightWidthTolerance = 4f;
				bool areLeftEqual = Math.Abs(left - position.Left) <= tolerancePoint;
				bool areTopEqual = Math.Abs(top - position.Top) <= tolerancePoint;
				bool areWidthsEqual = Math.Abs(width - position.Width) <= heightWidthTolerance;
				bool areHeightEqual = Math.Abs(height - position.Height) <= heightWidthTolerance;
				if (areLeftEqual && areTopEqual && areWidthsEqual && areHeightEqual)
					return true;
			}
			return false;
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Disposes resources before object's death.
		/// </summary>
		public void Dispose()
		{
			// Only the references are released; widgets and actions are left as they are.
			this.form = null;
			this.fieldObject = null;
		}

		#endregion
	}
}
