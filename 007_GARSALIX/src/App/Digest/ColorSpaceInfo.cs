using System;
using System.Globalization;
using System.IO;

namespace App.Digest
{
	/// <summary>
	/// Writes the operators of a PDF content stream. Drawing coordinates are those of the canvas,
	/// whose setup (WriteCoordinateSystemSetup) puts the origin at the top-left corner with y
	/// growing downwards. An orientation is an angle in degrees, counter-clockwise as seen on the
	/// page, about the first point of the shape. The class is partial so that other writers of
	/// content operators can add theirs in their own files.
	/// </summary>
	internal static partial class ColorSpaceInfo
	{
		private static void Write(Stream stream, string text)
		{
			byte[] bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
				bytes[i] = (byte)text[i];
			stream.Write(bytes, 0, bytes.Length);
		}

		private static string Number(double value)
		{
			return value.ToString("0.#####", CultureInfo.InvariantCulture);
		}

		private static void WriteOperator(Stream stream, string op, params double[] operands)
		{
			string text = "";
			for (int i = 0; i < operands.Length; i++)
				text += Number(operands[i]) + " ";
			Write(stream, text + op + "\n");
		}

		/// <summary>
		/// The matrix that maps the canvas space of a box onto the PDF space: the origin moves to
		/// the top-left corner of the box as seen on a page shown with the given /Rotate.
		/// </summary>
		private static double[] SetupMatrix(double llx, double lly, double urx, double ury, int rotation)
		{
			switch (((rotation % 360) + 360) % 360)
			{
				case 90:
					return new double[] { 0, 1, 1, 0, llx, lly };
				case 180:
					return new double[] { -1, 0, 0, 1, urx, lly };
				case 270:
					return new double[] { 0, -1, -1, 0, urx, ury };
				default:
					return new double[] { 1, 0, 0, -1, llx, ury };
			}
		}

		internal static void WriteCoordinateSystemSetup(Stream stream, double llx, double lly, double urx, double ury, int rotation)
		{
			double[] m = SetupMatrix(llx, lly, urx, ury, rotation);
			ConcatenateTransform(stream, m[0], m[1], m[2], m[3], m[4], m[5]);
		}

		/// <summary>
		/// Undoes WriteCoordinateSystemSetup with the same box, so that the drawing that follows
		/// uses the PDF space again.
		/// </summary>
		internal static void WriteCoordinateSystemReset(Stream stream, double llx, double lly, double urx, double ury, int rotation)
		{
			double[] m = SetupMatrix(llx, lly, urx, ury, rotation);
			double det = m[0] * m[3] - m[1] * m[2];
			double a = m[3] / det, b = -m[1] / det, c = -m[2] / det, d = m[0] / det;
			ConcatenateTransform(stream, a, b, c, d, -(m[4] * a + m[5] * c), -(m[4] * b + m[5] * d));
		}

		internal static void ConcatenateTransform(Stream stream, double a, double b, double c, double d, double e, double f)
		{
			WriteOperator(stream, "cm", a, b, c, d, e, f);
		}

		internal static void SaveState(Stream stream)
		{
			Write(stream, "q\n");
		}

		internal static void RestoreState(Stream stream)
		{
			Write(stream, "Q\n");
		}

		internal static void SetGraphicStateParameters(Stream stream, string name)
		{
			Write(stream, name + " gs\n");
		}

		internal static void PaintShading(Stream stream, string name)
		{
			Write(stream, name + " sh\n");
		}

		/// <summary>
		/// Rotates (x, y) by the angle about (centerX, centerY).
		/// </summary>
		internal static void RotatePoint(double centerX, double centerY, double x, double y, double angle, out double rotatedX, out double rotatedY)
		{
			double radians = angle * Math.PI / 180;
			double cos = Math.Cos(radians);
			double sin = Math.Sin(radians);
			double dx = x - centerX;
			double dy = y - centerY;
			rotatedX = centerX + dx * cos + dy * sin;
			rotatedY = centerY - dx * sin + dy * cos;
		}

		internal static void MoveTo(Stream stream, double x, double y)
		{
			WriteOperator(stream, "m", x, y);
		}

		internal static void LineTo(Stream stream, double x, double y)
		{
			WriteOperator(stream, "l", x, y);
		}

		internal static void CurveTo(Stream stream, double x1, double y1, double x2, double y2, double x3, double y3)
		{
			WriteOperator(stream, "c", x1, y1, x2, y2, x3, y3);
		}

		internal static void ClosePath(Stream stream)
		{
			Write(stream, "h\n");
		}

		internal static void WriteLine(Stream stream, double x1, double y1, double x2, double y2)
		{
			MoveTo(stream, x1, y1);
			LineTo(stream, x2, y2);
		}

		internal static void WriteBezier(Stream stream, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
		{
			MoveTo(stream, x1, y1);
			CurveTo(stream, x2, y2, x3, y3, x4, y4);
		}

		/// <summary>
		/// Flattened x,y pairs, closed back to the first point.
		/// </summary>
		internal static void WritePolygon(Stream stream, double[] coordinates)
		{
			MoveTo(stream, coordinates[0], coordinates[1]);
			for (int i = 2; i + 1 < coordinates.Length; i += 2)
				LineTo(stream, coordinates[i], coordinates[i + 1]);
			ClosePath(stream);
		}

		internal static void WritePolyPolygon(Stream stream, double[][] coordinates)
		{
			for (int i = 0; i < coordinates.Length; i++)
				if (coordinates[i].Length >= 2)
					WritePolygon(stream, coordinates[i]);
		}

		internal static void WriteRectangle(Stream stream, double left, double top, double width, double height, double orientation)
		{
			if (orientation == 0)
			{
				WriteOperator(stream, "re", left, top, width, height);
				return;
			}
			double x, y;
			MoveTo(stream, left, top);
			RotatePoint(left, top, left + width, top, orientation, out x, out y);
			LineTo(stream, x, y);
			RotatePoint(left, top, left + width, top + height, orientation, out x, out y);
			LineTo(stream, x, y);
			RotatePoint(left, top, left, top + height, orientation, out x, out y);
			LineTo(stream, x, y);
			ClosePath(stream);
		}

		/// <summary>
		/// Writes a quarter ellipse from the point at startAngle to the point 90 degrees further,
		/// with the center (cx, cy) and the radii rx and ry, rotated about (ox, oy).
		/// </summary>
		private static void QuarterCurve(Stream stream, double cx, double cy, double rx, double ry, double startAngle, double sweep, double ox, double oy, double orientation)
		{
			double a1 = startAngle * Math.PI / 180;
			double a2 = (startAngle + sweep) * Math.PI / 180;
			// The control points lie on the tangents at a distance of 4/3 tan(sweep/4).
			double k = 4.0 / 3.0 * Math.Tan((a2 - a1) / 4);
			double x1 = cx + rx * (Math.Cos(a1) - k * Math.Sin(a1));
			double y1 = cy + ry * (Math.Sin(a1) + k * Math.Cos(a1));
			double x2 = cx + rx * (Math.Cos(a2) + k * Math.Sin(a2));
			double y2 = cy + ry * (Math.Sin(a2) - k * Math.Cos(a2));
			double x3 = cx + rx * Math.Cos(a2);
			double y3 = cy + ry * Math.Sin(a2);
			RotatePoint(ox, oy, x1, y1, orientation, out x1, out y1);
			RotatePoint(ox, oy, x2, y2, orientation, out x2, out y2);
			RotatePoint(ox, oy, x3, y3, orientation, out x3, out y3);
			CurveTo(stream, x1, y1, x2, y2, x3, y3);
		}

		/// <summary>
		/// Writes the arc of the ellipse inscribed in the box, from startAngle over sweepAngle
		/// degrees, clockwise as seen on the page. The mode 0 leaves the arc open, 1 closes it to
		/// the center (a pie) and 2 closes it with a straight line (a chord).
		/// </summary>
		private static void Arc(Stream stream, double left, double top, double width, double height, double startAngle, double sweepAngle, int mode, double orientation)
		{
			double rx = width / 2, ry = height / 2;
			double cx = left + rx, cy = top + ry;
			double a = startAngle * Math.PI / 180;
			double x, y;
			if (mode == 1)
			{
				RotatePoint(left, top, cx, cy, orientation, out x, out y);
				MoveTo(stream, x, y);
				RotatePoint(left, top, cx + rx * Math.Cos(a), cy + ry * Math.Sin(a), orientation, out x, out y);
				LineTo(stream, x, y);
			}
			else
			{
				RotatePoint(left, top, cx + rx * Math.Cos(a), cy + ry * Math.Sin(a), orientation, out x, out y);
				MoveTo(stream, x, y);
			}
			int segments = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweepAngle) / 90 - 1e-9));
			double step = sweepAngle / segments;
			for (int i = 0; i < segments; i++)
				QuarterCurve(stream, cx, cy, rx, ry, startAngle + i * step, step, left, top, orientation);
			if (mode != 0)
				ClosePath(stream);
		}

		internal static void WriteArc(Stream stream, double left, double top, double width, double height, double startAngle, double sweepAngle, int mode)
		{
			Arc(stream, left, top, width, height, startAngle, sweepAngle, mode, 0);
		}

		internal static void WriteEllipse(Stream stream, double left, double top, double width, double height, double orientation)
		{
			Arc(stream, left, top, width, height, 0, 360, 2, orientation);
		}

		/// <summary>
		/// A rectangle whose corners are quarter ellipses ellipseWidth wide and ellipseHeight high.
		/// </summary>
		internal static void WriteRoundRectangle(Stream stream, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight, double orientation)
		{
			double rx = Math.Min(ellipseWidth, width) / 2, ry = Math.Min(ellipseHeight, height) / 2;
			double x, y;
			RotatePoint(left, top, left + rx, top, orientation, out x, out y);
			MoveTo(stream, x, y);
			RotatePoint(left, top, left + width - rx, top, orientation, out x, out y);
			LineTo(stream, x, y);
			QuarterCurve(stream, left + width - rx, top + ry, rx, ry, 270, 90, left, top, orientation);
			RotatePoint(left, top, left + width, top + height - ry, orientation, out x, out y);
			LineTo(stream, x, y);
			QuarterCurve(stream, left + width - rx, top + height - ry, rx, ry, 0, 90, left, top, orientation);
			RotatePoint(left, top, left + rx, top + height, orientation, out x, out y);
			LineTo(stream, x, y);
			QuarterCurve(stream, left + rx, top + height - ry, rx, ry, 90, 90, left, top, orientation);
			RotatePoint(left, top, left, top + ry, orientation, out x, out y);
			LineTo(stream, x, y);
			QuarterCurve(stream, left + rx, top + ry, rx, ry, 180, 90, left, top, orientation);
			ClosePath(stream);
		}

		internal static void Stroke(Stream stream)
		{
			Write(stream, "S\n");
		}

		internal static void Fill(Stream stream)
		{
			Write(stream, "f\n");
		}

		internal static void FillEvenOdd(Stream stream)
		{
			Write(stream, "f*\n");
		}

		internal static void FillAndStroke(Stream stream)
		{
			Write(stream, "B\n");
		}

		internal static void FillAndStrokeEvenOdd(Stream stream)
		{
			Write(stream, "B*\n");
		}

		internal static void ClipNonZero(Stream stream)
		{
			Write(stream, "W n\n");
		}

		internal static void ClipEvenOdd(Stream stream)
		{
			Write(stream, "W* n\n");
		}

		/// <summary>
		/// The text matrix at (x, y). A mirroring of 1 keeps the glyphs upright in the canvas
		/// space; -1 in xAxisMirroring mirrors them across the x axis (as when y grows upwards)
		/// and -1 in yAxisMirroring across the y axis.
		/// </summary>
		private static void TextMatrix(Stream stream, double x, double y, double orientation, int xAxisMirroring, int yAxisMirroring)
		{
			double radians = orientation * Math.PI / 180;
			double cos = Math.Cos(radians), sin = Math.Sin(radians);
			WriteOperator(stream, "Tm", yAxisMirroring * cos, -yAxisMirroring * sin, -xAxisMirroring * sin, -xAxisMirroring * cos, x, y);
		}

		internal static void BeginText(Stream stream, int drawingMode, double x, double y, double orientation, int xAxisMirroring, int yAxisMirroring)
		{
			Write(stream, "BT\n" + drawingMode.ToString(CultureInfo.InvariantCulture) + " Tr\n");
			TextMatrix(stream, x, y, orientation, xAxisMirroring, yAxisMirroring);
		}

		internal static void EndText(Stream stream)
		{
			Write(stream, "ET\n");
		}

		internal static void SetFont(Stream stream, string fontName, double size)
		{
			Write(stream, fontName + " " + Number(size) + " Tf\n");
		}

		internal static void MoveTextPosition(Stream stream, double tx, double ty)
		{
			WriteOperator(stream, "Td", tx, ty);
		}

		internal static void SetTextRise(Stream stream, double rise)
		{
			WriteOperator(stream, "Ts", rise);
		}

		internal static void SetCharSpacing(Stream stream, double spacing)
		{
			WriteOperator(stream, "Tc", spacing);
		}

		internal static void SetWordSpacing(Stream stream, double spacing)
		{
			WriteOperator(stream, "Tw", spacing);
		}

		internal static void SetHorizontalScaling(Stream stream, double scaling)
		{
			WriteOperator(stream, "Tz", scaling);
		}

		/// <summary>
		/// Shows encoded text: one or more string operands as the fonts encode them, so they are
		/// written as a TJ array.
		/// </summary>
		internal static void ShowText(Stream stream, byte[] data)
		{
			Write(stream, "[");
			stream.Write(data, 0, data.Length);
			Write(stream, "] TJ\n");
		}

		internal static void WriteText(Stream stream, byte[] data, string fontName, double fontSize, int drawingMode, double x, double y, double orientation, int xAxisMirroring, int yAxisMirroring)
		{
			BeginText(stream, drawingMode, x, y, orientation, xAxisMirroring, yAxisMirroring);
			SetFont(stream, fontName, fontSize);
			ShowText(stream, data);
			EndText(stream);
		}

		/// <summary>
		/// Paints an XObject into the box whose top-left corner is (left, top). Its space is
		/// scaled by scaleX and scaleY, and its y axis is turned to grow upwards (unless
		/// xAxisMirroring is -1); yAxisMirroring -1 mirrors it horizontally.
		/// </summary>
		internal static void WriteXObject(Stream stream, string name, double left, double top, double width, double height, double orientation, double scaleX, double scaleY, int xAxisMirroring, int yAxisMirroring)
		{
			double radians = orientation * Math.PI / 180;
			double cos = Math.Cos(radians), sin = Math.Sin(radians);
			double a = yAxisMirroring * scaleX, e = yAxisMirroring == -1 ? width : 0;
			double d = -xAxisMirroring * scaleY, f = xAxisMirroring == -1 ? 0 : height;
			SaveState(stream);
			ConcatenateTransform(stream, a * cos, -a * sin, d * sin, d * cos, left + e * cos + f * sin, top - e * sin + f * cos);
			Write(stream, name + " Do\n");
			RestoreState(stream);
		}

		/// <summary>
		/// The d0 operator of a Type 3 glyph that sets its own colors.
		/// </summary>
		internal static void WriteGlyphWidth(Stream stream, double width)
		{
			WriteOperator(stream, "d0", width, 0);
		}

		/// <summary>
		/// The d1 operator of a Type 3 glyph painted in the current color.
		/// </summary>
		internal static void WriteGlyphWidthAndBoundingBox(Stream stream, double width, double llx, double lly, double urx, double ury)
		{
			WriteOperator(stream, "d1", width, 0, llx, lly, urx, ury);
		}
	}
}
