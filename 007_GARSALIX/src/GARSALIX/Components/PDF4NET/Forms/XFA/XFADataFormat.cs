/*
 * Two XFA data formats, XmlDatasets being zero and XDP one.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFADataFormat
	{
		XmlDatasets = 0,
		XDP = 1
	}
}
