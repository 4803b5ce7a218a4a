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
            // A width of -1 marks a column created without a list. The other constructor leaves
            // width 0 and caption null.
            width = -1;
        }

        public TreeListColumn(TreeList treeList)
        {
            this.treeList = treeList;
        }

        internal void set_TreeList(TreeList value)
        {
            treeList = value;
        }

        public string get_Caption()
        {
            return caption;
        }

        public int get_Width()
        {
            return width;
        }

        public void set_Width(int value)
        {
            width = value;
        }

        internal int get_RealWidth()
        {
            return realWidth;
        }

        internal void set_RealWidth(int value)
        {
            realWidth = value;
        }

        internal int ComputeRealWidth(Font font, int indent)
        {
            int index = treeList.get_Columns().IndexOf(this);
            // 20 pixels is the minimum width, used even when there are no nodes.
            realWidth = 20;
            ComputeRealWidthRecusive(font, index, treeList.get_Nodes(), 1, indent);
            return realWidth;
        }

        private void ComputeRealWidthRecusive(Font font, int columnIndex, TreeListNodeCollection nodeCollection, int level, int indent)
        {
            for (int i = 0; i < nodeCollection.Count; i++)
            {
                string text = nodeCollection[i].GetColumnText(columnIndex);
                Size s = TextRenderer.MeasureText(text, font);
                int width = s.Width;
                // Only the first column includes the tree indent; for example, level 2 with indent
                // 16 adds 32 pixels.
                if (columnIndex == 0)
                    width += level * indent;

                if (width > realWidth)
                    realWidth = width; 

                // Only expanded branches are measured, because collapsed children are not shown.
                if (nodeCollection[i].get_IsExpanded())
                    ComputeRealWidthRecusive(font, columnIndex, nodeCollection[i].get_Nodes(), level + 1, indent);
            }
        }
    }
}
