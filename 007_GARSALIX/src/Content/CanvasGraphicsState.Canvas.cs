using System.IO;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Graphics;

namespace Content
{
	/// <summary>
	/// The state of a PDF4NET canvas: what the content stream has set so far, so that a pen or a
	/// brush writes only the operators whose values differ.
	/// </summary>
	internal partial class CanvasGraphicsState
	{
		internal PDFXAxisDirection XAxisDirection
		{
			get { return this.xAxisDirection; }
			set { this.xAxisDirection = value; }
		}

		internal PDFYAxisDirection YAxisDirection
		{
			get { return this.yAxisDirection; }
			set { this.yAxisDirection = value; }
		}

		internal double ScaleX
		{
			get { return this._scaleX; }
			set { this._scaleX = value; }
		}

		internal double ScaleY
		{
			get { return this._scaleY; }
			set { this._scaleY = value; }
		}

		internal PDFColor StrokeColor
		{
			get { return this._strokeColor; }
		}

		internal PDFColor FillColor
		{
			get { return this._fillColor; }
		}

		internal double LineWidth
		{
			get { return this._lineWidth; }
		}

		internal PDFLineCap LineCap
		{
			get { return this._lineCap; }
		}

		internal PDFLineJoin LineJoin
		{
			get { return this._lineJoin; }
		}

		internal PDFDashStyle DashStyle
		{
			get { return this._dashStyle; }
		}

		internal double DashOffset
		{
			get { return this._dashOffset; }
		}

		internal double[] DashPattern
		{
			get { return this._dashPattern; }
		}

		/// <summary>
		/// Writes the stroking color, line width, cap, join and dash of the pen where they differ
		/// from the state. A null pen or pen color writes nothing.
		/// </summary>
		internal void MoveToDefaultStateIfNeeded(Stream stream, PDFPen pen, PDFGraphicsContainer container)
		{
			if (pen == null || pen.Color == null)
				return;
			if (!pen.Color.Equals(this._strokeColor))
			{
				Write(stream, ColorSpaceName(pen.Color, container) + " CS\n" + pen.Color.StrokeOperator() + "\n");
				this._strokeColor = (PDFColor)pen.Color.Clone();
			}
			if (pen.Width != this._lineWidth)
			{
				Write(stream, Number(pen.Width) + " w\n");
				this._lineWidth = pen.Width;
			}
			if (pen.LineCap != this._lineCap)
			{
				Write(stream, ((int)pen.LineCap) + " J\n");
				this._lineCap = pen.LineCap;
			}
			if (pen.LineJoin != this._lineJoin)
			{
				Write(stream, ((int)pen.LineJoin) + " j\n");
				this._lineJoin = pen.LineJoin;
			}
			double[] pattern = DashArray(pen);
			if (pen.DashStyle != this._dashStyle || pen.DashOffset != this._dashOffset || !SameArray(pattern, this._dashPattern))
			{
				string text = "[";
				for (int i = 0; i < pattern.Length; i++)
					text += (i > 0 ? " " : "") + Number(pattern[i]);
				Write(stream, text + "] " + Number(pen.DashOffset) + " d\n");
				this._dashStyle = pen.DashStyle;
				this._dashOffset = pen.DashOffset;
				this._dashPattern = pattern;
			}
		}

		/// <summary>
		/// Writes the non-stroking color of the brush when it differs from the state.
		/// </summary>
		internal void MoveToDefaultStateIfNeeded(Stream stream, PDFBrush brush, PDFGraphicsContainer container)
		{
			if (brush == null || brush.Color == null || brush.Color.Equals(this._fillColor))
				return;
			Write(stream, ColorSpaceName(brush.Color, container) + " cs\n" + brush.Color.FillOperator() + "\n");
			this._fillColor = (PDFColor)brush.Color.Clone();
		}

		/// <summary>
		/// The dash array of the pen: the dash styles are multiples of the line width, as in GDI+.
		/// </summary>
		private static double[] DashArray(PDFPen pen)
		{
			double w = pen.Width > 0 ? pen.Width : 1;
			switch (pen.DashStyle)
			{
				case PDFDashStyle.Dash:
					return new double[] { 3 * w, w };
				case PDFDashStyle.Dot:
					return new double[] { w, w };
				case PDFDashStyle.DashDot:
					return new double[] { 3 * w, w, w, w };
				case PDFDashStyle.DashDotDot:
					return new double[] { 3 * w, w, w, w, w, w };
				case PDFDashStyle.Custom:
					return pen.DashPattern != null ? (double[])pen.DashPattern.Clone() : new double[0];
				default:
					return new double[0];
			}
		}

		private static bool SameArray(double[] a, double[] b)
		{
			if (a == null || b == null)
				return a == b;
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}

		/// <summary>
		/// The name under which the container's resources hold the color space of the color.
		/// </summary>
		private static string ColorSpaceName(PDFColor color, PDFGraphicsContainer container)
		{
			string name;
			container.ResolveColorSpace(color.ColorSpace, out name);
			return name ?? color.ColorSpace.Name;
		}

		private static string Number(double value)
		{
			return value.ToString("0.#####", System.Globalization.CultureInfo.InvariantCulture);
		}

		private static void Write(Stream stream, string text)
		{
			for (int i = 0; i < text.Length; i++)
				stream.WriteByte((byte)text[i]);
		}
	}
}
