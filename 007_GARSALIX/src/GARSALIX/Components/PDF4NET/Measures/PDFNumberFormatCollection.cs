using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Measures;


namespace GARSALIX.Components.PDF4NET.Measures
{
	/// <summary>
	/// Defines the PDFNumberFormatCollection class that represents a collection of PDFNumberFormat instances.
	/// </summary>
	/// <remarks>
	/// Super class: Collection("").
	/// </remarks>
	public class PDFNumberFormatCollection : Collection<PDFNumberFormat>
	{
		PDFArray cosNumberFormats;

		/// <summary>
		/// Instantiates a new instance of the PDFNumberFormatCollection class.
		/// </summary>
		public PDFNumberFormatCollection()
		{
			cosNumberFormats = new PDFArray();
		}

		/// <summary>
		/// Instantiates a new instance of the PDFNumberFormatCollection class.
		/// </summary>
		internal PDFNumberFormatCollection(PDFArray cosNumberFormats)
		{
			this.cosNumberFormats = cosNumberFormats;
			// Items are appended in array order; non-dictionary entries are skipped.
			for (int i = 0; i < cosNumberFormats.Length; i++)
			{
				PDFDictionary item = cosNumberFormats[i] as PDFDictionary;
				if (item != null)
				{
					PDFNumberFormat viewport = new PDFNumberFormat(item);
					// Calls the base insert to skip the override, which would otherwise re-insert
					// entries already in the array.
					base.InsertItem(this.Count, viewport);
				}
			}
		}

		internal PDFArray CosNumberFormats
		{
			get
			{
				return cosNumberFormats;
			}
		}

		/// <summary>
		/// Inserts an item to the collection at the specified location.
		/// </summary>
		/// <param name="index">The intger value specifying the location where to insert the new item.</param>
		/// <param name="numberFormat">The PDFNumberForma instance to be inserted in collection.</param>
		protected override void InsertItem(int index, PDFNumberFormat numberFormat)
		{
			base.InsertItem(index, numberFormat);
			// The dictionary is added only if missing, so the same format is not stored twice in
			// the array.
			if (this.cosNumberFormats.IndexOf(numberFormat.CosNumberFormat) == -1)
				this.cosNumberFormats.Insert(index, numberFormat.CosNumberFormat);
		}

		/// <summary>
		/// Replaces an item in the collection at the specified location.
		/// </summary>
		/// <param name="index">The intger value specifying the location where to replace the item.</param>
		/// <param name="viewport">The PDFNumberForma instance to be replaced in collection.</param>
		protected override void SetItem(int index, PDFNumberFormat viewport)
		{
			// The stored array replaces the old dictionary at its position with the new one.
			PDFNumberFormat old = this[index];
			base.SetItem(index, viewport);
			int cosIndex = this.cosNumberFormats.IndexOf(old.CosNumberFormat);
			if (cosIndex != -1)
			{
				this.cosNumberFormats.Remove(old.CosNumberFormat);
				this.cosNumberFormats.Insert(cosIndex, viewport.CosNumberFormat);
			}
		}

		/// <summary>
		/// Removes an item from the collection at the specified location.
		/// </summary>
		/// <param name="index">The intger value specifying the location of the item to remove.</param>
		protected override void RemoveItem(int index)
		{
			PDFNumberFormat removed = this[index];
			base.RemoveItem(index);
			// Removed by identity after the base removal; it relies on the dictionary being
			// present in the array.
			this.cosNumberFormats.Remove(removed.CosNumberFormat);
		}

		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			// Clears the stored array as well so both lists end empty.
			this.cosNumberFormats.Clear();
		}
	}
}
