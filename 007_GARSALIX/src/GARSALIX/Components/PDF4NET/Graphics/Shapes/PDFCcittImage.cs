using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	/// <summary>
	/// A 1-bit image whose data stays CCITT fax encoded (/CCITTFaxDecode) in the file.
	/// </summary>
	public class PDFCcittImage : PDFImage
	{
		private PDFDictionary decodeParms = new PDFDictionary();
		private PDFCcittFaxCompression compression;

		public PDFCcittImage(byte[] imageData)
		{
			ImageObject.Stream = imageData;
			ImageObject.Dictionary.SetName("/Filter", "/CCITTFaxDecode");
			ImageObject.Dictionary.SetDictionary("/DecodeParms", decodeParms);
			ImageObject.Dictionary.SetName("/Name", "/Image_" + Guid.NewGuid().ToString("N").ToUpper());
			ImageObject.Dictionary.SetInteger("/BitsPerComponent", 1);
			ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceGray);
			Compression = PDFCcittFaxCompression.Group4;
		}

		/// <summary>
		/// Gets or sets the encoding: Group 4 is written as K -1, the others as K 0; modified
		/// Huffman rows also start on byte boundaries.
		/// </summary>
		public PDFCcittFaxCompression Compression
		{
			get { return compression; }
			set
			{
				compression = value;
				decodeParms.SetInteger("/K", value == PDFCcittFaxCompression.Group4 ? -1 : 0);
				decodeParms.SetBoolean("/EncodedByteAlign", value == PDFCcittFaxCompression.ModifiedHuffman);
			}
		}

		/// <summary>
		/// Gets or sets whether 1 bits are black.
		/// </summary>
		public bool BlackIs1
		{
			get { return decodeParms.GetBoolean("/BlackIs1", false); }
			set { decodeParms.SetBoolean("/BlackIs1", value); }
		}

		public override int Width
		{
			get { return base.Width; }
			set
			{
				ImageObject.Dictionary.SetInteger("/Width", value);
				decodeParms.SetInteger("/Columns", value);
			}
		}

		public override int Height
		{
			get { return base.Height; }
			set
			{
				ImageObject.Dictionary.SetInteger("/Height", value);
				decodeParms.SetInteger("/Rows", value);
			}
		}
	}
}
