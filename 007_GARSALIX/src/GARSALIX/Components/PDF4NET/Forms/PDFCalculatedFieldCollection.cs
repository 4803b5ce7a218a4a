using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;


namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents a set of form fields calculated by a set of JavaScript functions.
	/// </summary>
	public class PDFCalculatedFieldCollection : PDFCollection<PDFField, PDFForm>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFCalculatedFieldCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent form being default scope.</param>
		internal PDFCalculatedFieldCollection(PDFForm parent) : base(parent)
		{
			// Creates an empty /CO array on the form dictionary if it has none, so the mutators
			// below can expect it to be there.
			if(parent != null)
			{
				PDFArray calculatedFieldsArray = parent.FormObject.Dictionary.GetArray("/CO", null);
				if(calculatedFieldsArray == null)
				{
					calculatedFieldsArray = new PDFArray();
					parent.FormObject.Dictionary.SetArray("/CO", calculatedFieldsArray);
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Inserts this field as an element into the <see cref="PDFCalculatedFieldCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="newItem">The object to insert.</param>
		protected override void InsertItem(int index, PDFField newItem)
		{
			// Adding a field that is already in the list does nothing, so /CO never gets the same
			// field object twice.
			if(this.IndexOf(newItem) == -1)
			{
				base.InsertItem(index, newItem);

				// /CO is looked up again on every change because it may have been removed, for
				// example by ClearItems.
				PDFArray calculatedFieldsArray = parent.FormObject.Dictionary.GetArray("/CO", null);
				if(calculatedFieldsArray == null)
				{
					calculatedFieldsArray = new PDFArray();
					parent.FormObject.Dictionary.SetArray("/CO", calculatedFieldsArray);
				}

				// The index is capped at the array length so that a /CO array shorter than the
				// list is appended to instead of failing.
				if(index > calculatedFieldsArray.Length) index = calculatedFieldsArray.Length;
				calculatedFieldsArray.Insert(index, newItem.FieldObject);
			}
		}
		/// <summary>
		/// Replaces the field at the specified index with the specified field.
		/// </summary>
		/// <param name="index">The zero-based index of the field to replace.</param>
		/// <param name="newItem">The new value for the field.</param>
		protected override void SetItem(int index, PDFField newItem)
		{
			PDFField oldField = this.Items[index];

			base.SetItem(index, newItem);

			PDFArray calculatedFieldsArray = parent.FormObject.Dictionary.GetArray("/CO", null);
			if(calculatedFieldsArray == null)
			{
				calculatedFieldsArray = new PDFArray();
				parent.FormObject.Dictionary.SetArray("/CO", calculatedFieldsArray);
			}

			// The replaced field's object is overwritten in place; the list and /CO must have the
			// same order for the index to match.
			calculatedFieldsArray[index] = newItem.FieldObject;
		}
		/// <summary>
		/// Removes the field at the specified index from the <see cref="PDFCalculatedFieldCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the field to remove.</param>
		protected override void RemoveItem(int index)
		{
			PDFField f = this.Items[index];

			base.RemoveItem(index);

			PDFArray calculatedFieldsArray = parent.FormObject.Dictionary.GetArray("/CO", null);
			// No null check here: this relies on /CO still existing and matching the list at this
			// index.
			calculatedFieldsArray.RemoveAt(index);
		}
		/// <summary>
		/// Removes all elements from the <see cref="PDFCalculatedFieldCollection"/>.
		/// </summary>
		protected override void ClearItems()
		{
			// The whole /CO entry is dropped rather than emptied; the next insert or set creates
			// it again.
			parent.FormObject.Dictionary.RemoveItem("/CO");

			base.ClearItems();
		}

		#endregion
	}
}
