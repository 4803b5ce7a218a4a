/*
 * Describes one run of text on a page: its font, text matrix, run bounds and one box per glyph.
 * RecalculateGlyphBounds moves the raw glyph boxes into page coordinates. It applies the matrix's
 * rotation and scale relative to the run's lower-left corner, then replaces the matrix with a pure
 * rotation anchored there. Slice copies a range of those boxes into a new run, rebuilds bounds and
 * matrix the same way and records this run as its source.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFView4NET;
namespace TextLayout
{
	internal class TextRun
	{
		private string fontName;
		private double fontSize;
		private double scaledFontSize;
		private PDFMatrix textMatrix;
		private TextRun sourceRun;
		private int sourceRunIndex;
		private PdfCore.PdfRectangle bounds;
		private PdfCore.PdfRectangle[] glyphBounds;
		private string text;
		internal TextRun()
		{
		}
		internal string FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
			}
		}
		internal double FontSize
		{
			get
			{
				return this.fontSize;
			}
			set
			{
				this.fontSize = value;
			}
		}
		internal double ScaledFontSize
		{
			get
			{
				return this.scaledFontSize;
			}
		}
		internal PDFMatrix TextMatrix
		{
			get
			{
				return this.textMatrix;
			}
			set
			{
				this.textMatrix = value;
			}
		}
		internal TextRun SourceRun
		{
			set
			{
				this.sourceRun = value;
			}
		}
		/// <summary>
		/// SourceTextRunIndex and SourceRunIndex read and write the same field.
		/// </summary>
		internal int SourceTextRunIndex
		{
			get
			{
				return this.sourceRunIndex;
			}
		}
		internal int SourceRunIndex
		{
			set
			{
				this.sourceRunIndex = value;
			}
		}
		internal PdfCore.PdfRectangle Bounds
		{
			get
			{
				return this.bounds;
			}
			set
			{
				this.bounds = value;
			}
		}
		internal PdfCore.PdfRectangle[] GlyphBounds
		{
			get
			{
				return this.glyphBounds;
			}
			set
			{
				this.glyphBounds = value;
			}
		}
		internal string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
		internal string GetNormalizedText()
		{
			string text = this.text.Replace('\u0096', '-');
			text = text.Replace('–', '-');
			return text;
		}
		public override string ToString()
		{
			return this.text;
		}
		internal TextRun Slice(int start, int length)
		{
			// Length is clamped first to the text and again to the glyph boxes, and an empty
			// result returns null. "Hello".Slice(3, 4) gives "lo". Start must be non-negative, and
			// TextMatrix and GlyphBounds must already be set.
			if (start + length > this.text.Length)
			{
				length = this.text.Length - start;
			}
			if (length <= 0)
			{
				return null;
			}
			TextRun slice = new TextRun();
			slice.Text = this.text.Substring(start, length);
			slice.FontName = this.fontName;
			slice.FontSize = this.FontSize;
			double angle = ViewerRendering.MatrixGeometry.GetRotationAngle(this.TextMatrix);
			ViewerRendering.MatrixGeometry.GetScale(this.TextMatrix);
			if (start + length >= this.glyphBounds.Length)
			{
				length = this.glyphBounds.Length - start;
				if (length <= 0)
				{
					return null;
				}
			}
			slice.GlyphBounds = new PdfCore.PdfRectangle[length];
			for (int i = start; i < start + length; i++)
			{
				slice.GlyphBounds[i - start] = this.glyphBounds[i];
			}
			slice.Bounds = new PdfCore.PdfRectangle(0.0, 0.0, 0.0, 0.0);
			slice.Bounds.LLX = slice.GlyphBounds[0].LLX;
			slice.Bounds.LLY = slice.GlyphBounds[0].LLY;
			slice.Bounds.URY = slice.GlyphBounds[0].URY;
			double width = 0.0;
			// Near 90 or 270 degrees the baseline is vertical, so the run's length is the last
			// glyph's width plus the vertical gap between the first and last glyph.
			if (Math.Abs(angle - 1.5707963267948966) < 0.001 || Math.Abs(angle - 4.71238898038469) < 0.001)
			{
				width = (double)slice.GlyphBounds[length - 1].Width + (double)((float)Math.Abs(slice.GlyphBounds[length - 1].LLY - slice.GlyphBounds[0].LLY));
			}
			else
			{
				// Otherwise the horizontal gap between the first and last glyph is divided by
				// cos(angle) to get the distance along the baseline. At angle 0, with LLX 10 and
				// 30 and a last width of 5, the width is 25 and URX is 35.
				width = (double)slice.GlyphBounds[length - 1].Width + (double)((float)Math.Abs((slice.GlyphBounds[length - 1].LLX - slice.GlyphBounds[0].LLX) / Math.Cos(angle)));
			}
			slice.Bounds.URX = slice.Bounds.LLX + width;
			// The slice matrix carries only the rotation and the slice's lower-left corner, not
			// the source run's scale.
			slice.TextMatrix = new PDFMatrix(Math.Cos(angle), Math.Sin(angle), -Math.Sin(angle), Math.Cos(angle), slice.Bounds.LLX, slice.Bounds.LLY);
			slice.SourceRun = this;
			return slice;
		}
		internal void RecalculateGlyphBounds()
		{
			double angle = ViewerRendering.MatrixGeometry.GetRotationAngle(this.TextMatrix);
			PDFPoint scale = ViewerRendering.MatrixGeometry.GetScale(this.TextMatrix);
			// Only this method sets ScaledFontSize.
			this.scaledFontSize = scale.Y * this.fontSize;
			List<PdfCore.PdfRectangle> list = new List<PdfCore.PdfRectangle>();
			double totalWidth = 0.0;
			for (int i = 0; i < this.glyphBounds.Length; i++)
			{
				PdfCore.PdfRectangle glyph = new PdfCore.PdfRectangle(this.glyphBounds[i].ToArray());
				double width = glyph.Width;
				double height = glyph.Height;
				double llx = glyph.LLX;
				// Each glyph is placed by its distance along the baseline from the run start, d =
				// llx - bounds.LLX, using bounds that are still unchanged at this point. At angle
				// 0 with scale (2, 2) and bounds.LLX 100, a glyph at 110 with width 5 moves to 120
				// and ends at 130.
				glyph.LLX = this.bounds.LLX + (llx - this.bounds.LLX) * Math.Cos(angle) * scale.X;
				glyph.LLY = this.bounds.LLY + (llx - this.bounds.LLX) * Math.Sin(angle) * scale.Y;
				glyph.URX = glyph.LLX + width * scale.X;
				glyph.URY = glyph.LLY + height * scale.Y;
				list.Add(glyph);
				if (i == this.glyphBounds.Length - 1)
				{
					totalWidth = (llx - this.bounds.LLX) * scale.X + glyph.Width;
				}
			}
			this.GlyphBounds = list.ToArray();
			PdfCore.PdfRectangle runBounds = new PdfCore.PdfRectangle(0.0, 0.0, 0.0, 0.0);
			// With no glyphs, the run bounds stay all zero.
			if (this.GlyphBounds.Length > 0)
			{
				runBounds.LLX = this.GlyphBounds[0].LLX;
				runBounds.LLY = this.GlyphBounds[0].LLY;
				runBounds.URY = this.GlyphBounds[0].URY;
			}
			runBounds.URX = runBounds.LLX + totalWidth;
			this.Bounds = runBounds;
			this.TextMatrix = new PDFMatrix(Math.Cos(angle), Math.Sin(angle), -Math.Sin(angle), Math.Cos(angle), runBounds.LLX, runBounds.LLY);
		}
	}
}
