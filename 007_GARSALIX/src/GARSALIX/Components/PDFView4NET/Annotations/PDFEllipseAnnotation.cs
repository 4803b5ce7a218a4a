/*
 * Ellipse annotation that reuses the shape behaviour of PDFSCAnnotation and only changes the type.
 * A new one overwrites the /Square subtype set by the base class with /Circle. The constructors
 * for new, loaded and deserialized objects each set annotationType to Ellipse.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
	[Serializable]
	public class PDFEllipseAnnotation : PDFSCAnnotation, ISerializable
	{
		public PDFEllipseAnnotation()
		{
			GetDictionary().SetName("/Subtype", "/Circle");
			annotationType = PDFAnnotationType.Ellipse;
		}

		internal PDFEllipseAnnotation(PdfStreamObject annotationObject) : base(annotationObject)
		{
			annotationType = PDFAnnotationType.Ellipse;
		}

		protected PDFEllipseAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			annotationType = PDFAnnotationType.Ellipse;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
