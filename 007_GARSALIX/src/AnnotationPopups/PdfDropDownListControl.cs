/*
 * Shows a PDF drop-down list field as a Windows Forms control and opens a popup list for choosing
 * a value. OnFieldWidgetChanged reads the widget's size, rotation, colours, border and
 * default-appearance string into the control's properties. DrawControl then uses those properties
 * to paint the selected item's name and a button into an offscreen bitmap. A click or gaining
 * focus fills a PdfListBoxControl inside a ControlDropDown and shows it on the side set by
 * SweepAngle. The list's commit or click closes the popup. isDropDownOpen stops focus loss from
 * disposing the popup or raising SelectionCommitted while the list is showing.
 */
using ViewerRendering;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace AnnotationPopups {

	internal class PdfDropDownListControl : FormFieldControl, IPdfFieldControl {

		/// <summary>
		/// Popup hosting the item list. OnLostFocus disposes it and sets it to null, and
		/// OnMouseClick builds a new one when it is null.
		/// </summary>
		private ControlDropDown dropDown;
		/// <summary>
		/// True from the moment the popup is shown until it closes, so that focus moving into the
		/// popup does not count as leaving the field.
		/// </summary>
		private bool isDropDownOpen = false;

		public PdfDropDownListControl() {

			PdfListBoxControl comboBox = new PdfListBoxControl();
			dropDown = new ControlDropDown(comboBox);
		}
		
		/// <summary>
		/// Raised when editing ends. After a Tab move it carries true and the direction, and after
		/// a plain focus loss it carries false, false.
		/// </summary>
		public event EventHandler<PointerStateEventArgs> SelectionCommitted;
	
		/// <summary>
		/// Null when the widget's field is not a drop-down list field.
		/// </summary>
		public PDFDropDownListField Field {
			get {
				return (FieldWidget.Field) as PDFDropDownListField;
			}
		}
	
		public int SelectedIndex {
			get {
				return Field.SelectedIndex;
			}
			set {
				// Writes and repaints only on a real change, so Up pressed at index 0 neither
				// touches the field nor refreshes.
				if (SelectedIndex != value) {
					Field.SelectedIndex = value;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Centres one text line vertically: a height of 20 with FontSize 10 gives a line height of
		/// 11 and an offset of (20 - 11) / 2 = 4.5.
		/// </summary>
		public double ComputeTextOffsetY() {
			return ((Dimensions.Height - ComputeLineHeight()) / 2);
		}

		public double ComputeLineHeight() {
			return (FontSize * 1.1F);
		}
		
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			// Opens the popup whenever the control gains focus, by sending the same path a left
			// click at (1,1).
			this.OnMouseClick(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 1, 1, 0));
		}

		protected override void OnLostFocus(EventArgs e) {

			// OnTabPressed sets IsHighlighted while validation runs, so a focus loss caused by
			// validation neither disposes the popup nor raises a commit.
			if (!IsHighlighted) {
				if (!isDropDownOpen && dropDown != null) {
					dropDown.Dispose();
					dropDown = null;
				}
				if (SelectionCommitted != null && !isDropDownOpen) SelectionCommitted(this, new PointerStateEventArgs(false, false, new System.Drawing.Point(0, 0)));
			}
			base.OnLostFocus(e);
		}
		
		protected override void OnTabPressed(bool forward) {
			// The highlight flag covers only the ValidateFieldWidget call, and the event is raised
			// only when that call returns true.
			IsHighlighted = true;
			bool moved = this.PageView.ValidateFieldWidget(this.FieldWidget);
			IsHighlighted = false;
			if (!moved) return;
			if (SelectionCommitted != null) SelectionCommitted(this, new PointerStateEventArgs(true, forward, new System.Drawing.Point(0, 0)));
		}

		protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e) {

			base.OnMouseClick(e);

			int nItemCount;

			// The popup spans seven field heights along its long side: a field 20 high gives a
			// list 140 high.
			nItemCount = 7;

			// Rebuilds the popup if an earlier focus loss disposed it.
			if (dropDown == null) dropDown = new ControlDropDown(new PdfListBoxControl());
			var selectionBox = dropDown.GetContent() as PdfListBoxControl;

			selectionBox.PageView = this.PageView;
			// These subscriptions are added on every opening and removed again in
			// OnDropDownClosing, which keeps each handler from firing more than once.
			selectionBox.MouseClick += new System.Windows.Forms.MouseEventHandler(OnListMouseClick);
			selectionBox.AddCommitted(new EventHandler<PointerStateEventArgs>(OnListCommitted));
			selectionBox.FieldWidget = this.FieldWidget;
			selectionBox.Scale = Scale;
			selectionBox.Visible = true;
			selectionBox.Spacing = Spacing;
			// The list's own size is in the same units as Dimensions, while the popup size below
			// is in control pixels.
			selectionBox.Dimensions = new SizeF(Dimensions.Width, Dimensions.Height * nItemCount);
			isDropDownOpen = true;
			dropDown.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(OnDropDownClosing);
			dropDown.DropShadowEnabled = true;
			// Only the four right angles give the popup a size and a position. The long side
			// follows the rotation, so at 90 and 270 the popup grows sideways.
			switch (SweepAngle) {
				case 0:
					dropDown.Width = this.Width;
					dropDown.Height = nItemCount * this.Height;
					dropDown.ShowRelativeTo(this, System.Windows.Forms.ToolStripDropDownDirection.BelowRight);
					break;
				case 90:
					dropDown.Width = nItemCount * Width;
					dropDown.Height = Height;
					dropDown.ShowRelativeTo(this, System.Windows.Forms.ToolStripDropDownDirection.Left);
					break;
				case 180:
					dropDown.Width = Width;
					dropDown.Height = nItemCount * Height;
					dropDown.ShowRelativeTo(this, System.Windows.Forms.ToolStripDropDownDirection.AboveRight);
					break;
				case 270:
					dropDown.Width = nItemCount * Width;
					dropDown.Height = this.Height;
					dropDown.ShowRelativeTo(this, System.Windows.Forms.ToolStripDropDownDirection.Right);
					break;
			}
		}

		/// <summary>
		/// A commit from the list always closes the popup. When the list's event flags a Tab move,
		/// the move is passed on through OnTabPressed with the flagged direction.
		/// </summary>
		private void OnListCommitted(object sender, PointerStateEventArgs e) {
			dropDown.Close();
			isDropDownOpen = false;
			if (e.IsVisible) OnTabPressed(e.IsEnabled);
		}

		private void OnListMouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			dropDown.Close();
			isDropDownOpen = false;
		}

		/// <summary>
		/// Runs for every way the popup closes, so the list handlers are removed here. Delegates
		/// built again from the same method compare equal, which lets the removal match the earlier
		/// addition.
		/// </summary>
		private void OnDropDownClosing(object sender, System.Windows.Forms.ToolStripDropDownClosingEventArgs e) {
			isDropDownOpen = false;
			dropDown.Closing -= new System.Windows.Forms.ToolStripDropDownClosingEventHandler(OnDropDownClosing);

			var listBox = dropDown.GetContent() as PdfListBoxControl;

			listBox.MouseClick -= new System.Windows.Forms.MouseEventHandler(OnListMouseClick);
			listBox.RemoveCommitted(new EventHandler<PointerStateEventArgs>(OnListCommitted));
			this.Refresh();
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e) {
			switch (e.KeyCode) {
				case System.Windows.Forms.Keys.Up:
					// Up and Down stop at the ends of the list, while Home and End jump straight
					// to the first and last item.
					if (SelectedIndex > 0) {
						SelectedIndex = SelectedIndex - 1;
					}
					break;
				case System.Windows.Forms.Keys.Down:
					if (SelectedIndex < Field.Items.Count - 1) {
						SelectedIndex = SelectedIndex + 1;
					}
					break;
				case System.Windows.Forms.Keys.Home:
					SelectedIndex = 0;
					break;
				case System.Windows.Forms.Keys.End:
					SelectedIndex = Field.Items.Count - 1;
					break;
			}
			// Paints at once through a fresh Graphics instead of waiting for a paint message.
			System.Drawing.Graphics loCurGraphn = this.CreateGraphics();
			DrawControl(loCurGraphn);
			loCurGraphn.Dispose();
			base.OnKeyUp(e);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			DrawControl(e.Graphics);
		}

		private void DrawControl(System.Drawing.Graphics target) {
			
			// The bitmap has the control's pixel size, and its resolution is multiplied by Scale
			// so that drawing in points grows with zoom. At 96 dpi and Scale 1.5 the bitmap is 144
			// dpi, so 1 pt becomes 2 pixels.
			Bitmap backBuffer = new Bitmap(this.Width, this.Height, PixelFormat.Format24bppRgb);
			backBuffer.SetResolution(target.DpiX * (float)Scale, target.DpiY * (float)Scale);
			Graphics grpBuf = Graphics.FromImage(backBuffer);
			grpBuf.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			grpBuf.PageUnit = System.Drawing.GraphicsUnit.Point;
			// Rotates the bitmap's coordinate system by SweepAngle before anything is drawn, so
			// the content below is laid out in unrotated widget coordinates.
			PageGeometry.ApplyPageRotation(0, 0, Dimensions.Width, this.Dimensions.Height, SweepAngle, grpBuf);
			grpBuf.Clear(this.BackColor);

			if (!BorderColor.Equals(System.Drawing.Color.Empty) && BorderWidth > 0) {
				System.Drawing.Pen p = new System.Drawing.Pen(BorderColor, (float)BorderWidth);
				// A pen draws centred on its line, so the rectangle is inset by half the width.
				// With width 2 it starts at (1,1) and is 2 smaller on each axis, which keeps the
				// stroke inside the bitmap.
				grpBuf.DrawRectangle(p, (float)BorderWidth / 2, (float)BorderWidth / 2, Dimensions.Width - (float)BorderWidth, this.Dimensions.Height - (float)BorderWidth);
				p.Dispose();
			}
			DrawSelectedText(grpBuf);
			DrawDropDownButton(grpBuf);
			target.DrawImage(backBuffer, 0, 0, this.Width, this.Height);

			grpBuf.Dispose();
			backBuffer.Dispose();
		}

		private void DrawDropDownButton(System.Drawing.Graphics target) {

			float controlWidth = this.Dimensions.Width;
			System.Drawing.SizeF size1 = this.Dimensions;
			// The button is half the field height wide and sits against the right border. For
			// 100×20 with border 1 it starts at x = 100 − (10 + 1) = 89, is 10 wide and is 18 high
			// from y = 1.
			double buttonX = controlWidth - ((size1.Height * 1 / 2F) + BorderWidth);
			System.Drawing.SizeF size2 = this.Dimensions;
			double buttonWidth = (size2.Height * 1 / 2F);
			target.FillRectangle(SystemBrushes.Control, (float)buttonX, (float)BorderWidth, (float)buttonWidth, this.Dimensions.Height - 2 * (float)BorderWidth);
			// The triangle's base runs from a quarter to three quarters of the button width at two
			// thirds of the height. Its tip is at the middle of the button at one third of the
			// height.
			System.Drawing.PointF[] arrowPoints = new System.Drawing.PointF[3] { new System.Drawing.PointF((float)(buttonX + buttonWidth * 1 / 4), this.Dimensions.Height * 2 / 3F), new System.Drawing.PointF((float)(buttonX + buttonWidth * 3 / 4), this.Dimensions.Height * 2 / 3F), new System.Drawing.PointF((float)(buttonX + buttonWidth * 1 / 2), this.Dimensions.Height * 1 / 3F) };
			target.FillPolygon(SystemBrushes.ControlText, arrowPoints);
		}

		private void DrawSelectedText(System.Drawing.Graphics target) {
			System.Drawing.Drawing2D.GraphicsState original = target.Save();

			// Moves the text 2 points past the border and down by the centring offset. Saving and
			// restoring the state keeps this shift out of the button drawn afterwards.
			target.TranslateTransform((float)BorderWidth + 2, (float)ComputeTextOffsetY(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
			
			PDFListItem optionItem = Field.SelectedItem;
			string optionText;
			if (optionItem != null) {
				optionText = optionItem.Name;
			} else {
				optionText = "";
			}

			DrawText(target, optionText);
			target.Restore(original);
		}
		
		private void DrawText(System.Drawing.Graphics target, string text) {
			// An empty name, for example when nothing is selected, draws nothing.
			if (text.Length == 0) return;
			System.Drawing.Drawing2D.GraphicsPath textPath = new System.Drawing.Drawing2D.GraphicsPath();
			double offset = 0;
			double advance = 0;
			double scaleBase = 1000;
			for (int i = 0; i < text.Length; i++) {
				// The advance comes from the font program. When that width is zero, it comes from
				// the font's Widths table, but only for codes that fall inside that table.
				advance = FormFont.Program.GetCharWidth(text[i]) / FormFont.Program.Scale;
				int code = text[i];
				if (advance == 0 && code < FormFont.Widths.Length) advance = FormFont.Widths[code] / FormFont.Program.Scale;

				// Characters below a space still move the pen forward but add no outline.
				if (text[i] >= ' ') {
					var path = FormFont.Program.GetCharPath(text[i]);
					AppendGlyphPath(textPath, path, offset / FormFont.Program.LineSpacing);
				}
				offset += advance;
			}

			// Glyphs are placed at offset / LineSpacing, and x scales them back by LineSpacing, so
			// each advance ends up as offset × FontSize / 1000 points. An advance of 500 at size
			// 10 moves the next glyph 5 pt.
			double x = FontSize / scaleBase * FormFont.Program.LineSpacing;
			double y = FontSize / scaleBase * FormFont.Program.Height;

			System.Drawing.Drawing2D.Matrix scaleMatrix = new System.Drawing.Drawing2D.Matrix((float)x, 0, 0, (float)y, 0, 0);
			textPath.Transform(scaleMatrix);
			// Winding fill keeps overlapping contours of adjacent glyphs solid.
			textPath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
			var brush = new System.Drawing.SolidBrush(ForeColor);
			target.FillPath(brush, textPath);

			textPath.Dispose();
			brush.Dispose();
		}
		
		private void AppendGlyphPath(System.Drawing.Drawing2D.GraphicsPath target, System.Drawing.Drawing2D.GraphicsPath glyph, double offset) {

				// A null or empty outline adds nothing, but the caller still advances past it.
				if (glyph != null && glyph.PointCount != 0) {
					System.Drawing.Drawing2D.Matrix shift = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, (float)offset, 0);
					glyph.Transform(shift);
					target.AddPath(glyph, false);
					// Shifts the glyph path back, because Transform changes the passed-in path in
					// place and the caller's object should end as it came.
					shift = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, (float)(-offset), 0);
					glyph.Transform(shift);
				}
		}

		protected override void OnFieldWidgetChanged() {

			Dimensions = new System.Drawing.SizeF(FieldWidget.GetRectangleF().Width, FieldWidget.GetRectangleF().Height);
			StartAngle = (int)FieldWidget.Rotation;

			EndAngle = (int)FieldWidget.Page.Rotation;

			// A widget rotated 90 or 270 has its rectangle's width and height swapped so that
			// Dimensions are given in the text's own orientation.
			if (StartAngle == 0 || StartAngle == 180 || StartAngle == -180)
				Dimensions = new System.Drawing.SizeF(FieldWidget.GetRectangleF().Width, FieldWidget.GetRectangleF().Height);
			else
				Dimensions = new System.Drawing.SizeF(FieldWidget.GetRectangleF().Height, FieldWidget.GetRectangleF().Width);

			// set default matrix
			var appearanceStream = FieldWidget.GetAppearanceStream();
			double[] matrixValues;

			if (appearanceStream != null) {
				// Only an appearance stream that has a /Matrix array changes RotationMatrix. The
				// first six numbers become the affine matrix.
				var matrixArray = appearanceStream.GetDictionary()["/Matrix"] as PdfArray;

				if (matrixArray != null) {
					// set matrix
					matrixValues = matrixArray.ToDoubleArray();
					RotationMatrix = new System.Drawing.Drawing2D.Matrix((float)matrixValues[0], (float)matrixValues[1], (float)matrixValues[2], (float)matrixValues[3], (float)matrixValues[4], (float)matrixValues[5]);
				}
			} else {
				appearanceStream = AppearanceBuilder.BuildAppearance(FieldWidget.GetDictionary(), null, null);
			}

			FormFont = ResolveFont(FieldWidget.GetPdfObject());

			// set default bk
			base.BackColor = System.Drawing.Color.White;

			// set default border clr 
			BorderColor = System.Drawing.Color.Empty;

			// In /MK, a /BG or /BC colour array with 1, 3 or 4 numbers is read as gray, RGB or
			// CMYK. Any other length keeps white as the background and leaves the border empty,
			// and an empty border is not drawn.
			PdfDictionary widgetDict = FieldWidget.GetDictionary().GetSubDictionary("/MK", null);

			if (widgetDict != null) {
				var bkClrObj = widgetDict["/BG"] as PdfArray;

				if (bkClrObj != null) {

					PdfColor bkClr = null;

					var vals = bkClrObj.ToDoubleArray();

					if (vals.Length == 1)
						bkClr = new PdfGrayColor(vals[0]);

					if (vals.Length == 3)
						bkClr = new RgbColor(vals[0], vals[1], vals[2]);

					if (vals.Length == 4)
						bkClr = new CmykColor(vals[0], vals[1], vals[2], vals[3]);

					if (bkClr != null)
						base.BackColor = bkClr.ToGdiColor();
				}

				// set annot border color
				var borderClrObj = widgetDict["/BC"] as PdfArray;

				if (borderClrObj != null) {

					PdfColor bkClr = null;

					var vals = borderClrObj.ToDoubleArray();

					if (vals.Length == 1)
						bkClr = new PdfGrayColor(vals[0]);

					if (vals.Length == 3)
						bkClr = new RgbColor(vals[0], vals[1], vals[2]);

					if (vals.Length == 4)
						bkClr = new CmykColor(vals[0], vals[1], vals[2], vals[3]);

					if (bkClr != null)
						BorderColor = bkClr.ToGdiColor();
				}
			}
			// The border width is 1 unless /BS gives a /W value.
			BorderWidth = 1;

			var bs = FieldWidget.GetDictionary().GetSubDictionary("/BS", null);

			// set annot border width.
			if (bs != null) BorderWidth = bs.GetSingle("/W", 1);

			string defaultApStr = FieldWidget.GetDictionary().GetObjectText("/DA", "");

			if (defaultApStr.Length == 0) {
				// Walks up the /Parent chain and uses the first non-empty /DA it finds.
				for (var p = FieldWidget.GetDictionary().GetSubDictionary("/Parent", null); p != null; p = p.GetSubDictionary("/Parent", null)) {
					defaultApStr = p.GetObjectText("/DA", "");
					if (defaultApStr.Length > 0) {
						break;
					}
				}
			}

			if (defaultApStr.Length > 0) {
				// Operands come before their operator, so each operator reads the tokens just
				// before it: "0 0 1 rg" gives red 0, green 0, blue 1. The split is on spaces
				// and drops empty tokens, so doubled spaces are skipped.
				string[] apTokens = defaultApStr.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

				// Every token is scanned, so a later colour operator overrides an earlier one.
				for (int j = 0; j < apTokens.Length; j++) {
					if (apTokens[j] == "Tf") {
						FontSize = double.Parse(apTokens[j - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						// A size of 0 is replaced by 10: "/Helv 0 Tf 0 g" gives FontSize 10 and a
						// gray text colour of 0.
						if (FontSize == 0) FontSize = 10;
					}
					// g
					if (apTokens[j] == "g") {
						double gray = double.Parse(apTokens[j - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						PdfGrayColor grayColor = new PdfGrayColor(gray);
						base.ForeColor = grayColor.ToGdiColor();
					}

					// rg
					if (apTokens[j] == "rg") {
						double red = double.Parse(apTokens[j - 3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						double green = double.Parse(apTokens[j - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						double blue = double.Parse(apTokens[j - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						RgbColor rgbColor = new RgbColor(red, green, blue);
						base.ForeColor = rgbColor.ToGdiColor();
					}

					// k
					if (apTokens[j] == "k") {
						double cyan = double.Parse(apTokens[j - 4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						double magenta = double.Parse(apTokens[j - 3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						double yellow = double.Parse(apTokens[j - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						double black = double.Parse(apTokens[j - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
						CmykColor cmykColor = new CmykColor(cyan, magenta, yellow, black);
						base.ForeColor = cmykColor.ToGdiColor();
					}
				}
			}
			
		}

		/// <summary>
		/// Returns the item's Value, not the Name that is painted, or null when no item is
		/// selected.
		/// </summary>
		public string GetSelectedValue() {
			PDFListItem item = Field.SelectedItem;
			if (item == null) return null;
			return item.Value;
		}
	}
}
