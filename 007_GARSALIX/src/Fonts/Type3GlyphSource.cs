/*
 * Supplies glyphs for fonts whose glyphs are PDF content streams rather than outlines. GetBitmap
 * finds the glyph's stream in the CharProcs dictionary, renders it into a bitmap sized from the
 * font bounding box and caches the bitmap in GlyphPaths. GetCharProc returns the stream itself
 * instead. The outline methods return null, and the first font matrix entry is used as the scale
 * for both line spacing and height.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFEngine.PDFObjects;
using ViewerRendering;

namespace Fonts
{
	/*
	 * Glyph source for Type 3 fonts: each glyph is rendered from its content stream.
	 */ 
	internal class Type3GlyphSource : GlyphProvider
	{
		private PdfDictionary charProcs;
		private PdfDictionary resources;
		//4 numbers, the lower-left corner, x,y and the upper-right corner x,y
		private double[] fontBBox;
		//array of 6 numbers defining the font matrix
		private double[] fontMatrix;

		internal Type3GlyphSource(PdfDictionary charProcs, PdfDictionary resources, 
			double[] fontBBox, double[] fontMatrix)
		{
			this.charProcs = charProcs;
			this.resources = resources;
			this.fontBBox = fontBBox;
			this.fontMatrix = fontMatrix;
			GlyphPaths = new Hashtable();
			// Only the first matrix entry is kept as the scale.
			Scale = fontMatrix[0];
		}

		internal PdfDictionary Resources
		{
			get
			{
				return resources;
			}
		}
		
		internal double[] BBox
		{
			get
			{
				return fontBBox;
			}
		}

		internal double[] Matrix
		{
			get
			{
				return fontMatrix;
			}
		}

		internal override double LineSpacing
		{
			get
			{
				return Scale;
			}
		}

		internal override double Height
		{
			get
			{
				return Scale;
			}
		}

		internal override GraphicsPath GetTextPath(string glyphName, int unicodePt)
		{
			return null;
		}

		internal Bitmap GetBitmap(string glyphName)
		{
			Bitmap result = GlyphPaths[glyphName] as Bitmap;
			if ((result == null) && (glyphName != ".notdef"))
			{
				// Glyphs are stored under name keys, hence the leading slash.
				PdfStreamObject charStream = charProcs.GetStreamObject("/" + glyphName, null);
				if (charStream != null)
				{
					result = RenderCharProc(charStream);
					// A failed render is not cached, so the glyph is tried again on the next
					// request.
					if (result != null)
					{
						GlyphPaths[glyphName] = result;
					}
				}
			}
			return result;
		}

		internal PdfStreamObject GetCharProc(string glyphName)
		{
			PdfStreamObject charStream = null;
			if (glyphName != ".notdef")
				charStream = charProcs.GetStreamObject("/" + glyphName, null);
			return charStream;
		}

		internal override PathBuilder GetTextGlyphs(string glyphName, int unicodePt)
		{
			return null;
		}

		private Bitmap RenderCharProc(PdfStreamObject charStream)
		{
			double[] charMatrix = new double[6];
			// Starts as the identity matrix [1 0 0 1 0 0] unless the stream's own /Matrix replaces
			// it.
			charMatrix[0] = 1d;
			charMatrix[3] = 1d;
			PdfArray matrixArray = charStream.GetDictionary()["/Matrix"] as PdfArray;
			if (matrixArray != null)
				charMatrix = matrixArray.ToDoubleArray();
			//decode the glyph content stream
			byte[] decoded = StreamFilters.StreamDecoder.Decode(charStream.GetRawStream(),
				charStream.GetDictionary().GetObjectText("/Filter", ""));
			// The glyph's own /Resources are merged with the font's resources.
			PdfDictionary glyphResources = ResourceMerger.MergeResources(
				charStream.GetDictionary().GetSubDictionary("/Resources", null), resources);
			Bitmap bitmap = null;
			// The bounding box size in points is converted to pixels at 96 per 72 and rounded: a
			// box of 72 by 36 points gives 96 by 48 pixels. An empty or inverted box leaves the
			// bitmap null.
			int width = (int)((fontBBox[2] - fontBBox[0]) * 96d / 72d + 0.5);
			int height = (int)((fontBBox[3] - fontBBox[1]) * 96d / 72d + 0.5);
			if (width > 0 && height > 0)
			{
				bitmap = new Bitmap(width, height);
				Graphics graphics = Graphics.FromImage(bitmap);
				graphics.PageUnit = GraphicsUnit.Point;
				PageGeometry.ApplyPageRotation(fontBBox[0], fontBBox[1], fontBBox[2], fontBBox[3], 0, graphics);
				System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(
					(float)charMatrix[0], (float)charMatrix[1], (float)charMatrix[2],
					(float)charMatrix[3], (float)charMatrix[4], (float)charMatrix[5]);
				// Prepended, so the glyph matrix is applied before the transform set up from the
				// bounding box.
				graphics.MultiplyTransform(transform, MatrixOrder.Prepend);
				ContentInterpreter interpreter = new ContentInterpreter(decoded, glyphResources, null, graphics, 1d, 0d, true, false);
				interpreter.Execute();
				graphics.Dispose();
			}
			return bitmap;
		}
	}
}
