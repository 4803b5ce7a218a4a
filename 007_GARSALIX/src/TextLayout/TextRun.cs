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
		private PdfCore.Rectangle2 bounds;
		private PdfCore.Rectangle2[] glyphBounds;
		private string text;
		internal TextRun()
		{
		}
		internal string get_FontName()
		{
			return this.fontName;
		}
		internal void set_FontName(string value)
		{
			this.fontName = value;
		}
		internal double get_FontSize()
		{
			return this.fontSize;
		}
		internal void set_FontSize(double value)
		{
			this.fontSize = value;
		}
		internal double get_ScaledFontSize()
		{
			return this.scaledFontSize;
		}
		internal PDFMatrix get_TextMatrix()
		{
			return this.textMatrix;
		}
		internal void set_TextMatrix(PDFMatrix value)
		{
			this.textMatrix = value;
		}
		internal void set_SourceRun(TextRun value)
		{
			this.sourceRun = value;
		}
		internal int get_SourceTextRunIndex()
		{
			return this.sourceRunIndex;
		}
		internal void set_SourceRunIndex(int value)
		{
			this.sourceRunIndex = value;
		}
		internal PdfCore.Rectangle2 get_Bounds()
		{
			return this.bounds;
		}
		internal void set_Bounds(PdfCore.Rectangle2 value)
		{
			this.bounds = value;
		}
		internal PdfCore.Rectangle2[] get_GlyphBounds()
		{
			return this.glyphBounds;
		}
		internal void set_GlyphBounds(PdfCore.Rectangle2[] value)
		{
			this.glyphBounds = value;
		}
		internal string get_Text()
		{
			return this.text;
		}
		internal void set_Text(string value)
		{
			this.text = value;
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
			if (start + length > this.text.Length)
			{
				length = this.text.Length - start;
			}
			if (length <= 0)
			{
				return null;
			}
			TextRun slice = new TextRun();
			slice.set_Text(this.text.Substring(start, length));
			slice.set_FontName(this.fontName);
			slice.set_FontSize(this.get_FontSize());
			double angle = PdfRendering2.MatrixGeometry.GetRotationAngle(this.get_TextMatrix());
			PdfRendering2.MatrixGeometry.GetScale(this.get_TextMatrix());
			if (start + length >= this.glyphBounds.Length)
			{
				length = this.glyphBounds.Length - start;
				if (length <= 0)
				{
					return null;
				}
			}
			slice.set_GlyphBounds(new PdfCore.Rectangle2[length]);
			for (int i = start; i < start + length; i++)
			{
				slice.get_GlyphBounds()[i - start] = this.glyphBounds[i];
			}
			slice.set_Bounds(new PdfCore.Rectangle2(0.0, 0.0, 0.0, 0.0));
			slice.get_Bounds().set_LLX(slice.get_GlyphBounds()[0].get_LLX());
			slice.get_Bounds().set_LLY(slice.get_GlyphBounds()[0].get_LLY());
			slice.get_Bounds().set_URY(slice.get_GlyphBounds()[0].get_URY());
			double width = 0.0;
			if (Math.Abs(angle - 1.5707963267948966) < 0.001 || Math.Abs(angle - 4.71238898038469) < 0.001)
			{
				width = (double)slice.get_GlyphBounds()[length - 1].get_Width() + (double)((float)Math.Abs(slice.get_GlyphBounds()[length - 1].get_LLY() - slice.get_GlyphBounds()[0].get_LLY()));
			}
			else
			{
				width = (double)slice.get_GlyphBounds()[length - 1].get_Width() + (double)((float)Math.Abs((slice.get_GlyphBounds()[length - 1].get_LLX() - slice.get_GlyphBounds()[0].get_LLX()) / Math.Cos(angle)));
			}
			slice.get_Bounds().set_URX(slice.get_Bounds().get_LLX() + width);
			slice.set_TextMatrix(new PDFMatrix(Math.Cos(angle), Math.Sin(angle), -Math.Sin(angle), Math.Cos(angle), slice.get_Bounds().get_LLX(), slice.get_Bounds().get_LLY()));
			slice.set_SourceRun(this);
			return slice;
		}
		internal void RecalculateGlyphBounds()
		{
			double angle = PdfRendering2.MatrixGeometry.GetRotationAngle(this.get_TextMatrix());
			PDFPoint scale = PdfRendering2.MatrixGeometry.GetScale(this.get_TextMatrix());
			this.scaledFontSize = scale.Y * this.fontSize;
			List<PdfCore.Rectangle2> list = new List<PdfCore.Rectangle2>();
			double totalWidth = 0.0;
			for (int i = 0; i < this.glyphBounds.Length; i++)
			{
				PdfCore.Rectangle2 glyph = new PdfCore.Rectangle2(this.glyphBounds[i].ToArray());
				double width = glyph.get_Width();
				double height = glyph.get_Height();
				double llx = glyph.get_LLX();
				glyph.set_LLX(this.bounds.get_LLX() + (llx - this.bounds.get_LLX()) * Math.Cos(angle) * scale.X);
				glyph.set_LLY(this.bounds.get_LLY() + (llx - this.bounds.get_LLX()) * Math.Sin(angle) * scale.Y);
				glyph.set_URX(glyph.get_LLX() + width * scale.X);
				glyph.set_URY(glyph.get_LLY() + height * scale.Y);
				list.Add(glyph);
				if (i == this.glyphBounds.Length - 1)
				{
					totalWidth = (llx - this.bounds.get_LLX()) * scale.X + glyph.get_Width();
				}
			}
			this.set_GlyphBounds(list.ToArray());
			PdfCore.Rectangle2 runBounds = new PdfCore.Rectangle2(0.0, 0.0, 0.0, 0.0);
			if (this.get_GlyphBounds().Length > 0)
			{
				runBounds.set_LLX(this.get_GlyphBounds()[0].get_LLX());
				runBounds.set_LLY(this.get_GlyphBounds()[0].get_LLY());
				runBounds.set_URY(this.get_GlyphBounds()[0].get_URY());
			}
			runBounds.set_URX(runBounds.get_LLX() + totalWidth);
			this.set_Bounds(runBounds);
			this.set_TextMatrix(new PDFMatrix(Math.Cos(angle), Math.Sin(angle), -Math.Sin(angle), Math.Cos(angle), runBounds.get_LLX(), runBounds.get_LLY()));
		}
	}
}
