namespace BarcodeInternals
{
    /// <summary> Computes Reed-Solomon check bytes for a block of data.
    /// The field is described by its size and its primitive polynomial.
    /// </summary>
    internal class ReedSolomonChecksum
    {
        /// <summary>
        /// The constructor is protected because all members are static.
        /// </summary>
        protected ReedSolomonChecksum()
        {
        }

        /*
        * @return the product of a and b in the field described by the log and antilog tables
        */
        private static int Multiply(int a, int b, int[] log, int[] antilog, int physMax)
        {
            // Zero has no logarithm, so it is handled before the table lookup.
            if (a == 0 || b == 0)
            {
                return 0;
            }
            // Exponents wrap modulo physMax - 1. With physMax 256, the exponents 200 and 100 give
            // antilog[300 % 255] = antilog[45].
            return (antilog[(log[a] + log[b])%(physMax - 1)]);
        }

        /// <summary> Computes the check bytes of an array for Reed-Solomon error-correction.
        /// 
        /// </summary>
        /// <param name="data">The input data block
        /// </param>
        /// <param name="numRoots">The number of consecutive roots required
        /// </param>
        /// <param name="physMax">The size of the field
        /// </param>
        /// <param name="polynomial">The primitive polynomial of the field
        /// </param>
        /// <returns></returns>
        public static byte[] ComputeCheckBytes(byte[] data, int numRoots, int physMax, int polynomial) 
        {
            return ComputeCheckBytes(data, data.Length, numRoots, physMax, polynomial);
        }

        /// <summary> Computes the check bytes of an array for Reed-Solomon error-correction.
        /// 
        /// </summary>
        /// <param name="data">The input data block
        /// </param>
        /// <param name="nbytes">The length of input data block
        /// </param>
        /// <param name="numRoots">The number of consecutive roots required
        /// </param>
        /// <param name="physMax">The size of the field
        /// </param>
        /// <param name="polynomial">The primitive polynomial of the field
        /// </param>
        public static byte[] ComputeCheckBytes(byte[] data, int nbytes, int numRoots, int physMax, int polynomial)
        {
            var log = new int[physMax];
            var antilog = new int[physMax];
            
            log[0] = 1 - physMax;
            antilog[0] = 1;
            // antilog[i] is the generator raised to i. physMax must be a power of two, and
            // polynomial must have that bit set, so the XOR brings the doubled value back below
            // physMax. Otherwise log entries collide or the indexing overruns.
            for (int i = 1; i < physMax; i++)
            {
                antilog[i] = antilog[i - 1]*2;
                if (antilog[i] >= physMax)
                {
                    antilog[i] = antilog[i] ^ polynomial;
                }
                log[antilog[i]] = i;
            }

            var genPoly = new int[numRoots + 1];
            genPoly[0] = 1;
            for (int i = 1; i <= numRoots; i++)
            {
                genPoly[i] = 0;
            }
            // Builds the product of the factors (x + antilog[i]) for i from 1 to numRoots. The
            // consecutive roots therefore start at antilog[1], not at antilog[0].
            for (int i = 1; i <= numRoots; i++)
            {
                genPoly[i] = genPoly[i - 1];
                for (int j = i - 1; j >= 1; j--)
                {
                    genPoly[j] = genPoly[j - 1] ^ Multiply(genPoly[j], antilog[i], log, antilog, physMax);
                }
                // Genpoly[0] can never be zero
                genPoly[0] = Multiply(genPoly[0], antilog[i], log, antilog, physMax);
            }
            // Only the first numRoots bytes are written by the loop, so the last element stays
            // zero. The byte cast requires physMax to be at most 256.
            var checkSum = new byte[numRoots + 1];

            // This is a shift-register division. Each data byte is XORed with the leading register
            // byte, and the result is fed back through the generator coefficients. nbytes must not
            // exceed data.Length.
            for (int i = 0; i < nbytes; i++)
            {
                int feedback = checkSum[0] ^ data[i];

                for (int j = 0; j < numRoots; j++) checkSum[j] = (byte)(checkSum[j + 1] ^ Multiply(feedback, genPoly[numRoots - j - 1], log, antilog, physMax));
            }

            return checkSum;
        }
    }
}
