/*
 * Lists the viewing modes first (selection, panning, three zooms), then annotation editing, then
 * one add mode for each annotation kind and one for each form field kind.
 */
namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// What a mouse gesture on the page view does. None is the default.
	/// </summary>
	public enum UserInteractiveWorkMode
	{
		/// <summary>
		/// No member has an explicit value, so each equals its position; inserting one shifts the
		/// number of every later member, including any already stored as an integer.
		/// </summary>
		None,
		TextSelect,
		PanAndScan,
		ZoomIn,
		ZoomOut,
		ZoomMarquee,
		EditAnnotations,
		AddTextAnnotation,
		AddFreeTextAnnotation,
		AddStampAnnotation,
		AddFileAttachmentAnnotation,
		AddBarcodeAnnotation,
		AddRectangleAnnotation,
		AddEllipseAnnotation,
		AddLineAnnotation,
		AddMeasureAnnotation,
		AddPolyMeasureAnnotation,
		AddPolygonAnnotation,
		AddPolylineAnnotation,
		AddInkAnnotation,
		AddLinkAnnotation,
		AddHighlightAnnotation,
		AddUnderlineAnnotation,
		AddStrikeOutAnnotation,
		AddSquigglyAnnotation,
		AddTextBoxField,
		AddCheckBoxField,
		AddRadioButtonField,
		AddDropDownListField,
		AddListBoxField,
		AddPushButtonField,
		AddSignatureField
	}
}
