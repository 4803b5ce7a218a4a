using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.WinForms;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Provides a viewer for annotations contained within a PDF document.
	/// </summary>
	[ToolboxBitmap(typeof(PDFAnnotationsView), "PDFAnnotationsView.bmp")]
	public class PDFAnnotationsView : TreeList
	{
		private PDFAnnotation _selectedAnnotation;
		private PDFDocument _document;
		private PDFPageView _pageView;
		private IContainer components;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the PDFAnnotationsView class.
		/// </summary>
		public PDFAnnotationsView()
		{
			InitializeComponent();

			TreeListColumn column = new TreeListColumn(this);
			column.Width = -1;
			Columns.Add(column);
			
			column = new TreeListColumn(this);
			column.Width = -1;
			Columns.Add(column);
		} 
		#endregion

		#region Events
		/// <summary>
		/// Fires when the view area is left clicked.
		/// </summary>
		public event EventHandler<AnnotationClickEventArgs> AnnotationClick;

		/// <summary>
		/// Fires when the view area is double clicked.
		/// </summary>
		public event EventHandler<AnnotationClickEventArgs> AnnotationDoubleClick;

		/// <summary>
		/// Fires when the view area is right clicked.
		/// </summary>
		public event EventHandler<AnnotationContextMenuEventArgs> AnnotationContextMenu;

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the currently selected annotation.
		/// </summary>
		[Browsable(false)]
		public PDFAnnotation SelectedAnnotation
		{
			get { return _selectedAnnotation; }
			set { SelectAnnotation(value); }
		}

		/// <summary>
		/// Gets or sets the document for which the annotations are displayed.
		/// </summary>
		[Category("PDF")]
		[Description("The document for which the annotations are displayed")]
		[DefaultValue(null)]
		public PDFDocument Document
		{
			get { return _document; }
			set
			{
				if (_document != value)
				{
					if (_document != null)
					{
						for (int i = 0; i < _document.Pages.Count; i++)
							_document.Pages[i].Annotations.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFAnnotation>>(annotationsCollectionChanged_Handler);
						_document.AnnotationViews.Remove(this);
					}

					Nodes.Clear();
					_document = value;

					if (_document != null)
					{
						_document.AnnotationViews.Add(this);
						PopulateTree(Nodes, _document.Pages);
						UpdateDimensions();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the page view control that displays the annotations.
		/// </summary>
		[Category("PDF")]
		[Description("The page viewer control that displays the annotations")]
		[DefaultValue(null)]
		public PDFPageView PageView
		{
			set { _pageView = value; }
			get { return _pageView; }
		}
		#endregion

		internal void PopulateTree(TreeListNodeCollection nodes, PDFPageCollection pages)
		{
			LockUpdate();
			for (int pageIndex = 0; pageIndex < pages.Count; pageIndex++)
			{
				pages[pageIndex].Annotations.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFAnnotation>>(annotationsCollectionChanged_Handler);

				if (pages[pageIndex].Annotations.Count > 0)
				{
					TreeListNode pageRootNode = new TreeListNode();
					pageRootNode.ColumnData[0] = "Page " + (pageIndex + 1);
					pageRootNode.ColumnData[1] = "";

					pageRootNode.Tag = pages[pageIndex];

					// add subnodes
					for (int j = 0; j < pages[pageIndex].Annotations.Count; j++)
					{
						if (pages[pageIndex].Annotations[j] is PDFMarkupAnnotation)
						{
							PDFMarkupAnnotation annot = (PDFMarkupAnnotation)pages[pageIndex].Annotations[j];

							TreeListNode annotationNode = new TreeListNode();
							annotationNode.ColumnData[0] = annot.Author;
							annotationNode.ColumnData[1] = annot.Contents;
							annotationNode.Tag = pages[pageIndex].Annotations[j];

							pageRootNode.Nodes.Add(annotationNode);
						}
					}

					if (pageRootNode.Nodes.Count > 0)
					{
						nodes.Add(pageRootNode);
						pageRootNode.IsExpanded = true;
					}
				}
			}
			UnlockUpdate();
		}

		internal void ClearTree()
		{
			LockUpdate();
			if (_document != null)
			{
				for (int pageIndex = 0; pageIndex < _document.Pages.Count; pageIndex++)
					_document.Pages[pageIndex].Annotations.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFAnnotation>>(annotationsCollectionChanged_Handler);
			}

			Nodes.Clear();
			UnlockUpdate();
		}

		private void SelectAnnotation(PDFAnnotation annotation)
		{
			TreeListNode selectedNode = null;
			for (int i = 0; i < Nodes.Count; i++)
			{
				TreeListNode pageNode = Nodes[i];
				for (int j = 0; j < pageNode.Nodes.Count; j++)
				{
					TreeListNode annotationNode = pageNode.Nodes[j];
					if (annotationNode.Tag == annotation)
					{
						selectedNode = annotationNode;
						break;
					}
				}
			}

			this.SelectedNode = selectedNode;
			_selectedAnnotation = annotation;
		}

		private void annotationsCollectionChanged_Handler(object sender, PDFCollectionChangedEventArgs<PDFAnnotation> e)
		{
			if (_document == null)
				return;

			// added annotation
			if (e.ChangeType == ChangeType.Add || e.ChangeType == ChangeType.Insert)
			{
				PDFMarkupAnnotation annotation = e.NewItem as PDFMarkupAnnotation;
				if (annotation == null)
					return;

				TreeListNode pageNode = GetNodeForValue(annotation.Page, Nodes);

				// create the node if does not already exist
				if (pageNode == null)
				{
					int pageIndex = _document.Pages.IndexOf(annotation.Page);

					// find the position where the node should be inserted
					int index = 0;
					for (int i = 0; i < Nodes.Count; i++)
					{
						int tmp = _document.Pages.IndexOf(Nodes[i].Tag as PDFPage);
						if (tmp >= pageIndex)
							break;

						index++;
					}

					pageNode = new TreeListNode();
					pageNode.ColumnData[0] = String.Format("Page {0}",pageIndex + 1);
					pageNode.ColumnData[1] = "";
					pageNode.Tag = annotation.Page;
					Nodes.Insert(index, pageNode);
					pageNode.IsExpanded = true;
				}

				TreeListNode node = new TreeListNode();
				node.ColumnData[0] = String.Format("{0}", annotation.Author);
				node.ColumnData[1] = String.Format("{0}", annotation.Contents);
				node.Tag = e.NewItem;

				pageNode.Nodes.Add(node);
			}

			// remove an annotation
			if (e.ChangeType == ChangeType.Remove)
			{
				TreeListNode node = GetNodeForValue(e.OldItem, Nodes);

				if (node != null)
				{
					TreeListNode parentNode = node.ParentNode;

					// both the page node and annotation node are removed
					parentNode.Nodes.Remove(node);
					node.Tag = null;
					if (parentNode.Nodes.Count == 0)
					{
						Nodes.Remove(parentNode);
						parentNode.Tag = null;
					}
				}
			}

			// replacing or updating an annotation
			if (e.ChangeType == ChangeType.Replace || e.ChangeType == ChangeType.ItemUpdate)
			{
				PDFMarkupAnnotation annotation = e.OldItem as PDFMarkupAnnotation;
				if (annotation != null)
				{
					TreeListNode node = GetNodeForValue(annotation, Nodes);
					if (e.ChangeType == ChangeType.Replace)
						annotation = e.NewItem as PDFMarkupAnnotation;

					// update the column data
					if (node != null && annotation != null)
					{
						node.Tag = annotation;
						node.ColumnData[0] = String.Format("{0}", annotation.Author);
						node.ColumnData[1] = String.Format("{0}", annotation.Contents);
					}
				}
			}

			// clear
			if (e.ChangeType == ChangeType.Clear)
				Nodes.Clear();

			UpdateDimensions();
			Redraw();
		}


		#region Control Events
		protected override void OnSelectedNodeChanged(TreeListNode oldNode, TreeListNode newNode)
		{
			if (newNode != null)
			{
				_selectedAnnotation = newNode.Tag as PDFAnnotation;
				if (_pageView != null)
				{
					if (_selectedAnnotation != null)
						_pageView.PageNumber = _document.Pages.IndexOf(_selectedAnnotation.Page);
					else
					{
						PDFPage page = newNode.Tag as PDFPage;
						if (page != null)
							_pageView.PageNumber = _document.Pages.IndexOf(page);
					}
				}
			}

			base.OnSelectedNodeChanged(oldNode, newNode);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			// determine which node is at mouse position
			TreeListNode node = GetNodeAtPoint(e.X, e.Y);

			// handles annotation click event
			if (AnnotationClick != null && _selectedAnnotation != null && node != null)
				AnnotationClick(this, new AnnotationClickEventArgs(_selectedAnnotation, e.Button));

			// handles annotation context menu event
			if(AnnotationContextMenu != null && e.Button == MouseButtons.Right && _selectedAnnotation != null && node != null)
				AnnotationContextMenu(this, new AnnotationContextMenuEventArgs(_selectedAnnotation, e.Location));
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);

			// determine which node is at mouse position
			TreeListNode node = GetNodeAtPoint(e.X, e.Y);

			// handles annotation double click event
			if (AnnotationDoubleClick != null && _selectedAnnotation != null && node != null)
				AnnotationDoubleClick(this, new AnnotationClickEventArgs(_selectedAnnotation, e.Button));
		}
		#endregion

		/// <summary>
		/// Releases the unmanaged resources consumed by the <see cref="PDFAnnotationsView"/> 
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// True to release both managed and unmanaged resources; 
		/// false to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Method for internal use. 
		/// Do not edit the contents of this method with the code editor. 
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
