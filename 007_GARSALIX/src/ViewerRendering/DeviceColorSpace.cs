/*
 * Maps device gray, RGB and CMYK component arrays to color objects. It uses the trailing
 * components when extra leading values are present and falls back to black for any other space
 * name or too few values.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	internal class DeviceColorSpace : ColorSpace
	{
		public DeviceColorSpace(string name) : this(name, null)
		{
		}

		public DeviceColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			// The name is trimmed and the /G abbreviation becomes /DeviceGray so the comparisons
			// in ToColor match.
			spaceName = name.Trim();
			if(spaceName == "/G")
				spaceName = "/DeviceGray";
		}

		public override PdfColor ToColor(double[] components)
		{
			PdfColor color = null;
			var count = components.Length;
			// With four values in an RGB space, components 1..3 are used and the first is ignored.
			if(spaceName == "/DeviceRGB" && count >= 3)
				color = new RgbColor(components[count - 3], components[count - 2], components[count - 1]);
			if(spaceName == "/DeviceCMYK" && count >= 4)
				color = new CmykColor(components[count - 4], components[count - 3], components[count - 2], components[count - 1]);
			if(spaceName == "/DeviceGray" && count >= 1)
				color = new PdfGrayColor(components[count - 1]);
			if(color == null)
				color = new RgbColor(0.0, 0.0, 0.0);
			return color;
		}

	}
}
