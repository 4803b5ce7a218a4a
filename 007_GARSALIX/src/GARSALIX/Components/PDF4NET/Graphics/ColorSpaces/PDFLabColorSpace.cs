using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represents a Lab color space, stored as [/Lab dict].
	/// </summary>
	public class PDFLabColorSpace : PDFColorSpace
	{
		internal PDFLabColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{
			type = PDFColorSpaceType.Lab;
		}

		/// <summary>
		/// Gets the /Range array: the minimum and maximum of a* and then of b*, or null when the
		/// dictionary has none.
		/// </summary>
		public double[] Range
		{
			get
			{
				PDFDictionary lab = (RawColorSpace as PDFArray).GetDictionary(1);
				PDFArray range = lab != null ? lab.GetArray("/Range", null) : null;
				return range != null ? range.ToDoubleArray() : null;
			}
		}
	}
}
