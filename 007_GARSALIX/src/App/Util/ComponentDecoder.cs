namespace App.Util
{
	internal class ComponentDecoder:Grouping.DecoderBase
	{
		private int parsedLayerLimit;
		
		private int decodedLayerLimit;
		
		/// <summary>The coding parameters </summary>
		internal PdfWriting.DecoderSpecification DecodingSpec;
		
		internal static readonly int DefaultDepth = 2;
		internal int MinResolution;
		
		internal static readonly int ZeroDepth = 0;
		internal Code16KSymbols.DataSource Source;
		internal int ComponentIndex;
		private readonly int[] componentOffsets;
		private readonly ErrorCorrection.BlockState[] blockStates;
		private readonly App.Digest.HeaderReader reader;
		private readonly System.Collections.Generic.Dictionary<int, bool[]> componentFlags = new System.Collections.Generic.Dictionary<int, bool[]>();
		
		/// <summary> Creates a decoder for the given source with the specifications
		/// given in the decoding parameters.
		/// 
		/// </summary>
		/// <param name="src">Where to get bits from.
		/// 
		/// </param>
		/// <param name="decSpec">housekeeping parameters
		/// 
		/// </param>
		internal ComponentDecoder(App.Digest.HeaderReader src, PdfWriting.DecoderSpecification decSpec)
		{
			// Source and reader hold the same object; reader keeps the HeaderReader type for
			// header access.
			this.Source = src;
			this.DecodingSpec = decSpec;
			// Read once here, so later changes to decSpec's resolution range are not seen.
			this.MinResolution = decSpec.ResolutionLevels.Min;
			this.reader = src;
			int ncomp = src.NumComps;
			// Both arrays get one slot per component in the header; component indices run from 0
			// to NumComps - 1.
			this.blockStates = new ErrorCorrection.BlockState[ncomp];
			this.componentOffsets = new int[ncomp];
		}
	}
}
