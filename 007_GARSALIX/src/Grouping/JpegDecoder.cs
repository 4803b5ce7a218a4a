/*
 * Reads a JPEG stream's header. Read walks the marker segments from just after the start marker to
 * the first start-of-frame, setting Height, Width, ColorComponents and IsAdobeMarkerPresent.
 * PDFJpegImage reads these fields to choose its color space and decode array. The constructor
 * prepares tables and a clamping buffer, and Read uses none of them.
 */
using App.Util;
using Bits;
using ErrorCorrection;

namespace Grouping
{
	class JpegDecoder
	{
		private const int W1pW7 = 3406;
		private const int W1mW7 = 2276;
		private const int W2pW6 = 3784;
		private const int W2mW6 = 1567;
		private const int W3pW5 = 4017;
		private const int W3mW5 = 799;
		private const int H2r2 = 5793;  /* 2048*sqrt(2) */
		private const int H2r1b2 = 2896;  /* 2048*sqrt(2)/2 */
		private const int CrToR = 91881;
		private const int CbToG = -22553;
		private const int CrToG = -46802;
		private const int CbToB = 116130;
		private const int OutputOffset = 256;

		/// <summary>
		/// These stay 0 when Read finds no start-of-frame.
		/// </summary>
		internal int Height;
		internal int Width;
		internal int ColorComponents;
		internal bool IsAdobeMarkerPresent;


		private bool _SOFSeen;
		private bool _SOSSeen;
		private ComponentInfo[] _componentDescriptors = new ComponentInfo[4];
		private ScanState _scanContext = new ScanState();
		private int _markerType;
		private int _restartInterval;
		private short[][] _qTable = new short[4][];
		private HuffmanTable[] _dcHuffTable = new HuffmanTable[4];
		private HuffmanTable[] _acHuffTable = new HuffmanTable[4];
		private int[][][] _lacTable = new int[4][][];
		private int[][] _ldcTable = new int[4][];
		private int _nextbit;
		private bool _bitsLeft;
		private bool _gotFF;
		private int _nextfield;
		private int _ddpos, _ddheight;
		private int _bufpos, _bufleft;
		private int _icsp, _icspf;
		private int _qtused, _qtstrong, _qtwanted;
		private int col, row, comp;
		private int _mcuWidth, _mcuHeight;
		private int _mcusPerLine, _mcusPerColumn;
		private int _eobRun;
		private int _initialized;

		/// <summary>
		/// Clamp table: _outBuffer[256 + k] holds k limited to 0..255, for k from -256 to 511,
		/// which covers all 768 slots.
		/// </summary>
		int[] _outBuffer = new int[768];

		byte[] _jpegStream;
		int _colorXformA;
		/// <summary>
		/// Stores the stream and colorXformA as given; no parsing happens until Read.
		/// </summary>
		internal JpegDecoder(byte[] dctStream, int colorXformA)
		{

			_jpegStream = dctStream;
			_colorXformA = colorXformA;

			_SOFSeen = _SOSSeen = false;
			_nextbit = 0;
			_nextfield = 0;
			_ddpos = _ddheight = 0;
			_restartInterval = 0;
			_markerType = 0;
			_qtused = _qtstrong = _qtwanted = 0;

			_lacTable[0] = new int[32][];
			_lacTable[1] = new int[32][];
			_lacTable[2] = new int[32][];
			_lacTable[3] = new int[32][];
			_qTable[0] = new short[64];
			_qTable[1] = new short[64];
			_qTable[2] = new short[64];
			_qTable[3] = new short[64];
			_dcHuffTable[0] = new HuffmanTable();
			_dcHuffTable[1] = new HuffmanTable();
			_dcHuffTable[2] = new HuffmanTable();
			_dcHuffTable[3] = new HuffmanTable();
			_acHuffTable[0] = new HuffmanTable();
			_acHuffTable[1] = new HuffmanTable();
			_acHuffTable[2] = new HuffmanTable();
			_acHuffTable[3] = new HuffmanTable();

			for (int i = 0; i < 4; i++)
			{
				for (int k = 0; k < 32; k++)
					_lacTable[i][k] = null;
				_ldcTable[i] = null;
			}
			// _initialized is a per-instance field that starts at 0, so this fill runs for every
			// new decoder. Example: _outBuffer[251] is 0, _outBuffer[300] is 44 and
			// _outBuffer[556] is 255.
			if (_initialized == 0)
			{
				for (int k = -256; k < 0; k++)
					_outBuffer[256 + k] = (byte)0;
				for (int k = 0; k < 256; k++)
					_outBuffer[256 + k] = (byte)k;
				for (int k = 256; k < 512; k++)
					_outBuffer[256 + k] = (byte)255;
				_initialized = 1;
			}
		}

		/// <summary>
		/// Reads the markers up to the first start of frame: the size, the number of components
		/// and whether an Adobe (APP14) marker is present.
		/// </summary>
		internal void Read()
		{
			// Position 2 skips the two-byte start-of-image marker. The loop ends at the first byte
			// that is not 0xFF, or when fewer than four bytes remain.
			int pos = 2;
			while (pos + 4 <= _jpegStream.Length && _jpegStream[pos] == 0xFF)
			{
				int marker = _jpegStream[pos + 1];
				// Big-endian segment length, which counts its own two bytes but not the marker.
				int length = (_jpegStream[pos + 2] << 8) | _jpegStream[pos + 3];
				// Matches an APP14 segment whose identifier starts with Adobe; length >= 7 covers
				// the two length bytes plus the five identifier bytes.
				if (marker == 0xEE && length >= 7 && System.Text.Encoding.ASCII.GetString(_jpegStream, pos + 4, 5) == "Adobe")
					IsAdobeMarkerPresent = true;
				// SOF0 to SOF15, but not DHT (C4), JPG (C8) or DAC (CC).
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					// SOF layout after the length: one precision byte at pos + 4, then height,
					// width and the component count.
					Height = (_jpegStream[pos + 5] << 8) | _jpegStream[pos + 6];
					Width = (_jpegStream[pos + 7] << 8) | _jpegStream[pos + 8];
					ColorComponents = _jpegStream[pos + 9];
					_SOFSeen = true;
					return;
				}
				// Moves to the next marker. Example: a segment at pos 20 with length 16 puts the
				// next one at 20 + 2 + 16 = 38.
				pos += 2 + length;
			}
		}

		/// <summary>
		/// Entry n is the row-major index, in an 8x8 block, of the n-th coefficient in zigzag
		/// order.
		/// </summary>
		private static int[] zigzag = new int[]{ 0, 1, 8, 16, 9, 2, 3,
                        10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19,
                        26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7,
                        14, 21, 28, 35, 42, 49, 56, 57, 50, 43, 36,
                        29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52,
                        45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55,
                        62, 63 };
	}
}
