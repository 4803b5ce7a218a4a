/*
 * Polynomials over a GaloisField. The constructor copies and trims the coefficient array, and
 * every operation builds its result through that constructor, so results come back normalised.
 * None of the methods changes an array after construction. Divide uses Inverse, MultiplyByMonomial
 * and Add to cancel the remainder's leading term on each pass.
 */
using System;

namespace BarcodeInternals
{
	/// <summary>
	/// A polynomial over a GaloisField; coefficients run from the highest degree down, without
	/// leading zeros (the zero polynomial is { 0 }). Addition is XOR.
	/// </summary>
	internal sealed class GenericGFPoly
	{
		private readonly GaloisField field;
		private readonly int[] coefficients;

		internal GenericGFPoly(GaloisField field, int[] coefficients)
		{
			this.field = field;
			int first = 0;
			// Leading zeros are skipped, but at least one entry is kept: { 0, 0, 3 } becomes { 3
			// }, and { 0, 0 } becomes { 0 }.
			while (first < coefficients.Length - 1 && coefficients[first] == 0)
				first++;
			this.coefficients = new int[coefficients.Length - first];
			Array.Copy(coefficients, first, this.coefficients, 0, this.coefficients.Length);
		}

		/// <summary>
		/// The coefficients, highest degree first.
		/// </summary>
		internal int[] GetCoefficients()
		{
			return coefficients;
		}

		internal int Degree
		{
			get { return coefficients.Length - 1; }
		}

		internal bool IsZero
		{
			get { return coefficients[0] == 0; }
		}

		internal int Coefficient(int degree)
		{
			// Degrees are counted from the end of the array: for { 5, 0, 7 }, Coefficient(0) is 7
			// and Coefficient(2) is 5.
			return coefficients[coefficients.Length - 1 - degree];
		}

		internal GenericGFPoly Add(GenericGFPoly other)
		{
			int[] longer = coefficients.Length >= other.coefficients.Length ? coefficients : other.coefficients;
			int[] shorter = longer == coefficients ? other.coefficients : coefficients;
			int[] sum = (int[])longer.Clone();
			// The shorter array is aligned on the lowest degrees: { 4, 5, 6 } plus { 1, 2 } gives
			// { 4, 4, 4 }.
			int shift = longer.Length - shorter.Length;
			for (int i = 0; i < shorter.Length; i++)
				sum[shift + i] ^= shorter[i];
			return new GenericGFPoly(field, sum);
		}

		internal GenericGFPoly Multiply(GenericGFPoly other)
		{
			int[] product = new int[coefficients.Length + other.coefficients.Length - 1];
			for (int i = 0; i < coefficients.Length; i++)
				for (int j = 0; j < other.coefficients.Length; j++)
					product[i + j] ^= field.Multiply(coefficients[i], other.coefficients[j]);
			return new GenericGFPoly(field, product);
		}

		/// <summary>
		/// This polynomial times coefficient · x^degree.
		/// </summary>
		internal GenericGFPoly MultiplyByMonomial(int degree, int coefficient)
		{
			if (coefficient == 0)
				return new GenericGFPoly(field, new int[] { 0 });
			// The extra zero entries at the end raise every term by degree.
			int[] product = new int[coefficients.Length + degree];
			for (int i = 0; i < coefficients.Length; i++)
				product[i] = field.Multiply(coefficients[i], coefficient);
			return new GenericGFPoly(field, product);
		}

		/// <summary>
		/// Long division: { quotient, remainder }.
		/// </summary>
		internal GenericGFPoly[] Divide(GenericGFPoly divisor)
		{
			GenericGFPoly quotient = new GenericGFPoly(field, new int[] { 0 });
			GenericGFPoly remainder = this;
			int inverseLead = field.Inverse(divisor.Coefficient(divisor.Degree));
			while (remainder.Degree >= divisor.Degree && !remainder.IsZero)
			{
				int degreeDifference = remainder.Degree - divisor.Degree;
				// The divisor is scaled so that its leading term equals the remainder's. Adding it
				// then cancels that term, so the remainder's degree falls on each pass.
				int scale = field.Multiply(remainder.Coefficient(remainder.Degree), inverseLead);
				quotient = quotient.Add(new GenericGFPoly(field, new int[] { 1 }).MultiplyByMonomial(degreeDifference, scale));
				remainder = remainder.Add(divisor.MultiplyByMonomial(degreeDifference, scale));
			}
			return new GenericGFPoly[] { quotient, remainder };
		}
	}
}
