using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	/// <summary>
	/// /Pattern or [/Pattern base]: the pattern itself is painted by the content interpreter; an
	/// uncoloured pattern takes its colour from the components in the base space.
	/// </summary>
	internal class PatternColorSpace : ColorSpace2
	{
		private ColorSpace2 baseSpace;

		public PatternColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			PdfArray array = obj as PdfArray;
			if (array != null && array.Length > 1)
				baseSpace = ColorSpace2.CreateColorSpace("", array[1]);
		}

		internal ColorSpace2 GetBaseSpace()
		{
			return baseSpace;
		}

		public override PdfColor ToColor(double[] components)
		{
			return baseSpace != null ? baseSpace.ToColor(components) : base.ToColor(components);
		}
	}
}
