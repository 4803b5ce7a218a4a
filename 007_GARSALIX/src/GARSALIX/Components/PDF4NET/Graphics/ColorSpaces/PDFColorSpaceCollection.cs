/*
 * Wraps a list of PDFColorSpace objects in a read-only view that only this assembly can construct.
 */
using System.Collections;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public class PDFColorSpaceCollection : System.Collections.ObjectModel.ReadOnlyCollection<PDFColorSpace>
	{
		internal PDFColorSpaceCollection(IList<PDFColorSpace> colorspaces) : base(colorspaces)
		{
		}
	}
}
