/*
 * Shows a PDF markup annotation in a resizable overlay: a painted header with subject, author and
 * modified date, plus a ReplyEditorPanel for the contents and replies. Setting Annotation passes
 * it to the panel and finds the page annotation whose object matches the /Popup entry. Window
 * moves and resizes are then converted from screen pixels to points, scaled by Zoom as a
 * percentage, and applied to that popup annotation. The last-position fields use -99999 to mean
 * "no baseline yet". Reset clears both annotations and the baselines and removes the child
 * controls, and setting Annotation again re-adds them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFEngine.PDFObjects;
using ViewerRendering;
using PdfContent;

namespace AnnotationPopups
{
	/// <summary>
	/// Popup window for annotation
	/// </summary>
	internal class AnnotationPopup : ResizeOverlay
	{
		/// <summary>
		/// -99999 marks "no baseline". The first move after construction or Reset only records the
		/// position, so x and y come out 0 and nothing is moved.
		/// </summary>
		int lastLeft = -99999;

		int lastTop = -99999;

		int lastWidth = -99999;

		int lastHeight = -99999;

		PDFAnnotation popupAnnotation;

		bool isExpanded;

		bool trackMoves;

		PDFMarkupAnnotation annotation;

		/// <summary>
		/// Zoom as a percentage. 100 gives a factor of 1.0 when pixels are converted to points.
		/// </summary>
		double zoom;

		internal event EventHandler<EventArgs> Closed;

		internal event EventHandler<EventArgs> Collapsed;

		internal event EventHandler<EventArgs> Expanded;

		/// <summary>
		/// The linked popup annotation found by the Annotation setter. It is null when there is no
		/// match or after Reset.
		/// </summary>
		internal PDFAnnotation PageAnnotation => popupAnnotation;

		/// <summary>
		/// Creates new instance of AnnotationPopupWindow.
		/// </summary>
		public AnnotationPopup()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateStyles();
			BackColor = SystemColors.Control;
			InitializeComponent();
			// The other methods cast pnlEditors.Controls[0], so this panel must stay the first
			// child of pnlEditors.
			ReplyEditorPanel editors = new ReplyEditorPanel();
			editors.Dock = DockStyle.Fill;
			pnlEditors.Controls.Add(editors);
			trackMoves = true;
			isExpanded = true;
		}

		public PDFMarkupAnnotation Annotation
		{
			get => annotation;

			set
			{
				annotation = value;
				if (annotation != null)
				{
					// Reset cleared the window's controls, so the panel and close button are added
					// back here. The Contains check keeps them from being added twice.
					if (!Controls.Contains(pnlEditors))
					{
						Controls.Add(pnlEditors);
						Controls.Add(btnClose);
					}
					(pnlEditors.Controls[0] as ReplyEditorPanel).SetAnnotation(annotation);

					// The linked popup is found by object identity among the page's annotations;
					// if none matches, popupAnnotation is null.
					popupAnnotation = null;
					PdfStreamObject popupObject = annotation.GetDictionary()["/Popup"] as PdfStreamObject;
					for (int i = 0; i < annotation.Page.Annotations.Count; i++)
					{
						if ((object)annotation.Page.Annotations[i].GetPdfObject() == popupObject)
						{
							popupAnnotation = annotation.Page.Annotations[i];
							return;
						}
					}
					return;
				}
				popupAnnotation = null;
			}
		}

		internal double Zoom
		{
			set => zoom = value;
		}

		internal void FocusLastEditor()
		{
			(pnlEditors.Controls[0] as ReplyEditorPanel).FocusLastTextBox();
		}

		/// <summary>
		/// Handles close button click
		/// </summary>
		void OnCloseButtonClick(object sender, EventArgs e)
		{
			// If a popup annotation exists, it is marked closed in the PDF before
			// the window state is reset.
			popupAnnotation?.GetDictionary().SetBool("/Open", false);
			// Reset runs before Closed is raised, so handlers see a window with no annotation.
			Reset();

			Closed?.Invoke(this, null);
		}

		/// <summary>
		/// Paints the specified graphics.
		/// </summary>
		/// <param name="graphics">Specified graphics.</param>
		protected override void DrawHighlight(Graphics graphics)
		{
			//Draws background
			if (annotation.Color != null)
				graphics.Clear(annotation.Color.ToGdiColor());
			else
				graphics.Clear(Color.White);

			//Draws bounds
			graphics.DrawRectangle(Pens.Black, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

			//Draws comment title
			Font font1 = new Font("Verdana", 8, FontStyle.Bold, GraphicsUnit.Point);
			Font font2 = new Font("Verdana", 8, FontStyle.Regular, GraphicsUnit.Point);

			// Width - 25 keeps the text clear of the 20-px close button at the top right. The
			// subject goes in the first 16-px row, and the author goes in the second.
			Rectangle r = new Rectangle(0, 0, Width - 25, 16);
			TextRenderer.DrawText(graphics, annotation.Subject, font1, r, Color.Black,
					TextFormatFlags.EndEllipsis);
			r = new Rectangle(0, 16, Width - 25, 16);
			TextRenderer.DrawText(graphics, annotation.Author, font2, r, Color.Black,
					TextFormatFlags.EndEllipsis);

			TextRenderer.DrawText(graphics, annotation.ModifiedDate.ToString(), font2,
					new Point(0, Height - 16), Color.Black);
			font1.Dispose();
			font2.Dispose();
		}

		/// <summary>
		/// Left empty, so this overlay paints no handles.
		/// </summary>
		protected override void DrawHandles(Graphics graphics)
		{
		}

		#region "Overrided methods"

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			
			// With no annotation, the baselines are not updated either. They stay at the sentinel
			// until an annotation is set.
			if (annotation == null) return;			

			if (lastLeft == -99999)
			{
				lastLeft = Left;
			}

			if (lastTop == -99999)
			{
				lastTop = Top;
			}

			var x = Left - lastLeft;
			// Vertical motion is sign-flipped. Dragging the window 10 px down gives y = -10, which
			// is passed to the Center handle as a negative vertical change.
			var y = - (Top - lastTop);

			if (x != 0 || y != 0)
			{
				if (trackMoves)
				{
					var r = PageGeometry.ScaleToPoints(x, 96, zoom / 100);
					var g = PageGeometry.ScaleToPoints(y, 96, zoom / 100);
					popupAnnotation?.ResizeByHandle(ResizeHandle.Center, r, g);
				}				
			}

			lastLeft = Left;
			lastTop = Top;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if (annotation == null) return;

			// The first resize with an annotation only records the size.
			if (lastWidth == -99999)
			{
				lastWidth = Width;
			}

			if (lastHeight == -99999)
			{
				lastHeight = Height;
			}

			var x = Width - lastWidth;
			// If the window grows 20 px wider and 10 px taller, x = 20 goes to the Right handle
			// and y = -10 goes to the Bottom handle. Each handle is applied only when its own
			// delta is non-zero.
			var y = - (Height - lastHeight);

			if (x != 0 || y != 0)
			{
				var r = PageGeometry.ScaleToPoints(x, 96, zoom / 100);
				var g = PageGeometry.ScaleToPoints(y, 96, zoom / 100);

				if (x != 0)
				{
					popupAnnotation?.ResizeByHandle(ResizeHandle.Right, r, 0);
				}
				if (y != 0)
				{
					popupAnnotation?.ResizeByHandle(ResizeHandle.Bottom, 0, g);
				}
			}

			lastWidth = Width;
			lastHeight = Height;
		}

		protected override void OnResizeStart(ResizeEdge edge)
		{
			// While an interactive resize is in progress the popup counts as collapsed, and it
			// counts as expanded again once the resize ends.
			isExpanded = false;
			Collapsed?.Invoke(this, new EventArgs());
		}

		protected override void OnResizeEnd(ResizeEdge edge)
		{
			isExpanded = true;
			Expanded?.Invoke(this, new EventArgs());
		}

		#endregion

		#region "Methods"

		internal void Reset()
		{
			annotation = null;
			popupAnnotation = null;
			lastLeft = -99999;
			lastTop = -99999;
			lastWidth = -99999;
			lastHeight = -99999;
			(pnlEditors.Controls[0] as ReplyEditorPanel).SetAnnotation(null);
			// This removes pnlEditors and btnClose from the window but does not dispose them. The
			// Annotation setter re-adds them.
			Controls.Clear();
		}

		#endregion

		#region "Clean Up"

		private System.ComponentModel.IContainer components;

		private Button btnClose;

		private Panel pnlEditors;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// The 280×245 window puts the close button at x 258, anchored top-right. The editor panel
		/// starts at y 37, below the two 16-px header rows, and is anchored on all sides so it
		/// grows with the window.
		/// </summary>
		private void InitializeComponent()
		{
			btnClose = new Button();
			pnlEditors = new Panel();
			SuspendLayout();
			// 
			// btnClose
			// 
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.FlatAppearance.BorderSize = 0;
			btnClose.FlatStyle = FlatStyle.Flat;
			btnClose.Location = new Point(258, 2);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(20, 20);
			btnClose.TabIndex = 0;
			btnClose.Text = "X";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(OnCloseButtonClick);
			// 
			// pnlEditors
			// 
			pnlEditors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnlEditors.AutoScroll = true;
			pnlEditors.Location = new Point(1, 37);
			pnlEditors.Name = "pnlEditors";
			pnlEditors.Size = new Size(278, 183);
			pnlEditors.TabIndex = 4;
			// 
			// AnnotationPopupWindow
			// 
			Controls.Add(pnlEditors);
			Controls.Add(btnClose);
			Name = "AnnotationPopupWindow";
			Size = new Size(280, 245);
			ResumeLayout(false);
		}
	}
}
