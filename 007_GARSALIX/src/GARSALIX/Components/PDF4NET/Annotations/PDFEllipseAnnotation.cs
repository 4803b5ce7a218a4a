using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Represents an Ellipse annotation.
	/// </summary>
	public class PDFEllipseAnnotation : PDFSCAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the PDFEllipseAnnotation class.
		/// </summary>
		public PDFEllipseAnnotation()
			: base()
		{
			// Runs after the base constructor, so the subtype set there as /Square is replaced
			// with /Circle.
			RawAnnotation.SetName("/Subtype", "/Circle");
			this.annotationType = PDFAnnotationType.Ellipse;

			// Built once all fields are set, so the first appearance reflects the ellipse subtype.
			RebuildStandardAppearance();
		}


		/// <summary>
		/// Initializes a new instance of the PDFEllipseAnnotation class.
		/// </summary>
		/// <param name="author">The author setting of the annotation.</param>
		/// <param name="contents">The contents setting of the annotation.</param>
		public PDFEllipseAnnotation(string author, string contents)
			: this()
		{
			Author = author;
			Contents = contents;
		}

		/// <summary>
		/// Initializes a new instance of the PDFEllipseAnnotation class, which is derived from specified raw dictionary.
		/// </summary>
		/// <param name="rawAnnotation">The raw annotation dictionary</param>
		internal PDFEllipseAnnotation(PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{
			// Only the type tag is set here; the loaded dictionary's subtype and appearance are
			// left as they are.
			this.annotationType = PDFAnnotationType.Ellipse;
		}
	}
}
