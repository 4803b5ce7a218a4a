/*
 * A Windows Forms control that draws one small image per page of a PDFDocument in a scrolling
 * vertical column and lets the user select, reorder and drag pages. A background run fills a
 * bitmap array one page at a time and posts repaints back to the UI thread. When the document's
 * page collection changes, a handler pauses that run, reshapes the array to match, then restarts
 * it. Mouse handlers keep a sorted selection list and support click selection, rubber-band
 * selection and drag and drop. Every hit test and the painting use the same row pitch, so the
 * layout constants must stay in step.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 
using System.Collections; 
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel; 

namespace GARSALIX.Components.PDFView4NET 
{ 
	#region PDFPageThumbnailView class definition
	/// <summary>
	/// Displays PDFDocument thumbnails. For displaying full page count PDFPageView control should be used.<br />
	/// 
	/// Pages can be dragged and dropped between PDFPageThumbnailView controls when AllowDrop property is set to true.<br />
	///		
	///	Note that Windows API are used in this control
	/// </summary>
	[ToolboxBitmap(typeof(PDFPageThumbnailView), "PDFPageThumbnailView.bmp")]
	public class PDFPageThumbnailView : System.Windows.Forms.UserControl 
	{
		#region Variables

		/// <summary>
		/// Row pitch used for hit testing, painting and scrolling: an 80 pixel image plus a 5 pixel
		/// gap, so each row is 85 pixels when page numbers are off.
		/// </summary>
		private const int thumbnailHeight = 85;
		private const int ThumbnailExpectedHeight = 80;

		/// <summary>
		/// Private clipboard format that carries dragged pages between controls; it is registered
		/// by name in the constructor.
		/// </summary>
		private DataFormats.Format PDFPageDataFormat;

		/// <summary>
		/// Drag threshold area centred on the left-button press; leaving it while the button is
		/// held starts drag and drop, and Empty means no drag is pending.
		/// </summary>
		private Rectangle rDragRectangle;
		/// <summary>
		/// True only while DoDragDrop runs from this control, so a drop onto the same control is
		/// treated as a reorder, not an insert.
		/// </summary>
		private bool fPreviousPagesSelected;
		/// <summary>
		/// Index the insert marker is drawn before; -1 means none and PageCount means after the
		/// last page.
		/// </summary>
		private int iPageDropLocation = -1;
		private bool fMouseSelectionRectangle;
		private Point ptMouseBegin, ptMouseEnd;

		/// <summary>
		/// Zero-based page indexes, kept sorted by the selection helpers because
		/// AddPageBlockToSelection reads its first and last items as the range ends.
		/// </summary>
		private List<int> selectedPages;
		/// <summary>
		/// Extra row height for the page number caption: 15 when numbers are shown, otherwise 0.
		/// </summary>
		private int iPageNumberToTextSpace;

		/// <summary>
		/// One bitmap per page, null until rendered; it is null as a whole until
		/// StartThumbnailGeneration runs, and hit tests return -1 while it is null.
		/// </summary>
		private Bitmap[] thumbnails;

		/// <summary>
		/// Handle of the running GenerateBitmaps call; IsCompleted tells whether a run is still
		/// going.
		/// </summary>
		private IAsyncResult generateAsync;
		/// <summary>
		/// Set from the UI thread and read by the worker, so it is volatile; GenerateBitmaps
		/// returns at its next check.
		/// </summary>
		private volatile bool cancelAsync;
		
		private PDFDocument document;
		private PDFPageView pageView;
		private Color highlightColor;
		private bool showPageNumbers;

		private BackgroundWorker backgroundWorker;

		private System.ComponentModel.IContainer components;

		[DllImport("User32.dll", CallingConvention=CallingConvention.Winapi)]
		private static extern short GetKeyState(int keyCode);

		#endregion 
        
		#region Public Members

		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public PDFPageThumbnailView() 
		{ 
      InitializeComponent();
    
      // UserPaint with Opaque and double buffering means PaintPage draws everything itself, which
      // is why OnPaintBackground does nothing.
      SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
      UpdateStyles();

      AutoScroll = true;
      // Alpha 64 makes the highlight translucent, so the page image stays visible beneath it.
      highlightColor = Color.FromArgb(64, 173, 216, 230);
      selectedPages = new List<int>();
        	fMouseSelectionRectangle = false;
        	iPageDropLocation = -1;
      
      PDFPageDataFormat = DataFormats.GetFormat("PDFView4NET_PDFPage");

      rDragRectangle = Rectangle.Empty;
         	fPreviousPagesSelected = false;
         	showPageNumbers = false;
		} 
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets pages that are selected.
		/// </summary>
		public int[] SelectedPages
		{
			get
			{
				return selectedPages.ToArray();
			}
			set
			{
				// A fresh list replaces the old one; null clears the selection.
				List<int> selected = new List<int>();
				if (value != null)
				{
					for (int i = 0; i < value.Length; i++)
					{
						if (value[i] < 0 || value[i] > document.PageCount)
							throw new ArgumentOutOfRangeException("SelectedPages", value[i], "Page number is out of range.");
						selected.Add(value[i]);
					}
				}
				// Sorting keeps the order the selection helpers rely on.
				selected.Sort();
				selectedPages = selected;
				if (selectedPages.Count > 0)
				{
					// Scrolls so the first selected page is at the top; for example, with page
					// numbers off, page 4 gives 4 × 85 = 340.
					int top = selectedPages[0] * (thumbnailHeight + iPageNumberToTextSpace);
					AutoScrollPosition = new Point(0, top);
				}
        		Refresh();
			}
		}
		
		/// <summary>
		/// Gets or sets PDFDocument that is accociated with this PDFPageThumbnailView object.
		/// </summary>
	    [Description("The document displayed in the control"), Category("PDF"), DefaultValue((string)null)]
	    public PDFDocument Document 
	    {
		    get { return document; }
		    set
		    {
			    // Resubscribing is skipped for the same document, so the handler is never attached
			    // twice.
			    if (document != value)
			    {
				    if (document != null)
				    {
					    // Detaching from the old document stops its page changes from reshaping
					    // this control's bitmap array.
					    document.Pages.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFPage>>(Pages_CollectionChanged);
					    document.PDFPageThumbnailViews.Remove(this);
				    }

				    document = value;

				    if (document != null)
				    {
					    document.Pages.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFPage>>(Pages_CollectionChanged);
					    document.PDFPageThumbnailViews.Add(this);
				    }
				    // Thumbnail generation is not started here; StartThumbnailGeneration must be
				    // called separately.
				    Refresh();
			    }
		    }
	    }

		/// <summary>
		/// Gets or sets PDFPageView object that is associated with this PDFPageThumbnailView object.
		/// </summary>
	    [Category("PDF"), Description("The viewer control where the full sized pages are displayed"), DefaultValue((string)null)]
	    public PDFPageView PageView
	    {
		    get { return pageView; }
		    set { pageView = value; }
	    }

		/// <summary>
		/// Gets or sets highlight color for the selected pages.
		/// </summary>
	    [Category("PDF"), Description("Highlight color for thumbnails"), DefaultValue(typeof(Color), "64, 173, 216, 230")]
	    public Color ThumbnailHighlightColor
	    {
		    get { return highlightColor; }
		    set { highlightColor = value; }
	    }

		/// <summary>
		/// Gets or sets a value indicating whether page numbers are displayed.
		/// </summary>
		public bool ShowPageNumbers
		{
			get
			{
				return showPageNumbers;
			}
			set
			{
				if (showPageNumbers != value)
				{
					showPageNumbers = value;
					// Row height changes, so the scroll extent is recomputed; for example, 10
					// pages with numbers shown gives 10 × 95 + 11 × 5 = 1005.
					iPageNumberToTextSpace = showPageNumbers ? 15 : 0;
					if (document != null && thumbnails != null)
						AutoScrollMinSize = new Size(0, document.PageCount * (ThumbnailExpectedHeight + iPageNumberToTextSpace) + (document.PageCount + 1) * 5);
					Refresh();
				}
			}
		}
		#endregion
		
		#region Events
		
		/// <summary>
		/// Occurs when page has been clicked.
		/// </summary>
		public event EventHandler<PageClickEventArgs> PageClick;
		/// <summary>
		/// Occurs when page context menu should be shown
		/// </summary>
		public event EventHandler<PageContextMenuEventArgs> PageContextMenu;
		/// <summary>
		/// Occurs before page is reordered, allows user to cancel operation.
		/// </summary>
		public event EventHandler<BeforePageReorderEventArgs> BeforePageReorder;
		/// <summary>
		/// Occurs after page(s) have been reordered.
		/// </summary>
		public event EventHandler<AfterPageReorderEventArgs> AfterPageReorder;

		#endregion

		#endregion

		#region Protected Members

		protected override void OnPaint(PaintEventArgs e) 
		{ 
			try 
			{
        		// Painting errors are swallowed so base.OnPaint still runs.
        		PaintPage(e.Graphics); 
	      		} 
	      		catch 
	      		{}

			base.OnPaint(e);
		} 
	
	    protected override void OnPaintBackground(PaintEventArgs e) 
	    { 
	    } 

		protected override void OnMouseDown(MouseEventArgs e) 
		{
			if (document == null)
				return;

			// Hit test first, so a press on the gap or margin starts a rubber-band selection
			// instead of a page action.
			int page = GetPageAtPoint(e.X, e.Y);

			rDragRectangle = Rectangle.Empty;

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				if (page != -1)
				{
          						// Control takes precedence over Shift; 4096 only serves as a flag
          						// value here.
          						int i = (Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0 ? 4096 : 0;

					if ((i & 4096) == 4096)
					{
              					ToggleSelectionStatus(page);
					}
					else
					{
						i = (Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0 ? 4096 : 0;
                    
						if ((i & 4096) == 4096)
						{
							AddPageBlockToSelection(page);
						}
						else
						{
							// Clicking a page that is already selected keeps the whole selection,
							// so several selected pages can be dragged together.
							bool fFlag = false;

							for (int j = 0; j < selectedPages.Count; j++)
							{
								if (selectedPages[j] == page)
								{
									fFlag = true;
									break;
								}
							}

              						if (!fFlag)
                 				{
									ClearSelectionThenAddPage(page);
                 				}
						}
					}

					// The linked viewer follows only single selections.
					if (pageView != null && selectedPages.Count == 1)
						pageView.PageNumber = page;

					Size size = SystemInformation.DragSize;
					rDragRectangle = new Rectangle(new Point(e.X - (size.Width / 2), e.Y - (size.Height / 2)), size);
				}
				else
				{
					// A press on empty space clears the selection and starts a rubber-band
					// rectangle whose ends are tracked in client coordinates.
					selectedPages.Clear();

					fMouseSelectionRectangle = true;
					ptMouseBegin = new Point(e.X, e.Y);
					ptMouseEnd = ptMouseBegin;
				}
			}

			Refresh();  // to show or hide highlights

			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e) 
		{
			if (fMouseSelectionRectangle)
			{
				// DrawReversibleFrame inverts pixels, so drawing the previous frame again erases
				// it before the new one is drawn; both are converted to screen coordinates because
				// the call works on the screen.
				Rectangle rectangle = new Rectangle(ptMouseBegin.X, ptMouseBegin.Y, ptMouseEnd.X - ptMouseBegin.X, ptMouseEnd.Y - ptMouseBegin.Y);

				if (rectangle.Width < 0)
				{
					rectangle.X = ptMouseEnd.X;
					rectangle.Width = -rectangle.Width;
				}

				if (rectangle.Height < 0)
				{
					rectangle.Y = ptMouseEnd.Y;
					rectangle.Height = -rectangle.Height;
				}
				
				rectangle = RectangleToScreen(rectangle);
				ControlPaint.DrawReversibleFrame(rectangle, this.BackColor, FrameStyle.Dashed);             

				rectangle = new Rectangle(ptMouseBegin.X, ptMouseBegin.Y, e.Location.X - ptMouseBegin.X, e.Location.Y - ptMouseBegin.Y);

				if (rectangle.Width < 0)
				{
					rectangle.X = e.Location.X;
					rectangle.Width = -rectangle.Width;
				}

				if (rectangle.Height < 0)
				{
					rectangle.Y = e.Location.Y;
					rectangle.Height = -rectangle.Height;
				}

				rectangle = RectangleToScreen(rectangle);
				ControlPaint.DrawReversibleFrame(rectangle, this.BackColor, FrameStyle.Dashed);                           

				ptMouseEnd = e.Location;
			}

			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				if (rDragRectangle != Rectangle.Empty && !rDragRectangle.Contains(e.X, e.Y))
				{
					// The data alternates a PDFPage and its thumbnail as PNG bytes (or null when
					// not yet rendered), which OnDragDrop reads back two items at a time.
					ArrayList data = new ArrayList();
					for (int i = 0; i < selectedPages.Count; i++)
					{
						data.Add(document.Pages[selectedPages[i]]);
						if (thumbnails[selectedPages[i]] != null)
						{
							System.IO.MemoryStream stream = new System.IO.MemoryStream();
							thumbnails[selectedPages[i]].Save(stream, System.Drawing.Imaging.ImageFormat.Png);
							data.Add(stream.ToArray());
						}
						else
							data.Add(null);
					}
					
					fPreviousPagesSelected = true;

					DataObject dataObject = new DataObject(PDFPageDataFormat.Name, data);

					// DoDragDrop blocks until the drop ends, so the flag is true exactly while
					// this control's own drop handler may run.
					this.DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move);
					fPreviousPagesSelected = false;
				}
                
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e) 
		{
			if (fMouseSelectionRectangle)
			{
				// Only a negative height clears this flag; it decides whether the viewer shows the
				// first or the last page of the new selection.
				bool fDraggingDown = true;

				Rectangle rectangle = new Rectangle(ptMouseBegin.X, ptMouseBegin.Y, ptMouseEnd.X - ptMouseBegin.X, ptMouseEnd.Y - ptMouseBegin.Y);

				if (rectangle.Width < 0)
				{
					rectangle.X = ptMouseEnd.X;
					rectangle.Width = -rectangle.Width;
				}

				if (rectangle.Height < 0)
				{
					rectangle.Y = ptMouseEnd.Y;
					rectangle.Height = -rectangle.Height;
					fDraggingDown = false;
				}

				Rectangle rectangle2 = RectangleToScreen(rectangle);
				// Draws the last frame once more to erase it.
				ControlPaint.DrawReversibleFrame(rectangle2, this.BackColor, FrameStyle.Dashed);                           

				fMouseSelectionRectangle = false;

				if (thumbnails != null)
				{
					List<int> selected = new List<int>();
					Point point = AutoScrollPosition;
					// Walks the rows exactly as PaintPage lays them out, starting 5 pixels below
					// the scrolled top and stepping 80 plus the caption space plus 5.
					int y = point.Y + 5;

					for (int i = 0; i < document.PageCount; i++)
					{
						double dPageRatio = document.Pages[i].VisibleWidth / document.Pages[i].VisibleHeight;
						int iWidth = (int) ((double) ThumbnailExpectedHeight * dPageRatio + 0.5);
						
						int x = (ClientSize.Width - iWidth) / 2;
						if (x < 0)
							x = 0;

						Rectangle rectA = new Rectangle(x, y, iWidth, ThumbnailExpectedHeight);

						if (rectangle.IntersectsWith(rectA))
							selected.Add(i);

						y += ThumbnailExpectedHeight + iPageNumberToTextSpace + 5;
					}

					// Going through the property sorts, scrolls to the first page and repaints.
					SelectedPages = selected.ToArray();

					if (pageView != null && SelectedPages.Length > 0)
					{
						if (fDraggingDown)
							pageView.PageNumber = SelectedPages[0];
						else
							pageView.PageNumber = SelectedPages[SelectedPages.Length - 1];
					}
				}
			}

			rDragRectangle = Rectangle.Empty;

			base.OnMouseUp(e);
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			System.Drawing.Point p = new System.Drawing.Point(drgevent.X, drgevent.Y);
			p = this.PointToClient( p );
        
			// Only marks a drop location for page data or files that land inside the client area;
			// otherwise the marker is hidden.
			if (AllowDrop && (drgevent.Data.GetDataPresent(PDFPageDataFormat.Name) || drgevent.Data.GetDataPresent(DataFormats.FileDrop)) && ClientRectangle.Contains( p ))
			{
				iPageDropLocation = GetPageDropLocationAtPoint(p.X, p.Y);
			}
			else
			{
				iPageDropLocation = -1;
			}

			Refresh();  // to show or hide the insert symbol
			base.OnDragOver(drgevent);
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(PDFPageDataFormat.Name) || drgevent.Data.GetDataPresent(DataFormats.FileDrop))
			{
				if (drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				{
					string[] dropped = (string[])drgevent.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
					// Only the first dropped file is checked, with a case-sensitive extension
					// test, so for example ".JPG" is refused.
					if (dropped[0].EndsWith(".jpg") || dropped[0].EndsWith(".gif") || dropped[0].EndsWith(".png") || dropped[0].EndsWith(".tif"))
						drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
					else
						drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
				}
				else
					drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
			}
			else
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
        
			base.OnDragEnter (drgevent);
		}

		protected override void OnDragLeave(EventArgs e)
		{
			iPageDropLocation = -1;
			Refresh();
			base.OnDragLeave(e);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
		{
			if (qcdevent.EscapePressed)
			{
				qcdevent.Action = DragAction.Cancel;
				return;
			}
        
			base.OnQueryContinueDrag(qcdevent);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// A drop without a marked location also discards the selection.
			if (document == null || iPageDropLocation == -1)
			{
				fPreviousPagesSelected = false;
				selectedPages.Clear();
				return;
			}

      			System.Drawing.Point p = new System.Drawing.Point(drgevent.X, drgevent.Y);
			p = this.PointToClient( p );

			// A drop onto the same control that started the drag reorders the selected pages; any
			// other drop inserts copies.
			if (fPreviousPagesSelected)
			{
				bool cancel = false;
				if (BeforePageReorder != null)
				{
							BeforePageReorderEventArgs args = new BeforePageReorderEventArgs(selectedPages.ToArray(), iPageDropLocation);
					BeforePageReorder(this, args);
					cancel = args.Cancel;
				}

				if (!cancel && selectedPages.Count > 0)
				{
					// The first selected page is remembered before moving, so its new index can be
					// found afterwards.
					selectedPages.Sort();
					PDFPage firstMovingPage = document.Pages[selectedPages[0]];

					PDFPageDrop(iPageDropLocation);

					if (AfterPageReorder != null)
					{
						// Reported indexes start where the first moved page landed and count up
						// once per moved page.
						int index = document.Pages.IndexOf(firstMovingPage);
						int[] newPages = new int[selectedPages.Count];
						for (int i = 0; i < newPages.Length; i++)
							newPages[i] = index + i;
						AfterPageReorderEventArgs args = new AfterPageReorderEventArgs(newPages);
						AfterPageReorder(this, args);
					}
				}
                
				fPreviousPagesSelected = false;
				selectedPages.Clear();
			}
			else
			{
				if (drgevent.Data.GetDataPresent(PDFPageDataFormat.Name))
				{
					ArrayList data = (ArrayList)drgevent.Data.GetData(PDFPageDataFormat.Name);
					// Pages are inserted one after another from the drop location. Each Insert
					// raises the collection handler, which grows the array, and the carried PNG
					// then replaces the bitmap at that index.
					for (int i = 0; i < data.Count; i += 2)
					{
						document.Pages.Insert(iPageDropLocation + i / 2, (PDFPage)data[i]);
						if (data[i + 1] != null)
						{
							System.IO.MemoryStream stream = new System.IO.MemoryStream(data[i + 1] as byte[]);
							thumbnails[iPageDropLocation + i / 2] = new Bitmap(stream);
						}
					}
				}
                
				if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
				{
					string[] dropped = (string[])drgevent.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
					try
					{
						// Only the first dropped file becomes a new page; images that fail to load
						// are ignored.
						using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(dropped[0]))
						{
							PDFPage page = new PDFPage(bmp);
							document.Pages.Insert(iPageDropLocation, page);
						}
					}
					catch
					{
					}
				}
			}

			iPageDropLocation = -1;

			Refresh();

			// Fills in any thumbnails still null after the change.
			StartThumbnailGeneration();     

			base.OnDragDrop(drgevent);
		}

		/// <summary>
		/// Raises the MouseClick event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			int page = GetPageAtPoint(e.X, e.Y);

			if (page != -1)
			{
				if (PageClick != null)
					PageClick(this, new PageClickEventArgs(page, e.Button, new PDFPoint(), e.Location));
				
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					if (PageContextMenu != null)
						PageContextMenu(this, new PageContextMenuEventArgs(page, e.Location));
				}
			}

			base.OnMouseClick(e);
		}
		#endregion
		
        #region Private Members
		/// <summary>
		/// Runs off the UI thread. It renders only null slots, in page order, and posts a repaint
		/// to the UI thread after each page through BeginInvoke.
		/// </summary>
		private void GenerateBitmaps()
		{
			for (int i = 0; i < document.PageCount; i++)
			{
				if (cancelAsync)
					return;
				if (thumbnails[i] == null)
				{
					Bitmap bitmap = document.Pages[i].ConvertToImage(7d);
					// A page change that came in while rendering may have moved this page, so its
					// bitmap is dropped and made again when generation goes on.
					if (cancelAsync)
					{
						if (bitmap != null)
							bitmap.Dispose();
						return;
					}
					thumbnails[i] = bitmap;
				}
				RefreshViewDelegate d = new RefreshViewDelegate(Draw);
				this.BeginInvoke(d);
			}
		}

		
		private void Draw()
		{
			Refresh();
		}

		
		private void PaintPage(System.Drawing.Graphics g)
		{
        		// The whole client area is cleared here because background painting is suppressed.
        		g.Clear(BackColor);

			if ((thumbnails != null) && document != null && document.Pages.Count > 0)
			{
				Font font = null;
				if (showPageNumbers)
					font = new Font("Arial", 10f);

				Point o = AutoScrollPosition;
				int i;

				// AutoScrollPosition.Y is negative when scrolled, so scrolling down 170 pixels
				// with numbers off gives first row 170 / 85 = 2, and y starts at 2 × 85 − 170 = 0.
				i = -o.Y / (thumbnailHeight + iPageNumberToTextSpace);
				// i is the index of the first page shown on screen

				int dPageXPosition = 0;
				int width = 0;

				int y = i * (thumbnailHeight + iPageNumberToTextSpace);
				Point p = AutoScrollPosition;
				
				y += p.Y;
            
				for (int j = i; j < thumbnails.Length; j++)
				{
					y += 5;

					if (y > this.ClientSize.Height)
					{
						break;
					}
                
					// Width follows the page's visible aspect ratio at a fixed 80 pixel height;
					// for example, a ratio of 0.75 gives (int)(60 + 0.5) = 60 pixels, centred and
					// clamped to x = 0 on narrow controls.
					double pageRatio = document.Pages[j].VisibleWidth / document.Pages[j].VisibleHeight;

					width = (int)((double)ThumbnailExpectedHeight * pageRatio + 0.5);
                
					dPageXPosition = (ClientSize.Width - width) / 2;
					if (dPageXPosition < 0)
						dPageXPosition = 0;

					if (iPageDropLocation == j)
					{
						g.DrawLine(System.Drawing.Pens.Black, dPageXPosition - 2, y - 2, dPageXPosition + width + 2, y - 2);
					}
					
					Rectangle rDest = new Rectangle(dPageXPosition, y, width, 80);

					if (thumbnails[j] == null)
						g.FillRectangle(System.Drawing.Brushes.White, rDest);
					else
					{
						Rectangle rSource = new Rectangle(0, 0, thumbnails[j].Width, thumbnails[j].Height);
						g.DrawImage(thumbnails[j], rDest, rSource, GraphicsUnit.Pixel);
					}

					g.DrawRectangle(System.Drawing.Pens.Black, dPageXPosition, y, width, 80);
					if (showPageNumbers)
					{
						System.Drawing.PointF pointF = new PointF(dPageXPosition + width / 2, y + 80 + 2);
						System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Near;
						g.DrawString((j + 1).ToString(), font, System.Drawing.Brushes.Black, pointF, sf);
					}
					
					if (selectedPages.IndexOf(j) != -1)
					{
						// Growing by 2 pixels plus 1 covers the black border as well, which
						// DrawRectangle draws one pixel past the width and height.
						rDest.Inflate(2, 2);
						rDest.Width += 1;
						rDest.Height += 1;

						SolidBrush brush = new SolidBrush(highlightColor);
						g.FillRectangle(brush, rDest);
						brush.Dispose();
					}

					y += ThumbnailExpectedHeight + iPageNumberToTextSpace;                
				}

				// A drop after the last page draws the marker below the last row painted.
				if (iPageDropLocation == document.PageCount)
				{
					g.DrawLine(System.Drawing.Pens.Black, dPageXPosition - 2, y + 2, dPageXPosition + width + 4, y + 2);
				}


				if (font != null)
					font.Dispose();
			}
		}
		
		/// <summary>
		/// Requires a non-null document. An existing bitmap array is reused, so only null slots are
		/// rendered again.
		/// </summary>
		internal void StartThumbnailGeneration()
		{
			if (thumbnails == null)
				thumbnails = new Bitmap[document.PageCount];

			// Scroll extent is one row per page plus a 5 pixel gap above each row and after the
			// last; for example, 10 pages without numbers gives 800 + 55 = 855.
			this.AutoScrollMinSize = new Size(0, document.PageCount * (ThumbnailExpectedHeight + iPageNumberToTextSpace) + (document.PageCount + 1) * 5);

			// Generation runs on a delegate's asynchronous call; generateAsync is kept so
			// StopThumbnailGeneration can wait for it. A run still going is not doubled, as a page
			// change made while it runs starts it again from the first page.
			if (generateAsync == null || generateAsync.IsCompleted)
				generateAsync = (new GenerateThumbnailsDelegate(GenerateBitmaps)).BeginInvoke(null, null);

		   	// Repaints at once so white placeholders show before any bitmap is ready.
		   	Refresh();
		}
        
		/// <summary>
		/// Cancels and waits for a running generation before disposing the bitmaps, so the worker
		/// is never writing into an array being torn down.
		/// </summary>
		internal void StopThumbnailGeneration()
		{
			if (generateAsync != null && !generateAsync.IsCompleted)
			{
				cancelAsync = true;
				generateAsync.AsyncWaitHandle.WaitOne();                  
				cancelAsync = false;
			}
            
			if (thumbnails != null)
			{
				for (int i = 0; i < thumbnails.Length; i++)
				{
					if (thumbnails[i] != null)
					{
						thumbnails[i].Dispose();
						thumbnails[i] = null;
					}
				}
			}

			// With the array gone, hit tests return -1 and nothing but the background is painted.
			AutoScrollMinSize = new Size(0, 0);
			thumbnails = null;
        
			Refresh();
		}
		
		private int GetPageAtPoint(int x, int y)
		{
			int page = -1;

			if (thumbnails != null)
			{
        		// The row is found by dividing the unscrolled y by the row pitch; for example, y =
        		// 200 at the top gives row 2, and since 200 > 2 × 85 + 5 it falls on the image
        		// rather than the gap above it.
        		int i = y - AutoScrollPosition.Y;
				i /= thumbnailHeight + iPageNumberToTextSpace;
				if (i < document.PageCount)
				{
					if (y > i * (thumbnailHeight + iPageNumberToTextSpace) + 5 + AutoScrollPosition.Y)
					{
						double dPageRatio = document.Pages[i].VisibleWidth / document.Pages[i].VisibleHeight;
						int pageWidth = (int) ((double) ThumbnailExpectedHeight * dPageRatio + 0.5);
						int  dPageXPosition = (ClientSize.Width - pageWidth) / 2;
						if (dPageXPosition < 0)
							dPageXPosition = 0;
						// The horizontal test uses the same centred width as painting, so clicks
						// in the side margins miss.
						if (x >= dPageXPosition && x < dPageXPosition + pageWidth)
							page = i;
					}
				}
			}

			return page;
		}

		private int GetPageDropLocationAtPoint(int x, int y)
		{
			int location = -1;

			if (thumbnails != null)
			{
				// Dividing by the row pitch makes the drop point the row under the cursor; for
				// example, y = 300 unscrolled gives 3, and anything past the last row is clamped
				// to PageCount, meaning after it.
				location = (y - AutoScrollPosition.Y) / (thumbnailHeight + iPageNumberToTextSpace);
				if (location >= document.PageCount)
					location = document.PageCount;
			}

			return location;
		}
		

		private void ClearSelectionThenAddPage(int page)
		{
			selectedPages.Clear();
			selectedPages.Add(page);
		}

		private void ToggleSelectionStatus(int page)
		{
			if (selectedPages.IndexOf(page) == -1)
				selectedPages.Add(page);
			else
				selectedPages.Remove(page);
			selectedPages.Sort();
		}

		/// <summary>
		/// Extends the sorted selection toward the clicked page. For example, with {3,4}, a click
		/// on 7 adds 5, 6 and 7, and a click on 1 adds 1 and 2. A click inside the range restarts
		/// it from the lowest page, so a click on 3 with {2..6} gives {2,3}.
		/// </summary>
		private void AddPageBlockToSelection(int page)
		{
			if (selectedPages.Count == 0)
				selectedPages.Add(page);
			else
			{
				int currentMin = selectedPages[0];
				int currentMax = selectedPages[selectedPages.Count - 1];
			
				if (page < currentMin)
				{
					for (int i = page; i < currentMin; i++)
						selectedPages.Add(i);
				}
				else if (page > currentMax)
				{
					for (int i = currentMax + 1; i <= page; i++)
						selectedPages.Add(i);
				}
				else			// start over
				{
					selectedPages.Clear();
					for (int i = currentMin; i <= page; i++)
						selectedPages.Add(i);
				}
			}

			selectedPages.Sort();
		}
        
		/// <summary>
		/// Moves the sorted selection one page at a time, computing each move relative to the
		/// page's current index. For selection [1,2] and location 5, page 1 gets 5 − 1 − 1 = 3 and
		/// the indexes still below the location drop by one; the next page, now at index 1, again
		/// gets 3. For pages at or after the location the value is location − index, and location
		/// grows by one so the next page lands after the previous one.
		/// </summary>
		private void PDFPageDrop(int location)
		{
			for (int i = 0; i < selectedPages.Count; i++)
			{
				PDFPage current = document.Pages[selectedPages[i]];
				if (selectedPages[i] < location)
				{
					int newLoc = location - selectedPages[i] - 1;
					document.Pages.MoveItem(current, newLoc);
					for (int j = i; j < selectedPages.Count; j++)
					{
						if (selectedPages[j] >= location)
							break;
						selectedPages[j] = selectedPages[j] - 1;
					}                    
				}
				else
				{
					int newLoc = location - selectedPages[i];
					document.Pages.MoveItem(current, newLoc);
					location++;
				}
			}
		}

		/// <summary>
		/// Shifts one bitmap by a signed offset and slides the ones in between back by one. For
		/// example, from 2 with offset 3, slots 3 to 5 move to 2 to 4 and the old slot 2 goes to 5.
		/// Zero offsets and targets outside the array are ignored.
		/// </summary>
		private void MovePage(int from, int to)
		{
			if (to == 0 || (to < 0 && from + to < 0) || (to > 0 && from + to >= thumbnails.Length))
				return;
			Bitmap temp = thumbnails[from];
			if (to > 0)
			{
				for (int i = from; i < from + to; i++)
					thumbnails[i] = thumbnails[i + 1];
			}
			else
			{
				for (int i = from; i > from + to; i--)
					thumbnails[i] = thumbnails[i - 1];
			}
			thumbnails[from + to] = temp;
		}


		// The handler is supposed to modify thumbnails array
		private void Pages_CollectionChanged(object sender, PDFCollectionChangedEventArgs<PDFPage> e)
		{
			// A running generation is paused while the bitmaps are changed, so the worker never
			// writes into an array being replaced or shifted, and starts again from the first
			// page at the end, filling the places the change moved behind it.
			bool generating = generateAsync != null && !generateAsync.IsCompleted;
			if (generating)
			{
				cancelAsync = true;
				generateAsync.AsyncWaitHandle.WaitOne();
				cancelAsync = false;
			}
			if (e.ChangeType == ChangeType.Add || e.ChangeType == ChangeType.Insert)
			{
				int correction = 0;
				// Shifts every slot at or after the position up by one; for example, inserting at
				// 1 into three slots gives [t0, new, t1, t2]. An append leaves the loop without
				// shifting and fills the new last slot.
				Bitmap[] temp = new Bitmap[thumbnails.Length + 1];
				for (int i = 0; i < thumbnails.Length; i++)
				{
					if (i == e.Position)
						correction = 1;
					temp[i + correction] = thumbnails[i];
				}
				temp[e.Position] = document.GetEngineDocument().CreatePageBitmap(e.Position, 7d, false);
				thumbnails = temp;
				Refresh();
			}
			if (e.ChangeType == ChangeType.Remove)
			{
				int correction = 0;
				// Drops the slot at the position and disposes its bitmap; for example, removing 1
				// from four slots gives [t0, t2, t3].
				Bitmap[] temp = new Bitmap[thumbnails.Length - 1];
				for (int i = 0; i < thumbnails.Length; i++)
				{
					if (i != e.Position)
						temp[i - correction] = thumbnails[i];
					else
					{
						correction = 1;
						if (thumbnails[i] != null)
							thumbnails[i].Dispose();
					}
				}
				thumbnails = temp;
				Refresh();
			}
			if (e.ChangeType == ChangeType.Move)
			{
				int from = e.Position;
				// The offset is the page's index now minus the reported position, so MovePage
				// makes the array follow the collection.
				int to = document.Pages.IndexOf(e.OldItem);
				MovePage(from, to - from);
				Refresh();
			}
			if (e.ChangeType == ChangeType.ItemUpdate)
			{
				if (e.ChangedProperty.StartsWith("Rotation"))
				{
					if (thumbnails[e.Position] != null)
					{
						// The number is read from the ninth character onward of the property name.
						// Negative angles are turned into their positive turn, so −90 becomes 270.
						// Angles other than 90, 180 and 270 leave the bitmap as it is.
						int rotation = int.Parse(e.ChangedProperty.Substring(9));

						if (rotation < 0)
							rotation = 360 + rotation;

						switch (rotation)
						{
							case 90:
								thumbnails[e.Position].RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
								break;
							case 180:
								thumbnails[e.Position].RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
								break;
							case 270:
								thumbnails[e.Position].RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
								break;
						}
						Refresh();
					}
				}
			}
			if (generating)
				generateAsync = (new GenerateThumbnailsDelegate(GenerateBitmaps)).BeginInvoke(null, null);
		}
        #endregion
        
		#region Protected Members
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) 
		{ 
			// The control's bitmaps are not released here; StopThumbnailGeneration does that.
			if (disposing) 
			{ 
				if (components != null) 
				{ 
					components.Dispose(); 
				} 
			} 
			base.Dispose(disposing); 
		} 
		#endregion 
    
		#region Component Designer generated code 
		private void InitializeComponent() 
		{
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
            
			// 
			// PDFPageThumbnailView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PDFPageThumbnailView";
			this.ResumeLayout(false);

		} 
		#endregion 
    
		#region Delegates
		/// <summary>
		/// Invoked asynchronously with BeginInvoke to run GenerateBitmaps on a pool thread.
		/// </summary>
		private delegate void GenerateThumbnailsDelegate();
		private delegate void RefreshViewDelegate();
		#endregion
	}
	#endregion
}
