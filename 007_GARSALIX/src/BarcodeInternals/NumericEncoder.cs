using System;
using GARSALIX.Components.PDFView4NET.Graphics.Barcodes;

namespace BarcodeInternals
{
	/// <summary>
	/// Handles numerical encoding. 
	/// </summary>
	internal class NumericEncoder : BarcodeDataEncoder
	{
		internal NumericEncoder()
		{
		}

		public byte[] Transform(byte[] data)
		{
			if (data == null) return null;

			// if the given byte array size is odd fill the first position with 0
			byte[] _inputData = data;

			// Odd-length input gets a leading '0', so "123" is encoded as "0123".
			if (_inputData.Length % 2 == 1)
			{
				_inputData = new byte[data.Length + 1];
				_inputData[0] = (byte)48;

				Array.Copy(data, 0, _inputData, 1, data.Length);
			}
		
			// go through all bytes to verify their integrity and convert them to a dense number

			byte[] outputBytes = new byte[_inputData.Length / 2];
			
			for(int i=0;i<outputBytes.Length;i++)
			{
				if(_inputData[i*2] < 48 || _inputData[i*2] > 57)
					throw new BarcodeEncodingException("Data can not be encoded using DataMatrix Numeric encoding because it contains an invalid character in position " + (i*2));

				if(_inputData[i*2+1] < 48 || _inputData[i*2+1] > 57)
					throw new BarcodeEncodingException("Data can not be encoded using DataMatrix Numeric encoding because it contains an invalid character in position " + (i*2+1));

				// Each digit pair becomes pair+130, e.g. "45" gives 175.
				outputBytes[i] = (byte)((_inputData[i*2]-48)*10+(_inputData[i*2+1]-48)+130);
			}
		
			return outputBytes;
		}
	}
}
