using System;
using GARSALIX.Components.PDF4NET.Cos;
using Content;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Class PDFRadioButtonListField.
	/// </summary>
	public class PDFRadioButtonListField : PDFField
	{
		#region Public constructors...
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFRadioButtonListField"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public PDFRadioButtonListField(string name) : base(name)
		{
			// Builds a new radio group: a button-type field with the radio flag 0x8000, value
			// /Off, and an empty /Kids array to hold the items.
			ValidateName(name);
			this.Type = PDFFieldType.RadioButton;
			FieldObject.Dictionary.SetName("/FT", "/Btn");
			this.FieldObject.Dictionary.SetText("/T", name);
			FieldObject.Dictionary.SetName("/V", "/Off");
			FieldObject.Dictionary.SetInteger("/Ff", 0x8000);
			PDFArray kids = new PDFArray();
			FieldObject.Dictionary.SetArray("/Kids", kids);
			this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);			
		}

        internal PDFRadioButtonListField(string name, GARSALIX.Components.PDF4NET.Cos.PDFCosObject fieldObject, bool isPageExtraction)
            : base(name)
        {
            this.ValidateName(name);
            this.Type = PDFFieldType.RadioButton;
            this.FieldObject = fieldObject;

            // Only page extraction sets the name and the top parent. Otherwise the loaded
            // fieldObject keeps its existing parent.
            if (isPageExtraction)
            {
                this.name = name;
                this.TopParentObject = ActionHandler.AddNewFieldWidgetParent(this.FieldObject);
            }

            this.LoadWidgets();
        }
		#endregion

		#region Public properties...
		/// <summary>
		/// Gets or sets a value indicating whether [no toggle to off].
		/// </summary>
		/// <value><c>true</c> if [no toggle to off]; otherwise, <c>false</c>.</value>
		public bool NoToggleToOff
		{
			get
			{                
				int flags = Flags;
				// Bit 0x4000 (bit position 15) is the button flag for NoToggleToOff.
				return (flags & 0x4000) == 0x4000;
			}
			set
			{
				int flags = Flags;
				if (value)
					flags |= 0x00004000;   
				else
					flags &= ~0x00004000;
				Flags = flags;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [radios in unison].
		/// </summary>
		/// <value><c>true</c> if [radios in unison]; otherwise, <c>false</c>.</value>
		public bool RadiosInUnison
		{
			get
			{
				int flags = Flags;
				// Bit 0x02000000 (bit position 26) is the button flag for RadiosInUnison.
				return (flags & 0x02000000) == 0x02000000;
			}
			set
			{
				int flags = Flags;
				if (value)
					flags |= 0x02000000;   
				else
					flags &= ~0x02000000;
				Flags = flags;
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected.
		/// </summary>
		/// <value>The index of the selected.</value>
		public int SelectedIndex
		{
			get
			{
				int index = -1;
				// Returns the first checked item, or -1 when none is checked.
				for(int i = 0; i < this.Widgets.Count; i++)
				if((this.Widgets[i] as PDFRadioButtonItem).Checked)
				{
					index = i;
					break;
				}
				return index;
			}
			set
			{
				// -1 is allowed and means "clear the selection". Any other value must be a valid
				// widget index.
				if (value < -1 || value >= this.Widgets.Count)
					throw new ArgumentOutOfRangeException("SelectedIndex", "Radiobutton' SelectedIndex is out of range.");
				if(value == -1)
					this.Checked = false;					
				else
				{
					PDFRadioButtonItem radio = this.Widgets[value] as PDFRadioButtonItem;
					// Only the chosen item is set here. Whether the other items in the group get
					// unchecked depends on PDFRadioButtonItem.Checked.
					radio.Checked = true;
				}
				this.RefreshXfaForm();
			}
		}

		/// <summary>
		/// Gets or sets the value of the selected.
		/// </summary>
		/// <value>The value of the selected.</value>
		public string SelectedValue
		{
			get
			{
				if (this.SelectedIndex != -1)
				{
					return (this.Widgets[this.SelectedIndex] as PDFCheckWidget).ExportValue;
				}
				return null;
			}
			set
			{
				// Both null and the name "Off" clear the selection.
				if(value == null || value == "Off" )
				{
					this.SelectedIndex = -1;
					return;
				}
				bool check = false;
				for (int i = 0; i < this.Widgets.Count; i++)
				if ((this.Widgets[i] as PDFCheckWidget).ExportValue == value)
				{
					this.SelectedIndex = i;
					check = true;
					break;
				}
				if (!check)
				{
					// An unknown non-empty value throws. An empty string clears the selection
					// instead.
					if (value != string.Empty)
						throw new ArgumentOutOfRangeException("SelectedValue", "Field \"" + this.Name + "\" does not contain the value \"" + value + "\"");
					else
						this.SelectedIndex = -1;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="PDFRadioButtonListField"/> is checked.
		/// </summary>
		/// <value><c>true</c> if checked; otherwise, <c>false</c>.</value>
		public bool Checked
		{
			get
			{
				bool check = false;
				for(int i = 0; i < this.Widgets.Count; i++)
				{
					PDFRadioButtonItem temp = this.Widgets[i] as PDFRadioButtonItem;
					check = check || temp.Checked;
				}
				return check;
			}
			set
			{
				for(int i = 0; i < this.Widgets.Count; i++)
				{
					PDFRadioButtonItem temp = this.Widgets[i] as PDFRadioButtonItem;
					// Setting true checks every item, not just one.
					temp.Checked = value;
				}
			}
		}
		#endregion

		#region Protected methods...
		/// <summary>
		/// Gets the field value.
		/// </summary>
		/// <returns>Value of the field.</returns>
		protected override object GetFieldValue()
		{
			for (int i = 0; i < this.Widgets.Count; i++)
			{
				PDFRadioButtonItem temp = this.Widgets[i] as PDFRadioButtonItem;
				if (temp.Checked)
					return temp.ExportValue;
			}
			// Returns an empty string, not null, when nothing is checked. SelectedValue returns
			// null in that case.
			return "";
		}

		/// <summary>
		/// Sets the field value.
		/// </summary>
		/// <param name="value">Value of the field.</param>
		protected override void SetFieldValue(object value)
		{
			if(value == null)
			{
				this.Checked = false; 				
				return;
			}

			if(value.GetType() == typeof(bool))
			{
				this.Checked = (bool)value;
				return;
			}

			string val = value.ToString();
			// Clears all items first, so a value that matches no item leaves the group unselected
			// and no exception is thrown.
			this.Checked = false;
			for(int i = 0; i < this.Widgets.Count; i++)
			{
				PDFRadioButtonItem radio = this.Widgets[i] as PDFRadioButtonItem;
				if(radio.ExportValue == val)
				{
					radio.Checked = true;
					break;
				}
			}
		}
		#endregion

		#region Internal methods...
		internal override void ApplyFdfField(FDFField fdfField)
		{
			bool r = ReadOnly;
			// ReadOnly is lifted for the duration of the import so the value can be written, then
			// restored.
			ReadOnly = false;
			if (fdfField.Value.Length > 0)
			{
				// FDF values may arrive as names with a leading '/'. That is stripped and the name
				// is decoded before matching export values.
				int k = (fdfField.Value.StartsWith("/") ? 1 : 0);
				this.SelectedValue = StreamFilters.StreamDecoder.DecodeName(fdfField.Value.Substring(k));
			}
			ReadOnly = r;

			base.ApplyFdfField(fdfField);

			// long.MaxValue marks a flag entry that was absent. A full /Ff value takes priority
			// over SetFf and ClearFf. If both of those are present, ClearFf wins because it is
			// applied last.
			if (fdfField.FieldFlags != long.MaxValue)
                this.NoToggleToOff = (fdfField.FieldFlags & 16384L) == 16384L;                
			else
			{
				if (fdfField.SetFf != long.MaxValue && (fdfField.SetFf & 16384L) == 16384L)
                    this.NoToggleToOff = true;
				if (fdfField.ClearFieldFlags != long.MaxValue && (fdfField.ClearFieldFlags & 16384L) == 16384L)
                    this.NoToggleToOff = false;
			}
		}

		internal override void ApplyXfdfField(XFDFField xfdfField)
		{
			bool r = ReadOnly;
			ReadOnly = false;
			this.SelectedValue = xfdfField.Value;
			ReadOnly = r;
		}
		#endregion
	}
}
