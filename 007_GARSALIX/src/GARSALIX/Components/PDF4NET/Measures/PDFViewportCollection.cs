using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Measures;

namespace GARSALIX.Components.PDF4NET.Measures
{
	/// <summary>
	/// Defines the PDFViewportCollection class that represents a collection of PDFViewport instances, to specify a rectangular viewports on a page.
	/// </summary>
	/// <remarks>
	/// Super class: Collection("").
	/// </remarks>
	public class PDFViewportCollection : Collection<PDFViewport>
	{
		private PDFArray cosViewports;

		/// <summary>
		/// Instantiates a new instance of the PDFViewportCollection class.
		/// </summary>
		public PDFViewportCollection()
		{
			cosViewports = new PDFArray();
		}

		/// <summary>
		/// Instantiates a new instance of the PDFViewportCollection class.
		/// </summary>
		internal PDFViewportCollection(PDFArray cosViewports)
		{
			this.cosViewports = cosViewports; 
			for (int i = 0; i < cosViewports.Length; i++)
			{
				// Entries may be direct dictionaries or wrapping objects; both are unwrapped.
				PDFDictionary cosViewport = cosViewports[i] as PDFDictionary;
				if (cosViewport == null)
				{
					PDFCosObject tmpCoSObj2 = cosViewports[i] as PDFCosObject;
					if (tmpCoSObj2 != null) cosViewport = tmpCoSObj2.Dictionary;
				}
				if (cosViewport != null)
				{
					PDFViewport viewport = new PDFViewport(cosViewport);
					// The base insert avoids the override re-adding entries already present in the
					// array.
					base.InsertItem(this.Count, viewport);
				}
			}
		}

		internal PDFArray CosViewports
		{
			get
			{
				return cosViewports;
			}
		}

		/// <summary>
		/// Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The intger value specifying the location where to insert the new item.</param>
		/// <param name="newViewport">The PDFViewport instance to be inserted in collection.</param>
		protected override void InsertItem(int index, PDFViewport newViewport)
		{
			base.InsertItem(index, newViewport);
			// The dictionary is added only if missing, keeping the array free of duplicates of
			// this viewport.
			if (this.cosViewports.IndexOf(newViewport.CosViewport) == -1)
				this.cosViewports.Insert(index, newViewport.CosViewport);
		}

		/// <summary>
		/// Replaces an item in the collection at the specified location.
		/// </summary>
		/// <param name="index">The intger value specifying the location where to replace the item.</param>
		/// <param name="viewport">The PDFViewport instance to be replaced in collection.</param>
		protected override void SetItem(int index, PDFViewport viewport)
		{
			// The stored array is updated on replace so it holds the new viewport's dictionary.
			PDFViewport replaced = this[index];
			base.SetItem(index, viewport); 
			this.cosViewports.Remove(replaced.CosViewport);
			this.cosViewports.Insert(index, viewport.CosViewport);
		}

		/// <summary>
		/// Removes an item from the collection at the specified location.
		/// </summary>
		/// <param name="index">The intger value specifying the location of the item to remove.</param>
		protected override void RemoveItem(int index)
		{
			PDFViewport removed = this[index];
			base.RemoveItem(index);
			// Removing by identity keeps the array aligned with the collection.
			this.cosViewports.Remove(removed.CosViewport);
		}

		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			// The stored array is emptied too, so the page keeps no viewports.
			this.cosViewports.Clear(); 
		}
	}
}
