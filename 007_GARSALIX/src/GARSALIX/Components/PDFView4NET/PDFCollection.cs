/*
 * Base collection that keeps a reference to its owning parent and adds MoveItem on top of
 * Collection<T>.
 */
using GARSALIX.Components.PDFView4NET.Actions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace GARSALIX.Components.PDFView4NET
{
	public class PDFCollection<T, K> : Collection<T>
	{
		protected bool isItemMoving;
		protected K parent;
		internal K Parent
		{
			get
			{
				return this.parent;
			}
		}
		public PDFCollection(K parent)
		{
			this.parent = parent;
		}
		protected override void InsertItem(int index, T newItem)
		{
			base.InsertItem(index, newItem);
		}
		protected override void SetItem(int index, T newItem)
		{
			base.SetItem(index, newItem);
		}
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}
		protected override void ClearItems()
		{
			base.ClearItems();
		}
		public virtual bool MoveItem(T item, int step)
		{
			int num = base.IndexOf(item);
			// Fails for a missing item, a zero step or a target outside the list. In [a,b,c],
			// moving a by 2 gives [b,c,a], while moving c by 1 returns false.
			if (num == -1 || step == 0 || (num + step < 0 && step < 0) || (num + step >= this.Count && step > 0))
			{
				return false;
			}
			// isItemMoving is true only while the Remove and Insert pair runs; both go through the
			// overridable RemoveItem and InsertItem.
			this.isItemMoving = true;
			base.Remove(item);
			base.Insert(num + step, item);
			this.isItemMoving = false;
			return true;
		}
	}
}
