using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	/// <summary>
	/// /Pattern or [/Pattern base]: the pattern itself is painted by the content interpreter; an
	/// uncoloured pattern takes its colour from the components in the base space.
	/// </summary>
	internal class PatternColorSpace : ColorSpace
	{
		private ColorSpace baseSpace;

		public PatternColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			PdfArray array = obj as PdfArray;
			if (array != null && array.Length > 1)
				baseSpace = ColorSpace.CreateColorSpace("", array[1]);
		}

		internal ColorSpace GetBaseSpace()
		{
			return baseSpace;
		}

		public override PdfColor ToColor(double[] components)
		{
			return baseSpace != null ? baseSpace.ToColor(components) : base.ToColor(components);
		}
	}
}
