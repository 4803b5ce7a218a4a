using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// PDFFileAttachmentsView - The PDF file attachments view.
	/// </summary>
	/// <remarks>
	/// Represents the Windows list view that can be used in preview mode to display the emmbedded file attachments in PDF document.
	///	</remarks>
	[ToolboxBitmap(typeof(PDFFileAttachmentsView), "PDFFileAttachmentsView.bmp")]
	public class PDFFileAttachmentsView : System.Windows.Forms.ListView 
	{
		#region Private Members
		
		private System.EventHandler onSelectedFileAttachmentChanged;
		private PDFDocument editDocument;
		private System.ComponentModel.IContainer components;
		
		#endregion
		
		/// <summary>
		/// PDFFileAttachmentsView constructor
		/// </summary>
		public PDFFileAttachmentsView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Details view with full-row select makes each attachment one selectable row whose
			// columns are filled by GetColumnText.
			this.View = System.Windows.Forms.View.Details;
			this.FullRowSelect = true;
		}
		public event System.EventHandler SelectedFileAttachmentChanged
		{
			add
			{
				// Lock-free subscription: CompareExchange is retried until no other thread changed
				// the handler in between, so no lock is needed.
				System.EventHandler handler = this.onSelectedFileAttachmentChanged;
				System.EventHandler comparand;
				do
				{
					comparand = handler;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(comparand, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectedFileAttachmentChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
			remove
			{
				System.EventHandler handler = this.onSelectedFileAttachmentChanged;
				System.EventHandler comparand;
				do
				{
					comparand = handler;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(comparand, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectedFileAttachmentChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
		}
		#region Properties

		/// <summary>
		/// Gets or sets the document for which the attachments are displayed
		/// </summary>
		[Description("The document for which the annotations are displayed"), DefaultValue(null), Category("PDF")]
		public PDFDocument Document
		{
			get
			{
				return this.editDocument;
			}
			set
			{
				// Assigning the current document again does nothing, so the change handler is
				// never subscribed twice to the same collection.
				if (this.editDocument != value)
				{
					if (this.editDocument != null)
					{
						// Unsubscribe from the old document first, so its attachment changes stop
						// reaching this list once another document is shown.
						this.editDocument.FileAttachments.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFFileAttachment>>(this.OnFileAttachmentCollection_Changed);
						this.editDocument.FileAttachmentViews.Remove(this);
					}

					// Clear before loading: LoadAttachments skips attachments that already have a
					// row, so rows left from the previous document would otherwise stay.
					this.Items.Clear();					
					this.editDocument = value;

					if (this.editDocument != null)
					{
						this.editDocument.FileAttachmentViews.Add(this);
						// LoadAttachments subscribes the change handler itself, so no separate
						// subscription is made here.
						this.LoadAttachments(this.editDocument.FileAttachments);
					}
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the selected file attachment
		/// </summary>
		/// <returns>
		/// The selected file attachment.
		/// </returns>
		[Browsable(false)]
		public PDFFileAttachment SelectedFileAttachment
		{
			get
			{
				// With several rows selected, only the first selected row's attachment is
				// returned.
				if (this.SelectedItems.Count > 0)
					return this.SelectedItems[0].Tag as PDFFileAttachment;
				return null;
			}
			set
			{
				int selectedIndex = -1;
				for (int i = 0; i < this.Items.Count; i++)
					if (this.Items[i].Tag == value)
					{
						selectedIndex = i;
						break;
					}
				
				// An attachment with no row leaves the selection unchanged; a found row is added
				// to the selection, not put in place of it.
				if (selectedIndex != -1)
					this.SelectedIndices.Add(selectedIndex);				
			}
		}

		#endregion
				
		#region Internal Methods

		/// <summary>
		/// Loads attachments
		/// </summary>
		/// <param name="attachments">the attachments being loaded</param>
		internal void LoadAttachments(PDFFileAttachmentCollection attachments)
		{
			// Each call adds one subscription; the Document setter pairs this with a single
			// unsubscribe.
			attachments.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFFileAttachment>>(this.OnFileAttachmentCollection_Changed);
			for (int i = 0; i < attachments.Count; i++)
			{
				ListViewItem item = null;
				// Rows are matched to attachments by reference, so reloading the same collection
				// never duplicates a row.
				for (int j = 0; j < this.Items.Count; j++)
					if (this.Items[j].Tag == attachments[i])
					{
						item = this.Items[j];
						break;
					}

				if (item == null)
				{
					string text = this.GetColumnText(0, attachments[i]);
					item  = new ListViewItem(text);
					item.Tag = attachments[i];
					// Column 0 is the item text, so sub-items start at column 1.
					for (int j = 1; j < this.Columns.Count; j++)
					{
						text = this.GetColumnText(j, attachments[i]);
						item.SubItems.Add(text);
					}
					this.Items.Add(item);				
				}
			}
		}
		
		/// <summary>
		/// Gets the column text for a specific column at a specific position
		/// </summary>
		/// <param name="column">Specifies the column index</param>
		/// <param name="attachment">Specifies the file attachment for which the text is computed</param>
		/// <returns>the list view item text</returns>
		private string GetColumnText(int column, PDFFileAttachment attachment)
		{
			// Needs at least one column. Columns pick their field by Tag, matched
			// case-insensitively, e.g. "FileName" or "SIZE"; an untagged or unknown tag gives an
			// empty cell.
			if (this.Columns[column].Tag != null)
			{
				string view = this.Columns[column].Tag.ToString();
				if (view.ToLower() == "filename")
					return attachment.FileName;													
				else if (view.ToLower() == "creationdate")
					return attachment.CreationDate.ToString();
				else if (view.ToLower() == "moddate")
					return attachment.ModDate.ToString();
				else if (view.ToLower() == "description")
					return attachment.Description;
				else if (view.ToLower() == "size")
					return attachment.Size.ToString();
			}
			return "";
		}

		/// <summary>
		/// Stops listening to the document attachments and clears the view
		/// </summary>
		internal void DetachFromDocument()
		{
			// Only the change handler and the rows are dropped; the document reference and its
			// FileAttachmentViews entry are kept.
			if (this.editDocument != null)
				this.editDocument.FileAttachments.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFFileAttachment>>(this.OnFileAttachmentCollection_Changed);
			this.Items.Clear();
		}
		#endregion

		#region Private Methods	

		/// <summary>
		/// OnFileAttachmentsCollection_Changed - called whenever the file attachments collection is changed
		/// </summary>
		private void OnFileAttachmentCollection_Changed(object sender, PDFCollectionChangedEventArgs<PDFFileAttachment> e)
		{
			// Add and Insert both append the row at the end, so row order follows arrival, not the
			// collection index.
			if (e.ChangeType == ChangeType.Add || e.ChangeType == ChangeType.Insert)
			{
				ListViewItem item = null;
				for (int i = 0; i < this.Items.Count; i++)
					if (this.Items[i].Tag == e.NewItem)
					{
						item = this.Items[i];
						break;
					}

				if (item == null)
				{
					string text = this.GetColumnText(0, e.NewItem);
					item = new ListViewItem(text);
					item.Tag = e.NewItem;
					for (int i = 1; i < this.Columns.Count; i++)
					{
						text = this.GetColumnText(i, e.NewItem);
						item.SubItems.Add(text);
					}
					this.Items.Add(item);
				}
			}

			if (e.ChangeType == ChangeType.Remove)
			{				
				for (int i = 0; i < this.Items.Count; i++)			
					if (this.Items[i].Tag == e.OldItem)
					{
						this.Items.RemoveAt(i);
						break;
					}				
			}

			// The row is found by OldItem and rewritten in place; a change for an attachment
			// without a row is ignored.
			if (e.ChangeType == ChangeType.Replace || e.ChangeType == ChangeType.ItemUpdate)
			{				
				ListViewItem item = null;
				for (int i = 0; i < this.Items.Count; i++)
					if (this.Items[i].Tag == e.OldItem)
					{
						item = this.Items[i];
						break;
					}
				if (item != null)
				{
					PDFFileAttachment attachment = e.ChangeType == ChangeType.Replace ? e.NewItem : e.OldItem;
					item.Text = this.GetColumnText(0, attachment);
					item.Tag = attachment;
					for (int i = 1; i < this.Columns.Count; i++)
					{
						string text = this.GetColumnText(i, attachment);
						// Assumes the row has one sub-item per column, as built when it was
						// created.
						item.SubItems[i].Text = text;
					}
				}
			}
			
			if (e.ChangeType == ChangeType.Clear)
				this.Items.Clear();	
		}

		/// <summary>
		/// Raises the SelectedIndexChanged event.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{			
			// Raised before the base event, so these handlers run first; it fires on every
			// selection change, including deselection.
			if (this.onSelectedFileAttachmentChanged != null) this.onSelectedFileAttachmentChanged(this, new EventArgs());
			base.OnSelectedIndexChanged(e);
		}

		/// <summary>
		/// Releases the resources used by the view.
		/// </summary>
		/// <param name="disposing">true to release managed resources</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
