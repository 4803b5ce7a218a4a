/*
 * Keeps the list of replies to one annotation and keeps each reply's InReplyTo link pointing at
 * the owning annotation held in base.parent. Insert and replace set that link, while replace,
 * remove and clear reset the old item's link to null. Each change then raises CollectionChanged
 * with the change type and the old and new items. The IndexOf and InReplyTo checks stop this
 * collection and the InReplyTo setter, which adds the reply back here, from calling each other
 * without end.
 */
using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
	public class PDFAnnotationReplyCollection : PDFCollection<PDFMarkupAnnotation, PDFAnnotation>
	{
		internal PDFAnnotationReplyCollection(PDFAnnotation parent) : base(parent)
		{
		}

		internal event EventHandler<PDFCollectionChangedEventArgs<PDFMarkupAnnotation>> CollectionChanged;

		/// <summary>
		/// Also reached from the InReplyTo setter's Replies.Add. On that second pass the item is
		/// already linked, so no InReplyTo is set again, but the Add event is still raised.
		/// </summary>
		protected override void InsertItem(int index, PDFMarkupAnnotation newItem)
		{
			if (IndexOf(newItem) == -1)
			{
				base.InsertItem(index, newItem);
			}
			if (newItem.InReplyTo != base.parent)
			{
				newItem.InReplyTo = base.parent;
			}
			RaiseCollectionChanged(new PDFCollectionChangedEventArgs<PDFMarkupAnnotation>(ChangeType.Add, null, newItem));
		}

		protected override void SetItem(int index, PDFMarkupAnnotation newItem)
		{
			PDFMarkupAnnotation oldItem = base.Items[index];
			if (IndexOf(newItem) == -1)
			{
				base.SetItem(index, newItem);
			}
			if (newItem.InReplyTo != base.parent)
			{
				newItem.InReplyTo = base.parent;
			}
			oldItem.InReplyTo = null;
			RaiseCollectionChanged(new PDFCollectionChangedEventArgs<PDFMarkupAnnotation>(ChangeType.Replace, oldItem, newItem));
		}

		protected override void RemoveItem(int index)
		{
			PDFMarkupAnnotation oldItem = base.Items[index];
			base.RemoveItem(index);
			oldItem.InReplyTo = null;
			RaiseCollectionChanged(new PDFCollectionChangedEventArgs<PDFMarkupAnnotation>(ChangeType.Remove, oldItem, null));
		}

		protected override void ClearItems()
		{
			foreach (PDFMarkupAnnotation item in this)
			{
				item.InReplyTo = null;
			}
			base.ClearItems();
			RaiseCollectionChanged(new PDFCollectionChangedEventArgs<PDFMarkupAnnotation>(ChangeType.Clear, null, null));
		}

		internal void RaiseCollectionChanged(PDFCollectionChangedEventArgs<PDFMarkupAnnotation> e)
		{
			if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, e);
			}
		}
	}
}
