namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	using System;
	using System.Drawing;

	using GARSALIX.Components.PDF4NET.Cos;
	using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
	using ByteGrids;

	/// <summary>
	/// Encapsulates a PDF image object.
	/// </summary>
	public class PDFRawImage : PDFImage
	{
		private PDFColorSpace colorSpace;
		/// <summary>
		/// The raw samples are Flate-compressed here, to match the declared filter; width, height,
		/// bit depth and colour space must be set separately before the image is usable.
		/// </summary>
		public PDFRawImage(byte[] imageData)
		{
			ImageObject.Stream = CharacterMap.EncodeStream(imageData);
			ImageObject.Dictionary.SetName("/Filter", "/FlateDecode");
			// A random GUID in "N" format gives 32 hex digits with no dashes, so each image gets a
			// distinct name.
			Guid guid = System.Guid.NewGuid();
			String sname = guid.ToString("N").ToUpper();
			ImageObject.Dictionary.SetName("/Name", "/Image_" + sname);

		}

		#region Properties

		/// <summary>
		/// Gets or sets the width of the image.
		/// </summary>
		/// <value>The width of the image.</value>
		public override int Width
		{
			get
			{
				return ImageObject.Dictionary.GetInt("/Width", 0);
			}
			set
			{
				// Zero is rejected too, so the dictionary never holds a non-positive width; the
				// getter returns 0 only while no width has been set.
				if (value <= 0) throw new ArgumentOutOfRangeException("Width", "Width cannot be less than zero.");

				ImageObject.Dictionary.SetInteger("/Width", value);
			}
		}

		/// <summary>
		/// Gets or sets the height of the image.
		/// </summary>
		/// <value>The height of the image.</value>
		public override int Height
		{
			get
			{
				return ImageObject.Dictionary.GetInt("/Height", 0);
			}
			set
			{
				// As with Width, zero is rejected as well as negative values.
				if (value <= 0) throw new ArgumentOutOfRangeException("Height", "Height cannot be less than zero.");

				ImageObject.Dictionary.SetInteger("/Height", value);
			}
		}

		/// <summary>
		/// Gets or sets the number of bits used to represent each colour component.
		/// </summary>
		/// <value>The bits per component.</value>
		public int BitsPerComponent
		{
			get
			{
				return ImageObject.Dictionary.GetInt("/BitsPerComponent", 0);
			}
			set
			{
				// Only the bit depths listed here are accepted; any other value throws and leaves
				// the stored depth unchanged.
				switch (value)
				{
					case 1:
					case 2:
					case 4:
					case 8:
					case 16:
						ImageObject.Dictionary.SetInteger("/BitsPerComponent", value);
						break;
					default:
						throw new ArgumentOutOfRangeException("BitsPerComponent", "BitsPerComponent must be 1, 2, 4, 8 or 16.");
				}
			}
		}

		/// <summary>
		/// Gets or sets the colourspace of the image.
		/// </summary>
		/// <value>The color space.</value>
		public PDFColorSpace ColorSpace
		{
			get
			{
				return this.colorSpace;
			}
			set
			{
				colorSpace = value;
				// Assigning null removes the entry rather than writing a null colour space.
				if (colorSpace != null)
				{
					ImageObject.Dictionary.SetItem("/ColorSpace", colorSpace.RawColorSpace);
				}
				else
				{
					ImageObject.Dictionary.RemoveItem("/ColorSpace");
				}
			}
		}

		#endregion
	}
}
