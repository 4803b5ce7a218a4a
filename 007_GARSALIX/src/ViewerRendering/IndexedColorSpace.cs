using System.Drawing;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	/// <summary>
	/// [/Indexed base hival lookup]: a palette of hival + 1 colours of the base space, each given by
	/// its components in the lookup string or stream.
	/// </summary>
	internal class IndexedColorSpace : ColorSpace
	{
		private ColorSpace baseSpace;
		private int highValue;
		private byte[] lookup;

		public IndexedColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			PdfArray array = obj as PdfArray;
			baseSpace = ColorSpace.CreateColorSpace("", array[1]);
			highValue = (int)(array[2] as PdfNumber).Value;
			PdfString lookupString = array[3] as PdfString;
			PdfStreamObject lookupStream = array[3] as PdfStreamObject;
			if (lookupString != null)
				lookup = lookupString.GetRawBytes();
			else if (lookupStream != null)
				lookup = StreamFilters.StreamDecoder.Decode(lookupStream.GetRawStream(), lookupStream.GetDictionary().GetObjectText("/Filter", ""));
			else
				lookup = new byte[0];
		}

		internal int GetHighValue()
		{
			return highValue;
		}

		internal ColorSpace GetBaseSpace()
		{
			return baseSpace;
		}

		/// <summary>
		/// The colour at a palette index; an index past the lookup data gives black.
		/// </summary>
		public override PdfColor ToColor(double[] components)
		{
			int count = GetBaseComponentCount();
			int index = (int)components[0];
			if (index < 0 || (index + 1) * count > lookup.Length)
				return new RgbColor(0.0, 0.0, 0.0);
			double[] values = new double[count];
			for (int i = 0; i < count; i++)
				values[i] = lookup[index * count + i] / 255.0;
			return baseSpace.ToColor(values);
		}

		public override PdfColor ToColor(byte[] components)
		{
			return ToColor(new double[] { components[0] });
		}

		internal Color[] GetPaletteColors()
		{
			Color[] colors = new Color[highValue + 1];
			for (int i = 0; i <= highValue; i++)
				colors[i] = ToColor(new double[] { i }).ToGdiColor();
			return colors;
		}

		private int GetBaseComponentCount()
		{
			IccBasedColorSpace icc = baseSpace as IccBasedColorSpace;
			if (icc != null)
				return icc.GetComponentCount();
			switch (baseSpace.GetSpaceName())
			{
				case "/DeviceCMYK": return 4;
				case "/DeviceGray":
				case "/CalGray": return 1;
				default: return 3;
			}
		}
	}
}
