namespace BarcodeInternals
{
    using System;
    using System.Collections.Generic;

    /// <summary> Implements Reed-Solomon encoding of data blocks.
    /// </summary>
    internal sealed class ReedSolomonEncoder
    {
        private GaloisField field;
        /// <summary>
        /// Entry d holds the generator of degree d. Entry 0 is the constant 1, which BuildGenerator
        /// extends from.
        /// </summary>
        private System.Collections.Generic.List<GenericGFPoly> cachedGenerators;

        internal ReedSolomonEncoder(GaloisField field)
        {
            this.field = field;
            this.cachedGenerators = new System.Collections.Generic.List<GenericGFPoly>();
            this.cachedGenerators.Add(new GenericGFPoly(field, new int[] { 1 }));
        }

        private GenericGFPoly BuildGenerator(int degree)
        {
            // Generators are built once and cached, so a later call with the same or a lower
            // degree costs nothing. Each new degree multiplies the previous one by a factor with
            // coefficients 1 and field.Exp(d - 1).
            if (degree >= this.cachedGenerators.Count)
            {
                GenericGFPoly lastGenerator = this.cachedGenerators[this.cachedGenerators.Count - 1];
                for (int d = this.cachedGenerators.Count; d <= degree; d++)
                {
                    GenericGFPoly nextGenerator = lastGenerator.Multiply(new GenericGFPoly(this.field, new int[] { 1, this.field.Exp(d - 1) }));
                    this.cachedGenerators.Add(nextGenerator);
                    lastGenerator = nextGenerator;
                }
            }
            return this.cachedGenerators[degree];
        }

        /// <summary>
        /// toEncode holds the data followed by ecBytes slots that are overwritten in place. It is
        /// left unchanged when ecBytes is 0 or leaves no room for data.
        /// </summary>
        internal void Encode(int[] toEncode, int ecBytes)
        {
            if (ecBytes == 0)
            {
                return;
            }

            int dataBytes = toEncode.Length - ecBytes;
            if (dataBytes <= 0)
            {
                return;
            }

            GenericGFPoly generator = this.BuildGenerator(ecBytes);

            int[] infoCoefficients = new int[dataBytes];
            System.Array.Copy(toEncode, 0, infoCoefficients, 0, dataBytes);

            GenericGFPoly info = new GenericGFPoly(this.field, infoCoefficients);
            info = info.MultiplyByMonomial(ecBytes, 1);

            // The second element of the Divide result supplies the check coefficients.
            GenericGFPoly remainder = info.Divide(generator)[1];

            int[] coefficients = remainder.GetCoefficients();
            // A remainder shorter than ecBytes is padded with leading zeros, so the check bytes
            // stay right-aligned. With ecBytes 10 and 8 coefficients, slots dataBytes and
            // dataBytes + 1 become 0.
            int numZeroCoefficients = ecBytes - coefficients.Length;
            for (int i = 0; i < numZeroCoefficients; i++)
            {
                toEncode[dataBytes + i] = 0;
            }

            System.Array.Copy(coefficients, 0, toEncode, dataBytes + numZeroCoefficients, coefficients.Length);
        }
    }
}
