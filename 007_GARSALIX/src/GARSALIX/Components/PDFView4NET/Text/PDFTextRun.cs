using System;
using System.Text;

namespace GARSALIX.Components.PDFView4NET.Text
{
	/// <summary>
    /// Represents a PDF text run. A text run is the basic text structure built up by text operators:
    /// it represents a series of consecutively displayed glyphs with all the same properties in a 
    /// certain rectangular area.
	/// </summary>
	public class PDFTextRun {
		#region Private Variables
		private TextLayout.TextRun localProxy;
		private double orientation;
		private PDFRectangle bounds;
		private PDFRectangle[] glyphBounds;
		private DisplayRectangle displayBounds;
		private DisplayRectangle[] displayGlyphBounds;
		private int sourceTextRunIndex;
		#endregion

		#region Constructors
		internal PDFTextRun(TextLayout.TextRun textRun)
		{
			this.localProxy = textRun;
			this.sourceTextRunIndex = textRun.SourceTextRunIndex;
			// The bounds are copied into new PDFRectangle objects, so the search result can change
			// them in place without touching the source run.
			this.bounds = new PDFRectangle(textRun.Bounds.ToArray());
			glyphBounds = new PDFRectangle[textRun.GlyphBounds.Length];
			for (int i = 0; i < glyphBounds.Length; i++)
				glyphBounds[i] = new PDFRectangle(textRun.GlyphBounds[i].ToArray());
		}
		#endregion

		#region Internal Members
		internal TextLayout.TextRun GetSourceRun()
		{
			return this.localProxy;
		}
		#endregion
		#region Public Properties
		/// <summary>
        /// Gets the name of the font used for painting this text run.
		/// </summary>
		public string FontName {
            get { return this.localProxy.FontName; }
		}
		/// <summary>
        /// Gets the font size used for painting this text run.
		/// </summary>
		public double FontSize {
            get { return this.localProxy.FontSize; }
		}
		/// <summary>
        /// Gets the scaled font size used for painting this text run.
		/// </summary>
		public double ScaledFontSize {
            get { return this.localProxy.ScaledFontSize; }
		}
		/// <summary>
        /// Gets the text matrix of this text run.
		/// </summary>
		public PDFMatrix TextMatrix {
            get { return this.localProxy.TextMatrix; }
		}
		/// <summary>
		/// Gets the orientation of the text run given as the angle from horizontal.
		/// </summary>
		public double Orientation {
			get { return orientation; }
		    internal set { orientation = value; }
		}
		/// <summary>
        /// Gets the text of this text run. This text string is to be taken as the text
        /// as it is painted by the PDF file. It can also contain invalid characters
        /// used for ligatures etc.
		/// </summary>
		public string Text {
            get { return this.localProxy.Text; }
		}
		/// <summary>
        /// Gets the visible text of this text run. This text string is the unicode representation
        /// of the text the user would see on the screen. Invalid characters such as the ones
        /// used for ligatures etc. have been replaced with fitting valid charaters.
		/// </summary>
		public string VisibleText {
			// Soft hyphens are dropped and the listed ligatures are split into plain letters, so
			// the result can differ in length from Text and from the glyph count.
			get {
				StringBuilder visibleText = new StringBuilder();
				for (int i = 0; i < this.localProxy.Text.Length; i++) {
					switch (this.localProxy.Text[i]) {
						// soft hyphen
						case (char) 0xAD:
							visibleText.Append("");
							break;
						// ff
						case (char) 0xFB00:
							visibleText.Append("ff");
							break;
						// fi
						case (char) 0xFB01:
							visibleText.Append("fi");
							break;
						// fl
						case (char) 0xFB02:
							visibleText.Append("fl");
							break;
						// ffi
						case (char) 0xFB03:
							visibleText.Append("ffi");
							break;
						// ffl
						case (char) 0xFB04:
							visibleText.Append("ffl");
							break;
						// st
						case (char) 0xFB06:
							visibleText.Append("st");
							break;
						default:
							visibleText.Append(this.localProxy.Text[i]);
							break;
					}
				}
				return visibleText.ToString();
			}
		}
		/// <summary>
		/// Gets the bounding box of this text run in PDF coordinates.
		/// </summary>
		public PDFRectangle Bounds {
			get { return bounds; }
		}
		/// <summary>
		/// Gets an array containing the per-glyph bounding boxes of this text run in PDF coordinates.
		/// </summary>
		public PDFRectangle[] GlyphBounds {
			get { return glyphBounds; }
		}
		/// <summary>
		/// Gets the display bounding box of this text run.
		/// </summary>
		public DisplayRectangle DisplayBounds {
			get { return displayBounds; }
			internal set { displayBounds = value; }
		}
		/// <summary>
		/// Gets the display bounding boxes of this text run.
		/// </summary>
		public DisplayRectangle[] DisplayGlyphBounds {
			get { return displayGlyphBounds; }
			internal set { displayGlyphBounds = value; }
		}
		public override string ToString() {
			return this.localProxy.Text;
		}

		/// <summary>
		/// Gets or sets the index of this text run used inside of PDF file.
		/// </summary>
		public int SourceTextRunIndex {
			get { return sourceTextRunIndex; }
			internal set { sourceTextRunIndex = value; }
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns the first glyph whose display box contains the point, or -1. DisplayGlyphBounds
		/// must have been set first.
		/// </summary>
		internal int FindGlyphIndex(double x, double y) {
			int glyphIndex = -1;
			for (int i = 0; i < displayGlyphBounds.Length; i++)
				if (this.displayGlyphBounds[i].Contains(x, y)) {
					glyphIndex = i;
					break;
				}

			return glyphIndex;
		}
		#endregion
	}
}
