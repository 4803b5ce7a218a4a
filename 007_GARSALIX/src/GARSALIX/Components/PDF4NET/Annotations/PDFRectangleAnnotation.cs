namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for rectangle annotations.
	/// </summary>
	public class PDFRectangleAnnotation : PDFSCAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFRectangleAnnotation"/> class.
		/// </summary>
		public PDFRectangleAnnotation()
		{
			this.RawAnnotation.SetName("/Subtype", "/Square");
			this.annotationType = PDFAnnotationType.Rectangle;

			// The appearance is built once the subtype is set, since the subtype decides what is
			// drawn.
			this.RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFRectangleAnnotation"/> class.
		/// </summary>
		/// <param name="author">The annotation author.</param>
		/// <param name="contents">The annotation contents.</param>
		public PDFRectangleAnnotation(string author, string contents)
			: this()
		{
			this.Author = author;
			this.Contents = contents;
		}

		internal PDFRectangleAnnotation(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.Rectangle;
		}
	}
}
