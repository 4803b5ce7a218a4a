using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for underline annotations.
	/// </summary>
	public class PDFUnderlineAnnotation : PDFTextMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFUnderlineAnnotation"/> class.
		/// </summary>
		public PDFUnderlineAnnotation()
		{
			// The subtype must be set before the appearance is rebuilt; red is the default markup
			// colour.
			this.RawAnnotation.SetName("/Subtype", "/Underline");

			this.Color = new PDFRgbColor(255, 0, 0);
			this.annotationType = PDFAnnotationType.Underline;

			this.RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFUnderlineAnnotation"/> class.
		/// </summary>
		/// <param name="author">The annotation author.</param>
		/// <param name="contents">The annotation contents.</param>
		public PDFUnderlineAnnotation(string author, string contents)
			: this()
		{
			this.Author = author;
			this.Contents = contents;
		}

		internal PDFUnderlineAnnotation(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.Underline;
		}
	}
}
