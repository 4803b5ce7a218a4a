/*
 * Sets up the state of an LZW decoder from image parameters. It stores the inputs and bounds the
 * predictor so that the array sizes derived from it stay positive. It then seeds the code arrays
 * and counters and calls Initialize.
 */
using Encoding.Tables;

namespace App.Forms
{
	internal partial class LzwDecoder
	{
		// image data
		private byte[] imageBytes;
		// width
		private int width;

		private bool isImageMask;
		private bool generatePixmap;
		private int predictor;
		private int colors;
		private bool bitsPerComponent;
		private bool subsample16to8;

		private bool predictorEnabled;
		private bool negativeWidth;
		private int pendingIndex;
		private int pendingOffset;
		private int rowIndex;

		private BitReader cBytesDataStream;
		private int outputIndex;
		private short[] pendingCodes;
		private int pendingCount;

		private short[] sortedCodes;
		private int sortedCount;
		private int sortedLimit;

		private int obsoleteIndex;

		internal LzwDecoder(byte[] imageBytes, int width, bool isImageMask, bool generatePixmap,
			int predictor, int colors, bool bitsPerComponent, bool subsample16to8)
		{
			this.imageBytes = imageBytes;
			this.width = width;
			this.isImageMask = isImageMask;
			this.generatePixmap = generatePixmap;
			this.predictor = predictor;
			// A predictor below 1, such as 0 or -5, becomes 1, so pendingCodes gets length 4 and
			// sortedCodes gets length 3.
			if (this.predictor < 1)
				this.predictor = 1;
			// This is reached only when predictor + 4 wraps past int.MaxValue in the default
			// unchecked context, which happens for a predictor of int.MaxValue - 3 or more.
			// Resetting it to 4 keeps predictor + 3 and predictor + 2 from overflowing into
			// negative array sizes.
			if (this.predictor + 4 <= 0)
				this.predictor = 4;
			this.colors = colors;
			this.bitsPerComponent = bitsPerComponent;
			this.subsample16to8 = subsample16to8;

			this.pendingCodes = new short[this.predictor + 3];
			this.sortedCodes = new short[this.predictor + 2];

			this.predictorEnabled = false;
			this.pendingIndex = 0;
			this.negativeWidth = this.width < 0;
			this.rowIndex = 0;
			this.sortedCodes[0] = 0;
			// sortedCodes starts as {0, predictor} with sortedCount 1, and pendingCodes[2] also
			// starts at predictor.
			this.sortedCodes[1] = this.pendingCodes[2] = (short)this.predictor;
			this.sortedCount = 1;
			this.obsoleteIndex = -1;
			this.cBytesDataStream = new BitReader();
			this.outputIndex = 0;

			// Initialize is called last, so it runs with every field and array above already set.
			Initialize();
		}
	}
}
