/*
 * Stream decoder that adds an integer table and hands its StreamDecoder to the base, which copies
 * its Huffman, arithmetic and MMR decoders.
 */
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Graphics;

namespace App.Util
{	
	class ContextDecoder:CanvasTextLayout.StreamDecoderBase
	{
       internal int[,] CodeTable;

		internal ContextDecoder(Annotations.StreamDecoder streamDecoder):base(streamDecoder)
		{
		}
	}
}
