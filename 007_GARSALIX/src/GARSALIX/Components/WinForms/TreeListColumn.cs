/*
 * Holds a column's caption and widths, and measures how wide the column must be to fit its text.
 * ComputeRealWidth finds this column's index in the owning TreeList and starts from a minimum of
 * 20. It then walks the node tree, descending only into expanded nodes, and keeps the widest
 * measured text. Text in the first column also counts the indentation of its depth.
 * TreeListColumnCollection sets the owning TreeList when the column is added, and it must be set
 * before ComputeRealWidth runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARSALIX.Components.WinForms;

namespace GARSALIX.Components.WinForms
{
    internal class TreeListColumn
    {
        private TreeList treeList;
        private string caption;
        private int width;
        private int realWidth;

        public TreeListColumn()
        {
            caption = "";
            // Only this constructor sets these defaults; the TreeList constructor leaves caption
            // null and width 0.
            width = -1;
        }

        public TreeListColumn(TreeList treeList)
        {
            this.treeList = treeList;
        }

        internal TreeList TreeList
        {
            set
            {
                treeList = value;
            }
        }

        public string Caption
        {
            get
            {
                return caption;
            }
        }

        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }


        internal int RealWidth
        {
            get
            {
                return realWidth;
            }
            set
            {
                realWidth = value;
            }
        }


        internal int ComputeRealWidth(Font font, int indent)
        {
            // If this column is not in Columns, the index is -1 and every node reports "" for it.
            int index = treeList.Columns.IndexOf(this);
            realWidth = 20;
            ComputeRealWidthRecusive(font, index, treeList.Nodes, 1, indent);
            return realWidth;
        }

        private void ComputeRealWidthRecusive(Font font, int columnIndex, TreeListNodeCollection nodeCollection, int level, int indent)
        {
            for (int i = 0; i < nodeCollection.Count; i++)
            {
                string text = nodeCollection[i].GetColumnText(columnIndex);
                Size s = TextRenderer.MeasureText(text, font);
                int width = s.Width;
                // Top-level nodes are level 1, so with an indent of 16, a 50-pixel text at level 2
                // needs 50 + 2 × 16 = 82.
                if (columnIndex == 0)
                    width += level * indent;

                if (width > realWidth)
                    realWidth = width; 

                if (nodeCollection[i].IsExpanded)
                    ComputeRealWidthRecusive(font, columnIndex, nodeCollection[i].Nodes, level + 1, indent);
            }
        }
    }
}
