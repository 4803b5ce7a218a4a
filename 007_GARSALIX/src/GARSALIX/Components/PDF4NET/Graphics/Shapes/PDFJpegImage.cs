using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using System.Drawing.Imaging;
using System.IO;
using Grouping;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	/// <summary>
	/// Represents a JPEG image.
	/// </summary>
	/// <seealso cref="PDFImage"/>
	public class PDFJpegImage : PDFImage
	{
		/// <summary>
		/// Initializes a new instance of PDFJpegImage class.
		/// </summary>
		public PDFJpegImage(string fileName)
		{
			FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] buff = new byte[file.Length];
			file.Read(buff, 0, buff.Length);
			file.Close();

			Init(buff);
		}

		/// <summary>
		/// Initializes a new instance of PDFJpegImage class.
		/// </summary>
		public PDFJpegImage(byte[] imageData)
		{
			Init(imageData);
		}

		/// <summary>
		/// Initializes a new instance of PDFJpegImage class.
		/// </summary>
		public PDFJpegImage(Bitmap image):this(image, 100)
		{
		}

		PDFColorSpace _colorSpace = null;
		int _imageQuality = 0;

		/// <summary>
		/// Initializes a new instance of PDFJpegImage class.
		/// </summary>
		public PDFJpegImage(Bitmap image, int imageQuality)
		{
			this._imageQuality = imageQuality;
			System.Drawing.Imaging.ImageCodecInfo codec = null;
			System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

			int i;
			for (i = 0; i < codecs.Length; i++)
			{
				if (codecs[i].MimeType == "image/jpeg")
				{
					codec = codecs[i];
					break;
				}
			}

			EncoderParameters ep = new EncoderParameters(1);
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, imageQuality);

			MemoryStream stream = new MemoryStream();
			image.Save(stream, codec, ep);

			byte[] imageData = stream.ToArray();

			Init(imageData);
		}

		private void Init(byte[] imageData)
		{
			// The stream holds the JPEG bytes unchanged; the DCTDecode filter tells PDF readers to
			// decode them as baseline JPEG.
			ImageObject.Stream = imageData;
			ImageObject.Dictionary.SetName("/Filter", "/DCTDecode");

			// A fresh GUID gives each image a unique resource name, e.g. "/Image_" followed by 32
			// upper-case hex digits.
			Guid guid = Guid.NewGuid();
			string name = guid.ToString("N").ToUpper();
			ImageObject.Dictionary.SetName("/Name", "/Image_" + name);

			// The decoder only parses headers here to learn size and component count; -1 is passed
			// as the colour transform argument.
			JpegDecoder jpeg = new JpegDecoder(imageData, -1);
			jpeg.Read();

			int a = 0;
			int b = 1;

			// Four-component JPEGs written with an Adobe marker store CMYK inverted, so the Decode
			// range is flipped to 1..0 for each channel.
			if (jpeg.IsAdobeMarkerPresent && (jpeg.ColorComponents == 4))
			{
				// Invert CMYK colors
				a = 1;
				b = 0;
			}

			// One min/max pair per component, e.g. an RGB image gets [0 1 0 1 0 1].
			PDFArray decodeArray = new PDFArray();
			for (int i = 0; i < jpeg.ColorComponents; i++)
			{
				decodeArray.Add(new PDFNumber(a));
				decodeArray.Add(new PDFNumber(b));
			}

			ImageObject.Dictionary.SetArray("/Decode", decodeArray);

			Width = jpeg.Width;
			Height = jpeg.Height;
			// JPEG samples decoded by DCTDecode are always 8 bits per component.
			ImageObject.Dictionary.SetInteger("/BitsPerComponent", 8);

			// Component counts other than 1, 3 or 4 leave ColorSpace unset.
			switch (jpeg.ColorComponents)
			{
				case 1:
					ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceGray);
					break;
				case 3:
					ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);
					break;
				case 4:
					ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceCMYK);
					break;
			}
		}


		/// <summary>
		/// Gets or sets an integer value indicating the width of the image, in pixels.
		/// </summary>
		public override int Width
		{
			get
			{
				return ImageObject.Dictionary.GetInt("/Width", 0);

			}
			set
			{
				// Zero is rejected too, although the message mentions only negative values.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("Width", "Width cannot be less than zero.");
				}
				ImageObject.Dictionary.SetInteger("/Width", value);
			}
		}

		/// <summary>
		/// Gets or sets an integer value indicating the height of the image, in pixels.
		/// </summary>
		public override int Height
		{
			get
			{
				return ImageObject.Dictionary.GetInt("/Height", 0);
			}
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("Height", "Height cannot be less than zero.");
				}
				ImageObject.Dictionary.SetInteger("/Height", value);
			}
		}

		/// <summary>
		/// Gets or sets a PdfColorSpace object that specifies the color space to use for this PdfImage.
		/// </summary>
		public PDFColorSpace ColorSpace
		{
			get
			{
				return _colorSpace;
			}
			set
			{
				_colorSpace = value;
				if (_colorSpace != null)
				{
					ImageObject.Dictionary.SetItem("/ColorSpace", _colorSpace.RawColorSpace);
				}
				else
				{
					ImageObject.Dictionary.RemoveItem("/ColorSpace");
				}
			}
		}


		/// <summary>
		/// Gets or sets the quality of this jpeg image.
		/// </summary>
		public int ImageQuality
		{
			get
			{
				return _imageQuality;
			}
			set
			{
				// Re-encodes the stored JPEG only when the quality actually changes; values are
				// clamped to 1..100 before encoding.
				if (_imageQuality != value)
				{
					_imageQuality = value;
					if (_imageQuality < 1)
						_imageQuality = 1;
					if (_imageQuality > 100)
						_imageQuality = 100;

					// Each change decodes the current, already lossy, stream and encodes it again,
					// so repeated changes compound quality loss.
					MemoryStream ms = new MemoryStream(ImageObject.Stream);
					System.Drawing.Bitmap image = new System.Drawing.Bitmap(ms);
					System.Drawing.Imaging.ImageCodecInfo codec = null;
					System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

					int i;
					for (i = 0; i < codecs.Length; i++)
					{
						if (codecs[i].MimeType == "image/jpeg")
						{
							codec = codecs[i];
							break;
						}
					}

					EncoderParameters ep = new EncoderParameters(1);
					ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, _imageQuality);

					MemoryStream output = new MemoryStream();
					image.Save(output, codec, ep);
					// Width, Height, Decode and ColorSpace entries are refreshed from the
					// re-encoded data.
					image.Dispose();

					byte[] imageData = output.ToArray();
					Init(imageData);

					output.Dispose();
					ms.Dispose();
				}
			}
		}
	}
}
