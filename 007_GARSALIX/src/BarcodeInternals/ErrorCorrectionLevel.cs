namespace BarcodeInternals
{
	/// <summary>
	/// The error correction level of a QR code: L (about 7 % of the code words can be restored),
	/// M (15 %), Q (25 %) or H (30 %).
	/// </summary>
	internal sealed class ErrorCorrectionLevel
	{
		internal static readonly ErrorCorrectionLevel L = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.L);
		internal static readonly ErrorCorrectionLevel M = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.M);
		internal static readonly ErrorCorrectionLevel Q = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.Q);
		internal static readonly ErrorCorrectionLevel H = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.H);

		internal readonly ZXing.QrCode.Internal.ErrorCorrectionLevel Level;

		private ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel level)
		{
			Level = level;
		}
	}
}
