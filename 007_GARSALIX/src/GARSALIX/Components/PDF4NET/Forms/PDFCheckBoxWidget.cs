using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Represents a common PDFCheckBoxWidget widget. This widget is not associated with any field.
    /// If you want to create create more than one PDFCheckBoxWidget with the same export value,
    /// you might create a radio buttons. For PDFCheckBoxWidget widget, use directly the <see cref="PDFPage.PDFAnnotations"/>
    /// property of the <see cref="PDFPage"/> class.
    /// </summary>
	public class PDFCheckBoxWidget : PDFCheckWidget
	{
		/// <summary>
		/// PDFCheckBoxWidget constructor.
		/// </summary>
		public PDFCheckBoxWidget()
		{
		}


        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="rawWidget">Raw <see cref="PDFCheckBoxWidget"/> represented by a <see cref="PDFCosObject"/> object.</param>
        internal PDFCheckBoxWidget(PDFCosObject rawWidget) : base(rawWidget)
		{
		}
	}
}
