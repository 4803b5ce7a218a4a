namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// The device values equal those of PDFDeviceColorSpaceType: PDFDeviceColorSpace casts one to the other.
	/// </summary>
	public enum PDFColorSpaceType
	{
		Unknown = 0,
		DeviceRGB = 1,
		DeviceCMYK = 2,
		DeviceGray = 3,
		CalGray = 4,
		CalRGB = 5,
		Lab = 6,
		ICCBased = 7,
		Indexed = 8,
		Pattern = 9,
		Separation = 10,
		DeviceN = 11
	}
}
