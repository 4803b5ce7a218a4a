namespace GARSALIX.Components.PDF4NET.Graphics.Shapes.Transparency
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;

	using GARSALIX.Components.PDF4NET.Cos;
	using CharacterSets;

	/// <summary>
	/// Encapsulates an 1 bit image that can be used as mask by passing it to <see cref="T:PDFGraphics"/> or to <see cref="T:PDFAnnotation"/>.
	/// </summary>
	public class PDFImageMask : PDFBaseImageMask
	{
		#region Instance Fields

		/// <summary>
		/// Holds the underlying mask object.
		/// </summary>
		protected PDFCosObject maskObject;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFImageMask"/> class.
		/// </summary>
		protected PDFImageMask()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFImageMask"/> class from the specified file.
		/// </summary>
		/// <param name="fileName">A string that contains a path to the 1 bpp image file.</param>
		/// <seealso cref="M:PDFGraphics.DrawImageMask(PDFImageMask,RectangleF)"/>
		public PDFImageMask(string fileName)
		{
			// The bitmap is disposed once encoded, so the mask keeps only the encoded PDF object
			// and not the file.
			using (Bitmap bmp = new Bitmap(fileName))
			{
				// Only 1bpp indexed images are accepted; other formats throw before any encoding.
				if (bmp.PixelFormat != PixelFormat.Format1bppIndexed) throw new ArgumentOutOfRangeException("fileName", "Image is not a valid 1bpp image.");
				this.maskObject = ViewerState.EncodeImageMask(bmp, 0, PDFImageCompression.Default);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFImageMask"/> class from the specified stream.
		/// </summary>
		/// <param name="stream">A <see cref="T:System.IO.Stream"/> that contains a 1 bpp image.</param>
		/// <seealso cref="M:PDFGraphics.DrawImageMask(PDFImageMask,RectangleF)"/>
		public PDFImageMask(Stream stream)
		{
			// The stream is read into the bitmap here; the caller still owns the stream and
			// disposes it.
			using (Bitmap bmp = new Bitmap(stream))
			{
				if (bmp.PixelFormat != PixelFormat.Format1bppIndexed) throw new ArgumentOutOfRangeException("stream", "Image is not a valid 1bpp image.");
				// Encoded with the same arguments as the file constructor, so both paths give
				// identical masks.
				this.maskObject = ViewerState.EncodeImageMask(bmp, 0, PDFImageCompression.Default);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFImageMask"/> class from the specified <see cref="T:System.Drawing.Bitmap"/>.
		/// </summary>
		/// <param name="image">A <see cref="T:System.Drawing.Bitmap"/> that contains a 1 bpp image.</param>
		/// <seealso cref="M:PDFGraphics.DrawImageMask(PDFImageMask,RectangleF)"/>
		public PDFImageMask(Bitmap image)
		{
			// The caller's bitmap is not disposed here, since the caller owns it.
			if (image.PixelFormat != PixelFormat.Format1bppIndexed) throw new ArgumentOutOfRangeException("image", "Image is not a valid 1bpp image.");
			this.maskObject = ViewerState.EncodeImageMask(image, 0, PDFImageCompression.Default);
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Gets the underlying PDF object of an <see cref="T:PDFImageMask"/> object.
		/// </summary>
		/// <returns>A <see cref="T:PDFObject"/> that represents the underlying PDF object.</returns>
		internal override PDFObject GetPdfObject()
		{
			// Null only when a derived class leaves the field unset through the protected
			// constructor.
			return maskObject;
		}

		#endregion
	}
}
