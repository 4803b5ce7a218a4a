/*
 * Holds the PDF object behind a DeviceN attributes entry. It is built either from an existing
 * object or, by the public constructor, from a new empty PDFCosObject, and RawAttributes lets
 * internal code read or replace it.
 */
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public class PDFDeviceNAttributes
	{
		private PDFCosObject attributesObject;

		internal PDFDeviceNAttributes(PDFCosObject rawAttributes)
		{
			attributesObject = rawAttributes;
		}

		public PDFDeviceNAttributes() : this(new PDFCosObject())
		{
		}

		internal PDFCosObject RawAttributes
		{
			get
			{
				return attributesObject;
			}
			set
			{
				attributesObject = value;
			}
		}
	}
}
