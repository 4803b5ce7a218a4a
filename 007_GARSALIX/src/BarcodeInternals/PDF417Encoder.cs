using System.Collections.Generic;
using ZXing;
using GARSALIX.Components.PDFView4NET.Graphics.Barcodes;

namespace BarcodeInternals
{
	/// <summary>
	/// Encodes data as a PDF417 symbol of the given rows and columns (compaction, error
	/// correction, row indicators, start and stop patterns); the encoding itself is done by
	/// ZXing.Net. Each row comes back as its runs of bars and spaces, starting with a bar, or
	/// null when the data does not fit.
	/// </summary>
	internal static class PDF417Encoder
	{
		internal static byte[][] Encode(byte[] data, PDF417DataCompactionMode compactionMode, PDF417ErrorCorrectionLevel errorCorrectionLevel, int rows, int columns)
		{
			Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
			hints[EncodeHintType.MARGIN] = 0;
			hints[EncodeHintType.DISABLE_ECI] = true;
			hints[EncodeHintType.PDF417_ASPECT_RATIO] = ZXing.PDF417.Internal.PDF417AspectRatio.A1;
			hints[EncodeHintType.ERROR_CORRECTION] = (ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel)(int)errorCorrectionLevel;
			hints[EncodeHintType.PDF417_COMPACTION] = compactionMode == PDF417DataCompactionMode.Byte ? ZXing.PDF417.Internal.Compaction.BYTE :
				compactionMode == PDF417DataCompactionMode.Numeric ? ZXing.PDF417.Internal.Compaction.NUMERIC : ZXing.PDF417.Internal.Compaction.TEXT;
			hints[EncodeHintType.PDF417_DIMENSIONS] = new ZXing.PDF417.Internal.Dimensions(columns, columns, rows, rows);
			ZXing.Common.BitMatrix matrix;
			try
			{
				// A row is 17 * (columns + 4) + 1 modules; with this size and ratio 1 the matrix
				// holds one row of modules a barcode row, unscaled and unrotated.
				matrix = new ZXing.PDF417.PDF417Writer().encode(System.Text.Encoding.GetEncoding(28591).GetString(data ?? new byte[0]),
					BarcodeFormat.PDF_417, 17 * (columns + 4) + 1, rows, hints);
			}
			catch (WriterException)
			{
				return null;
			}
			byte[][] runs = new byte[matrix.Height][];
			for (int y = 0; y < matrix.Height; y++)
			{
				List<byte> row = new List<byte>();
				for (int x = 0; x < matrix.Width; x++)
				{
					if (x == 0 || matrix[x, y] != matrix[x - 1, y])
						row.Add(0);
					row[row.Count - 1]++;
				}
				runs[y] = row.ToArray();
			}
			return runs;
		}
	}
}
