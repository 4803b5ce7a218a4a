using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfFunctions;

namespace ViewerRendering
{
	/// <summary>
	/// [/Separation name alternate tintTransform]: one tint, turned into a colour of the alternate
	/// space by the tint transform. /None paints nothing visible (white).
	/// </summary>
	internal class SeparationColorSpace : ColorSpace
	{
		private string colorant;
		private ColorSpace alternateSpace;
		private PdfFunction tintTransform;

		public SeparationColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			PdfArray array = obj as PdfArray;
			PdfName colorantName = array[1] as PdfName;
			colorant = colorantName != null ? colorantName.Value : "";
			alternateSpace = ColorSpace.CreateColorSpace("", array[2]);
			tintTransform = PdfFunction.Create(array[3]);
		}

		public override string GetSpaceName()
		{
			return alternateSpace.GetSpaceName();
		}

		public override PdfColor ToColor(double[] components)
		{
			if (colorant == "/None")
				return new RgbColor(1.0, 1.0, 1.0);
			// /All marks every separation: the tint is shown as gray ink.
			if (colorant == "/All" || tintTransform == null)
				return new PdfGrayColor(1.0 - components[0]);
			return alternateSpace.ToColor(tintTransform.Evaluate(new double[] { components[0] }));
		}
	}
}
