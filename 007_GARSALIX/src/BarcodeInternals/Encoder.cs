using System.Collections.Generic;
using ZXing;

namespace BarcodeInternals
{
	/// <summary>
	/// Encodes text or bytes as a QR code of the given error correction level; the character set
	/// hint (Marker.SecondaryInstance) names the encoding of the text. The encoding itself is done
	/// by ZXing.Net.
	/// </summary>
	internal static class Encoder
	{
		internal static void Encode(string contents, ErrorCorrectionLevel level, IDictionary<Marker, object> hints, BitVector qrCode)
		{
			Dictionary<EncodeHintType, object> options = new Dictionary<EncodeHintType, object>();
			if (hints != null && hints.ContainsKey(Marker.SecondaryInstance))
				options[EncodeHintType.CHARACTER_SET] = hints[Marker.SecondaryInstance];
			ZXing.QrCode.Internal.QRCode code = ZXing.QrCode.Internal.Encoder.encode(contents, level.Level, options);
			ZXing.QrCode.Internal.ByteMatrix matrix = code.Matrix;
			qrCode.Matrix = new CellMatrix(matrix.Width, matrix.Height);
			sbyte[][] cells = qrCode.Matrix.Cells();
			for (int y = 0; y < matrix.Height; y++)
				for (int x = 0; x < matrix.Width; x++)
					cells[y][x] = (sbyte)matrix[x, y];
		}

		/// <summary>
		/// Bytes are encoded one character a byte (ISO-8859-1).
		/// </summary>
		internal static void Encode(byte[] bytes, ErrorCorrectionLevel level, IDictionary<Marker, object> hints, BitVector qrCode)
		{
			Dictionary<Marker, object> byteHints = hints != null ? new Dictionary<Marker, object>(hints) : new Dictionary<Marker, object>();
			byteHints[Marker.SecondaryInstance] = "ISO-8859-1";
			Encode(System.Text.Encoding.GetEncoding(28591).GetString(bytes), level, byteHints, qrCode);
		}
	}
}
