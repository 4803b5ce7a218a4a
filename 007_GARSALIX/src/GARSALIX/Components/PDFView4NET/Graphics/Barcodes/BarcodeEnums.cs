/*
 * Public enums for barcode settings: text placement, Data Matrix encoding and symbol size,
 * MicroPDF417 size, PDF417 compaction and error correction, and QR character set and error
 * correction.
 */
namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	public enum BarcodeTextLocation
	{
		None = 0,
		Above = 1,
		AboveEmbedded = 2,
		Below = 3,
		BelowEmbedded = 4
	}

	public enum DataMatrixEncoding
	{
		Auto = 0,
		ASCII = 1,
		Base256 = 2,
		Numeric = 3
	}

	public enum DataMatrixSymbolSize
	{
		/// <summary>
		/// Auto is -1 and lies outside the explicit sizes 0 to 29, so an unset value is Size10x10,
		/// not Auto. Square sizes take 0 to 23 and rectangular sizes take 24 to 29.
		/// </summary>
		Auto = -1,
		Size10x10 = 0,
		Size12x12 = 1,
		Size14x14 = 2,
		Size16x16 = 3,
		Size18x18 = 4,
		Size20x20 = 5,
		Size22x22 = 6,
		Size24x24 = 7,
		Size26x26 = 8,
		Size32x32 = 9,
		Size36x36 = 10,
		Size40x40 = 11,
		Size44x44 = 12,
		Size48x48 = 13,
		Size52x52 = 14,
		Size64x64 = 15,
		Size72x72 = 16,
		Size80x80 = 17,
		Size88x88 = 18,
		Size96x96 = 19,
		Size104x104 = 20,
		Size120x120 = 21,
		Size132x132 = 22,
		Size144x144 = 23,
		Size8x18 = 24,
		Size8x32 = 25,
		Size12x26 = 26,
		Size12x36 = 27,
		Size16x36 = 28,
		Size16x48 = 29
	}

	public enum MicroPDF417SymbolSize
	{
		/// <summary>
		/// As in DataMatrixSymbolSize, Auto is -1, so an unset value is Size11x1. Members are
		/// ordered by the second number in their names, 1 through 4.
		/// </summary>
		Auto = -1,
		Size11x1 = 0,
		Size14x1 = 1,
		Size17x1 = 2,
		Size20x1 = 3,
		Size24x1 = 4,
		Size28x1 = 5,
		Size8x2 = 6,
		Size11x2 = 7,
		Size14x2 = 8,
		Size17x2 = 9,
		Size20x2 = 10,
		Size23x2 = 11,
		Size26x2 = 12,
		Size6x3 = 13,
		Size8x3 = 14,
		Size10x3 = 15,
		Size12x3 = 16,
		Size15x3 = 17,
		Size20x3 = 18,
		Size26x3 = 19,
		Size32x3 = 20,
		Size38x3 = 21,
		Size44x3 = 22,
		Size4x4 = 23,
		Size6x4 = 24,
		Size8x4 = 25,
		Size10x4 = 26,
		Size12x4 = 27,
		Size15x4 = 28,
		Size20x4 = 29,
		Size26x4 = 30,
		Size32x4 = 31,
		Size38x4 = 32,
		Size44x4 = 33
	}

	public enum PDF417DataCompactionMode
	{
		Text = 0,
		Numeric = 1,
		Byte = 2
	}

	/// <summary>
	/// Each level's value equals the number in its name, 0 through 8.
	/// </summary>
	public enum PDF417ErrorCorrectionLevel
	{
		Level0 = 0,
		Level1 = 1,
		Level2 = 2,
		Level3 = 3,
		Level4 = 4,
		Level5 = 5,
		Level6 = 6,
		Level7 = 7,
		Level8 = 8
	}

	public enum QRCharacterSet
	{
		Cp437 = 0,
		ShiftJIS = 1,
		ISO8859_1 = 2,
		ISO8859_2 = 3,
		ISO8859_3 = 4,
		ISO8859_4 = 5,
		ISO8859_5 = 6,
		ISO8859_6 = 7,
		ISO8859_7 = 8,
		ISO8859_8 = 9,
		ISO8859_9 = 10
	}

	public enum QRErrorCorrectionLevel
	{
		L = 0,
		M = 1,
		Q = 2,
		H = 3
	}
}
