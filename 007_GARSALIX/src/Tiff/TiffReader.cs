using System.Collections.Generic;
using ByteGrids;

namespace Tiff
{
	/// <summary>
	/// TIFF reader
	/// </summary>
	partial class TiffReader
	{		
		private string fileName;
		private System.IO.BinaryReader reader;
		private bool swapBytes;
		private List<TiffDirectory> directories = null;

		/// <summary>
		/// Initializes a new instance of the TiffReader class
		/// </summary>
		/// <param name="tiffFileName">Name of source file</param>
		internal TiffReader(string tiffFileName)
		{
			fileName=tiffFileName;
			// Opened read-only with FileShare.Read so other readers can open the file at the same
			// time; the stream goes to Open and is not closed here.
			System.IO.Stream input=new System.IO.FileStream(tiffFileName,
						System.IO.FileMode.Open,System.IO.FileAccess.Read,
                        System.IO.FileShare.Read);
            Open(input);
		}

		/// <summary>
		/// Initializes a new instance of the TiffReader class
		/// </summary>
		/// <param name="tiffStream">TIFF stream</param>
        internal TiffReader(System.IO.Stream tiffStream)
        {
            // The caller's stream is used as is; fileName stays null on this path.
            Open(tiffStream);
        }
	}
}
