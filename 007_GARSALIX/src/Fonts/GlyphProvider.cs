/*
 * Serves as the base for font glyph providers: every virtual text, char and glyph lookup here
 * returns null, zero or one, so derived providers override them to supply real shapes and widths.
 * The shared fields hold the glyph path cache, a width table, graphics-state metrics, a scale and
 * the active encoding. Dispose releases the cached paths once.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using ViewerRendering;

namespace Fonts
{
	/// <summary>
	/// FontClass
	/// </summary>
	internal class GlyphProvider : IDisposable
	{
		#region Member Variables
		/// <summary>
		/// Cache whose GraphicsPath values are disposed and cleared in Dispose; entries of other
		/// types are skipped there.
		/// </summary>
		protected Hashtable GlyphPaths;
		protected Hashtable CharWidths;
		protected bool IsDisposed;
		String fontName;
		protected PdfGraphicsState metrics;
		/// <summary>
		/// Starts at 1, so an unset scale leaves sizes unchanged.
		/// </summary>
		protected double scale = 1;
        protected FontType ActiveEncoding;
		#endregion

		#region Constructor
		internal GlyphProvider()
		{
		}
		#endregion

		#region Property
		internal virtual bool IsSymbolic
		{
			get { return false; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The base returns null for both the path and PathBuilder forms, so callers get no outline
		/// unless a subclass overrides this.
		/// </summary>
		internal virtual GraphicsPath GetTextPath(String text, int strike)
		{
			return null;
		}

		internal virtual PathBuilder GetTextGlyphs(String text, int strike)
		{
			return null;
		}

		internal virtual double GetGlyphWidth(int num)
		{
			return 0;
		}

		internal virtual double GetCharWidth(char ch)
		{
			return 0;
		}

		internal virtual GraphicsPath GetCharPath(char ch)
		{
			return null;
		}

		internal virtual PathBuilder GetCharGlyph(char ch)
		{
			return null;
		}
		#endregion

		#region Properties
		internal String FontName
		{
			get { return fontName; }
			set { fontName = value; }
		}

		internal PdfGraphicsState Metrics
		{
			get { return metrics; }
			set { metrics = value; }
		}

		internal double Scale
		{
			get { return scale; }
			set { scale = value; }
		}

        /// <summary>
        /// Write-only; the value goes to ActiveEncoding for derived providers to read.
        /// </summary>
        internal FontType Encoding
        {
            set { ActiveEncoding = value; }
        }

		internal virtual double LineSpacing
		{
			get { return 1; }
		}

		internal virtual double Height
		{
			get { return 1; }
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// IsDisposed makes repeat calls do nothing; fDisposing is not checked, so the cache is
		/// released on either path.
		/// </summary>
		protected virtual void Dispose(bool fDisposing)
		{
			if (!IsDisposed)
			{
				// Release all font glyphs cache data
				foreach (DictionaryEntry de in GlyphPaths)
				{
					GraphicsPath path = de.Value as GraphicsPath;
					if (path != null)
						path.Dispose();
				}
				GlyphPaths.Clear();

				// Change the state, which excludes all future activity on this object.
				IsDisposed = true;
			}
		}

		#endregion
	}
}
