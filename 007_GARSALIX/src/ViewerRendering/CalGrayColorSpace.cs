/*
 * Converts one-component CalGray values to RGB colors. The constructor reads WhitePoint,
 * BlackPoint and Gamma from the parameters in element 1 of the color-space array and falls back to
 * defaults. ToColor scales the white point by the gamma-adjusted component to get XYZ, converts
 * that with an XYZ-to-linear-RGB matrix, then applies sRGB encoding and clamps.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	internal class CalGrayColorSpace : ColorSpace
	{
		private double[] whitePoint;
		private double[] blackPoint;
		private double gamma = 1;
		private string baseSpaceName;

		public CalGrayColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			var array = obj as PdfArray;
			baseSpaceName = "/DeviceRGB";
			// Element 1 may be a plain dictionary or a stream whose dictionary holds the
			// parameters.
			if(array.Length > 1)
			{
				var dictionary = array[1] as PdfDictionary;
				if(dictionary == null)
				{
					var stream = array[1] as PdfStreamObject;
					if(stream != null)
						dictionary = stream.GetDictionary();
				}

				if(dictionary != null)
				{
					var whitePointArray = dictionary["/WhitePoint"] as PdfArray;
					if(whitePointArray != null)
						whitePoint = whitePointArray.ToDoubleArray();
					var blackPointArray = dictionary["/BlackPoint"] as PdfArray;
					if(blackPointArray != null)
						blackPoint = blackPointArray.ToDoubleArray();
					gamma = dictionary.GetNumber("/Gamma", 1);
				}
			}

			if(whitePoint == null)
				whitePoint = new double[] {0.9505000114440918, 1.0, 1.0889999866485596};
			if(blackPoint == null)
				blackPoint = new double[] {
					0.0,
					0.0,
					0.0
				};
		}

		public override string GetSpaceName()
		{
			return baseSpaceName;
		}

		public override PdfColor ToColor(double[] components)
		{
			var color = new RgbColor(0.0, 0.0, 0.0);
			// Any input other than exactly one component gives black; with component 1 and gamma
			// 1, XYZ equals the white point.
			if(components != null && components.Length == 1)
			{
				var x = whitePoint[0] * Math.Pow(components[0], gamma);
				var y = whitePoint[1] * Math.Pow(components[0], gamma);
				var z = whitePoint[2] * Math.Pow(components[0], gamma);
				var array = new double[3];
				array[0] = x * 3.241 - y * 1.5374 - z * 0.4986;
				array[1] = - x * 0.9692 + y * 1.876 + z * 0.0416;
				array[2] = x * 0.0556 - y * 0.204 + z * 1.057;
				for(var i = 0; i < 3; i++)
				{
					// The sRGB curve is linear up to 0.0031308 and a 1/2.4 power above it; each
					// result is then clamped to [0, 1].
					array[i] = array[i] <= 0.0031308 ? 12.92 * array[i] : 1.055 * Math.Pow(array[i], 0.4166666666666667) - 0.055;
					array[i] = array[i] > 1.0 ? 1.0 : array[i] < 0.0 ? 0.0 : array[i];
				}

				color = new RgbColor((float)array[0], (float)array[1], (float)array[2]);
			}

			return color;
		}

	}
}
