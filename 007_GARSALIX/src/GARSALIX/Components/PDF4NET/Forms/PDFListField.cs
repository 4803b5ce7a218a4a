using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Represents an abstract PDF field with option items, namely <see cref="PDFListField"/> 
    /// and <see cref="PDFComboField"/>. These field have the following properties in common.
    /// - <see cref="PDFListField.Items"/> : a collection of items.
    /// - <see cref="PDFListField.SelectedItem"/> : the selected item.
    /// - <see cref="PDFListField.SelectedIndex"/> : the index of the selected item.
    /// - <see cref="PDFListField.SelectedValue"/> : the value of the selected item.
    /// </summary>
    /// <remarks>
    /// More than one <see cref="PDFListItem"/> might have the same value. For this reason,
    /// the indexer of <see cref="PDFListItemCollection"/> accepts an index as input and not
    /// a string value. 
    /// </remarks>
	public abstract class PDFListField : PDFField
	{
		#region Protected and Private members

		/// <summary>
		/// True while SelectedValue holds a value that matches no item, which is only possible for
		/// an editable field.
		/// </summary>
		protected bool isUnlistedValue;
		protected bool edit;
		internal PDFListItemCollection itemCollection;
		/// <summary>
		/// -1 means nothing is selected; any other value indexes itemCollection.
		/// </summary>
		protected int selectedIndex = -1;
		#endregion // Protected and Private members

		#region Constructors/Destructor

		internal PDFListField(string name) : base(name)
		{
			edit = false;
			isUnlistedValue = false;
			itemCollection = new PDFListItemCollection(this);
		}
		#endregion // Constructors/Destructor

		#region Properties

		/// <summary>
		/// Gets the collection of <see cref="PDFListItem"/> objects.
		/// </summary>
		public PDFListItemCollection Items
		{
			get
			{
				return itemCollection;
			}
		}

        /// <summary>
        /// Gets or sets a boolean value indicating whether this list field should be sorted.
        /// </summary>
        public bool Sort
        {
            get
            {
                int tmpFlags = Flags;
                // Bit 20 of the field flags, value 0x80000.
                return (tmpFlags & 0x80000) == 0x80000;
            }
            set
            {
                int tmpFlags = Flags;
                if(value) 
                    tmpFlags = tmpFlags | 0x80000;
                else
                    tmpFlags = tmpFlags & (-1 ^ 0x80000);
                Flags = tmpFlags;
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether to commit a change
        /// to this list field as soon as the selected option changes.
        /// </summary>
        public bool CommitOnSelChange
        {
            get
            {
                int tmpFlags = Flags;
                // Bit 27 of the field flags, value 0x4000000.
                return (tmpFlags & 0x4000000) ==
                    0x4000000;
            }
            set
            {
                int tmpFlags = Flags;
                if (value)
                    tmpFlags = tmpFlags | 0x4000000;
                else
                    tmpFlags = tmpFlags & (-1 ^ 0x4000000);
                Flags = tmpFlags;
            }
        }

		/// <summary>
		/// Gets the index of the selected item.
		/// </summary>
		private int InternalSelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// A repeated assignment is skipped so appearances and XFA are not refreshed for
				// nothing.
				if (selectedIndex != value)
				{
					selectedIndex = value;
					// The field value follows the selection; with no selection it is cleared.
					base.SetFieldValue(selectedIndex != -1 ? SelectedItem.Value : null);
					for (int i = 0; i < Widgets.Count; i++)
						Widgets[i].RebuildStandardAppearance();
					
					RefreshXfaForm();
				}
			}
		}
		/// <summary>
		/// Gets or sets the index of the selected item.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// -1 is allowed and clears the selection; for example with 3 items the valid range
				// is -1 to 2.
				if (value < -1 || value >= itemCollection.Count)
					throw new ArgumentOutOfRangeException("SelectedIndex", "SelectedIndex can not be lower than -1 or greater than or equal to Items.Count");
				isUnlistedValue = false;
				InternalSelectedIndex = value;

				// /I is kept in step with the selection and removed when nothing is selected.
				if (selectedIndex >= 0)
					FieldObject.Dictionary.SetArray("/I", new PDFArray(new double[] { selectedIndex }));
				else
					FieldObject.Dictionary.RemoveItem("/I");
			}
		}
		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		/// <remarks>
		/// Setting <see cref="SelectedItem"/> will set <see cref="SelectedIndex"/> to the index of the specified item.
		/// </remarks>
		public PDFListItem SelectedItem
		{
			get
			{
				// null when selectedIndex = -1
				return selectedIndex == -1 ? null : itemCollection[selectedIndex];
			}
			set
			{
				// A null item gives index -1 and clears the selection; a non-null item not in the
				// list throws.
				int index = itemCollection.IndexOf(value);
                if (index == -1)
                {
                    if (value != null)
                        throw new ArgumentOutOfRangeException("SelectedItem", "Field \"" + Name + "\" does not contain the selected item.");
                }
                
				isUnlistedValue = false;
				SelectedIndex = index;
			}
		}
		/// <summary>
		/// Gets or sets the value of the selected item.
		/// </summary>
		public string SelectedValue
		{
			get
			{
				if (isUnlistedValue)
					return Value == null ? "" : Value.ToString();
				else
					return selectedIndex == -1 ? null : itemCollection[selectedIndex].Value;

			}
			set
			{
				// Read-only fields ignore writes silently; ApplyXfdfField lifts the flag around
				// its own write.
				if(ReadOnly)
					return;

				if (value == null)
				{
					isUnlistedValue = false;
					InternalSelectedIndex = -1;
					return;
				}

				bool itemFound = false;
				// Values may repeat, so the first item with a matching value is selected.
				for (int i = 0; i < itemCollection.Count; i++)
					if (itemCollection[i].Value == value)
					{
						SelectedIndex = i;
						itemFound = true;
						break;
					}

				if (!itemFound)
				{
					// Runs before SetFieldValue, so the null it writes is replaced by the unlisted
					// value.
					InternalSelectedIndex = -1;
					// Non-editable fields drop an unmatched value and only clear the selection.
					if (edit)
					{
						isUnlistedValue = true;
						base.SetFieldValue(value);
					}
				}
			}
		}
		#endregion

		#region Methods

		protected internal void PopulateField()
		{
			PDFDictionary fieldDictionary = FieldObject.Dictionary;
			string selectedValue = fieldDictionary.GetText("/V", null);

			// Bit 19, value 0x40000, marks the field as editable.
			edit = (Flags & 0x40000) == 0x40000;
			// Loading mode is on while the items are added back from /Opt and switched off at the
			// end.
			itemCollection.IsLoading = true;
			// Initialize the items array
			PDFArray optArray = fieldDictionary.GetArray("/Opt", null);
			if (optArray != null)
			{
				for (int i = 0; i < optArray.Length; i++)
				{
					PDFListItem item = null;
					PDFArray arrItem = optArray.GetItem(i) as PDFArray;
					if (arrItem != null)
					{
						// This is a [display_value export_value] array
						string displayValue = null;
						string exportValue = null;

						// Export value
						PDFString export = arrItem.GetItem(0) as PDFString;
						// Element 0 is read into displayValue and element 1 into exportValue.
						if (export != null)
							displayValue = export.Value;

						// Display value
						PDFString display = arrItem.GetItem(1) as PDFString;
						if (display != null)
							exportValue = display.Value;

						// In the off-chance one and not the other is null...
						if (displayValue == null)
							displayValue = exportValue;

						// In the off-chance both export and display values are null...
						if (exportValue == null)
							exportValue = displayValue;

						// To avoid empty entries
						if (displayValue != null && exportValue != null)
							item = new PDFListItem(exportValue, displayValue);
					}
					else
					{
						// The entry is just a value (as a string).
						PDFString sItem = optArray.GetItem(i) as PDFString;
						if (sItem != null)
						{
							item = new PDFListItem(sItem.Value, sItem.Value);
							arrItem = new PDFArray();
							arrItem.Add(new PDFString(sItem.Value));
							arrItem.Add(new PDFString(sItem.Value));
							// Plain string entries are rewritten in /Opt as two-element arrays so
							// every entry has one shape.
							optArray[i] = arrItem;
						}
					}

					// Make sure you add a non-empty item
					if (item != null)
					{
						itemCollection.Add(item);
						// selectedIndex is assigned directly so the field value and appearances
						// are not rewritten during loading; with duplicate values the last match
						// wins.
						if (item.Value == selectedValue)
							selectedIndex = itemCollection.Count - 1;
					}
				}
			}
			itemCollection.IsLoading = false;
			isUnlistedValue = edit && selectedIndex == -1 && selectedValue != null;
		}

		protected override void SetFieldValue(object value)
		{
			if (value == null)
			{
				InternalSelectedIndex = -1;
				return;
			}
			// An int is taken as an index and a string as an item value; the index is not
			// range-checked here.
			if (value is int)
			{
				InternalSelectedIndex = (int)value;
			}
			else
			{
				SelectedValue = value.ToString();
			}
		}

		#endregion

		#region Internal methods
		internal override void ApplyXfdfField(XFDFField xfdfField)
		{
			bool readOnly = ReadOnly;
			ReadOnly = false;
			SelectedValue = xfdfField.Value;
			ReadOnly = readOnly;
		}
		#endregion
	}
}
