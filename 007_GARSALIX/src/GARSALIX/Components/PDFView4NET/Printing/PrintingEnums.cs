/*
 * Public enums for what to print, a flags set whose values 1, 2 and 4 combine into one mask, and
 * for how pages scale to the printer.
 */
namespace GARSALIX.Components.PDFView4NET.Printing
{
	[System.Flags]
	public enum PDFPrintContent
	{
		Page = 1,
		Annotations = 2,
		FormFields = 4
	}

	public enum PageScaling
	{
		None = 0,
		FitToPrinterMargins = 1,
		FitToPrinterMarginsProportional = 2,
		ReduceToPrinterMargins = 3,
		ReduceToPrinterMarginsProportional = 4,
		MultiplePagesPerSheet = 5,
		MultiplePagesPerSheetProportional = 6
	}
}
