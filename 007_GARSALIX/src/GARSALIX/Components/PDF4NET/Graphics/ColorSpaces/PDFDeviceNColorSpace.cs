using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represents a DeviceN color space, stored as [/DeviceN names alternateSpace tintTransform attributes].
	/// </summary>
	public class PDFDeviceNColorSpace : PDFColorSpace
	{
		private PDFDeviceNColorNameCollection colorantNames;

		internal PDFDeviceNColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{
			PDFArray names = rawColorSpace.GetArray(1);
			colorantNames = new PDFDeviceNColorNameCollection(names != null ? names : new PDFArray());
			type = PDFColorSpaceType.DeviceN;
		}

		/// <summary>
		/// Gets the names of the colorants; changes are written to the color space array.
		/// </summary>
		public PDFDeviceNColorNameCollection ColorantNames
		{
			get { return colorantNames; }
		}
	}
}
