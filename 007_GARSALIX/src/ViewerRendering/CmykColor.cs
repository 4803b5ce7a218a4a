/*
 * Holds a CMYK color and converts it to RGB by blending fixed RGB values for the corners of the
 * CMYK unit cube. Each corner is weighted by the product of c or 1−c, m or 1−m, y or 1−y, and k or
 * 1−k. ToRgb and the static CmykToRgb use the same corner table. ToGdiColor turns the ToRgb result
 * plus an alpha into a GDI+ Color. The default constructor gives full black ink with no other
 * inks.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace ViewerRendering
{
	internal class CmykColor : PdfColor
	{
		private double cyan;
		private double magenta;
		private double yellow;
		private double black;

		public CmykColor()
		{
			cyan = (magenta = (yellow = 0.0));
			black = 1.0;
		}

		public CmykColor(double c, double m, double y, double k)
		{
			cyan = c;
			magenta = m;
			yellow = y;
			black = k;
		}

		public override string ToString()
		{
			var invariantCulture = CultureInfo.InvariantCulture;
			// Prints up to six decimals without trailing zeros, using the invariant culture so the
			// decimal point is always '.', for example "0 0.5 0 1".
			var format = "{0:0.######} {1:0.######} {2:0.######} {3:0.######}";
			var array = new object[4];
			array[0] = cyan;
			array[1] = magenta;
			array[2] = yellow;
			array[3] = black;
			return string.Format(invariantCulture, format, array);
		}

		public override Color ToGdiColor(double alpha)
		{
			var rgb = ToRgb();
			// Each channel is scaled to 0..255 and rounded with Math.Round's default round-to-even
			// rule, so 0.5 becomes 127.5 and then 128.
			var r = (byte)Math.Round(255.0 * rgb.R);
			var g = (byte)Math.Round(255.0 * rgb.G);
			var b = (byte)Math.Round(255.0 * rgb.B);
			var a = (byte)Math.Round(255.0 * alpha);
			return Color.FromArgb(a, r, g, b);
		}

		public RgbColor ToRgb()
		{
			var inverseC = 1.0 - cyan;
			var inverseM = 1.0 - magenta;
			var inverseY = 1.0 - yellow;
			var inverseK = 1.0 - black;
			// The corner weights sum to 1. The corner with all four inks full has no term, so it
			// adds nothing and stays black. With every ink at 0 the first weight is 1, giving
			// white (1, 1, 1); with only k at 1 the second term gives (0.1373, 0.1216, 0.1255).
			var weight = inverseC * inverseM * inverseY * inverseK;
			var blue = weight;
			var green = weight;
			var red = weight;
			weight = inverseC * inverseM * inverseY * black;
			red += 0.1373 * weight;
			green += 0.1216 * weight;
			blue += 0.1255 * weight;
			weight = inverseC * inverseM * yellow * inverseK;
			red += weight;
			green += 0.949 * weight;
			weight = inverseC * inverseM * yellow * black;
			red += 0.1098 * weight;
			green += 0.102 * weight;
			weight = inverseC * magenta * inverseY * inverseK;
			red += 0.9255 * weight;
			blue += 0.549 * weight;
			weight = inverseC * magenta * inverseY * black;
			red += 0.1412 * weight;
			weight = inverseC * magenta * yellow * inverseK;
			red += 0.9294 * weight;
			green += 0.1098 * weight;
			blue += 0.1412 * weight;
			weight = inverseC * magenta * yellow * black;
			red += 0.1333 * weight;
			weight = cyan * inverseM * inverseY * inverseK;
			green += 0.6784 * weight;
			blue += 0.9373 * weight;
			weight = cyan * inverseM * inverseY * black;
			green += 0.0588 * weight;
			blue += 0.1412 * weight;
			weight = cyan * inverseM * yellow * inverseK;
			green += 0.651 * weight;
			blue += 0.3137 * weight;
			weight = cyan * inverseM * yellow * black;
			green += 0.0745 * weight;
			weight = cyan * magenta * inverseY * inverseK;
			red += 0.1804 * weight;
			green += 0.1922 * weight;
			blue += 0.5725 * weight;
			weight = cyan * magenta * inverseY * black;
			blue += 0.0078 * weight;
			weight = cyan * magenta * yellow * inverseK;
			red += 0.2118 * weight;
			green += 0.2119 * weight;
			blue += 0.2235 * weight;
			return new RgbColor(red, green, blue);
		}

		internal override PdfColor Clone()
		{
			return new CmykColor(cyan, magenta, yellow, black);
		}

		internal static void CmykToRgb(double c, double m, double y, double k, out double r, out double g, out double b)
		{
			// Pure black ink (0, 0, 0, 1) returns exactly 0 for every channel, whereas ToRgb gives
			// (0.1373, 0.1216, 0.1255) for the same input; every other input follows the same
			// corner table as ToRgb.
			if(c == 0.0 && m == 0.0 && y == 0.0 && k == 1.0) { r = (g = (b = 0.0)); return; }
			var inverseC = 1.0 - c;
			var inverseM = 1.0 - m;
			var inverseY = 1.0 - y;
			var inverseK = 1.0 - k;
			var weight = inverseC * inverseM * inverseY * inverseK;
			r = (g = (b = weight));
			weight = inverseC * inverseM * inverseY * k;
			r = r + 0.1373 * weight;
			g = g + 0.1216 * weight;
			b = b + 0.1255 * weight;
			weight = inverseC * inverseM * y * inverseK;
			r = r + weight;
			g = g + 0.949 * weight;
			weight = inverseC * inverseM * y * k;
			r = r + 0.1098 * weight;
			g = g + 0.102 * weight;
			weight = inverseC * m * inverseY * inverseK;
			r = r + 0.9255 * weight;
			b = b + 0.549 * weight;
			weight = inverseC * m * inverseY * k;
			r = r + 0.1412 * weight;
			weight = inverseC * m * y * inverseK;
			r = r + 0.9294 * weight;
			g = g + 0.1098 * weight;
			b = b + 0.1412 * weight;
			weight = inverseC * m * y * k;
			r = r + 0.1333 * weight;
			weight = c * inverseM * inverseY * inverseK;
			g = g + 0.6784 * weight;
			b = b + 0.9373 * weight;
			weight = c * inverseM * inverseY * k;
			g = g + 0.0588 * weight;
			b = b + 0.1412 * weight;
			weight = c * inverseM * y * inverseK;
			g = g + 0.651 * weight;
			b = b + 0.3137 * weight;
			weight = c * inverseM * y * k;
			g = g + 0.0745 * weight;
			weight = c * m * inverseY * inverseK;
			r = r + 0.1804 * weight;
			g = g + 0.1922 * weight;
			b = b + 0.5725 * weight;
			weight = c * m * inverseY * k;
			b = b + 0.0078 * weight;
			weight = c * m * y * inverseK;
			r = r + 0.2118 * weight;
			g = g + 0.2119 * weight;
			b = b + 0.2235 * weight;
		}

	}
}
