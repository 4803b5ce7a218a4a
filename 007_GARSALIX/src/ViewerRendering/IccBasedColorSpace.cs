/*
 * Resolves an /ICCBased array to the space named by its profile's /Alternate entry, or to a device
 * space chosen by its component count, and hands naming and colour conversion on to that space.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	/// <summary>
	/// [/ICCBased stream]: drawn through its /Alternate space, or the device space of its /N
	/// components (1 gray, 3 RGB, 4 CMYK).
	/// </summary>
	internal class IccBasedColorSpace : ColorSpace
	{
		private int componentCount;
		private ColorSpace alternateSpace;

		public IccBasedColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			PdfArray array = obj as PdfArray;
			PdfStreamObject profile = array != null && array.Length > 1 ? array[1] as PdfStreamObject : null;
			// Without a profile stream at index 1, or without /N in it, three components are
			// assumed.
			componentCount = profile != null ? profile.GetDictionary().GetInt("/N", 3) : 3;
			PdfObject alternate = profile != null ? profile.GetDictionary()["/Alternate"] : null;
			if (alternate != null)
				alternateSpace = ColorSpace.CreateColorSpace("", alternate);
			else
				alternateSpace = new DeviceColorSpace(componentCount == 1 ? "/DeviceGray" : componentCount == 4 ? "/DeviceCMYK" : "/DeviceRGB");
		}

		internal int GetComponentCount()
		{
			return componentCount;
		}

		public override string GetSpaceName()
		{
			// Returns the delegate's name, e.g. /DeviceCMYK when N is 4, so callers that switch on
			// space names see the underlying space.
			return alternateSpace.GetSpaceName();
		}

		public override PdfColor ToColor(double[] components)
		{
			return alternateSpace.ToColor(components);
		}
	}
}
