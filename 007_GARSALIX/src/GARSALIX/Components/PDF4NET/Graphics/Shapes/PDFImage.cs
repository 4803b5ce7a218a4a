using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Graphics.Shapes.Transparency;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	/// <summary>
	/// Represents a PDF image.
	/// </summary>
	public class PDFImage
	{
		#region Fields

		private Cos.PDFCosObject imageObject;
		private PDFColorSpace colorSpace;
		private PDFBaseImageMask mask;

		#endregion

		#region PDFImage

		internal PDFImage()
		{
			imageObject = new Cos.PDFCosObject();
			imageObject.Dictionary.SetName("/Subtype", "/Image");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class with a specific bitmap file.
		/// </summary>
		/// <param name="fileName">The path to a bitmap file.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified path is null.</exception>
		public PDFImage(string fileName) :
			this(fileName, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class with a specific bitmap file
		/// and a specific active frame (for multiple-frame pictures).
		/// </summary>
		/// <param name="fileName">The path to a bitmap file.</param>
		/// <param name="activeFrame">Specifies the index of the active frame in the picture.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified path is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Raised when activeFrame is out of range.</exception>
		public PDFImage(string fileName, int activeFrame) :
			this(fileName, activeFrame, PDFImageCompression.Default)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class with a specific bitmap file,
		/// a specific active frame (for multiple-frame pictures) and a specific image compression for the final PDF file.
		/// </summary>
		/// <param name="fileName">The path to a bitmap file.</param>
		/// <param name="activeFrame">Specifies the index of the active frame in the picture.</param>
		/// <param name="imageCompression">Image compression schema used in the PDF document.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified path is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Raised when activeFrame is out of range.</exception>
		public PDFImage(string fileName, int activeFrame, PDFImageCompression imageCompression)
		{
			// The file is decoded only long enough to build the XObject; the bitmap is then
			// disposed.
			Bitmap bmp = new Bitmap(fileName);
			imageObject = CharacterSets.ViewerState.CreateImageXObject(bmp, activeFrame, imageCompression);
			colorSpace = PDFColorSpace.CreateFromObject(imageObject.Dictionary["/ColorSpace"]);
			bmp.Dispose();

			Guid guid = Guid.NewGuid();
			string id = guid.ToString("N").ToUpper();
			imageObject.Dictionary.SetName("/Name", "/Image_" + id);
			// The key combines the path and the frame, so the same file with another frame gives a
			// different key.
			CacheKey = string.Format("F:{0}_{1}", fileName, activeFrame);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class given a bitmap stream.
		/// </summary>
		/// <param name="stream">A Stream that contains bitmap data.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified stream is null.</exception>
		public PDFImage(Stream stream) :
			this(stream, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class given a bitmap stream
		/// and a specific active frame (for multiple-frame pictures).
		/// </summary>
		/// <param name="stream">A Stream that contains bitmap data.</param>
		/// <param name="activeFrame">Specifies the index of the active frame in the picture.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified stream is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Raised when activeFrame is out of range.</exception>
		public PDFImage(Stream stream, int activeFrame) :
			this(stream, activeFrame, PDFImageCompression.Default)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class with a given a bitmap stream,
		/// a specific active frame (for multiple-frame pictures) and a specific image compression for the final PDF file.
		/// </summary>
		/// <param name="stream">A Stream that contains bitmap data.</param>
		/// <param name="activeFrame">Specifies the index of the active frame in the picture.</param>
		/// <param name="imageCompression">Image compression schema used in the PDF document.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified stream is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Raised when activeFrame is out of range.</exception>
		public PDFImage(Stream stream, int activeFrame, PDFImageCompression imageCompression)
		{
			// The stream is only read; it is not closed here.
			Bitmap bmp = new Bitmap(stream);
			imageObject = CharacterSets.ViewerState.CreateImageXObject(bmp, activeFrame, imageCompression);
			colorSpace = PDFColorSpace.CreateFromObject(imageObject.Dictionary["/ColorSpace"]);
			bmp.Dispose();

			Guid guid = Guid.NewGuid();
			string id = guid.ToString("N").ToUpper();
			imageObject.Dictionary.SetName("/Name", "/Image_" + id);
			// The key uses the stream's hash code and length, so the same stream instance and
			// frame give the same key.
			CacheKey = string.Format("S:{0}_{1}_{2}", stream.GetHashCode(), stream.Length, activeFrame);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class given a Bitmap.
		/// </summary>
		/// <param name="image">A Bitmap.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified image is null.</exception>
		public PDFImage(Bitmap image) :
			this(image, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class given a Bitmap
		/// and a specific active frame (for multiple-frame pictures).
		/// </summary>
		/// <param name="image">A Bitmap.</param>
		/// <param name="activeFrame">Specifies the index of the active frame in the picture.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified image is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Raised when activeFrame is out of range.</exception>
		public PDFImage(Bitmap image, int activeFrame) :
			this(image, activeFrame, PDFImageCompression.Default)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFImage"/> class with a given a Bitmap,
		/// a specific active frame (for multiple-frame pictures) and a specific image compression for the final PDF file.
		/// </summary>
		/// <param name="image">A Bitmap.</param>
		/// <param name="activeFrame">Specifies the index of the active frame in the picture.</param>
		/// <param name="imageCompression">Image compression schema used in the PDF document.</param>
		/// <exception cref="System.ArgumentNullException">Raised when the specified image is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Raised when activeFrame is out of range.</exception>
		public PDFImage(Bitmap image, int activeFrame, PDFImageCompression imageCompression)
		{
			// The caller's bitmap is used directly and is not disposed; the caller still owns it.
			imageObject = CharacterSets.ViewerState.CreateImageXObject(image, activeFrame, imageCompression);
			colorSpace = PDFColorSpace.CreateFromObject(imageObject.Dictionary["/ColorSpace"]);

			Guid guid = Guid.NewGuid();
			string id = guid.ToString("N").ToUpper();
			imageObject.Dictionary.SetName("/Name", "/Image_" + id);
			// The key uses the bitmap's hash code, size and frame.
			CacheKey = string.Format("B:{0}_{1}_{2}_{3}", image.GetHashCode(), image.Width, image.Height, activeFrame);
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Gets or sets the PDF Image object.
		/// </summary>
		internal Cos.PDFCosObject ImageObject
		{
			get { return imageObject; }
			set { imageObject = value; }
		}

		/// <summary>
		/// Gets or sets the image cache key.
		/// </summary>
		internal string CacheKey
		{
			get
			{
				string id = "";
				// The key is kept as a "/Src" entry holding a SourceHolder; it reads as an empty
				// string when the entry is missing.
				Grouping.SourceHolder pipe = imageObject.Dictionary["/Src"] as Grouping.SourceHolder;
				if (pipe != null)
					id = pipe.Data.ToString();

				return id;
			}
			set { imageObject.Dictionary["/Src"] = new Grouping.SourceHolder(value); }
		}

		internal string Name
		{
			get { return imageObject.Dictionary.GetText("/Name", ""); }
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets the Cos dictionary associated with this instance.
		/// </summary>
		public Cos.PDFDictionary Dictionary
		{
			get { return imageObject.Dictionary; }
		}

		/// <summary>
		/// Gets the image's PDF width (image width in PDF pixels).
		/// </summary>
		public virtual int Width
		{
			get { return imageObject.Dictionary.GetInt("/Width", 0); }
			// The setter does nothing; the size always comes from "/Width" and "/Height" in the
			// image dictionary.
			set { }
		}

		/// <summary>
		/// Gets the image's PDF height (image height in PDF pixels).
		/// </summary>
		public virtual int Height
		{
			get { return imageObject.Dictionary.GetInt("/Height", 0); }
			set { }
		}

		/// <summary>
		/// Gets or sets the image's interpolate hint.
		/// </summary>
		public bool Interpolate
		{
			get { return imageObject.Dictionary.GetBoolean("/Interpolate", false); }
			set { imageObject.Dictionary.SetBoolean("/Interpolate", value); }
		}

		/// <summary>
		/// Gets or sets the PDF color space.
		/// Set to null/Nothing if you want this image to have no color space information associated with it.
		/// </summary>
		public PDFColorSpace ColorSpace
		{
			get { return colorSpace; }
			set
			{
				colorSpace = value;
				if (colorSpace != null)
					ImageObject.Dictionary.SetItem("/ColorSpace", colorSpace.RawColorSpace);
				else
					ImageObject.Dictionary.RemoveItem("/ColorSpace");
			}
		}

		/// <summary>
		/// Gets or sets the image's color Mask (transparency image mask),
		/// which enables an image to have transparent areas.
		/// </summary>
		public PDFBaseImageMask Mask
		{
			get { return mask; }
			set
			{
				// Both entries are cleared first so that an image never keeps "/Mask" and "/SMask"
				// at the same time.
				imageObject.Dictionary.RemoveItem("/Mask");
				imageObject.Dictionary.RemoveItem("/SMask");

				mask = value;

				if (mask != null)
				{
					Cos.PDFObject maskObject = mask.GetPdfObject();
					if (maskObject != null)
					{
						PDFAlphaChannelMask alphaChannelImage = mask as PDFAlphaChannelMask;
						// An alpha-channel mask is written as "/SMask"; any other mask goes under
						// "/Mask".
						if (alphaChannelImage != null)
						{
							imageObject.Dictionary.SetItem("/SMask", maskObject);
						}
						else
						{
							Cos.PDFCosObject cco = maskObject as Cos.PDFCosObject;
							if (cco != null)
							{
								// A stencil mask must be marked "/ImageMask" and must not have
								// "/ColorSpace", so its own dictionary is changed here.
								cco.Dictionary.SetBoolean("/ImageMask", true);
								cco.Dictionary.RemoveItem("/ColorSpace");
							}
							imageObject.Dictionary.SetItem("/Mask", maskObject);
						}
					}
				}
			}
		}

		#endregion
	}
}
