/*
 * Turns a layout-level search hit into public text runs tied to one page. The constructor wraps
 * each TextLayout.TextRun in a PDFTextRun. It works out each run's orientation in degrees from its
 * text matrix. It then fills the run's display bounds and per-glyph display bounds by converting
 * its rectangles through PDFPage.ToDisplayRectangle.
 */
using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDFView4NET.Text {
	/// <summary>
    /// Represents a search text result.
	/// </summary>
	public class PDFSearchTextResult {
		#region Private Variables
		private PDFPage page;
		private PDFTextRunCollection textRuns;
		#endregion

		#region Internal Constructor
		internal PDFSearchTextResult(TextLayout.TextRunSet searchResult, PDFPage page) {
			this.page = page;

			List<TextLayout.TextRun> localTextRuns = searchResult.TextRuns;
			List<PDFTextRun> textRuns = new List<PDFTextRun>();

			for (int i = 0; i < localTextRuns.Count; i++) {
				PDFTextRun textRun = new PDFTextRun(localTextRuns[i]);
				textRuns.Add(textRun);
			}

			this.textRuns = new PDFTextRunCollection(textRuns);

			for (int i = 0; i < this.textRuns.Count; i++) {
				double radiance = ViewerRendering.MatrixGeometry.GetRotationAngle(this.textRuns[i].TextMatrix);
				// Converts the radians from the text matrix to degrees: an angle of π/2 becomes
				// 90.
				this.textRuns[i].Orientation = 180.0 * radiance / Math.PI;
				PDFRectangle bounds = this.textRuns[i].Bounds;
				double x, y;
				// The corner (URX, URY) is rotated by the negative orientation, with LLX and LLY
				// passed alongside.
				ViewerRendering.MatrixGeometry.RotatePoint(bounds.LLX, bounds.LLY, bounds.URX, bounds.URY, -this.textRuns[i].Orientation, out x, out y);
				bounds.URX = x;
                // If the rotated x falls left of LLX, the two are swapped, for example LLX 40 and
                // x 10 become 10 and 40, which keeps LLX ≤ URX.
                if (bounds.LLX > bounds.URX) {
					double tmp = bounds.LLX;
					bounds.LLX = bounds.URX;
					bounds.URX = tmp;
				}
				bounds.URY = y;
				// The same swap keeps LLY ≤ URY.
				if (bounds.LLY > bounds.URY) {
					double tmp = bounds.LLY;
					bounds.LLY = bounds.URY;
					bounds.URY = tmp;
				}
				this.textRuns[i].DisplayBounds = PDFPage.ToDisplayRectangle(this.textRuns[i].Bounds, page);
				// The array has one slot per glyph, so display entry j matches GlyphBounds[j];
				// PDFTextRun.FindGlyphIndex returns indexes into this array.
				this.textRuns[i].DisplayGlyphBounds = new DisplayRectangle[this.textRuns[i].GlyphBounds.Length];

				for (int j = 0; j < this.textRuns[i].GlyphBounds.Length; j++) {
					bounds = this.textRuns[i].GlyphBounds[j];
					ViewerRendering.MatrixGeometry.RotatePoint(bounds.LLX, bounds.LLY, bounds.URX, bounds.URY, -this.textRuns[i].Orientation, out x, out y);
					bounds.URX = x;
					if (bounds.LLX > bounds.URX) {
						double tmp = bounds.LLX;
						bounds.LLX = bounds.URX;
						bounds.URX = tmp;
					}
					bounds.URY = y;
					if (bounds.LLY > bounds.URY) {
						double tmp = bounds.LLY;
						bounds.LLY = bounds.URY;
						bounds.URY = tmp;
					}
					this.textRuns[i].DisplayGlyphBounds[j] = PDFPage.ToDisplayRectangle(this.textRuns[i].GlyphBounds[j], page);
				}
			}
		}
		#endregion
		#region Public Properties

		/// <summary>
		/// Gets the PDFPage that contains search result.
		/// </summary>
		public PDFPage Page {
			get { return page; }
			// The internal setter lets the page be reassigned after construction.
			internal set { page = value; }
		}
		/// <summary>
        /// Gets the text runs which constitute this search result.
		/// </summary>
		public PDFTextRunCollection TextRuns {
			get { return textRuns; }
		}
		#endregion
	}
}
