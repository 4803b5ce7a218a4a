/*
 * Serves as the base color space: it holds the raw PDF object, a resource name and a type, and
 * CreateFromObject chooses the subclass. A bare name becomes a device space. An array is
 * dispatched on its first element, and an unrecognized family falls back to this base class, whose
 * ConvertToRgb and CreateColor return null. ConvertBytesToRgb scales bytes to 0..1 and then calls
 * the virtual ConvertToRgb.
 */
using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public class PDFColorSpace
	{
		private PDFObject rawColorSpaceObject;
		protected string name;
		protected PDFColorSpaceType type;

		internal PDFColorSpace(PDFObject rawColorSpace)
		{
			rawColorSpaceObject = rawColorSpace;
			type = PDFColorSpaceType.Unknown;
			// Each instance gets its own name, "/CS_" followed by 32 uppercase hex digits, until
			// Name is set.
			name = "/CS_" + System.Guid.NewGuid().ToString("N").ToUpper();
		}
		
		internal PDFObject RawColorSpace
		{
			get
			{
				return rawColorSpaceObject;
			}
			set
			{
				rawColorSpaceObject = value;
			}
		}

		internal virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public PDFColorSpaceType Type
		{
			get
			{
				return type;
			}
		}

		internal PDFRgbColor ConvertBytesToRgb(byte[] colorComponents)
		{
			double[] targetColorComponents = new double[colorComponents.Length];
			for(int i=0; i<targetColorComponents.Length; i++)
				targetColorComponents[i] = colorComponents[i]/255.0;
			return ConvertToRgb (targetColorComponents);
		}

		internal virtual PDFRgbColor ConvertToRgb(double[] colorComponents)
		{
			return null;
		}

		internal virtual PDFColor CreateColor(double[] cc)
		{
			return null;
		}

		internal static PDFColorSpace CreateFromObject(PDFObject colorSpaceObject)
		{
			PDFColorSpace colorSpace = null;

			PDFName name = colorSpaceObject as PDFName;
			if (name != null)
			{

				colorSpace = new PDFDeviceColorSpace(name);
			}
			else
			{
				PDFArray array = colorSpaceObject as PDFArray;
				// An empty array, or an object that is neither a name nor an array, leaves
				// colorSpace null.
				if (array != null && array.Length > 0)
				{
					string type = array.GetString(0);
					switch (type)
					{
						case "/DeviceRGB":	
						case "/DeviceCMYK":
						case "/DeviceGray":
							// A device family wrapped in an array becomes the same device space as
							// its bare name, built from element 0.
							colorSpace = new PDFDeviceColorSpace(array.GetItem(0) as PDFName);
							break;
						case "/ICCBased":
							colorSpace = new PDFICCColorSpace(array);
							break;
						case "/Indexed":
							colorSpace = new PDFIndexedColorSpace(array);
							break;
						case "/Separation":
							colorSpace = new PDFSeparationColorSpace(array);
							break;
						case "/Lab":
							colorSpace = new PDFLabColorSpace(array);
							break;
						case "/CalGray":
							colorSpace = new PDFCalGrayColorSpace(array);
							break;
						case "/CalRGB":
							colorSpace = new PDFCalRgbColorSpace(array);
							break;
						case "/DeviceN":
							colorSpace = new PDFDeviceNColorSpace(array);
							break;
						default:
							// An unknown family still returns an object, with Type Unknown and a
							// null result from ConvertToRgb.
							colorSpace = new PDFColorSpace(array);
							break;
					}
				}
			}

			return colorSpace;
		}
	}
}
