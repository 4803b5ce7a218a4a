// Stand-in for the DevExpress RichEditDocumentServer (commercial, served by no registry): loads and saves a .docx with
// DocumentFormat.OpenXml, writes HTML itself and PDF with PdfPig. A .doc is read and written as the same OOXML package.
using System;
using System.IO;
using DevExpress.Office;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public class RichEditDocumentServer
    {
        private byte[] package;

        public Document Document { get; private set; } = new Document();

        public RichEditDocumentServerOptions Options { get; } = new RichEditDocumentServerOptions();

        public void LoadDocument(string fileName)
        {
            package = File.ReadAllBytes(fileName);
            Document = OpenXmlModel.Read(package);
        }

        public void SaveDocument(Stream stream, DocumentFormat format)
        {
            switch (format)
            {
                case DocumentFormat.OpenXml:
                case DocumentFormat.Doc:
                    OpenXmlModel.Write(package, Document, stream);
                    break;
                case DocumentFormat.Html:
                    TextExport.WriteHtml(Document, Options.Export.Html.EmbedImages, stream);
                    break;
                default:
                    throw new ArgumentException("Unsupported document format " + format);
            }
        }

        public void ExportToPdf(Stream stream, PdfExportOptions options)
        {
            // Only the title is read from the options here. DevExpress also applies
            // PdfACompatibility and ImageQuality when it writes the PDF.
            TextExport.WritePdf(Document, options.DocumentOptions.Title, stream);
        }
    }

    public class RichEditDocumentServerOptions
    {
        public ExportOptions Export { get; } = new ExportOptions();
    }

    public class ExportOptions
    {
        public HtmlExportOptions Html { get; } = new HtmlExportOptions();
    }

    public class HtmlExportOptions
    {
        public bool EmbedImages { get; set; }
    }
}
