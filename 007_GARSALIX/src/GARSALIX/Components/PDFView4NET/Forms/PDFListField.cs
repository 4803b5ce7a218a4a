/*
 * Holds the options and selection of a choice field and keeps them in step with its dictionary:
 * /Opt supplies the items, /V the value and /I the selected index. PopulateField loads these once.
 * The SelectedIndex, SelectedItem and SelectedValue setters all go through SetSelectedIndex, which
 * passes the chosen item's value to the base field and asks every widget to redraw. An editable
 * field can also hold a value that matches no item, tracked by isUnlistedValue.
 * PDFDropDownListField builds or loads a combo box dictionary and maps its flag bits, including
 * those from FDF imports, onto properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using GARSALIX.Components.PDFView4NET.Annotations;
using PdfFormInternals;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents a combo box or list field. 
	/// </summary>
	public abstract class PDFListField : PDFField
	{
		internal PDFListItemCollection itemCollection;
		/// <summary>
		/// selectedIndex is -1 when nothing is selected. isUnlistedValue marks a value outside the
		/// item list, and edit mirrors the Edit flag bit.
		/// </summary>
		protected int selectedIndex = -1;
		protected bool isUnlistedValue;
		protected bool edit = false;

		internal PDFListField(string fieldName) : base(fieldName)
		{
			edit = false;
			isUnlistedValue = false;
			itemCollection = new PDFListItemCollection(this);
		}

		/// <summary>
		/// Gets the collection of list items. 
		/// </summary>
		public PDFListItemCollection Items { get { return itemCollection; } }
		/// <summary>
		/// Gets or sets whether the options are sorted.
		/// </summary>
		public bool Sort
		{
			get
			{
				int flags = Flags;
				return (flags & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort;
			}
			set
			{
				// A read-modify-write of Flags, so the other bits are kept.
				int flags = Flags;
				if (value)
					flags = flags | (int)PDFFormFlags.Sort;
				else
					flags = flags & ~(int)PDFFormFlags.Sort;
				Flags = flags;
			}
		}
		/// <summary>
		/// Gets or sets whether the field value is committed when the selected choice changes.
		/// </summary>
		public bool CommitOnSelChange
		{
			get
			{
				int flags = Flags;
				return (flags & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange;
			}
			set
			{
				int flags = Flags;
				if (value)
					flags = flags | (int)PDFFormFlags.CommitOnSelChange;
				else
					flags = flags & ~(int)PDFFormFlags.CommitOnSelChange;
				Flags = flags;
			}
		}
		/// <summary>
		/// Gets or sets the index of the selected item. 
		/// </summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				// The valid range is -1 to Count - 1; with three items, a value of 3 throws.
				if (value < -1 || value >= itemCollection.Count)
					throw new ArgumentOutOfRangeException("SelectedIndex", value, "SelectedIndex can not be lower than -1 or greater than or equal to Items.Count");

				isUnlistedValue = false;
				SetSelectedIndex(value);
				// /I is rewritten even when the index is unchanged, since SetSelectedIndex skips
				// only its own work.
				if (selectedIndex >= 0)
				{
					double[] ints = { selectedIndex };
					PdfArray iArray = new PdfArray(ints);
					PdfStreamObject @field = this.GetPdfObject();
					@field.GetDictionary().SetArray("/I", iArray);
				}
				else
				{
					PdfStreamObject @field = this.GetPdfObject();
					@field.GetDictionary().Remove("/I");
				}
			}
		}

		private void SetSelectedIndex(int value)
		{
			if (selectedIndex != value)
			{
				selectedIndex = value;
				// Calls the base class SetFieldValue, not this class's override, which would route
				// back here.
				base.SetFieldValue(selectedIndex != -1 ? SelectedItem.Value : null);
				for (int i = 0; i < this.Widgets.Count; i++)
					this.Widgets[i].NotifyPropertyChanged("Appearance", true);
			}
		}

		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		public PDFListItem SelectedItem
		{
			get { return (selectedIndex == -1) ? null : itemCollection[selectedIndex]; }
			set
			{
				// A null item gives index -1 and clears the selection; a non-null item that is not
				// in the collection throws.
				int index = itemCollection.IndexOf(value);
				if (index == -1 && value != null)
					throw new ArgumentOutOfRangeException("SelectedItem", string.Format("Field \"{0}\" does not contain the selected item.", this.Name));
				isUnlistedValue = false;
				SelectedIndex = index;
			}
		}
		/// <summary>
		/// Gets or sets the value of the selected item.
		/// </summary>
		/// <exception cref="T:System.ArgumentException" accessor="set">Thrown when value is not found and Edit property is not enabled.</exception>
		public string SelectedValue
		{
			get
			{
				// For an unlisted value, the stored field value is returned, or "" when it is
				// null.
				if (isUnlistedValue) return Value == null ? "" : Value.ToString();
				return (selectedIndex == -1) ? null : itemCollection[selectedIndex].Value;
			}
			set
			{
				// Writes to a read-only field are silently ignored; the import methods lift
				// ReadOnly around their calls.
				if (!this.ReadOnly)
				{
					if (value == null)
					{
						isUnlistedValue = false;
						SelectedIndex = -1;
						return;
					}
					bool flag = false;
					// When values repeat, the first item with an equal value wins.
					for (int i = 0; i < itemCollection.Count; i++)
						if (itemCollection[i].Value == value)
						{
							SelectedIndex = i;
							flag = true;
							break;
						}
					// No match clears the selection. Only an editable field then stores the raw
					// text, and isUnlistedValue is set after SelectedIndex has reset it.
					if (!flag)
					{
						SelectedIndex = -1;
						if (edit)
						{
							isUnlistedValue = true;
							base.SetFieldValue(value);
						}
					}
				}
			}
		}

		#region Protected/Internal Methods
		/// <summary>
		/// Populates the Items property.
		/// </summary>
		protected internal void PopulateField()
		{
			PdfDictionary fieldDic = this.GetPdfObject().GetDictionary();

			string fieldValue = fieldDic.GetObjectText("/V", null);
			// This is the same bit the drop-down's Edit property reads.
			edit = (Flags & (1 << 18)) == (1 << 18);
			// Sync is suppressed while items are added and switched back on afterwards.
			this.itemCollection.SetSuppressSync(true);
			PdfArray optArray = fieldDic.GetArray("/Opt", null);
			if (optArray != null)
			{
				for (int i = 0; i < optArray.Length; i++)
				{
					PDFListItem item = null;
					// A pair array gives the text from its first entry and the value from its
					// second. If one entry is not a string, it copies the other, and pairs with
					// neither are skipped.
					PdfArray pairValue = optArray.GetItem(i) as PdfArray;
					if (pairValue != null)
					{
						string itemText = null;
						string itemValue = null;
						PdfString itemName = pairValue.GetItem(0) as PdfString;
						if (itemName != null) itemText = itemName.Value;
						PdfString itemValueString = pairValue.GetItem(1) as PdfString;
						if (itemValueString != null) itemValue = itemValueString.Value;
						if (itemText == null) itemText = itemValue;
						if (itemValue == null) itemValue = itemText;
						if ((itemText != null) && (itemValue != null))
							item = new PDFListItem(itemValue, itemText);
					}
					else
					{
						// A plain string becomes an item with matching text and value, and is
						// written back into /Opt as a two-string pair.
						PdfString itemValueGroup = optArray.GetItem(i) as PdfString;
						if (itemValueGroup != null)
						{
							item = new PDFListItem(itemValueGroup.Value, itemValueGroup.Value);
							pairValue = new PdfArray();
							pairValue.Add(new PdfString(itemValueGroup.Value));
							pairValue.Add(new PdfString(itemValueGroup.Value));
							optArray[i] = pairValue;
						}
					}
					if (item != null)
					{
						itemCollection.Add(item);
						// The last item whose value equals /V becomes selected.
						if (item.Value == fieldValue)
							selectedIndex = itemCollection.Count - 1;
					}
				}
			}
			itemCollection.SetSuppressSync(false);

			// A non-empty /I overrides that match with its first index.
			PdfArray selectedIndexes = fieldDic.GetArray("/I", null);
			if ((selectedIndexes != null) && (selectedIndexes.Length > 0))
				selectedIndex = selectedIndexes.GetInt(0);
			// An editable field whose /V matched no item keeps that value as unlisted.
			if (edit && selectedIndex == -1 && fieldValue != null)
				isUnlistedValue = true;
		}

		/// <summary>
		/// Sets the field value.
		/// </summary>
		/// <param name="value">The new field value which can be a Int32 value or a string value.</param>
		protected override void SetFieldValue(object value)
		{
			// Null clears the selection. An Int32 selects by index without the range check or /I
			// update done by SelectedIndex. Anything else goes through SelectedValue as text,
			// which ignores read-only fields.
			if (value == null)
			{
				SetSelectedIndex(-1);
				return;
			}
			if (value is Int32)
			{
				SetSelectedIndex((int)value);
				return;
			}
			this.SelectedValue = value.ToString();
		}

		internal override void ImportFromXfdf(XFDFField xfdfField)
		{
			// ReadOnly is lifted around the assignment, because SelectedValue otherwise ignores
			// writes, and then restored.
			bool oldReadOnly = ReadOnly;
			ReadOnly = false;
			SelectedValue = xfdfField.Value;
			ReadOnly = oldReadOnly;
		}
		#endregion
	}

	/// <summary>
	/// Represents a choice in a combo box.
	/// </summary>
	public class PDFDropDownListField : PDFListField
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFDropDownListField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		public PDFDropDownListField(string name)
			: base(name)
		{
			// Builds a new dictionary for a choice field flagged as a combo box: a printable
			// widget with a zero rectangle, the given title, and an empty /Opt.
			this.ValidateName(name);
			Type = PDFFieldType.DropDownList;
			PdfDictionary primDictionary = this.GetPdfObject().GetDictionary();
			primDictionary.SetName("/FT", "/Ch");
			primDictionary.SetName("/Type", "/Annot");
			primDictionary.SetInt("/Ff", (int)PDFFormFlags.Combo);
			primDictionary.SetName("/Subtype", "/Widget");
			double[] rectValue = { 0, 0, 0, 0 };
			PdfArray rectArray = new PdfArray(rectValue);
			primDictionary.SetArray("/Rect", rectArray);
			primDictionary.SetInt("/F", (int)PDFAnnotationFlags.Print);
			primDictionary.SetString("/T", name);
			primDictionary.SetArray("/Opt", new PdfArray());
			this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
			// Widgets exist only after LoadWidgets, so the first widget is styled afterwards:
			// Helvetica 10, black text on white, with a 1-unit solid black border.
			LoadWidgets();
			Widgets[0].Font = new PDFFont(PDFFontFace.Helvetica, 10.0);
			Widgets[0].TextColor = new PDFRgbColor(0, 0, 0);
			Widgets[0].BackColor = new PDFRgbColor(255, 255, 255);
			Widgets[0].BorderWidth = 1;
			Widgets[0].BorderStyle = PDFBorderStyle.Solid;
			Widgets[0].BorderColor = new PDFRgbColor(0, 0, 0);
		}
		internal PDFDropDownListField(string name, PdfStreamObject pdfFormField, bool isImportOrClone)
			: base(name)
		{
			Type = PDFFieldType.DropDownList;
			// /Opt is created when missing so that PopulateField always finds an array.
			PdfArray valueArray = pdfFormField.GetDictionary().GetArray("/Opt", null);
			if (valueArray == null)
			{
				valueArray = new PdfArray();
				pdfFormField.GetDictionary().SetArray("/Opt", valueArray);
			}
			this.LoadPdfObject(pdfFormField);
			// An import or clone takes the given name and rebuilds the field hierarchy before the
			// items and widgets load.
			if (isImportOrClone)
			{
				this.name = name;
				this.SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
			}
			PopulateField();
			LoadWidgets();
		}
		/// <summary>
		/// Gets or sets whether the combo box is editable.
		/// </summary>
		public bool Edit
		{
			get
			{
				int flags = Flags;
				return (flags & (1 << 18)) == (1 << 18);
			}
			set
			{
				int flags = Flags;
				if (value) flags = flags | (1 << 18);
				else flags = flags & ~(1 << 18);
				Flags = flags;
				// Rereads the flag so that the edit field used by SelectedValue matches it.
				edit = Edit;
			}
		}
		/// <summary>
		/// Gets or sets whether spell checking should be performed on the editable combo box text.
		/// </summary>
		public bool CheckSpelling
		{
			get
			{
				int flags = Flags;
				// CheckSpelling is the inverse of the DontSpellCheck bit.
				return !((flags & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck);
			}
			set
			{
				int flags = Flags;
				if (value)
					flags = flags & ~(int)PDFFormFlags.DontSpellCheck;
				else
					flags = flags | (int)PDFFormFlags.DontSpellCheck;
				Flags = flags;
			}
		}

		internal override void ImportFromFdf(FDFField fdfField)
		{
			bool oldReadOnly = ReadOnly;
			// ReadOnly is lifted so that SelectedValue accepts the imported value, then restored.
			ReadOnly = false;
			this.SelectedValue = fdfField.Value;
			ReadOnly = oldReadOnly;

			base.ImportFromFdf(fdfField);

			// A value of long.MaxValue from GetLeft, GetTop or GetRight is treated as absent. A
			// GetLeft value sets all four flags outright and ends the import. Otherwise GetTop
			// bits turn flags on, then GetRight bits turn them off, so a bit present in both ends
			// up cleared.
			if (fdfField.GetLeft() != long.MaxValue)
			{
				Edit = (fdfField.GetLeft() & (1L << 18)) == (1L << 18) ? true : false;
				Sort = (fdfField.GetLeft() & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort ? true : false;
				CheckSpelling = (fdfField.GetLeft() & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck ? false : true;
				CommitOnSelChange = (fdfField.GetLeft() & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange ? true : false;
				return;
			}
			else if (fdfField.GetTop() != Int64.MaxValue)
			{
				if ((fdfField.GetTop() & (1L << 18)) == (1L << 18)) Edit = true;
				if ((fdfField.GetTop() & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort) Sort = true;
				if ((fdfField.GetTop() & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck) CheckSpelling = false;
				if ((fdfField.GetTop() & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange) CommitOnSelChange = true;
			}
			if (fdfField.GetRight() != Int64.MaxValue)
			{
				if ((fdfField.GetRight() & (1L << 18)) == (1L << 18)) Edit = false;
				if ((fdfField.GetRight() & (int)PDFFormFlags.Sort) == (int)PDFFormFlags.Sort) Sort = false;
				if ((fdfField.GetRight() & (int)PDFFormFlags.DontSpellCheck) == (int)PDFFormFlags.DontSpellCheck) CheckSpelling = true;
				if ((fdfField.GetRight() & (int)PDFFormFlags.CommitOnSelChange) == (int)PDFFormFlags.CommitOnSelChange) CommitOnSelChange = false;
			}
		}
	}
}
