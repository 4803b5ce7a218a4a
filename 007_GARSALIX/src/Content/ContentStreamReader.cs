/*
 * Builds a content parser over a stream's bytes and resources, passing null as the third base
 * argument.
 */
using GARSALIX.Components.PDF4NET.Cos;
namespace Content
{
    internal class ContentStreamReader : ContentParserBase
    {
        bool _firstFlag;
        bool _secondFlag;
        bool _thirdFlag;
        public ContentStreamReader(byte[] contentStream, PDFDictionary resources)
            : base(contentStream, resources, null)
        {}
    }
}
