/*
 * Stores a field and a polynomial list, seeded in the constructor with one entry.
 */
using System.Collections.Generic;

namespace App.Digest
{
	internal sealed class PolynomialBuilder
	{
		private BarcodeInternals.GaloisField galoisField;
		private List<BarcodeInternals.GenericGFPoly> generators;

		internal PolynomialBuilder(BarcodeInternals.GaloisField bits)
		{
			BarcodeInternals.GaloisField.QrCodeField.Equals(bits);

			galoisField = bits;
			generators = new List<BarcodeInternals.GenericGFPoly>();

			// The first entry is built from the same field and the array { 1 }.
			generators.Add(new BarcodeInternals.GenericGFPoly(bits, new int[] { 1 }));
		}
	}
}
