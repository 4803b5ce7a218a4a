/*
 * Wraps a CalRGB color space, held as a two-element PDF array of the /CalRGB name and a
 * dictionary. WhitePoint, BlackPoint, Gamma and Matrix each read and write their dictionary key
 * directly; setting the last three to null removes the key. ConvertToRgb gamma-corrects each
 * component, multiplies by the matrix to get XYZ, converts XYZ to linear sRGB, and then applies
 * the sRGB transfer curve and rounds to bytes.
 */
using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public class PDFCalRgbColorSpace : PDFColorSpace
	{
		internal PDFCalRgbColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{
			// When element 1 is held as a PDFCosObject, it is replaced in place by that object's
			// dictionary, so the accessors can read it with GetDictionary(1).
			PDFCosObject cosCalRgbDictionary = RawCalRgbColorSpace.GetCosObject(1);
			if (cosCalRgbDictionary != null)
				RawCalRgbColorSpace[1] = cosCalRgbDictionary.Dictionary;

			type = PDFColorSpaceType.CalRGB;
		}

		public PDFCalRgbColorSpace() :
			base(new PDFArray())
		{
			RawCalRgbColorSpace.Add(new PDFName("/CalRGB"));
			RawCalRgbColorSpace.Add(new PDFDictionary());
			// The constructor sets only the white point; Gamma and Matrix are left unset, and
			// ConvertToRgb uses the defaults for both.
			WhitePoint = new double[] {0.9505, 1.000, 1.0890};

			type = PDFColorSpaceType.CalRGB;
		}

		internal PDFArray RawCalRgbColorSpace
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
				double[] whitePoint= null;
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				// A missing key reads as null instead of as an empty array; the other three
				// getters work the same way.
				PDFArray wp = calRgb.GetArray("/WhitePoint", (PDFArray)null);
				if (wp != null)
				{
					whitePoint = wp.ToDoubleArray();
				}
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

				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				calRgb.SetArray("/WhitePoint", new PDFArray(value));
			}
		}

		public double[] BlackPoint
		{
			get
			{
				double[] blackPoint= null;
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				PDFArray bp = calRgb.GetArray("/BlackPoint", (PDFArray)null);
				if (bp != null)
				{
					blackPoint = bp.ToDoubleArray();
				}
				return blackPoint;
			}
			set
			{

				// Null removes /BlackPoint; a non-null array must hold exactly three values.
				if (value != null && value.Length != 3)
				{
					throw new ArgumentOutOfRangeException("BlackPoint", "BlackPoint array must have 3 elements.");
				}
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				if (value != null)
				{
					calRgb.SetArray("/BlackPoint", new PDFArray(value));
				}
				else
				{
					calRgb.RemoveItem("/BlackPoint");
				}
			}
		}
		/// <summary>
		/// Gamma holds three values, one exponent for each of R, G and B; ConvertToRgb uses 1,1,1
		/// when the key is absent.
		/// </summary>
		public double[] Gamma
		{
			get
			{
				double[] gamma = null;
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				PDFArray cg = calRgb.GetArray("/Gamma", (PDFArray)null);
				if (cg != null)
				{
					gamma = cg.ToDoubleArray();
				}

				return gamma;
			}
			set
			{

				if (value != null && value.Length != 3)
				{
					throw new ArgumentOutOfRangeException("Gamma", "Gamma array must have 3 elements.");
				}
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				if (value != null)
				{
					calRgb.SetArray("/Gamma", new PDFArray(value));
				}
				else
				{
					calRgb.RemoveItem("/Gamma");
				}
			}
		}

		/// <summary>
		/// Matrix holds nine values; ConvertToRgb uses the identity matrix when the key is absent.
		/// </summary>
		public double[] Matrix 
		{
			get
			{
				double[] matrix = null;
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				PDFArray matrixArray = calRgb.GetArray("/Matrix", (PDFArray)null);
				if(matrixArray != null)
					matrix = matrixArray.ToDoubleArray();

				return matrix;
			}
			set
			{
				if(value != null && value.Length != 9) 
				{
					throw new ArgumentOutOfRangeException("Matrix", "Matrix array must have 9 values.");
				}
				PDFDictionary calRgb = RawCalRgbColorSpace.GetDictionary(1);
				if (value != null)
				{
					calRgb.SetArray("/Matrix", new PDFArray(value));
				}
				else
				{
					calRgb.RemoveItem("/Matrix");
				}
			}
		}
		
		internal override PDFRgbColor ConvertToRgb(double[] colorComponents)
		{
			PDFRgbColor rgbColor = new PDFRgbColor(0,0,0);
							
			// A null array, or one that does not hold exactly three values, leaves the result
			// black (0,0,0).
			if(colorComponents != null && colorComponents.Length == 3)
			{
				// this is a CalRGB colorspace, so we have 3 vales

				// get the gamma values
				double[] gammaValues = this.Gamma ?? new double[] {1, 1, 1};

				// The loop writes back into colorComponents, so the caller's array holds the
				// gamma-adjusted values afterwards. Each value is quantized to 0..255, raised to
				// its gamma and scaled back. For example, 0.5 with gamma 2.2 becomes 128, then 56,
				// then about 0.2196.
				for(int i=0; i<colorComponents.Length; i++) 
				{
					// this becomes a colorComponent from 0..255
					colorComponents[i] = (int)(255 * colorComponents[i] + 0.5);

					// gamma correction
					colorComponents[i] = (int)(255 * Math.Pow((colorComponents[i]/255), gammaValues[i]) + 0.5);

					// and back to 0..1
					colorComponents[i] = colorComponents[i]/255;
				}

				// get the cie->xyz matrix
				double[] matrix = this.Matrix ?? new double[] {1, 0, 0, 0, 1, 0, 0, 0, 1};

				// compute the XYZ values (page 227 from 1.5 pdfreference)
				double X = matrix[0] * colorComponents[0] + matrix[3] * colorComponents[1] + matrix[6] * colorComponents[2];
				// Like X, Y and Z read the matrix column by column: Y takes entries 1, 4 and 7,
				// and Z takes 2, 5 and 8. With the identity default, X, Y and Z equal the adjusted
				// R, G and B.
				double Y = matrix[1] * colorComponents[0] + matrix[4] * colorComponents[1] + matrix[7] * colorComponents[2];
				double Z = matrix[2] * colorComponents[0] + matrix[5] * colorComponents[1] + matrix[8] * colorComponents[2];

				// C = gammaCorrection [M] [A]
				// C |rr gg bb| - the color
				// M the matrix
				// A [aa bb cc] the gamma corrected color

				// convert XYZ to sRGB
				double[] gsValues = {X*3.240479 - Y*1.53715 - Z*0.498535,
										-X*0.969256+Y*1.875992 + Z*0.041556,
										X*0.055648-Y*0.204043+Z*1.057311};
			
				// Linear colour space to sRGB colour space
				for(int i=0; i<3; i++)
				{
					// Values at or below 0.0031308 use the linear segment; larger ones use the
					// power curve.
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
			// cc must hold at least three values, taken in order as red, green and blue.
			return new PDFCalRgbColor(this) { Red = cc[0], Green = cc[1], Blue = cc[2] };
		}

	}

}
