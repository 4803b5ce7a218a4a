/*
 * An owner-drawn WinForms control that shows a tree of nodes as rows across several columns, with
 * a header band, expand and collapse boxes, a highlighted selection and column resizing by
 * dragging header borders. Painting walks the expanded nodes depth first and records each cell's
 * rectangle on its node, and click hit testing reads those recorded rectangles, so what it finds
 * matches the last paint. UpdateDimensions sums column widths and visible row heights to size the
 * scroll area, and Redraw repaints. Both do nothing between LockUpdate and UnlockUpdate, and
 * UnlockUpdate runs them once at the end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;

namespace GARSALIX.Components.WinForms
{
	/// <summary>
	/// A tree control that displays its nodes in multiple columns.
	/// </summary>
	public class TreeList : UserControl
	{
		#region Import
		[DllImport("user32.dll")]
		private static extern int GetSystemMetrics(int nIndex);
		#endregion

		/// <summary>
		/// Total width of all columns and total height of the visible rows, header excluded,
		/// recomputed by UpdateDimensions.
		/// </summary>
		private Size treeSize;
		private int hsbHeight;
		private int vsbWidth;
		/// <summary>
		/// Side length in pixels of the square expand and collapse box; drawing and click testing
		/// both derive the box from it.
		/// </summary>
		private int signWidth = 8;

		/// <summary>
		/// Index of the column whose right border is under the pointer in the header, or -1;
		/// OnMouseMove sets it while no button is held, and mouse down and mouse up resize that
		/// column.
		/// </summary>
		private int resizingColumn = -1;
		/// <summary>
		/// Pointer X at the previous drag event; each move adds only the change since then to the
		/// column width.
		/// </summary>
		private int currentMouseX;
		private bool mouseDown = false;

		/// <summary>
		/// False between LockUpdate and UnlockUpdate, which blocks UpdateDimensions and Redraw so
		/// bulk node changes cost one layout and one repaint.
		/// </summary>
		private bool canUpdate;

		protected int columnHeaderHeight;
		protected int itemHeight;
		protected int itemIndent;
		protected bool showColumnHeader;

		private TreeListColumnCollection columns;
		private TreeListNodeCollection nodes;
		private TreeListNode selectedNode;

		private System.ComponentModel.Container components = null;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the TreeList class.
		/// </summary>
		internal TreeList()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			// Double-buffered user painting lets OnPaint draw every pixel itself without flicker.
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);
			
			columnHeaderHeight = 16;
			itemHeight = 16;
			itemIndent = 16;

			columns = new TreeListColumnCollection(this);
			// The root collection is created with null and then linked to this control.
			nodes = new TreeListNodeCollection(null);
			nodes.TreeList = this;

			treeSize = new Size(this.Width, this.Height);

			this.AutoScroll = true;

			hsbHeight = SystemInformation.HorizontalScrollBarHeight;
			vsbWidth = SystemInformation.VerticalScrollBarArrowHeight;

			canUpdate = true;
		}
		#endregion

		#region Internal Properties
		internal int RuntimeColumnHeaderHeight
		{
			get
			{
				if (!showColumnHeader)
					return 0;
				return columnHeaderHeight;
			}
		}

		internal TreeListColumnCollection Columns
		{
			get { return columns; }
		}

		internal TreeListNodeCollection Nodes
		{
			get { return nodes; }
		}

		internal TreeListNode SelectedNode
		{
			get { return selectedNode; }
			// Only a real change runs the hooks: the changing hook sees the old selection still in
			// place, and the changed hook runs after the repaint. Setting null clears the
			// highlight.
			set
			{
				if (selectedNode != value)
				{
					OnSelectedNodeChanging(selectedNode, value);
					TreeListNode oldNode = selectedNode;
					selectedNode = value;
					Redraw();
					OnSelectedNodeChanged(oldNode, selectedNode);
				}
			}	
		}
		#endregion

		#region Control Events
		protected override void OnPaint(PaintEventArgs pe)
		{
			pe.Graphics.Clear(this.BackColor);

			// AutoScrollPosition is negative once scrolled, so adding it shifts the rows up and
			// left, and the rows start below the header band.
			Point drawPosition = this.AutoScrollPosition;
			drawPosition.Y += RuntimeColumnHeaderHeight;

			// Headers are drawn after the rows so they cover any rows scrolled up under the header
			// band.
			DrawTreeRows(ref drawPosition, pe.Graphics, nodes, 1);
			if (showColumnHeader)
				DrawColumnHeaders(this.AutoScrollPosition, pe.Graphics);

			base.OnPaint(pe);
		}

		protected override void OnResize(EventArgs e)
		{
			UpdateDimensions();
			Redraw();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			Redraw();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			// Clicks in the header band return before base.OnMouseClick, so MouseClick subscribers
			// never see them.
			if (e.Y < RuntimeColumnHeaderHeight)
				return;

			TreeListNode node = GetNodeAtPoint(e.X, e.Y);

			if (node != null)
			{
				bool expandCollapse = false;

				if (node.Nodes.Count > 0)
				{
					// The box is rebuilt from the same formula DrawTreeRows uses. With itemIndent
					// 16, signWidth 8 and itemHeight 16, it spans left+4 to left+12 and top+3 to
					// top+11, inclusive.
					Rectangle bounds = node.ColumnBounds[-1];
					int signLeft = bounds.Left + (itemIndent - signWidth) / 2;
					int signTop = bounds.Top + (itemHeight - signWidth) / 2 - 1;
					int signRight = signLeft + signWidth;
					int signBottom = signTop + signWidth;

					if(signLeft <= e.X &&	e.X <= signRight && 
						signTop <= e.Y && e.Y <= signBottom)
					{
						node.IsExpanded = !node.IsExpanded;
						expandCollapse = true;
					}
				}

				// A click on the box toggles the node without changing the selection.
				if(!expandCollapse)
					SelectedNode = node;
			}
			
			base.OnMouseClick (e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (e.Y < RuntimeColumnHeaderHeight)
				return;

			TreeListNode node = GetNodeAtPoint(e.X, e.Y);

			if (node != null)
			{
				// A double click toggles any node, even one without children, and then selects it.
				node.IsExpanded = !node.IsExpanded;
				SelectedNode = node;
			}

			base.OnMouseDoubleClick (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool setCursor = false;

			// With no button held, the pointer is tested against each column's right border in the
			// header. With widths 100 and 50 and no scroll, the borders sit at x 100 and 150, so x
			// 98 gives resizingColumn 0. The counter rises before each test, so on a match it
			// holds that column's index.
			if (!mouseDown)
			{
				resizingColumn = -1;
				if (e.Y < RuntimeColumnHeaderHeight)
				{
					Point drawPos = this.AutoScrollPosition;
					int x = drawPos.X;
					foreach (TreeListColumn column in columns)
					{
						resizingColumn++;

						x += column.RealWidth;

						int nDist = System.Math.Abs(x - e.X);
						if (nDist <= 3)
						{
							setCursor = true;
							break;
						}
					}
				}

				if (setCursor)
					Cursor = Cursors.VSplit;
				else
				{
					Cursor = Cursors.Arrow;
					resizingColumn = -1;
				}
			}
			else
			{
				// Dragging changes the column by the pointer movement since the last event, then
				// lays out and repaints at once.
				TreeListColumn column = columns[resizingColumn];
				column.Width = column.Width + (e.X - currentMouseX);
				currentMouseX = e.X;

				UpdateDimensions();
				Redraw();
			}
		}

		/// <summary>
		/// A drag starts only when the pointer was on a border. Capture keeps mouse events arriving
		/// after the pointer leaves the control.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (resizingColumn != -1)
			{
				mouseDown = true;
				Capture = true;

				currentMouseX = e.X;
			}
		}

		/// <summary>
		/// Applies the final movement, then ends the drag and releases capture.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (mouseDown)
			{
				TreeListColumn column = columns[resizingColumn];
				column.Width = column.Width + (e.X - currentMouseX);
				currentMouseX = e.X;

				UpdateDimensions();
				Redraw();

				mouseDown = false;
				Capture = false;
			}
		}

		protected virtual void OnSelectedNodeChanging(TreeListNode oldNode, TreeListNode newNode)
		{
		}

		protected virtual void OnSelectedNodeChanged(TreeListNode oldNode, TreeListNode newNode)
		{
		}
		#endregion

		#region Other Methods
		/// <summary>
		/// Calls don't nest: one UnlockUpdate enables updates again however many LockUpdate calls
		/// came before it.
		/// </summary>
		internal void LockUpdate()
		{
			canUpdate = false;
		}

		internal void UnlockUpdate()
		{
			canUpdate = true;
			UpdateDimensions();
			Redraw();
		}

		internal void Redraw()
		{
			if (canUpdate)
				this.Refresh();
		}

		/// <summary>
		/// Depth-first search that compares Tag by reference. It also searches the children of
		/// collapsed nodes, returns the first match and returns null when none matches.
		/// </summary>
		internal TreeListNode GetNodeForValue(object data, TreeListNodeCollection nodes)
		{
			TreeListNode ret = null;

			for (int i = 0; i < nodes.Count; i++)
			{
				if (nodes[i].Tag == data)
					return nodes[i];
				if (nodes[i].Nodes.Count > 0)
				{
					ret = GetNodeForValue(data, nodes[i].Nodes);
					if (ret != null)
						return ret;
				}
			}

			return ret;
		}

		protected TreeListNode GetNodeAtPoint(int x, int y)
		{
			return GetNodeAtPointRecursive(x, y, nodes);
		}

		/// <summary>
		/// Relies on the bounds recorded by the last paint. DrawTreeRows clears only
		/// ColumnBounds[0] for off-screen rows, so that entry gates the test of the others. Index
		/// -1 is tested too, so the indent and box area counts as a hit. It only descends into
		/// expanded nodes, since collapsed children were not drawn.
		/// </summary>
		private TreeListNode GetNodeAtPointRecursive(int x, int y, TreeListNodeCollection nodeContainer)
		{
			TreeListNode ret = null;
			Point point = new Point(x, y);

			for (int i = 0; i < nodeContainer.Count; i++)
			{
				if (!nodeContainer[i].ColumnBounds[0].IsEmpty)
				{
					for (int j = -1; j < columns.Count; j++)
						if (nodeContainer[i].ColumnBounds[j].Contains(point))
							return nodeContainer[i];
				}

				if (nodeContainer[i].IsExpanded)
				{
					ret = GetNodeAtPointRecursive(x, y, nodeContainer[i].Nodes);
					if (ret != null)
						return ret;
				}
			}

			return ret;
		}

		/// <summary>
		/// A negative Width asks the column to size itself through ComputeRealWidth; otherwise
		/// RealWidth takes the set width.
		/// </summary>
		private void AdjustColumnsWidth()
		{
			foreach (TreeListColumn column in columns)
				if (column.Width < 0)
					column.ComputeRealWidth(Font, itemIndent);
				else
					column.RealWidth = column.Width;
		}

		internal void UpdateDimensions()
		{
			if (!canUpdate)
				return;

			treeSize.Width = 0; 

			AdjustColumnsWidth();
			foreach (TreeListColumn column in columns)
				treeSize.Width = treeSize.Width + column.RealWidth;

			treeSize.Height = ComputeTreeHeight(nodes);

			// A scrollbar in one direction takes client space from the other direction. For
			// example, with client 200x100, header 16, columns 250 wide, 5 rows of 16 and a
			// scrollbar height of 17: 80 fits in 84, but width 250 > 200, and then 80 > 67, so the
			// minimum size becomes 250x113. Sizes include the header because AutoScrollMinSize
			// covers the whole scrolled area.
			if ((treeSize.Height > ClientRectangle.Height - RuntimeColumnHeaderHeight) || (treeSize.Width > ClientRectangle.Width))
			{
				Size patchSize = new Size(0, 0);
				if (treeSize.Height > ClientRectangle.Height - RuntimeColumnHeaderHeight)
				{
					patchSize.Height = treeSize.Height + RuntimeColumnHeaderHeight;
					if (treeSize.Width > ClientRectangle.Width - vsbWidth)
						patchSize.Width = treeSize.Width + vsbWidth;
				}
				else
					if (treeSize.Width > ClientRectangle.Width)
				{
					patchSize.Width = treeSize.Width;
					if (treeSize.Height > ClientRectangle.Height - RuntimeColumnHeaderHeight - hsbHeight)
						patchSize.Height = treeSize.Height + RuntimeColumnHeaderHeight + hsbHeight;
				}

				AutoScrollMinSize = patchSize;
			}
			else
			{
				AutoScrollMinSize = new Size(0, 0);
			}

		}

		/// <summary>
		/// Each row adds itemHeight, and collapsed subtrees add nothing. Two roots, the first
		/// expanded with three children, give 5 × 16 = 80.
		/// </summary>
		private int ComputeTreeHeight(TreeListNodeCollection nodes)
		{
			int ret = 0;

			for (int i = 0; i < nodes.Count; i++)
			{
				ret += itemHeight;
				if (nodes[i].IsExpanded)
					ret += ComputeTreeHeight(nodes[i].Nodes);
			}

			return ret;
		}

		private void DrawColumnHeaders(Point drawPosition, Graphics g)
		{
			// setup a VisualStyleRenderer for drawing column headers
			VisualStyleRenderer renderer = null;
			if (Application.RenderWithVisualStyles)
				renderer = new VisualStyleRenderer(
					VisualStyleElement.Header.Item.Normal);

			// draw the total column header background
			DrawHeaderBackground(g, renderer,
				new Rectangle(0, 0, ClientRectangle.Width + 10, columnHeaderHeight)); 

			// Shifts the header horizontally with the content scroll but never vertically, so the
			// header stays at the top.
			g.TranslateTransform(drawPosition.X,0);

			// draw column headers
			int x = 0;

			foreach (TreeListColumn column in columns)
			{
				Rectangle rect = new Rectangle(x, 0,
					column.RealWidth, columnHeaderHeight);

				x += column.RealWidth;

				DrawHeaderBackground(g, renderer, rect);

				// offset the rectangle for text drawing
				rect.Offset(drawPosition.X, 0);

				TextRenderer.DrawText(g, column.Caption, Font, rect,
					SystemColors.WindowText, TextFormatFlags.SingleLine |
					TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
			}
		}
		/// <summary>
		/// Without visual styles, fills with the control colour and draws dark and light lines
		/// along the bottom and right edges to form a raised divider.
		/// </summary>
		private void DrawHeaderBackground(Graphics g,
			VisualStyleRenderer renderer, Rectangle rect)
		{
			// If VisualStyles aren't available, fall back on
			// custom drawing
			if (renderer != null)
			{
				renderer.DrawBackground(g, rect);
			}
			else
			{
				// draw border
				g.FillRectangle(SystemBrushes.Control, rect);
				g.DrawLine(SystemPens.ControlDark, rect.X, rect.Bottom - 2,
					rect.Right, rect.Bottom - 2);
				g.DrawLine(SystemPens.ControlLightLight, rect.X, rect.Bottom - 1,
					rect.Right, rect.Bottom - 1);
				g.DrawLine(SystemPens.ControlDark, rect.Right - 2, rect.Y,
					rect.Right - 2, rect.Bottom - 2);
				g.DrawLine(SystemPens.ControlLightLight, rect.Right - 1, rect.Y,
					rect.Right - 1, rect.Bottom - 1);
			}
		}

		/// <summary>
		/// drawPosition is passed by reference so Y keeps growing across the recursion. Every row
		/// advances by itemHeight whether drawn or not, so later rows keep their positions. Column
		/// 0 is indented by (depth-1)*itemIndent for the box and by depth*itemIndent for the text:
		/// at depth 2 with itemIndent 16, the box area starts 16 pixels in and the text 32.
		/// </summary>
		private void DrawTreeRows(ref Point drawPosition, Graphics g, TreeListNodeCollection nodes, int depth)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				// Only rows that overlap the control's height are drawn, and the rest get
				// ColumnBounds[0] cleared so hit testing skips them.
				if ((drawPosition.Y + itemHeight > 0) && (drawPosition.Y < Height))
				{
					bool drawHighlighted = (nodes[i] == selectedNode);

					// draw node columns
					int x = 0;
					for (int j = 0; j < columns.Count; j++)
					{
						// Cells scrolled out horizontally are skipped and get empty bounds.
						if ((drawPosition.X + columns[j].RealWidth + x > 0) &&
							((drawPosition.X + x) < Width))
						{
							int drawX = drawPosition.X + x;
							if (j == 0)
							{
								Rectangle rc = new Rectangle(drawX + (depth - 1) * itemIndent, drawPosition.Y, columns[j].RealWidth - (depth - 1) * itemIndent, itemHeight);
								nodes[i].ColumnBounds[-1] = rc;

								// The highlight and box are drawn only if the column is wider than
								// the indent, and the text only if it is wider than
								// depth*itemIndent. The bounds are still recorded either way.
								if (columns[j].RealWidth > (depth - 1) * itemIndent)
								{
									if (drawHighlighted)
										g.FillRectangle(SystemBrushes.Highlight, rc);
									if (nodes[i].Nodes.Count > 0)
									{
										Color color = (drawHighlighted) ? SystemColors.HighlightText : this.ForeColor;
										int signX = drawX + (depth - 1) * itemIndent + (itemIndent - signWidth) / 2;
										int signY = drawPosition.Y + (itemHeight - signWidth) / 2 - 1;
										DrawSign(signX, signY, g, color, !nodes[i].IsExpanded);
									}
								}

								Rectangle rcText = new Rectangle(drawX + depth * itemIndent, drawPosition.Y, columns[j].RealWidth - depth * itemIndent, itemHeight);
								if (columns[j].RealWidth > depth * itemIndent)
								{
									Color color = (drawHighlighted) ? SystemColors.HighlightText : this.ForeColor;
									TextRenderer.DrawText(g, nodes[i].GetColumnText(j),
										Font, rcText, color, TextFormatFlags.SingleLine |
										TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
								}
								nodes[i].ColumnBounds[j] = rcText;
							}
							else
							{
								Rectangle rcText = new Rectangle(drawX, drawPosition.Y, columns[j].RealWidth, itemHeight);

								if (drawHighlighted)
									g.FillRectangle(SystemBrushes.Highlight, rcText);

								Color color = (drawHighlighted) ? SystemColors.HighlightText : this.ForeColor;
								TextRenderer.DrawText(g, nodes[i].GetColumnText(j),
									Font, rcText, color, TextFormatFlags.SingleLine |
									TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);

								nodes[i].ColumnBounds[j] = rcText;
							}
						}
						else
							nodes[i].ColumnBounds[j] = new Rectangle();
						x += columns[j].RealWidth;
					}
				}
				else
					nodes[i].ColumnBounds[0] = new Rectangle();

				drawPosition.Y += itemHeight;

				if (nodes[i].IsExpanded)
					DrawTreeRows(ref drawPosition, g, nodes[i].Nodes, depth + 1);
			}
		}

		/// <summary>
		/// Draws a square outline of signWidth, a horizontal bar inset by 2 pixels, and for the
		/// plus, meaning collapsed, a vertical bar as well.
		/// </summary>
		private void DrawSign(int x, int y, Graphics g, Color color, bool plus)
		{
			Pen pen = new Pen(color, 1);

			g.DrawLine(pen, x, y, x + signWidth, y);
			g.DrawLine(pen, x + signWidth, y, x + signWidth, y + signWidth);
			g.DrawLine(pen, x + signWidth, y + signWidth, x, y + signWidth);
			g.DrawLine(pen, x, y + signWidth, x, y);
			g.DrawLine(pen, x + 2, y + signWidth / 2, x + signWidth - 2,  y + signWidth / 2);
			if (plus)
				g.DrawLine(pen, x + signWidth / 2, y + 2, x + signWidth / 2, y + signWidth - 2);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Releases the unmanaged resources consumed by the <see cref="TreeList"/> 
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// True to release both managed and unmanaged resources; 
		/// false to release only unmanaged resources.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// treeList1
			// 
			this.ResumeLayout(false);

		}
		#endregion
	}
}
