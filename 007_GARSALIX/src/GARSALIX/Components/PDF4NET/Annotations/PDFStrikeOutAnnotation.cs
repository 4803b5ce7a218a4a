using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for strike out annotations.
	/// </summary>
	public class PDFStrikeOutAnnotation : PDFTextMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFStrikeOutAnnotation"/> class.
		/// </summary>
		public PDFStrikeOutAnnotation()
		{
			// The subtype must be set before the appearance is rebuilt; red is the default markup
			// colour.
			this.RawAnnotation.SetName("/Subtype", "/StrikeOut");

			this.Color = new PDFRgbColor(255, 0, 0);
			this.annotationType = PDFAnnotationType.StrikeOut;

			this.RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFStrikeOutAnnotation"/> class.
		/// </summary>
		/// <param name="author">The annotation author.</param>
		/// <param name="contents">The annotation contents.</param>
		public PDFStrikeOutAnnotation(string author, string contents)
			: this()
		{
			this.Author = author;
			this.Contents = contents;
		}

		internal PDFStrikeOutAnnotation(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.StrikeOut;
		}
	}
}
