/*
 * Compares byte arrays by their contents, so arrays can act as dictionary keys. The hash is the
 * sum of the bytes.
 */
namespace App.CharTables
{
    internal class ByteArrayComparer : System.Collections.Generic.EqualityComparer<byte[]>
    {
        public override bool Equals(byte[] x, byte[] y)
        {
            // Arrays of different lengths are unequal at once. A null argument throws here, when
            // Length is read.
            if (x.Length != y.Length)
            {
                return false;
            }
            for (int i = 0; i < x.Length; i++)
            {
                if (x[i] != y[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode(byte[] obj)
        {
            // Equal arrays always give equal sums, but byte order is ignored: {1,2} and {2,1} both
            // hash to 3.
            int num = 0;
            for (int i = 0; i < obj.Length; i++)
            {
                num += (int)obj[i];
            }
            return num;
        }
    }
}
