/*
 * Parses a content stream with its resources and starts an empty summary dictionary holding one
 * subdictionary per resource category.
 */
using GARSALIX.Components.PDF4NET.Cos;
using Content;
namespace ErrorCorrection
{
    internal class ResourceContentParser : ContentParserBase
    {
        PDFDictionary _resourceSummary;
        public ResourceContentParser(byte[] contentStream, PDFDictionary resources) :
            base(contentStream, resources, null)
        {
            // first generate resources gist
            _resourceSummary = new PDFDictionary();
            // Each key starts with '/', as PDFDictionary key validation requires, and each
            // category gets its own empty dictionary rather than a shared one.
            _resourceSummary["/XObject"] = new PDFDictionary();
            _resourceSummary["/Font"] = new PDFDictionary();
            _resourceSummary["/ColorSpace"] = new PDFDictionary();
            _resourceSummary["/ExtGState"] = new PDFDictionary();
            _resourceSummary["/Pattern"] = new PDFDictionary();
            _resourceSummary["/Shading"] = new PDFDictionary();
            _resourceSummary["/Properties"] = new PDFDictionary();
        }
    }
}
