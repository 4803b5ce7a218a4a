/*
 * Base for decoders that share one StreamDecoder. The constructor that takes it copies the
 * StreamDecoder's Huffman, arithmetic and MMR decoder properties into protected fields, which
 * subclasses then use. The parameterless constructor leaves every decoder field null.
 */
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Graphics;

namespace CanvasTextLayout
{
    class StreamDecoderBase
    {
        /// <summary>
        /// Named integer constants for subclasses; each name spells out its value.
        /// </summary>
        internal const int ValueZero = 0;
        internal const int ValueFour = 4;
        internal const int ValueSix = 6;
        internal const int ValueSeven = 7;
        internal const int ValueSixteen = 16;
        internal const int ValueTwenty = 20;
        internal const int ValueTwentyTwo = 22;
        internal const int ValueTwentyThree = 23;
        internal const int ValueThirtySix = 36;
        internal const int ValueThirtyEight = 38;
        internal const int ValueThirtyNine = 39;
        internal const int ValueForty = 40;
        internal const int ValueFortyTwo = 42;
        internal const int ValueFortyThree = 43;
        internal const int ValueFortyEight = 48;
        internal const int ValueFortyNine = 49;
        internal const int ValueFifty = 50;
        internal const int ValueFiftyOne = 51;
        internal const int ValueFiftyTwo = 52;
        internal const int ValueFiftyThree = 53;
        internal const int ValueSixtyTwo = 62;
        internal const int ValueSeventy = 70;

        /// <summary>
        /// Neither constructor here sets this field, so it stays null unless a subclass assigns it.
        /// </summary>
        protected Layout.GenericRegionDecoder GenericDecoder;
        protected Cloning.HuffmanDecoder HuffmanDecoder;
        protected ByteGrids.BinaryArithmeticDecoder ArithmeticDecoder;
		protected Code16KSymbols.MMRDecoder MmrDecoder;
		protected Annotations.StreamDecoder StreamDecoder;
        

        internal StreamDecoderBase()
        {
        }

		/// <summary>
		/// The three decoders are read once, here, so later changes to the StreamDecoder's
		/// properties are not seen. A null argument throws NullReferenceException at the first
		/// property read.
		/// </summary>
		internal StreamDecoderBase(Annotations.StreamDecoder streamDecoder)
        {
			StreamDecoder = streamDecoder;
            HuffmanDecoder = StreamDecoder.HuffmanDecoder;
			ArithmeticDecoder = StreamDecoder.ArithmeticDecoder;
			MmrDecoder = StreamDecoder.MMRDecoder;
        }        

    }
}
