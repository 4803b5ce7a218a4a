// Stand-in for the DevExpress word-processing engine (commercial, served by no registry): the formats the DocumentWorker names.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        Undefined,
        // Read and written as the same OOXML package as OpenXml: this stand-in has no binary Word format.
        Doc,
        OpenXml,
        Html
    }
}
