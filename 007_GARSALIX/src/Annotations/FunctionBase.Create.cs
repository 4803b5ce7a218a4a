namespace Annotations
{
    using GARSALIX.Components.PDFEngine.PDFObjects;

    internal abstract partial class FunctionBase
    {
        /// <summary>
        /// Creates the function that a function dictionary or stream describes (/FunctionType 0
        /// sampled, 2 exponential, 4 PostScript calculator); null for any other object or type.
        /// </summary>
        internal static FunctionBase Create(PDFObject def)
        {
            PDFCosObject stream = def as PDFCosObject;
            PDFDictionary dict = stream != null ? stream.Dictionary : def as PDFDictionary;
            if (dict == null)
                return null;
            PDFArray range = dict.GetArray("/Range", null);
            double[] ranges = range != null ? range.ToDoubleArray() : null;
            byte[] data = stream != null ? StreamFilters.StreamDecoder.Decode(stream.StreamData, dict.GetString("/Filter", "")) : null;
            switch (dict.GetInt("/FunctionType", -1))
            {
                case 0:
                    // Encode defaults to [0 (Size0 - 1) 0 (Size1 - 1) ...] and Decode to Range.
                    int[] encode;
                    PDFArray encodeArray = dict.GetArray("/Encode", null);
                    if (encodeArray != null)
                        encode = encodeArray.ToIntArray();
                    else
                    {
                        int[] size = dict.GetArray("/Size", new PDFArray()).ToIntArray();
                        encode = new int[size.Length * 2];
                        for (int i = 0; i < size.Length; i++)
                            encode[2 * i + 1] = size[i] - 1;
                    }
                    PDFArray decode = dict.GetArray("/Decode", null);
                    return new ColorSpaceModels.SampledFunction(encode, dict.GetInt("/BitsPerSample", 8), ranges == null ? 0 : ranges.Length / 2,
                        decode != null ? decode.ToDoubleArray() : ranges, ranges, data);
                case 2:
                    PDFArray c0 = dict.GetArray("/C0", null);
                    PDFArray c1 = dict.GetArray("/C1", null);
                    return new App.Digest.ExponentialFunction(c0 != null ? c0.ToDoubleArray() : new double[] { 0 },
                        c1 != null ? c1.ToDoubleArray() : new double[] { 1 }, dict.GetInt("/N", 1));
                case 4:
                    return data != null ? new PostScriptFunction(data) : null;
            }
            return null;
        }
    }
}
