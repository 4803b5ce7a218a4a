// Stand-in for the DevExpress printing options (commercial, served by no registry): only the members the DocumentWorker sets.
// PdfACompatibility and ImageQuality are kept but not applied: the PDF is written with PdfPig's standard fonts.
namespace DevExpress.XtraPrinting
{
    public enum PdfACompatibility { None, PdfA2b }

    public enum PdfJpegImageQuality { Default, High }

    public class PdfDocumentOptions
    {
        public string Title { get; set; }
    }

    public class PdfExportOptions
    {
        public PdfACompatibility PdfACompatibility { get; set; }
        public PdfJpegImageQuality ImageQuality { get; set; }
        public PdfDocumentOptions DocumentOptions { get; } = new PdfDocumentOptions();
    }
}
