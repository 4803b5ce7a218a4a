using System.IO;

namespace BarcodeInternals
{
	/// <summary>
	/// Handles the ASCII encodation principle.
	/// </summary>
	internal class DataMatrixAsciiEncoder : BarcodeDataEncoder
	{
		internal DataMatrixAsciiEncoder()
		{
		}

		/// <summary>
		/// Bytes below 128 are written as value+1, e.g. 'A' (65) becomes 66.
		/// </summary>
		public byte[] Transform(byte[] data)
		{
			if (data == null) return null;
			MemoryStream outputStream = new MemoryStream();

			for(int i=0;i<data.Length;i++)
			{
				if(data[i]<128)
					outputStream.WriteByte((byte)(data[i]+1));
				else
				{
					// Bytes from 128 up take two codewords: 235, then value-127, e.g. 200 gives
					// 235, 73.
					outputStream.WriteByte((byte)235);
					outputStream.WriteByte((byte)(data[i]-128+1));
				}
			}

			return outputStream.ToArray();
		}
	}
}
