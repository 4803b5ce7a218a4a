/*
 * Public enums for PDF form fields: check symbol, text alignment, field kind, widget visibility,
 * button highlight, signature lock mode, and data export format and options.
 */
namespace GARSALIX.Components.PDFView4NET.Forms
{
	public enum PDFCheckSymbolStyle
	{
		Custom = 0,
		Check = 1,
		Circle = 2,
		Cross = 3,
		Cross2 = 4,
		Cross3 = 5,
		Dash = 6,
		Diamond = 7,
		Square = 8,
		Star = 9,
		Undefined = 10
	}

	[System.Flags]
	public enum PDFExportDataOptions
	{
		FormData = 1
	}

	public enum PDFFieldTextAlign
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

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

	/// <summary>
	/// These values are not sequential, and VisibleNonPrintable is 0, so it is what an unset value
	/// holds.
	/// </summary>
	public enum PDFFieldWidgetVisibilityStatus
	{
		Visible = 4,
		Hidden = 6,
		VisibleNonPrintable = 0,
		HiddenPrintable = 36
	}

	public enum PDFFormDataFormat
	{
		FDF = 0,
		XFDF = 1,
		XML = 2
	}

	public enum PDFPushButtonHighlightMode
	{
		None = 0,
		Invert = 1,
		Outline = 2,
		Push = 3
	}

	public enum PDFSignatureLockFieldMode
	{
		All = 0,
		Include = 1,
		Exclude = 2
	}
}
