namespace GARSALIX.Components.PDF4NET.Graphics.Shapes.Transparency
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;

	using CharacterSets;

	/// <summary>
	/// Encapsulates a 8 bit image that can be used as alpha channel mask by passing it to <see cref="T:PDFGraphics"/> or to <see cref="T:PDFAnnotation"/>.
	/// </summary>
	public class PDFAlphaChannelMask : PDFImageMask
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFAlphaChannelMask"/> class from the specified file.
		/// </summary>
		/// <param name="fileName">A string that contains a path to the 8bpp indexed image.</param>
		/// <seealso cref="M:PDFGraphics.DrawAlphaChannelMask(PDFAlphaChannelMask,RectangleF)"/>
		public PDFAlphaChannelMask(string fileName)
		{
			// Uses the protected parameterless base constructor, so the mask object is set only by
			// this class.
			using (Bitmap bmp = new Bitmap(fileName))
			{
				// Alpha masks need 8bpp indexed images; other formats throw before encoding.
				if (bmp.PixelFormat != PixelFormat.Format8bppIndexed) throw new ArgumentOutOfRangeException("fileName", "Image is not a valid 8bpp indexed image.");
				this.maskObject = ViewerState.EncodeAlphaChannelMask(bmp);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFAlphaChannelMask"/> class from the specified stream.
		/// </summary>
		/// <param name="stream">A <see cref="T:System.IO.Stream"/> that contains a 8bpp indexed image.</param>
		/// <seealso cref="M:PDFGraphics.DrawAlphaChannelMask(PDFAlphaChannelMask,RectangleF)"/>
		public PDFAlphaChannelMask(System.IO.Stream stream)
		{
			// The caller still owns the stream; only the bitmap built from it is disposed.
			using (Bitmap bmp = new Bitmap(stream))
			{
				if (bmp.PixelFormat != PixelFormat.Format8bppIndexed) throw new ArgumentOutOfRangeException("stream", "Image is not a valid 8bpp indexed image.");
				this.maskObject = ViewerState.EncodeAlphaChannelMask(bmp);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFAlphaChannelMask"/> class from the specified <see cref="T:System.Drawing.Bitmap"/>.
		/// </summary>
		/// <param name="image">A <see cref="T:System.Drawing.Bitmap"/> that contains a 8bpp indexed image.</param>
		/// <seealso cref="M:PDFGraphics.DrawAlphaChannelMask(PDFAlphaChannelMask,RectangleF)"/>
		public PDFAlphaChannelMask(Bitmap image)
		{
			// The caller's bitmap is left undisposed.
			if (image.PixelFormat != PixelFormat.Format8bppIndexed) throw new ArgumentOutOfRangeException("image", "Image is not a valid 8bpp indexed image.");
			this.maskObject = ViewerState.EncodeAlphaChannelMask(image);
		}

		#endregion
	}
}
