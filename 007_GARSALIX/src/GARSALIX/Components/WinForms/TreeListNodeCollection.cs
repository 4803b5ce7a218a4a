/*
 * Child list of a TreeListNode. It sets each inserted node's ParentNode to the owning node and its
 * TreeList to the collection's current TreeList, and clears ParentNode on nodes that are replaced
 * or removed. ClearItems first clears each node's own children, which recurses through the whole
 * subtree, and then empties this list.
 */
using System.Collections.ObjectModel;

namespace GARSALIX.Components.WinForms
{
    /// <summary>
    /// Represents a collection of TreeListNode objects.
    /// </summary>
	internal class TreeListNodeCollection : Collection<TreeListNode>
	{
		private TreeListNode parentNode;
		/// <summary>
		/// This field is set through TreeListNode.TreeList, and until then nodes inserted here are
		/// given a null TreeList.
		/// </summary>
		private TreeList treeList;

		/// <summary>
		/// Initializes a new instance of the TreeListNodeCollection class.
		/// </summary>
		/// <param name="parentNode"></param>
		public TreeListNodeCollection(TreeListNode parentNode)
		{
			this.parentNode = parentNode;
		}

		internal TreeList TreeList
		{
			set
			{
				this.treeList = value;
			}
		}

		protected override void InsertItem(int index, TreeListNode item)
		{
			base.InsertItem(index, item);
			item.ParentNode = parentNode;
			// Because TreeListNode's TreeList setter recurses, inserting a node that has children
			// attaches its whole subtree.
			item.TreeList = treeList;
		}

		protected override void SetItem(int index, TreeListNode item)
		{
			TreeListNode oldItem = Items[index];
			oldItem.ParentNode = null;
			base.SetItem(index, item);
			item.ParentNode = parentNode;
			item.TreeList = treeList;
		}

		protected override void RemoveItem(int index)
		{
			TreeListNode item = Items[index];
			item.ParentNode = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (TreeListNode node in Items)
				node.Nodes.Clear();
			base.ClearItems();
		}
	}
}
