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
