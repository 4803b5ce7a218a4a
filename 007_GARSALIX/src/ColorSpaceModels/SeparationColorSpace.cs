/*
 * Builds a Separation color space from a PDF array. Element 1 is read as the base color space
 * name. When present, element 2 replaces the default base color space and element 3 becomes a
 * function.
 */
using System.Collections.Generic;
using App.Utilities;
using Annotations;
using ColorSpaces;

namespace ColorSpaceModels
{
	internal class SeparationColorSpace:ColorSpace
	{
		private string baseColorSpaceName;
		// base color space
		private ColorSpace baseColorSpace;
		private FunctionBase colorTableType;
		private Dictionary<double, ColorValue> colorTableFetchStream = new Dictionary<double, ColorValue>();

		public SeparationColorSpace(string key, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject cObjColorSpace):base(key, cObjColorSpace) 
		{
			// cObjColorSpace must be an array whose element 1 is a name, since both the cast
			// result and the name are dereferenced directly.
			GARSALIX.Components.PDFEngine.PDFObjects.PDFArray cArrayIndexedColorSpace = 
				cObjColorSpace as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
			baseColorSpaceName = ((cArrayIndexedColorSpace[1] as GARSALIX.Components.PDFEngine.PDFObjects.PDFName).Name);
			// Base color space
			baseColorSpace = new DeviceGrayColorSpace("/DeviceCMYK");

			// With two or fewer elements, the default base color space stays in place and
			// colorTableType stays null.
			if (cArrayIndexedColorSpace.Count > 2)
			{
				baseColorSpace = Create("", cArrayIndexedColorSpace[2]);
				if (cArrayIndexedColorSpace.Count > 3)
					colorTableType = FunctionBase.Create(cArrayIndexedColorSpace[3]);
			}
		}
	}
}
