using System;

namespace GARSALIX.Components.PDFView4NET.Text {
	/// <summary>
	/// Represents the current text selection.
	/// </summary>
	public class PDFTextRunSelection {
		#region Private Variables
		private PDFTextRun textRun;
		private int selectionStart;
		private int selectionLength;
		#endregion
		#region Constructors
		internal PDFTextRunSelection(PDFTextRun textRun, int selectionStart, int selectionLength)
		{
			this.textRun = textRun;
			this.selectionStart = selectionStart;
			this.selectionLength = selectionLength;
		}
		#endregion
		#region Pulic Properties
		/// <summary>
		/// Gets the PDFTextRun used for this selection.
		/// </summary>
		public PDFTextRun TextRun {
			get { return textRun; }
		}
		/// <summary>
		/// Gets the selection start.
		/// </summary>
		public int SelectionStart {
			get { return selectionStart; }
		}
		/// <summary>
		/// Gets the selection length.
		/// </summary>
		public int SelectionLength {
			get { return selectionLength; }
		}
		/// <summary>
		/// Gets the bounds that specify the selection bounds in PDF coordinates.
		/// </summary>
		public PDFRectangle Bounds {
			get {
				int length = selectionLength;
				// The length is clamped so the last glyph index stays inside GlyphBounds. For
				// example, start 3 and length 5 with 6 glyphs gives length 3 and last index 5.
				if (selectionStart + length - 1 >= textRun.GlyphBounds.Length)
					length = textRun.GlyphBounds.Length - selectionStart;
				PDFRectangle rect = new PDFRectangle();
				// The lower and upper edges are taken from whichever of the first and last glyph
				// sits lower, so the rectangle stays the right way up.
				if (textRun.GlyphBounds[selectionStart].LLY > textRun.GlyphBounds[selectionStart + length - 1].LLY) {
					rect.LLY = textRun.GlyphBounds[selectionStart + length - 1].LLY;
					rect.URY = textRun.GlyphBounds[selectionStart].URY;
				} else {
					rect.LLY = textRun.GlyphBounds[selectionStart].LLY;
					rect.URY = textRun.GlyphBounds[selectionStart + length - 1].URY;
				}
				rect.LLX = textRun.GlyphBounds[selectionStart].LLX;
				rect.URX = textRun.GlyphBounds[selectionStart + length - 1].URX;
				return rect;
			}
		}
		/// <summary>
        /// Gets the bounds that specify the selection bounds in display coordinates.
		/// </summary>
		public DisplayRectangle DisplayBounds {
			get {
				DisplayRectangle rect = new DisplayRectangle();
				rect.Left = textRun.DisplayGlyphBounds[selectionStart].Left;
				rect.Top = textRun.DisplayGlyphBounds[selectionStart].Top;
				double width = 0;
				int length = selectionLength;
				if (selectionStart + length - 1 >= textRun.GlyphBounds.Length)
					length = textRun.GlyphBounds.Length - selectionStart;
				// The width runs from the first glyph's left edge to the last glyph's right edge.
				// A negative width means the text runs right to left, so Left is moved and the
				// width is flipped.
				width = textRun.DisplayGlyphBounds[selectionStart + length - 1].Left - textRun.DisplayGlyphBounds[selectionStart].Left +
					textRun.DisplayGlyphBounds[selectionStart + length - 1].Width;
				if (width < 0) {
					rect.Left = rect.Left + width;
					width = -width;
				}
				rect.Width = width;
				// Only the first glyph's height is used.
				rect.Height = textRun.DisplayGlyphBounds[selectionStart].Height;
				return rect;
			}
		}
		/// <summary>
		/// Gets the text matrix of the current selection.
		/// </summary>
		public PDFMatrix TextMatrix {
			get {
				double radiance = ViewerRendering.MatrixGeometry.GetRotationAngle(TextRun.TextMatrix);
				// This is a pure rotation by the run's angle, placed at the first selected glyph's
				// lower-left corner.
				return new PDFMatrix(Math.Cos(radiance), Math.Sin(radiance), -Math.Sin(radiance), Math.Cos(radiance), textRun.GlyphBounds[selectionStart].LLX, textRun.GlyphBounds[selectionStart].LLY);
			}
		}
		#endregion
		/// <summary>
		/// Returns selected text string.
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			int length = selectionLength;
			// The length is clamped to Text rather than to GlyphBounds, so it may differ from the
			// length used by Bounds.
			if (selectionStart + length > textRun.Text.Length)
				length = textRun.Text.Length - selectionStart;
			return textRun.Text.Substring(selectionStart, length);
		}
	}
}
