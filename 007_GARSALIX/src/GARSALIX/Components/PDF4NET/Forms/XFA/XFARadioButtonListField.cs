/*
 * Models a radio button group as a single field whose value is the CheckedValue of the selected
 * button. selectedIndex is the only selection state: the SelectedItem, SelectedValue and internal
 * value accessors all read or write it through the SelectedIndex setter. That setter keeps exactly
 * one button checked. Adding a button that is already checked to Items selects it through the
 * collection.
 */
using System;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA Radio button list field.</summary>
	public class XFARadioButtonListField : XFAField
	{
		//NON GETSET

		protected XFARadioButtonFieldCollection items;
		/// <summary>
		/// The value is -1 when no button is selected, and otherwise an index into items.
		/// </summary>
		protected int selectedIndex;

		internal XFARadioButtonListField()
		{
			items = new XFARadioButtonFieldCollection(this);
			selectedIndex = -1;
		}

		//GETSET PROPERTIES

		/// <summary>Gets the list items.</summary>
		public XFARadioButtonFieldCollection Items
		{
			get
			{
				return items;
			}
		}

		/// <summary>Gets or sets the selected item index.</summary>
		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// A read-only or protected group ignores the change silently, with no range check.
				if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
					return;

				if (value < -1 || value >= items.Count)
					throw new ArgumentOutOfRangeException("SelectedIndex", value, "The selected index is out of range.");

				// The old button is unchecked before the new one is checked, so at most one button
				// is checked at any time.
				if (selectedIndex != -1)
					items[selectedIndex].InternalCheckedState = XFACheckButtonState.Unchecked;
				selectedIndex = value;
				if (selectedIndex != -1)
					items[selectedIndex].InternalCheckedState = XFACheckButtonState.Checked;

				UpdateXmlNode();
				SynchronizeAcroFormField();
			}
		}

		/// <summary>Gets or sets the selected item.</summary>
		public XFARadioButtonField SelectedItem
		{
			get
			{
				if (selectedIndex != -1)
					return items[selectedIndex];
				return null;
			}
			set
			{
				// A button that is not in the collection, or null, gets index -1 and clears the
				// selection.
				SelectedIndex = items.IndexOfItem(value);
			}
		}

		/// <summary>Gets or sets the selected item value.</summary>
		public string SelectedValue
		{
			get
			{
				if (selectedIndex != -1)
					return items[selectedIndex].CheckedValue;
				return null;
			}

			set
			{
				if (value == null)
				{
					SelectedIndex = -1;
					return;
				}

				bool itemFound = false;
				// Only the button's value is trimmed, so " yes " matches "yes" but a value of "
				// yes" matches nothing. The first match wins, and no match clears the selection.
				for (int i = 0; i < items.Count; i++)
					if (items[i].CheckedValue.Trim() == value)
					{
						SelectedIndex = i;
						itemFound = true;
						break;
					}

				if (!itemFound)
					SelectedIndex = -1;
			}
		}

		/// <summary>
		/// The group keeps no separate value: a string is turned into a selection, and
		/// GetInternalValue rebuilds it from that selection.
		/// </summary>
		protected override void SetInternalValue(object internalValue)
		{
			if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
				return;
			if (internalValue is string || internalValue == null)
			{
				SelectedValue = internalValue != null ? internalValue.ToString() : null;
				return;
			}

			throw new ArgumentException("The field accepts only string values.", "Value");
		}

		protected override object GetInternalValue()
		{
			return SelectedValue;
		}

		/// <summary>
		/// Empty here, so the SelectedIndex setter's call changes no XML node for this class.
		/// </summary>
		protected override void UpdateXmlNode()
		{
		}

	}
}
