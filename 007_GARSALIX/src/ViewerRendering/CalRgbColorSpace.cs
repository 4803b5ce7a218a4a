/*
 * Converts three-component CalRGB values to RGB colors while GetSpaceName reports /DeviceRGB. The
 * constructor reads WhitePoint, BlackPoint, Gamma and Matrix from the dictionary, or stream
 * dictionary, in element 1 of the color-space array. It substitutes a default for each missing
 * entry, including gamma 1 per channel and an identity matrix. ToColor applies per-channel gamma,
 * maps the result through Matrix to XYZ, converts to linear RGB and applies sRGB encoding with
 * clamping.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	internal class CalRgbColorSpace : ColorSpace
	{
		private double[] whitePoint;
		private double[] blackPoint;
		private double[] gamma;
		private double[] matrix;
		private string baseSpaceName;

		public CalRgbColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			var array = obj as PdfArray;
			baseSpaceName = "/DeviceRGB";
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
					var gammaArray = dictionary["/Gamma"] as PdfArray;
					if(gammaArray != null)
						gamma = gammaArray.ToDoubleArray();
					var matrixArray = dictionary["/Matrix"] as PdfArray;
					if(matrixArray != null)
						matrix = matrixArray.ToDoubleArray();
				}
			}

			if(whitePoint == null)
				whitePoint = new double[] {
					0.9505000114440918,
					1.0,
					1.0889999866485596
				};
			if(blackPoint == null)
				blackPoint = new double[] {
					0.0,
					0.0,
					0.0
				};
			if(gamma == null)
				gamma = new double[] {
					1.0,
					1.0,
					1.0
				};
			if(matrix == null)
				matrix = new double[] {
					1.0,
					0.0,
					0.0,
					0.0,
					1.0,
					0.0,
					0.0,
					0.0,
					1.0
				};
		}

		public override string GetSpaceName()
		{
			return baseSpaceName;
		}

		public override PdfColor ToColor(double[] components)
		{
			var color = new RgbColor(0.0, 0.0, 0.0);
			// Inputs without exactly three components give black.
			if(components != null && components.Length == 3)
			{
				var i = 0;
				for(; i < components.Length; i++)
				{
					// Each component is quantized to 8 bits before and after the gamma power and
					// written back into the caller's array: 0.5 becomes 128, stays 128 with gamma
					// 1, and ends as about 0.502.
					components[i] = (int)(255.0 * components[i] + 0.5);
					components[i] = (int)(255.0 * Math.Pow(components[i] / 255.0, gamma[i]) + 0.5);
					components[i] = components[i] / 255.0;
				}

				// Matrix is read in groups of three per input: component A adds matrix[0..2] to X,
				// Y and Z, B adds matrix[3..5], and C adds matrix[6..8].
				var x = matrix[0] * components[0] + matrix[3] * components[1] + matrix[6] * components[2];
				var y = matrix[1] * components[0] + matrix[4] * components[1] + matrix[7] * components[2];
				var z = matrix[2] * components[0] + matrix[5] * components[1] + matrix[8] * components[2];
				var array = new double[3];
				array[0] = x * 3.240479 - y * 1.53715 - z * 0.498535;
				array[1] = - x * 0.969256 + y * 1.875992 + z * 0.041556;
				array[2] = x * 0.055648 - y * 0.204043 + z * 1.057311;
				for(var j = 0; j < 3; j++)
				{
					// Same sRGB encoding and clamp to [0, 1] as the CalGray conversion.
					array[j] = array[j] <= 0.0031308 ? 12.92 * array[j] : 1.055 * Math.Pow(array[j], 0.4166666666666667) - 0.055;
					array[j] = array[j] > 1.0 ? 1.0 : array[j] < 0.0 ? 0.0 : array[j];
				}

				color = new RgbColor((float)array[0], (float)array[1], (float)array[2]);
			}

			return color;
		}

	}
}
