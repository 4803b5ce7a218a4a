/*
 * Form field kinds numbered from zero, with Unknown last at seven.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
	public enum PDFFieldType
	{
		TextBox = 0,
		PushButton = 1,
		CheckBox = 2,
		RadioButton = 3,
		DropDownList = 4,
		ListBox = 5,
		Signature = 6,
		Unknown = 7
	}
}
