/*
 * Holds the mutable graphics state for PDF rendering and turns it into GDI+ drawing objects. The
 * state covers user and device matrices, stroke and fill color data, alpha, line style, dash
 * settings, text parameters, blend mode, pattern name and transfer functions. Most setters raise
 * IsDirty, and many do so only when the new value differs, so callers can read and clear the flag
 * to tell when the state has changed. The copy constructor builds new matrix, array and color
 * objects from a source state, but shares the color spaces, font and transfer-function objects.
 * CreatePen and CreateBrush read the current fields, CreateBrush keeps its brush, and Dispose
 * releases that brush.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using GARSALIX.Components.PDFView4NET;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using PdfFunctions;
using ViewerRendering;
using Fonts;

namespace PdfRendering
{
	class PdfGraphicsState : IDisposable
	{
		#region variables
		/// <summary>
		/// Starts true, so a new state is reported as changed before any setter runs.
		/// </summary>
		private bool isDirty = true;
		/// <summary>
		/// While false, a "/Multiply" blend mode overrides stroke and fill alpha in CreatePen and
		/// CreateBrush; SetBlendDisabled is the only writer.
		/// </summary>
		private bool blendDisabled = false;
		/// <summary>
		/// Read by TransformValues; an empty list means values pass through unchanged.
		/// </summary>
		private List<PdfFunction> transferFunctions = new List<PdfFunction>();
		/// <summary>
		/// Added to lineWidth in CreatePen; no setter exists, so it stays 0.0 unless copied from a
		/// source state.
		/// </summary>
		private double extraLineWidth = 0.0;
		private double fontScaleX = 1.0;
		private double fontScaleY = 1.0;
		private PDFMatrix userMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
		private PDFMatrix deviceMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
		private ColorSpace strokeColorSpace = new DeviceColorSpace("/DeviceGray");
		private ColorSpace fillColorSpace = new DeviceColorSpace("/DeviceGray");
		private double[] strokeColorComponents = new double[1] { 0.0 };
		private PdfColor strokeColor = new PdfGrayColor(0.0);
		/// <summary>
		/// Set by the FillColor setter and the copy constructor, and cleared by CreateBrush.
		/// </summary>
		private bool fillColorChanged = true;
		private double[] fillColorComponents = new double[1] { 0.0 };
		private PdfColor fillColor = new PdfGrayColor(0.0);
		private double strokeAlpha = 1.0;
		private bool fillAlphaChanged = true;
		private double fillAlpha = 1.0;
		private double textRise = 0.0;
		private double lineWidth = 1.0;
		private LineCapStyle lineCapStyle = LineCapStyle.Butt;
		private LineJoinStyle lineJoinStyle = LineJoinStyle.Miter;
		/// <summary>
		/// Null or empty means a solid line in CreatePen.
		/// </summary>
		private double[] dashPattern = null;
		private double dashPhase = 0.0;
		private TextRenderMode renderMode = TextRenderMode.Fill;
		private double wordSpacing = 0.0;
		private double textLeading = 0.0;
		private double characterSpacing = 0.0;
		private double horizontalScaling = 0.0;
		private PdfFont font = null;
		private double fontSize = 0.0;
		private string fontName = "";
		private double textScalePercent = 100.0;
		private PDFMatrix textLineMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
		private PDFMatrix textMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
		private string blendMode = "/Normal";
		private string patternName = "";
		private PDFMatrix shadingMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
		/// <summary>
		/// Most recent brush from CreateBrush; Dispose releases it.
		/// </summary>
		private Brush brush = null;
		#endregion

		internal PdfGraphicsState()
		{
		}

		// copy constructor
		internal PdfGraphicsState(PdfGraphicsState source)
		{
			// Neither blendDisabled nor brush is copied, so a copy starts with blending enabled
			// and no brush.
			userMatrix = new PDFMatrix(source.UserMatrix);
			deviceMatrix = new PDFMatrix(source.DeviceMatrix);
			strokeColorComponents = new double[source.StrokeColorComponents.Length];
			Array.Copy(source.StrokeColorComponents, strokeColorComponents, strokeColorComponents.Length);
			// Unlike FillColor below, StrokeColor is cloned without a null check, so the source
			// must have a stroke color.
			strokeColor = source.StrokeColor.Clone();
			fillColorComponents = new double[source.FillColorComponents.Length];
			Array.Copy(source.FillColorComponents, fillColorComponents, fillColorComponents.Length);
			if (source.FillColor != null)
			{
				fillColor = source.FillColor.Clone();
			}
			else
			{
				fillColor = null;
			}
			// Forced true so the copy counts as changed.
			fillColorChanged = true;
			strokeAlpha = source.StrokeAlpha;
			fillAlpha = source.FillAlpha;
			fillAlphaChanged = true;
			textRise = source.TextRise;
			lineWidth = source.LineWidth;
			lineCapStyle = source.LineCapStyle;
			lineJoinStyle = source.LineJoinStyle;
			dashPhase = source.DashPhase;
			if (source.DashPattern != null)
			{
				dashPattern = new double[source.DashPattern.Length];
				Array.Copy(source.DashPattern, 0, dashPattern, 0, dashPattern.Length);
			}
			// Plain reference assignment: both states share the same ColorSpace objects, as they
			// also share the font.
			strokeColorSpace = source.StrokeColorSpace;
			fillColorSpace = source.FillColorSpace;
			renderMode = source.RenderMode;
			font = source.Font;
			fontSize = source.FontSize;
			fontName = source.FontName;
			wordSpacing = source.WordSpacing;
			textLeading = source.TextLeading;
			textScalePercent = source.TextScalePercent;
			characterSpacing = source.CharacterSpacing;
			horizontalScaling = source.HorizontalScaling;
			textMatrix = new PDFMatrix(source.TextMatrix);
			textLineMatrix = new PDFMatrix(source.TextLineMatrix);
			blendMode = source.BlendMode;
			patternName = source.PatternName;
			shadingMatrix = new PDFMatrix(source.ShadingMatrix);
			isDirty = true;
			extraLineWidth = source.ExtraLineWidth;
			fontScaleX = source.FontScaleX;
			fontScaleY = source.FontScaleY;
			// Gets a new list, but the PdfFunction elements are the same objects as in the source.
			transferFunctions = new List<PdfFunction>();
			for (int i = 0; i < source.TransferFunctions.Count; i++)
			{
				transferFunctions.Add(source.TransferFunctions[i]);
			}
		}
		internal bool IsDirty
		{
			get
			{
				return isDirty;
			}
			set
			{
				isDirty = value;
			}
		}
		/// <summary>
		/// Marks the state dirty even when the value does not change.
		/// </summary>
		internal void SetBlendDisabled(bool value)
		{
			blendDisabled = value;
			isDirty = true;
		}
		internal List<PdfFunction> TransferFunctions
		{
			get
			{
				return transferFunctions;
			}
		}
		internal double ExtraLineWidth
		{
			get
			{
				return extraLineWidth;
			}
		}
		internal double FontScaleX
		{
			get
			{
				return fontScaleX;
			}
		}
		internal double FontScaleY
		{
			get
			{
				return fontScaleY;
			}
		}
		internal PDFMatrix UserMatrix
		{
			get
			{
				return userMatrix;
			}
		}
		internal PDFMatrix DeviceMatrix
		{
			get
			{
				return deviceMatrix;
			}
			set
			{
				deviceMatrix = value;
				isDirty = true;
			}
		}
		internal ColorSpace StrokeColorSpace
		{
			get
			{
				return strokeColorSpace;
			}
			set
			{
				strokeColorSpace = value;
				isDirty = true;
			}
		}
		internal ColorSpace FillColorSpace
		{
			get
			{
				return fillColorSpace;
			}
			set
			{
				fillColorSpace = value;
				isDirty = true;
			}
		}
		internal double[] StrokeColorComponents
		{
			get
			{
				return strokeColorComponents;
			}
			set
			{
				strokeColorComponents = value;
				isDirty = true;
			}
		}
		internal PdfColor StrokeColor
		{
			get
			{
				return strokeColor;
			}
			set
			{
				strokeColor = value;
				isDirty = true;
			}
		}
		internal double[] FillColorComponents
		{
			get
			{
				return fillColorComponents;
			}
			set
			{
				fillColorComponents = value;
				isDirty = true;
			}
		}
		internal PdfColor FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				// fillColorChanged is raised only when the color really differs (by Equals); a
				// null-to-null assignment changes nothing. isDirty is set in every case.
				if (fillColor != null)
				{
					if (!fillColor.Equals(value))
					{
						fillColor = value;
						fillColorChanged = true;
					}
				}
				else if (value != null)
				{
					fillColor = value;
					fillColorChanged = true;
				}
				isDirty = true;
			}
		}
		internal double StrokeAlpha
		{
			get
			{
				return strokeAlpha;
			}
			set
			{
				// This and the setters below use !=, so assigning the current value does not mark
				// the state dirty.
				if (strokeAlpha != value)
				{
					strokeAlpha = value;
					isDirty = true;
				}
			}
		}
		internal double FillAlpha
		{
			get
			{
				return fillAlpha;
			}
			set
			{
				if (fillAlpha != value)
				{
					fillAlpha = value;
					fillAlphaChanged = true;
					isDirty = true;
				}
			}
		}
		internal double TextRise
		{
			get
			{
				return textRise;
			}
			set
			{
				if (textRise != value)
				{
					textRise = value;
					isDirty = true;
				}
			}
		}
		internal double LineWidth
		{
			get
			{
				return lineWidth;
			}
			set
			{
				if (lineWidth != value)
				{
					lineWidth = value;
					isDirty = true;
				}
			}
		}
		internal LineCapStyle LineCapStyle
		{
			get
			{
				return lineCapStyle;
			}
			set
			{
				if (lineCapStyle != value)
				{
					lineCapStyle = value;
					isDirty = true;
				}
			}
		}
		internal LineJoinStyle LineJoinStyle
		{
			get
			{
				return lineJoinStyle;
			}
			set
			{
				if (lineJoinStyle != value)
				{
					lineJoinStyle = value;
					isDirty = true;
				}
			}
		}
		internal double[] DashPattern
		{
			get
			{
				return dashPattern;
			}
			set
			{
				// For arrays this is a reference comparison: changing the current array in place
				// and assigning it again does not set isDirty.
				if (dashPattern != value)
				{
					dashPattern = value;
					isDirty = true;
				}
			}
		}
		internal double DashPhase
		{
			get
			{
				return dashPhase;
			}
			set
			{
				if (dashPhase != value)
				{
					dashPhase = value;
					isDirty = true;
				}
			}
		}
		internal TextRenderMode RenderMode
		{
			get
			{
				return renderMode;
			}
			set
			{
				if (renderMode != value)
				{
					renderMode = value;
					isDirty = true;
				}
			}
		}
		internal double WordSpacing
		{
			get
			{
				return wordSpacing;
			}
			set
			{
				if (wordSpacing != value)
				{
					wordSpacing = value;
					isDirty = true;
				}
			}
		}
		internal double TextLeading
		{
			get
			{
				return textLeading;
			}
			set
			{
				if (textLeading != value)
				{
					textLeading = value;
					isDirty = true;
				}
			}
		}
		internal double CharacterSpacing
		{
			get
			{
				return characterSpacing;
			}
			set
			{
				if (characterSpacing != value)
				{
					characterSpacing = value;
					isDirty = true;
				}
			}
		}
		internal double HorizontalScaling
		{
			get
			{
				return horizontalScaling;
			}
			set
			{
				if (horizontalScaling != value)
				{
					horizontalScaling = value;
					isDirty = true;
				}
			}
		}
		internal PdfFont Font
		{
			get
			{
				return font;
			}
			set
			{
				if (font != value)
				{
					font = value;
					isDirty = true;
				}
			}
		}
		internal double FontSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				if (fontSize != value)
				{
					fontSize = value;
					isDirty = true;
				}
			}
		}
		internal string FontName
		{
			get
			{
				return fontName;
			}
			set
			{
				if (fontName != value)
				{
					fontName = value;
					isDirty = true;
				}
			}
		}
		internal double TextScalePercent
		{
			get
			{
				return textScalePercent;
			}
			set
			{
				if (textScalePercent != value)
				{
					textScalePercent = value;
					isDirty = true;
				}
			}
		}
		internal PDFMatrix TextLineMatrix
		{
			get
			{
				return textLineMatrix;
			}
		}
		internal PDFMatrix TextMatrix
		{
			get
			{
				return textMatrix;
			}
			set
			{
				// Compares references. Setting a new text matrix also resets the line matrix to a
				// separate PDFMatrix built from it, so text moves start from that position.
				if (textMatrix != value)
				{
					textMatrix = value;
					textLineMatrix = new PDFMatrix(textMatrix);
					isDirty = true;
				}
			}
		}
		internal string BlendMode
		{
			get
			{
				return blendMode;
			}
			set
			{
				if (blendMode != value)
				{
					blendMode = value;
					isDirty = true;
				}
			}
		}
		internal string PatternName
		{
			get
			{
				return patternName;
			}
			set
			{
				if (patternName != value)
				{
					patternName = value;
					isDirty = true;
				}
			}
		}
		internal PDFMatrix ShadingMatrix
		{
			get
			{
				return shadingMatrix;
			}
			set
			{
				if (shadingMatrix != value)
				{
					shadingMatrix = value;
					isDirty = true;
				}
			}
		}

		internal LineJoin GetLineJoin()
		{
			// A style not handled in the switch falls back to Miter.
			LineJoin result = LineJoin.Miter;
			switch (lineJoinStyle)
			{
				case LineJoinStyle.Miter:
					result = LineJoin.Miter;
					break;
				case LineJoinStyle.Bevel:
					result = LineJoin.Bevel;
					break;
				case LineJoinStyle.Round:
					result = LineJoin.Round;
					break;
			}
			return result;
		}
		internal LineCap GetLineCap()
		{
			LineCap result = LineCap.Flat;
			switch (lineCapStyle)
			{
				case LineCapStyle.Butt:
					result = LineCap.Flat;
					break;
				case LineCapStyle.Round:
					result = LineCap.Round;
					break;
				case LineCapStyle.Square:
					result = LineCap.Square;
					break;
			}
			return result;
		}
		/// <summary>
		/// Square maps to Flat because the GDI+ DashCap enum has no square member.
		/// </summary>
		internal DashCap GetDashCap()
		{
			DashCap result = DashCap.Flat;
			switch (lineCapStyle)
			{
				case LineCapStyle.Butt:
					result = DashCap.Flat;
					break;
				case LineCapStyle.Round:
					result = DashCap.Round;
					break;
				case LineCapStyle.Square:
					result = DashCap.Flat;
					break;
			}
			return result;
		}

		/// <summary>
		/// Pen width is lineWidth + extraLineWidth; when blending is enabled and the mode is
		/// "/Multiply", stroke alpha is replaced by 0.
		/// </summary>
		internal Pen CreatePen()
		{
			double multiplyAlpha = strokeAlpha;
			// Under the Multiply blend, unless blending is disabled, the stroke is drawn fully
			// transparent.
			if (!blendDisabled && blendMode == "/Multiply")
			{
				multiplyAlpha = 0;
			}
			Color penColor = strokeColor.ToGdiColor((float)multiplyAlpha);

			Pen pen = new Pen(penColor, (float)(lineWidth + extraLineWidth));

			pen.LineJoin = GetLineJoin();
			pen.StartCap = GetLineCap();
			pen.EndCap = GetLineCap();
			if (dashPattern != null && dashPattern.Length > 0)
			{
				if (dashPhase > 0 && pen.Width > 0)
				{
					// GDI+ measures dash offset and dash lengths in pen widths, so PDF lengths are
					// divided by the width; for example, phase 4 at width 2 gives DashOffset 2.
					pen.DashOffset = (float)dashPhase / pen.Width;
				}
				float[] array = new float[dashPattern.Length];
				for (int i = 0; i < dashPattern.Length; i++)
				{
					if (dashPattern[i] == 0) array[i] = 1f;	// avoids a division by zero below
					else
					{
						// When the width is 0 the absolute PDF value is used as it is; negative
						// entries become positive either way.
						if (pen.Width != 0) array[i] = (float)System.Math.Abs((dashPattern[i] / pen.Width));
						else array[i] = (float)System.Math.Abs(dashPattern[i]);
						// Very short dashes are scaled up by 100; for example, at width 10 a dash
						// of 0.05 becomes 0.005, and since 10 / 0.005 = 2000 > 100 the entry
						// becomes 0.5.
						if ((pen.Width / array[i]) > 100) array[i] = array[i] * 100;
					}
				}
				pen.DashPattern = array;
				pen.DashCap = GetDashCap();
			}
			return pen;
		}
		/// <returns>This will be null if the coloring utilized a pattern for its brush.</returns>
		internal Brush CreateBrush()
		{
			// An empty patternName means a solid fill; with blending enabled and "/Multiply",
			// alpha is fixed at 0.5 instead of fillAlpha.
			if (patternName == "")
			{
				double alph = fillAlpha;
				if (!blendDisabled && blendMode == "/Multiply") alph = 0.5;
				Color brushColor = fillColor.ToGdiColor((float)alph);
				// Each call builds a new SolidBrush and overwrites the field, so Dispose releases
				// only the brush from the latest call, which is the same object the caller
				// received.
				brush = new SolidBrush(brushColor);
				fillColorChanged = false;
				fillAlphaChanged = false;
				return brush;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// With no transfer functions it returns the same array it was given, not a copy.
		/// </summary>
		internal double[] TransformValues(double[] values)
		{
			double[] array = null;
			if (transferFunctions.Count > 0)
			{
				array = new double[values.Length];

				for (int i = 0; i < values.Length; i++)
				{
					double[] array2 = new double[1];
					array2[0] = values[i];

					// When there is one function per value, value i uses function i; otherwise
					// function 0 maps every value. For example, 3 values with 1 function use it
					// three times.
					int functionIndex = (values.Length == transferFunctions.Count) ? i : 0;
					// Each component is evaluated as a one-element input, and only the first
					// output element is kept.
					array2 = transferFunctions[functionIndex].Evaluate(array2);

					array[i] = array2[0];
				}
			}
			else
			{
				array = values;
			}
			return array;
		}
		/// <summary>
		/// Releases only the cached brush; pens returned by CreatePen belong to the caller.
		/// </summary>
		public void Dispose()
		{
			if (brush != null)
			{
				brush.Dispose();
			}
		}
	}
}
