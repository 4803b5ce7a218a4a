using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Summary description for PDFBookmarksView.
	/// </summary>
	[ToolboxBitmap(typeof(PDFBookmarksView), "PDFBookmarksView.bmp")]
	public class PDFBookmarksView : TreeView
	{
		#region Fields, Constructors, Events
		/// <summary>
		/// Set on mouse down and checked before selection, so only selections following a mouse
		/// press go through.
		/// </summary>
		bool clicked;
		private PDFBookmark selectedBookmark;
		private PDFDocument document;
		private PDFPageView pageView;
		private bool lockModification;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initializes a new instance of PDFBookmarksView class
		/// </summary>
		public PDFBookmarksView()
		{
			InitializeComponent();
			clicked = false;
		}

		/// <summary>
		/// Occurs when the selected bookmark changes
		/// </summary>
		public event EventHandler SelectedBookmarkChanged;

		/// <summary>
		/// Occurs when the user clicks a bookmark
		/// </summary>
		public event EventHandler<BookmarkClickEventArgs> BookmarkClick;

		/// <summary>
		/// Occurs when the user double-clicks a bookmark
		/// </summary>
		public event EventHandler<BookmarkClickEventArgs> BookmarkDoubleClick;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the currently selected bookmark.
		/// </summary>
		[Browsable(false)]
		public PDFBookmark SelectedBookmark
		{
			get { return selectedBookmark; }
		}

		/// <summary>
		/// Gets or sets the document for which the bookmarks are displayed
		/// </summary>
		[Category("PDF"), DefaultValue(null),
		Description("The document for which the bookmarks are displayed")]
		public PDFDocument Document
		{
			get { return document; }
			// Unhooks events and removes itself from the old document before rebuilding nodes from
			// the new one.
			set
			{
				if (document != value)
				{
					if (document != null)
					{
						document.BookmarkAdded -= new EventHandler<BookmarkEventArgs>(bookmarkAdded);
						document.BookmarkRemoved -= new EventHandler<BookmarkEventArgs>(bookmarkRemoved);
						document.BookmarkViews.Remove(this);
					}
					this.Nodes.Clear();

					document = value;
					if (document != null)
					{
						// The view is added to the document's list before nodes are built and
						// before handlers are attached.
						document.BookmarkViews.Add(this);
						AddNodes(this.Nodes, document.Bookmarks);

						document.BookmarkAdded += new EventHandler<BookmarkEventArgs>(bookmarkAdded);
						document.BookmarkRemoved += new EventHandler<BookmarkEventArgs>(bookmarkRemoved);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the Page viewer control where the bookmark destinations are displayed
		/// </summary>
		[Category("PDF"), DefaultValue(null),
		Description("The page viewer control where the bookmark destinations are displayed")]
		public PDFPageView PageView
		{
			get { return this.pageView; }
			set { pageView = value; }
		}

		/// <summary>
		/// While set, the added and removed handlers ignore bookmark changes, so callers can change
		/// many bookmarks and rebuild the tree once.
		/// </summary>
		internal void SetSuppressUpdates(bool value)
		{
			this.lockModification = value;
		}
		#endregion

		#region Events Handling

		/// <summary>
		/// Builds nodes depth-first, expanding a node only after its children have been added.
		/// Leaves no node selected.
		/// </summary>
		internal void AddNodes(TreeNodeCollection nodes, PDFBookmarkCollection bookmarks)
		{
			BeginUpdate();
			for (int i = 0; i < bookmarks.Count; i++)
			{
				TreeNode node = new TreeNode(bookmarks[i].Title);
				if (bookmarks[i].Color != null)
					node.ForeColor = bookmarks[i].Color.ToGdiColor();
				node.Tag = bookmarks[i];
				nodes.Add(node);
				AddNodes(node.Nodes, bookmarks[i].Bookmarks);
				if (bookmarks[i].Expanded)
					node.Expand();
			}
			EndUpdate();
			this.SelectedNode = null;
		}

		/// <summary>
		/// Skips clearing nodes on a disposed control, but always resets the click state and
		/// selection.
		/// </summary>
		internal void ClearTree()
		{
			BeginUpdate();
			if (!this.IsDisposed)
				Nodes.Clear();
			this.clicked = false;
			this.selectedBookmark = null;
			EndUpdate();
		}

		/// <summary>
		/// Depth-first search matching on Tag by reference; returns null when the bookmark is not
		/// shown.
		/// </summary>
		private TreeNode findNode(TreeNodeCollection nodes, PDFBookmark bookmark)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				if (nodes[i].Tag == bookmark)
					return nodes[i];

				if (nodes[i].Nodes.Count > 0)
				{
					TreeNode node = findNode(nodes[i].Nodes, bookmark);
					if (node != null)
						return node;
				}
			}

			return null;
		}

		private void bookmarkAdded(object sender, BookmarkEventArgs e)
		{
			if (this.lockModification)
				return;

			int index = 0;
			PDFDocument doc;

			// Top-level bookmarks take their index from the document that raised the event; child
			// bookmarks are placed only when the parent node is shown.
			if (e.Bookmark.Parent == null)
			{
				doc = sender as PDFDocument;
				index = doc.Bookmarks.IndexOf(e.Bookmark);

				addBookmarkToTree(Nodes, index, e.Bookmark);
			}
			else
			{
				TreeNode parentNode = findNode(Nodes, e.Bookmark.Parent);
				if (parentNode != null)
				{
					index = e.Bookmark.Parent.Bookmarks.IndexOf(e.Bookmark);
					addBookmarkToTree(parentNode.Nodes, index, e.Bookmark);
				}
			}
		}

		/// <summary>
		/// Unlike AddNodes, this sets no colour and no expanded state on the new nodes.
		/// </summary>
		private void addBookmarkToTree(TreeNodeCollection nodes, int index, PDFBookmark bookmark)
		{
			TreeNode node = new TreeNode(bookmark.Title);
			node.Tag = bookmark;
			nodes.Insert(index, node);

			for (int i = 0; i < bookmark.Bookmarks.Count; i++)
				addBookmarkToTree(node.Nodes, i, bookmark.Bookmarks[i]);
		}

		private void bookmarkRemoved(object sender, BookmarkEventArgs e)
		{
			if (this.lockModification)
				return;

			TreeNode node = findNode(Nodes, e.Bookmark);
			if (node != null)
			{
				if (node.Parent != null)
				{
					node.Parent.Nodes.Remove(node);
					return;
				}

				Nodes.Remove(node);
			}
		}

		/// <summary>
		/// Handles the MouseDown event of the bookmark tree control
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			clicked = true;
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Handles the BeforeSelect event of the bookmark tree control
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			base.OnBeforeSelect(e);
			e.Cancel = !clicked;

		}

		/// <summary>
		/// Handles the AfterSelect event of the bookmark tree control
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			// Only keyboard selections update the selected bookmark here; mouse clicks are handled
			// in OnNodeMouseClick.
			if (e.Node != null && e.Action == TreeViewAction.ByKeyboard)
			{
				PDFBookmark oldBookmark = selectedBookmark;
				selectedBookmark = e.Node.Tag as PDFBookmark;
				if (selectedBookmark != oldBookmark && SelectedBookmarkChanged != null)
					SelectedBookmarkChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Handles the AfterLabelEdit event of the bookmark tree control
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			PDFBookmark node = e.Node.Tag as PDFBookmark;
			// A null label means the edit was cancelled, so the title is kept.
			if (e.Label != null)
				node.Title = e.Label;

			base.OnAfterLabelEdit(e);
		}

		/// <summary>
		/// Handles the NodeClick event of the bookmark tree control
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);

			// Reacts only to clicks on the label text, not on the expand glyph or the indent.
			TreeViewHitTestInfo info = this.HitTest(e.Location);
			if (info.Location == TreeViewHitTestLocations.Label)
			{
				PDFBookmark oldBookmark = selectedBookmark;
				selectedBookmark = e.Node.Tag as PDFBookmark;

				// Right-clicks select the node explicitly before the bookmark's action runs.
				if (this.SelectedNode != e.Node && e.Button == MouseButtons.Right)
					this.SelectedNode = e.Node;

				if (selectedBookmark != null)
					selectedBookmark.ExecuteOn(this.document, this.pageView);

				if (selectedBookmark != oldBookmark && SelectedBookmarkChanged != null)
					SelectedBookmarkChanged(this, new EventArgs());

				if (this.BookmarkClick != null)
					this.BookmarkClick(this, new BookmarkClickEventArgs(selectedBookmark, e.Button, e.Location));
			}
		}

		/// <summary>
		/// Handles the NodeDoubleClick event of the bookmark tree control
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			PDFBookmark bookmark = e.Node.Tag as PDFBookmark;
			if (this.SelectedNode != e.Node)
				this.SelectedNode = e.Node;

			if (this.BookmarkDoubleClick != null)
				this.BookmarkDoubleClick(this, new BookmarkClickEventArgs(bookmark, e.Button, e.Location));

			base.OnNodeMouseDoubleClick(e);
		}
		#endregion

		#region Windows Forms Components
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#endregion
	}
}
