// Stand-in for SolidFramework's PDF document: reads the real pages with PdfPig.
using System;
using System.Collections.Generic;
using SolidFramework.Pdf.Plumbing;

namespace SolidFramework.Pdf
{
    public class PdfDocument : IDisposable
    {
        private readonly string path;
        private UglyToad.PdfPig.PdfDocument document;
        private List<PdfPage> pages;

        public PdfDocument(string path)
        {
            this.path = path;
        }

        public void Open()
        {
            document = UglyToad.PdfPig.PdfDocument.Open(path);
            pages = new List<PdfPage>();
            for (int i = 1; i <= document.NumberOfPages; i++)
                pages.Add(new PdfPage(document.GetPage(i)));
        }

        public IList<PdfPage> GetPages()
        {
            return pages;
        }

        public void Dispose()
        {
            if (document != null)
                document.Dispose();
            document = null;
        }
    }
}
