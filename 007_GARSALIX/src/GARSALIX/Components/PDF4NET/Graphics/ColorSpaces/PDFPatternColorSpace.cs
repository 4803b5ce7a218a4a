using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represents a Pattern color space.
	/// </summary>
	public class PDFPatternColorSpace: PDFColorSpace
	{
		PDFPattern pattern;
		/// <summary>
		/// Creates an instance of the PDFPatternColorSpace.
		/// </summary>
		public PDFPatternColorSpace(PDFPattern pattern):base(pattern.GraphicsContainerObject)
		{
			this.pattern = pattern;
			type = PDFColorSpaceType.Pattern;
		}

		internal override string Name
		{
			get{return "/Pattern";}
		}

		/// <summary>
		/// Gets the Pattern of the PDFPatternColorSpace
		/// </summary>
		public PDFPattern Pattern
		{
			get {return this.pattern;}
		}
		
	}
}
