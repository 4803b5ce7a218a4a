using System;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF axial shading pattern object.
	/// </summary>
	/// <remarks>
	/// For more detailed documentation about PDF axial shading pattern please refer to Pdf Reference version 1.7 (http://www.adobe.com/devnet/pdf).
	/// </remarks>
	public class PDFAxialShadingPattern : PDFShadingPattern
	{
		PDFFunction function;
		PDFColorSpace colorSpace;
		
		/// <summary>
		/// Initialize a PDFAxialShadingPattern instance.
		/// </summary>
		public PDFAxialShadingPattern()
		{
			// ShadingType 2 is an axial shading. Coordinates, function and color space are added
			// later through the properties.
			PDFDictionary shadingDict = new PDFDictionary();
			shadingDict.SetInteger("/ShadingType", 2);
			PDFArray extend = new PDFArray();
			// Both ends are extended, so the end colors keep filling the area beyond the start and
			// end points.
			extend.Add(new PDFBoolean(true));	// Extend start point color.
			extend.Add(new PDFBoolean(true));	// Extend end point color.
			shadingDict.SetArray("/Extend", extend);
			this.GraphicsContainerObject.Dictionary.SetDictionary("/Shading", shadingDict);
		}

		internal PDFAxialShadingPattern(PDFCosObject rawPattern) : base(rawPattern)
		{
		}

		/// <summary>
		/// Gets or sets function to map shading coordinate to color.
		/// </summary>
		public PDFFunction Function
		{
			get
			{
				return this.function;
			}

			set
			{
				// Get PDF shading dictionary.
				PDFDictionary shadingDict = this.GraphicsContainerObject.Dictionary.GetDictionary("/Shading", null);

				// Set or remove function property.
				this.function = value;
				// The function object is stored in the field and its raw form in the dictionary.
				// Assigning null clears both.
				if (this.function != null)
				{
					// Set function property.
					shadingDict.SetCosObject("/Function", this.function.RawFunction);
				}
				else
				{
					// Remove function property.
					shadingDict.RemoveItem("/Function");
				}
			}
		}

		/// <summary>
		/// Gets or sets color space of shading pattern.
		/// </summary>
		public PDFColorSpace ColorSpace
		{
			get
			{
				return this.colorSpace;
			}

			set
			{
				// Get PDF shading dictionary.
				PDFDictionary shadingDict = this.GraphicsContainerObject.Dictionary.GetDictionary("/Shading", null);

				// Set or remove color space property.
				this.colorSpace = value;
				// Assigning null removes /ColorSpace from the dictionary as well as clearing the
				// field.
				if (this.colorSpace != null)
				{
					// Set color space property.
					shadingDict.SetItem("/ColorSpace", this.colorSpace.RawColorSpace);
				}
				else
				{
					// Remove color space property.
					shadingDict.RemoveItem("/ColorSpace");
				}
			}
		}

		/// <summary>
		/// Gets or sets start and end coordinates.
		/// </summary>
		/// <value>
		/// Double array that contains start x, start y, end x, end y starting point of axial pattern coordinate.
		/// </value>
		public double[] Coordinates
		{
			get
			{
				PDFDictionary shadingDict = this.GraphicsContainerObject.Dictionary.GetDictionary("/Shading", null);
				PDFArray coordsAr = shadingDict.GetArray("/Coords", null);
				// The getter builds a new array from the dictionary each time, so changing the
				// returned array does not change the pattern.
				return ((coordsAr != null) ? coordsAr.ToDoubleArray() : null);
			}
			set
			{
				PDFDictionary shadingDict = this.GraphicsContainerObject.Dictionary.GetDictionary("/Shading", null);
				// The value is expected as {x0, y0, x1, y1}, for example {0, 0, 100, 0} for a
				// left-to-right gradient 100 units long. Null removes /Coords.
				if (value != null)
				{
					PDFArray coordsArray = new PDFArray(value);
					shadingDict.SetArray("/Coords", coordsArray);
				}
				else
				{
					shadingDict.RemoveItem("/Coords");
				}
			}
		}
	}
}
