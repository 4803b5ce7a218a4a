/*
 * Wraps a PDF ICCBased color space array whose element 1 is a stream object. That stream holds the
 * profile bytes, and its dictionary carries /Alternate, /N and /Range, which the properties read
 * and write directly. The alternate space is resolved once at construction and afterwards kept in
 * step with /Alternate by its setter. ConvertToRgb turns component values into a color through the
 * alternate device space.
 */
using System;
using System.IO;
using System.Security;
using System.Drawing;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// PDF4NET.
	/// Represents the ICCBased colors.
	/// </summary>
	public class PDFICCColorSpace : PDFColorSpace
	{
		private PDFColorSpace alternateColorSpace;

		internal PDFICCColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{		
			// Element 1 is the profile stream; every property below reads it again from the array
			// rather than caching it.
			PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
			
			if (metadataStrm != null)
			{
				PDFObject alternateObj = metadataStrm.Dictionary.GetItem("/Alternate");
				if (alternateObj != null)
					alternateColorSpace = PDFColorSpace.CreateFromObject(alternateObj);
					
				// Runs when /Alternate is missing or CreateFromObject returned null: the device
				// space is picked from /N, e.g. /N 4 gives DeviceCMYK; any other /N leaves the
				// field null.
				if (alternateColorSpace == null) 
				{
					switch (metadataStrm.Dictionary.GetInt("/N", 0)) 
					{
						case 1:
							alternateColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceGray);
							break;
						case 3:
							alternateColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);
							break;
						case 4:
							alternateColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceCMYK);
							break;
					}
				}
		
			}
			else
			{
				// When element 1 yields no stream object, DeviceRGB is assumed.
				alternateColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);
			}
			type = PDFColorSpaceType.ICCBased; 
		}

		/// <summary>
		/// Builds [/ICCBased stream] first, because the setters below look up the stream at element
		/// 1 of the array.
		/// </summary>
		public PDFICCColorSpace() : base(new PDFArray())
		{
			RawICCBasedColorSpace.Add(new PDFName("/ICCBased"));
			PDFCosObject streamObj = new PDFCosObject();

			RawICCBasedColorSpace.Add(streamObj);
			// Goes through the property so /Alternate is written into the new stream's dictionary.
			AlternateColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);
			ColorComponents =3;
			type = PDFColorSpaceType.ICCBased; 

		}
		
		internal PDFArray RawICCBasedColorSpace
		{
			get{return this.RawColorSpace as PDFArray;}
		}
		
		public Byte[] ProfileData
		{
			get
			{
				PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
				return metadataStrm.Stream;
			}
			set
			{
				PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
				metadataStrm.Stream = value;
			}
		}
	

		public PDFColorSpace AlternateColorSpace
		{
			get{return alternateColorSpace;}
			set
			{
				PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
				// A null value removes /Alternate; any other value replaces the key with that
				// space's raw object.
				if (value == null) metadataStrm.Dictionary.RemoveItem("/Alternate");
				alternateColorSpace = value;
				if (alternateColorSpace != null) metadataStrm.Dictionary.SetItem("/Alternate", alternateColorSpace.RawColorSpace);
			}
		}

		public int ColorComponents
		{
			get
			{
				
				PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
				if (metadataStrm != null)
				{
					return metadataStrm.Dictionary.GetInt("/N", 0);
				}
				// 3 is returned only when there is no stream; a stream without /N gives 0.
				return 3;
			}
				set
			{
				// Accepts exactly the counts the constructor's /N fallback maps to a device space.
				switch (value) 
				{
					case 1:
					case 3:
					case 4:
						PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
						metadataStrm.Dictionary.SetInteger("/N", value);
						break;
					default:
						throw new ArgumentOutOfRangeException("ColorComponents", "ColorComponents must be 1, 3 or 4.");
				}
			}
		}

		public double[] Range
		{
			get
			{
				double[] range = null;
				PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
				PDFArray rangeArray = metadataStrm.Dictionary.GetArray("/Range", null);
				// Null when /Range is absent; setting null removes the key.
				if ( rangeArray !=null) range = rangeArray.ToDoubleArray();
				return range;
			}
			set
			{
				PDFCosObject metadataStrm = RawICCBasedColorSpace.GetCosObject(1);
				if (value != null)
				{
					metadataStrm.Dictionary.SetItem("/Range", new PDFArray(value));
				}
				else
				{
					metadataStrm.Dictionary.RemoveItem("/Range");
				}
			}
		}

		internal override PDFRgbColor ConvertToRgb(double[] colorComponents)
		{
			PDFColor closestColor = null;
			// A branch applies only when the component count matches the alternate space, e.g.
			// DeviceRGB with [1, 0.5, 0] gives bytes 255, 128 (127.5 + 0.5 truncated) and 0; no
			// match falls back to black.
			if (alternateColorSpace.Type == PDFColorSpaceType.DeviceRGB && colorComponents.Length == 3)
				closestColor = new PDFRgbColor((Byte)(255 * colorComponents[0] +.5), (Byte)(255 * colorComponents[1] +.5), (Byte)(255 *colorComponents[2] +.5));
			if (alternateColorSpace.Type == PDFColorSpaceType.DeviceCMYK && colorComponents.Length == 4)
				closestColor = new PDFCmykColor(colorComponents[0], colorComponents[1], colorComponents[2], colorComponents[3]);
			if (alternateColorSpace.Type == PDFColorSpaceType.DeviceGray && colorComponents.Length == 1)
				closestColor = new PDFGrayColor(colorComponents[0]);
			if(closestColor == null) closestColor = new PDFRgbColor(0,0,0);
			return closestColor.GetClosestColor();
		}

		internal override PDFColor CreateColor(double[] cc)
		{
			PDFICCColor color = new PDFICCColor(this);
			color.ColorComponents = cc;
			return color;
		}
	}
}
