/*
 * Turns barcode drawing requests into calls on a ContentWriter: a thin outline rectangle, filled
 * bars, and text placed in a box by one of nine alignments over a background patch. The writer is
 * held in one field that only SetWriter assigns. SetWriter therefore has to run before any draw
 * method, or each draw call dereferences a null writer and throws NullReferenceException.
 */
using System.Drawing;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using PdfContent;

namespace BarcodeInternals
{
	/// <summary>
	/// Draws barcode outlines, bars and texts through a content writer.
	/// </summary>
	internal class BarcodeRenderer
	{
		#region Members

		ContentWriter _writer;

		#endregion Members

		#region Constructor
		public BarcodeRenderer()
		{}
		#endregion Constructor

		#region Methods
		public void SetWriter(ContentWriter writer)
		{
			_writer = writer;
		}

		public void DrawOutline(double x, double y, double cx, double cy, PDFColor color)
		{
			// The outline is stroked with width 0.3 in the given color, and no fill is passed.
			StrokeStyle outlineColor = new StrokeStyle(color,0.3f);
			_writer.DrawRectangle(outlineColor,x,y,cx,cy);
		}

		public void FillBar(double x, double y, double cx, double cy, PDFColor color)
		{
			// Only an exact zero width is skipped, so no writer call is made for it; negative
			// widths still go through.
			if (cx == 0) return;
			PaintSource strColor = new PaintSource(color);
			// The bar box goes to the writer's DrawLine with no stroke style and a paint source
			// built from color, the same call used below for text backgrounds.
			_writer.DrawLine((StrokeStyle)null,strColor,x,y,cx,cy,0);
		}
				
		public void DrawTextAligned(string text,PDFFontBase font,
			double x, double y, double cx, double cy, double fsize, 
			TextAlignment align,PDFColor color,PDFColor backGround)
		{
			PaintSource textColor = new PaintSource(color);
			PaintSource backColor = null;
			// With no background color, backColor stays null and is still passed to every DrawLine
			// call below.
			if(backGround!=null)
				backColor = new PaintSource(backGround);
			
			// In every case the background patch is fsize wide and font.Size high. The horizontal
			// text anchor is x, x+cx/2 or x+cx, and the vertical one is y, y+cy/2 or
			// y+cy-0.1*font.Size. Example: x=10, cx=100, fsize=40 with TopCenter puts the patch at
			// 10+50-20=40 and the text anchor at 60. An alignment other than these nine draws
			// nothing.
			double boxHeight = font.Size;
			
			//top left corner
			if(align==TextAlignment.TopLeft)
			{
				_writer.DrawLine((StrokeStyle)null,backColor,x,y,fsize,boxHeight,0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x, y, 0, align);
			}


			//top center
			if(align == TextAlignment.TopCenter)
			{
				_writer.DrawLine((StrokeStyle)null, backColor,(x+cx/2-fsize/2),y,fsize,boxHeight,0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x + cx / 2, y, 0, align);
			}

			//top right
			if(align == TextAlignment.TopRight)
			{
				_writer.DrawLine((StrokeStyle)null, backColor,(x + cx - fsize),y,fsize,boxHeight,0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x + cx, y, 0, align);
			}

			// middle left
			if(align == TextAlignment.MiddleLeft)
			{		
				_writer.DrawLine((StrokeStyle)null, backColor,x, y + cy/2 - boxHeight/2,fsize,boxHeight,0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x, y + cy / 2, 0, align);
			}

			// middle center
			if(align == TextAlignment.MiddleCenter)
			{
				_writer.DrawLine((StrokeStyle)null, backColor,x + cx/2 - fsize/2, y + cy/2 - boxHeight/2 ,fsize,boxHeight,0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x + cx / 2, y + cy / 2, 0, align);
			}

			// middle right
			if(align == TextAlignment.MiddleRight)
			{
				_writer.DrawLine((StrokeStyle)null, backColor,x + cx - fsize, y + cy/2 - boxHeight/2,fsize,boxHeight,0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x + cx, y + cy / 2, 0, align);
			}

			//bottom left
			if(align== TextAlignment.BottomLeft)
			{				
				_writer.DrawLine((StrokeStyle)null, backColor, x, y + cy - boxHeight, fsize, boxHeight, 0);
                // Bottom text is anchored a tenth of the font size above the box bottom, while its
                // patch covers the last font.Size units of the box.
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x, y + cy - boxHeight * 0.1f, 0, align);
			}

			//bottom center
			if(align == TextAlignment.BottomCenter)
			{
				_writer.DrawLine((StrokeStyle)null, backColor, x + cx / 2 - fsize / 2, y + cy - boxHeight, fsize, boxHeight, 0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x + cx / 2, y + cy - boxHeight * 0.1f, 0, align);
			}

			//bottom right
			if(align == TextAlignment.BottomRight)
			{
				_writer.DrawLine((StrokeStyle)null, backColor,x + cx - fsize, y + cy - boxHeight, fsize, boxHeight, 0);
                _writer.DrawText(text, font, (StrokeStyle)null, textColor, x + cx, y + cy - boxHeight * 0.1f, 0, align);
			}			
		}			
		#endregion Methods
	}
}
