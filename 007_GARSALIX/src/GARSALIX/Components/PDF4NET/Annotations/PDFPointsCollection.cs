using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// A collection of points.
	/// </summary>
	public class PDFPointsCollection : PDFCollection<double[], PDFAnnotation>
	{
		private EventHandler collectionChanged;

		internal PDFPointsCollection(PDFAnnotation parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Occurs when the collection changes.
		/// </summary>
		public new event EventHandler CollectionChanged
		{
			// The add and remove accessors swap the delegate with a compare-exchange loop,
			// retrying until no other thread changed it in between, so concurrent subscriptions
			// are not lost.
			add
			{
				EventHandler handler = this.collectionChanged;
				EventHandler comparand;
				do
				{
					comparand = handler;
					var value1 = (EventHandler)Delegate.Combine(comparand, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.collectionChanged, value1, comparand);
				} while (handler != comparand);
			}

			remove
			{
				EventHandler handler = this.collectionChanged;
				EventHandler comparand;
				do
				{
					comparand = handler;
					var value1 = (EventHandler)Delegate.Remove(comparand, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.collectionChanged, value1, comparand);
				} while (handler != comparand);
			}
		}

		/// <summary>
		/// Inserts an element into the <see cref="PDFCollection&lt;T, T0&gt;"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="newItem"/> should be inserted.</param>
		/// <param name="newItem">The <see cref="object"/> to insert.</param>
		protected override void InsertItem(int index, double[] newItem)
		{
			// Every change raises CollectionChanged after the base update, with null event args.
			base.InsertItem(index, newItem);

			if (this.collectionChanged != null)
				this.collectionChanged(this, null);
		}

		/// <summary>
		/// Replaces the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to replace.</param>
		/// <param name="newItem">The new value.</param>
		protected override void SetItem(int index, double[] newItem)
		{
			base.SetItem(index, newItem);

			if (this.collectionChanged != null)
				this.collectionChanged(this, null);
		}

		/// <summary>
		/// Removes the element at the specified index of the <see cref="PDFCollection&lt;T, T0&gt;"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);

			if (this.collectionChanged != null)
				this.collectionChanged(this, null);
		}

		/// <summary>
		/// Removes all elements from the <see cref="PDFCollection&lt;T, T0&gt;"/>.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();

			if (this.collectionChanged != null)
				this.collectionChanged(this, null);
		}
	}

}
