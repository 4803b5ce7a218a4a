namespace BarcodeInternals
{
	/// <summary>
	/// The field GF(256) of the Reed-Solomon codes, built from a primitive polynomial (0x11D for
	/// QR codes, 0x12D for Data Matrix) with generator 2.
	/// </summary>
	internal sealed class GaloisField
	{
		internal static readonly GaloisField QrCodeField = new GaloisField(0x11D);
		internal static readonly GaloisField DataMatrixField = new GaloisField(0x12D);

		private readonly int[] expTable = new int[256];
		private readonly int[] logTable = new int[256];

		internal GaloisField(int primitive)
		{
			int x = 1;
			for (int i = 0; i < 256; i++)
			{
				expTable[i] = x;
				x <<= 1;
				if (x >= 256)
					x ^= primitive;
			}
			for (int i = 0; i < 255; i++)
				logTable[expTable[i]] = i;
		}

		/// <summary>
		/// 2 to the power a.
		/// </summary>
		internal int Exp(int a)
		{
			return expTable[a % 255];
		}

		internal int Log(int a)
		{
			if (a == 0)
				throw new System.ArgumentException("log(0)");
			return logTable[a];
		}

		internal int Inverse(int a)
		{
			return expTable[255 - logTable[a]];
		}

		internal int Multiply(int a, int b)
		{
			if (a == 0 || b == 0)
				return 0;
			return expTable[(logTable[a] + logTable[b]) % 255];
		}
	}
}
