using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents a widget in <see cref="PDFCheckBoxField"/>.
	/// </summary>
	public class PDFCheckBoxWidget : PDFCheckWidget
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFCheckBoxWidget"/> class.
		/// </summary>
		public PDFCheckBoxWidget()
		{
		}

		/// <summary>
		/// All parsing of the annotation happens in the PDFCheckWidget constructor.
		/// </summary>
		internal PDFCheckBoxWidget(PdfStreamObject pdfAnnotation)
			: base(pdfAnnotation)
		{
		}
	}
}
