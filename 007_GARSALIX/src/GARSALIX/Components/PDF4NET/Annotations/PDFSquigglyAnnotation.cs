using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for squiggly-underline annotations.
	/// </summary>
	public class PDFSquigglyAnnotation : PDFTextMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFSquigglyAnnotation"/> class.
		/// </summary>
		public PDFSquigglyAnnotation()
		{
			// The subtype must be set before the appearance is rebuilt; red is the default markup
			// colour.
			this.RawAnnotation.SetName("/Subtype", "/Squiggly");

			this.Color = new PDFRgbColor(255, 0, 0);
			this.annotationType = PDFAnnotationType.Squiggly;

			this.RebuildStandardAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFSquigglyAnnotation"/> class.
		/// </summary>
		/// <param name="author">The annotation author.</param>
		/// <param name="contents">The annotation contents.</param>
		public PDFSquigglyAnnotation(string author, string contents)
			: this()
		{
			this.Author = author;
			this.Contents = contents;
		}

		internal PDFSquigglyAnnotation(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			this.annotationType = PDFAnnotationType.Squiggly;
		}
	}
}
