/*
 * Runs a whole byte array through a CipherCore in one pass, in either direction. The constructor
 * initializes the cipher. TransformAll then appends Update's output and whatever
 * TransformFinalBlock flushes into one returned array.
 */
using System;
using System.IO;

namespace Cryptography
{
    internal class CipherTransform
    {
        CipherCore cipher;
        byte[] ggf = new byte[16];
        
        public CipherTransform(bool forEncryption, byte[] key, byte[] state)
        {
            cipher = new CipherCore();
            // The argument order matters here: state is passed before key.
            cipher.Init(forEncryption, state, key);
            // When encrypting, state goes through the cipher once here, before any caller data.
            if (forEncryption)
               Update(state, 0, state.Length);
        }

        private byte[] Update(byte[] src, int srcOff, int len)
        {
            int outLen = cipher.GetUpdateOutputSize(len);
            byte[] dest = null;

            // When no output is expected, dest stays null and is returned as null, which
            // TransformAll checks for.
            if (outLen > 0)
                dest = new byte[outLen];
            else
                outLen = 0;
           
            cipher.ProcessBytes(src, srcOff, len, dest, 0);

            return dest;
        }

        private byte[] TransformFinalBlock()
        {
            int n        = cipher.GetOutputSize(0);
            byte[] dest  = new byte[n];
            int       len      = 0;
            
            len = cipher.DoFinal(dest, 0);
            // DoFinal can write fewer bytes than GetOutputSize reserved, so the result is trimmed
            // to the real length.
            if (len != dest.Length)
            {
                byte[] ret = new byte[len];
                Array.Copy(dest, 0, ret, 0, len);
                return ret;
            }

            return dest;
        }

        public byte[] TransformAll(byte[] data)
        {
            using (MemoryStream blkData = new MemoryStream())
            {
                byte[] cryptData = Update(data, 0, data.Length);
                if (cryptData != null && cryptData.Length > 0)
                   blkData.Write(cryptData, 0, cryptData.Length);
                 

               byte[] finalData = TransformFinalBlock();
               if (finalData != null && finalData.Length > 0)
                  blkData.Write(finalData, 0, finalData.Length);
               
                return blkData.ToArray();
            }
        }
    }
}
