using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represents a Separation color space, stored as [/Separation name alternateSpace tintTransform].
	/// </summary>
	public class PDFSeparationColorSpace : PDFColorSpace
	{
		private PDFFunction tintTransform;

		internal PDFSeparationColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{
			PDFCosObject functionObject = RawSeparationColorSpace.Length > 3 ? RawSeparationColorSpace.GetCosObject(3) : null;
			if (functionObject != null)
				tintTransform = PDFFunction.CreateFunction(functionObject);
			type = PDFColorSpaceType.Separation;
		}

		/// <summary>
		/// Creates a separation color space for the /All colorant with a DeviceCMYK alternate; the
		/// colorant and the tint transform are set afterwards.
		/// </summary>
		public PDFSeparationColorSpace() : base(new PDFArray())
		{
			RawSeparationColorSpace.Add(new PDFName("/Separation"));
			RawSeparationColorSpace.Add(new PDFName("/All"));
			RawSeparationColorSpace.Add(new PDFName("/DeviceCMYK"));
			RawSeparationColorSpace.Add(new PDFNull());
			type = PDFColorSpaceType.Separation;
		}

		internal PDFArray RawSeparationColorSpace
		{
			get { return RawColorSpace as PDFArray; }
		}

		/// <summary>
		/// Gets or sets the name of the colorant (the ink), for example "PANTONE 581 C".
		/// </summary>
		public string Colorant
		{
			get
			{
				PDFName name = RawSeparationColorSpace.GetItem(1) as PDFName;
				return name != null ? StreamFilters.StreamDecoder.DecodeName(name.Value.Substring(1)) : null;
			}
			set
			{
				RawSeparationColorSpace[1] = new PDFName("/" + StreamFilters.StreamDecoder.EncodeName(value));
			}
		}

		/// <summary>
		/// Gets or sets the function that maps a tint to the alternate color space. The alternate
		/// space follows the number of outputs: 1 is DeviceGray, 3 DeviceRGB, any other DeviceCMYK.
		/// </summary>
		public PDFFunction TintTransform
		{
			get { return tintTransform; }
			set
			{
				tintTransform = value;
				RawSeparationColorSpace[3] = value.RawFunction;
				int outputs = value.OutputValueCount;
				PDFType2Function exponential = value as PDFType2Function;
				if (outputs == 0 && exponential != null && exponential.C1 != null)
					outputs = exponential.C1.Length;
				RawSeparationColorSpace[2] = new PDFName(outputs == 1 ? "/DeviceGray" : (outputs == 3 ? "/DeviceRGB" : "/DeviceCMYK"));
			}
		}
	}
}
