using System;
using System.Drawing;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics{
	/// <summary>
	/// The base class of all color classes that are deviceFamily based. This
	/// is the colors of type <see cref="PDFRgbColor"/>, <see cref="PDFCmykColor"/>
	/// and <see cref="PDFGrayColor"/>
	/// </summary>
	public abstract class PDFDeviceColor:PDFColor
	{
		internal PDFDeviceColor(GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFDeviceColorSpace deviceColorSpace):base(deviceColorSpace)
		{
		}

		/// <summary>
		/// The color space is inferred only from the number of values: 1 gray, 3 RGB, 4 CMYK. Any
		/// other count, or a null array, returns null. RGB values in 0..1 are rounded to bytes.
		/// </summary>
		internal static PDFDeviceColor CreateFromArray(PDFArray colorArray)
		{
	        PDFDeviceColor deviceColor = null;
			if ( colorArray !=null)
			{
				double[] colorValues = colorArray.ToDoubleArray();
				switch (colorValues.Length)
				{
					case 1:
						deviceColor = new PDFGrayColor(colorValues[0]);
						break;
					case 3:
						deviceColor = new PDFRgbColor((Byte)(255 * colorValues[0] +.5), (Byte)(255 * colorValues[1] +.5), (Byte)(255 *colorValues[2] +.5));
						break;
					case 4:
						deviceColor = new PDFCmykColor(colorValues[0], colorValues[1], colorValues[2], colorValues[3]);
						break;
				}
			}
			return deviceColor;
		}
	}	
}
