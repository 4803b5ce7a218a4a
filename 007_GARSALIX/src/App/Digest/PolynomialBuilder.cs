using System.Collections.Generic;

namespace App.Digest
{
	internal sealed class PolynomialBuilder
	{
		private App.Utilities.GaloisField galoisField;
		private List<ErrorCorrection.Polynomial> generators;

		internal PolynomialBuilder(App.Utilities.GaloisField bits)
		{
			App.Utilities.GaloisField.qik.Equals(bits);

			galoisField = bits;
			generators = new List<ErrorCorrection.Polynomial>();

			// The generator list starts with the constant polynomial 1.
			generators.Add(new ErrorCorrection.Polynomial(bits, new int[] { 1 }));
		}
	}
}
