/*
 * Keeps each column's TreeList back-reference in step with its membership in the collection.
 * Inserted and replacing columns get the collection's TreeList, while replaced and removed columns
 * are given null.
 */
using System.Collections.ObjectModel;

namespace GARSALIX.Components.WinForms
{
    internal class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private TreeList treeList;

        public TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = treeList;
        }

        protected override void SetItem(int index, TreeListColumn item)
        {
            // The old column is read before base.SetItem overwrites its slot.
            TreeListColumn oldItem = Items[index];
            oldItem.TreeList = null;
            base.SetItem(index, item);
            item.TreeList = treeList;
        }

        protected override void RemoveItem(int index)
        {
            TreeListColumn item = Items[index];
            item.TreeList = null;
            base.RemoveItem(index);
        }
    }
}
