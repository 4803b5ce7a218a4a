using System;
using System.IO;
using GARSALIX.Components.PDF4NET.Cos;

namespace App.Buffering
{
	/// <summary> This class holds any resources allocated for reading PDF XObject images, so they
	/// can be freed in a centralized manner.
	/// 
	/// </summary>
	internal class ImageDecoder : System.IDisposable
	{
		/// <summary>
		/// Once set, further Dispose calls do nothing.
		/// </summary>
		private bool disposed;
		private System.IO.MemoryStream dataStream;
		private GARSALIX.Components.PDF4NET.Cos.PDFCosObject xObjectImage;
		
		public ImageDecoder(GARSALIX.Components.PDF4NET.Cos.PDFCosObject xObjectImage)
		{
			this.xObjectImage = xObjectImage;
			this.disposed = false;
		}

		/// <summary>
		/// The image as a bitmap, decoded by the viewer engine's image decoder.
		/// </summary>
		public System.Drawing.Bitmap GetBitmap()
		{
			GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject image = (GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject)Content.CosObjectConverter.ToEngineObject(
				this.xObjectImage, new System.Collections.Generic.Dictionary<PDFObject, GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>());
			using (Fax.ImageDecoder decoder = new Fax.ImageDecoder(image))
			{
				bool imageMask;
				int error;
				return decoder.ToBitmap(out imageMask, true, out error);
			}
		}
		
		public void Dispose()
		{
			if (!this.disposed)
			{
				// The stream is set to null after closing, so a repeat call cannot close it twice.
				// The XObject is only referenced and is never closed here.
				if (this.dataStream != null)
				{
					this.dataStream.Close();
					this.dataStream = null;
				}
				
				this.disposed = true;
			}
		}
	}
}
