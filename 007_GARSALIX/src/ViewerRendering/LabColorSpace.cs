using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	/// <summary>
	/// [/Lab dict]: CIE L*a*b* with the /WhitePoint and the a* and b* /Range of its dictionary.
	/// </summary>
	internal class LabColorSpace : ColorSpace
	{
		private double[] whitePoint = { 0.9505, 1.0, 1.089 };
		private double[] range = { -100, 100, -100, 100 };

		public LabColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			PdfArray array = obj as PdfArray;
			PdfDictionary dictionary = array != null && array.Length > 1 ? array[1] as PdfDictionary : null;
			if (dictionary == null)
				return;
			ReadNumbers(dictionary["/WhitePoint"] as PdfArray, whitePoint);
			ReadNumbers(dictionary["/Range"] as PdfArray, range);
		}

		private static void ReadNumbers(PdfArray array, double[] target)
		{
			for (int i = 0; array != null && i < target.Length && i < array.Length; i++)
			{
				PdfNumber number = array[i] as PdfNumber;
				if (number != null)
					target[i] = number.Value;
			}
		}

		internal double[] GetRange()
		{
			return range;
		}

		/// <summary>
		/// L* a* b* to XYZ under the white point, then to linear sRGB and its gamma.
		/// </summary>
		public override PdfColor ToColor(double[] components)
		{
			double l = (components[0] + 16.0) / 116.0;
			double x = whitePoint[0] * Inverse(l + components[1] / 500.0);
			double y = whitePoint[1] * Inverse(l);
			double z = whitePoint[2] * Inverse(l - components[2] / 200.0);
			return new RgbColor(
				Gamma(3.2406 * x - 1.5372 * y - 0.4986 * z),
				Gamma(-0.9689 * x + 1.8758 * y + 0.0415 * z),
				Gamma(0.0557 * x - 0.2040 * y + 1.0570 * z));
		}

		private static double Inverse(double value)
		{
			return value >= 6.0 / 29.0 ? value * value * value : 108.0 / 841.0 * (value - 4.0 / 29.0);
		}

		private static double Gamma(double value)
		{
			value = value <= 0.0031308 ? 12.92 * value : 1.055 * Math.Pow(value, 1 / 2.4) - 0.055;
			return Math.Max(0.0, Math.Min(1.0, value));
		}
	}
}
