/*
 * Wraps a CalGray color space, held as a two-element PDF array of the /CalGray name and a
 * dictionary. Each property reads or writes its key in that dictionary directly, so values are not
 * cached. ConvertToRgb turns one gray value into RGB: it applies Gamma, scales by WhitePoint to
 * get XYZ, converts XYZ to linear sRGB, and then applies the sRGB transfer curve and rounds to
 * bytes.
 */
using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public class PDFCalGrayColorSpace : PDFColorSpace
	{
		internal PDFCalGrayColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{
			// When element 1 is held as a PDFCosObject, it is replaced in place by that object's
			// dictionary, so the accessors can read it with GetDictionary(1).
			PDFCosObject calGrayDictionary = RawCalGrayColorSpace.GetCosObject(1);
			if (calGrayDictionary != null)
				RawCalGrayColorSpace[1] = calGrayDictionary.Dictionary;

			type = PDFColorSpaceType.CalGray;
		}

		public PDFCalGrayColorSpace() : base(new PDFArray())
		{
			RawCalGrayColorSpace.Add(new PDFName("/CalGray"));
			RawCalGrayColorSpace.Add(new PDFDictionary());
			// ConvertToRgb multiplies by every WhitePoint value, so this default keeps a newly
			// built color space convertible.
			WhitePoint = new double[] {0.9505, 1.000, 1.0890};
			Gamma = 1.0;

			type = PDFColorSpaceType.CalGray;
		}

		internal PDFArray RawCalGrayColorSpace
		{
			get
			{
				return RawColorSpace as PDFArray;
			}
		}

		public double[] WhitePoint
		{
			get
			{
				double[] whitePoint  = null;
							
				PDFDictionary calGray = RawCalGrayColorSpace.GetDictionary(1);
				// A missing /WhitePoint reads as null; ConvertToRgb indexes the result without a
				// check, so a parsed space needs this key for conversion.
				PDFArray cwp = calGray.GetArray("/WhitePoint", null);
				if(cwp != null)
					whitePoint = cwp.ToDoubleArray();

				return whitePoint;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("WhitePoint", "WhitePoint cannot be null.");
				}
				if (value.Length != 3)
				{
					throw new ArgumentOutOfRangeException("WhitePoint", "WhitePoint array must have 3 elements.");
				}

				PDFDictionary calGray = RawCalGrayColorSpace.GetDictionary(1);
				calGray.SetArray("/WhitePoint", new PDFArray(value));									
			}
		}

		public double[] BlackPoint
		{
			get
			{
				double[] blackPoint = null;
							
				PDFDictionary calGray = RawCalGrayColorSpace.GetDictionary(1);
				PDFArray cbp = calGray.GetArray("/BlackPoint", null);
				if(cbp != null)
					blackPoint = cbp.ToDoubleArray();

				return blackPoint;
			}
			set
			{

				// Null is allowed here and removes /BlackPoint; any other length than three
				// throws.
				if (value != null && value.Length != 3)
				{
					throw new ArgumentOutOfRangeException("BlackPoint", "BlackPoint array must have 3 elements.");
				}
				PDFDictionary calGray = RawCalGrayColorSpace.GetDictionary(1);
				if (value != null)
				{
					calGray.SetArray("/BlackPoint", new PDFArray(value));
				}
				else
				{
					calGray.RemoveItem("/BlackPoint");
				}
			}
		}

		public double Gamma
		{
			get
			{
				PDFDictionary calGray = RawCalGrayColorSpace.GetDictionary(1);
				// A missing /Gamma reads as 1.0. ConvertToRgb raises the gray value to this power.
				return calGray.GetDouble("/Gamma", 1.0);
			}
			set
			{
				PDFDictionary calGray = RawCalGrayColorSpace.GetDictionary(1);
				calGray.SetNumber("/Gamma", value);
			}
		}
		
		internal override PDFRgbColor ConvertToRgb(double[] colorComponents)
		{
			PDFRgbColor rgbColor = new PDFRgbColor(0,0,0);
							
			// A null array, or one that does not hold exactly one value, leaves the result black
			// (0,0,0).
			if(colorComponents != null && colorComponents.Length == 1)
			{
				// this is a CalGray colorspace, so we have 1 value

				// get the white point
				double[] wp = this.WhitePoint;

				// compute the XYZ values (page 227 from 1.5 pdfreference)
				double ag = Math.Pow(colorComponents[0], this.Gamma);
				double X = wp[0] * ag;
				double Y = wp[1] * ag;
				double Z = wp[2] * ag;

				// conversion D65 XYZ -> sRGB
				double[] gsValues = {X*3.241 - Y*1.5374 - Z*0.4986,
										-X*0.9692+Y*1.876+ Z*0.0416,
										X*0.0556-Y*0.204+Z*1.0570};
			
				// Brightness / Gamma correction
				for(int i=0; i<3; i++)
				{
					// Values at or below 0.0031308 use the linear segment; larger ones use the
					// power curve. For example, gray 0.5 with gamma 1 gives linear values near 0.5
					// on all channels, which become about 0.735, or 188 after rounding.
					gsValues[i] = ( gsValues[i] <= 0.0031308 ) 
						? 12.92 * gsValues[i] 
						: 1.055 * Math.Pow(gsValues[i], 1.0/2.4) - 0.055 ;

					// Clamping to 0..1 keeps 255 * value + 0.5 inside the byte range before the
					// cast.
					gsValues[i] = gsValues[i] > 1 ? 1: gsValues[i] < 0? 0 : gsValues[i];
				}
				
				// convert it to pdfRGB
				rgbColor = new PDFRgbColor(
					(byte)(255 * gsValues[0] + 0.5), 
					(byte)(255 * gsValues[1] + 0.5),
					(byte)(255 * gsValues[2] + 0.5));
			}

			return rgbColor;
		}

		internal override PDFColor CreateColor(double[] cc)
		{
			// Only cc[0] is read, so the array must have at least one element.
			return new PDFCalGrayColor(this) { Gray = cc[0] };
		}
	}
}
