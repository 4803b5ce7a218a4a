/*
 * Represents one node of a TreeList: its child nodes, per-column data and rectangles keyed by
 * column index, a tag and an expanded flag. Setting TreeList passes the reference to the child
 * collection and to each direct child, whose own setters carry it further down. This way a whole
 * subtree joins a tree list at once. Changing IsExpanded makes the owning tree list recompute its
 * dimensions and redraw, because expanded nodes are the ones TreeListColumn measures.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GARSALIX.Components.WinForms
{
	/// <summary>
	/// Represents a node in a <see cref="TreeList"/> control.
	/// </summary>
	public class TreeListNode
	{
		#region Fields
		private TreeListNode parentNode;
		private TreeList treeList;
		private TreeListNodeCollection nodes;
		private Dictionary<int, object> columnData;
		private Dictionary<int, Rectangle> columnBounds;
		private object tag;
		private bool isExpanded;
		#endregion

		#region Constructor

		internal TreeListNode()
		{
			// The collection gets this node as its parent, so every node inserted into it receives
			// this node as ParentNode.
			nodes = new TreeListNodeCollection(this);
			columnData = new Dictionary<int, object>();
			columnBounds = new Dictionary<int, Rectangle>();
		}
		#endregion
		#region Internal Methods

		internal TreeListNode ParentNode
		{
			get
			{
				return parentNode;
			}
			set
			{
				parentNode = value;
			}
		}


		internal TreeList TreeList
		{
			set
			{
				treeList = value;
				nodes.TreeList = treeList;

				for (int i = 0; i < nodes.Count; i++)
					nodes[i].TreeList = treeList;
			}
		}

		internal TreeListNodeCollection Nodes
		{
			get
			{
				return nodes;
			}
		}

		internal Dictionary<int, object> ColumnData
		{
			get
			{
				return columnData;
			}
		}

		internal Dictionary<int, Rectangle> ColumnBounds
		{
			get
			{
				return columnBounds;
			}
		}

		internal object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}


		internal bool IsExpanded
		{
			get
			{
				return isExpanded;
			}
			set
			{
				// Setting the same value again causes no recompute or redraw.
				if (isExpanded != value)
				{
					isExpanded = value;
					// A node not attached to a tree list only records the flag.
					if (treeList != null)
					{
						treeList.UpdateDimensions();
						treeList.Redraw();
					}
				}
			}
		}

		#endregion
		
		internal string GetColumnText(int columnIndex)
		{
			// If no data was set for this column, or a stored null is found, the text
			// is "".
			object value;
			if (!columnData.TryGetValue(columnIndex, out value) || value == null)
				return "";
			return value.ToString();
		}
	}
}
