/*
 * Wraps an InputBuffer engine set up with the direction and both keys. When encrypting, the
 * constructor then runs ProcessBlock over the whole key.
 */
using App.Buffering;

namespace App.Utilities
{
    internal partial class CipherTransform2
    {
		InputBuffer _engineRC4;
		
		byte[] _objKey=new byte[16];

		public CipherTransform2(bool toEncrypt, byte[] mk, byte[] key)
		{
			_engineRC4=new InputBuffer();
			// Initialize takes key before mk, the reverse of this constructor's parameter order.
			_engineRC4.Initialize(toEncrypt,key,mk);
			if(toEncrypt)
				ProcessBlock(key,0,key.Length);
		}
    }
}
