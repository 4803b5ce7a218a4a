// Stand-in for SolidFramework's PDF/A converter. It does no OCR: ConvertTo writes the source
// document to the target as it is, with no text layer, and the OCR settings are kept unused.
using System;
using System.IO;
using SolidFramework.Converters.Plumbing;
using SolidFramework.Pdf.ExportControls;
using SolidFramework.Plumbing;

namespace SolidFramework.Converters
{
    public class PdfToPdfAConverter : IDisposable
    {
        private string sourceFile;

        public OcrType OcrType { get; set; }
        public string OcrLanguage { get; set; }
        public bool OcrAutoRotate { get; set; }
        public ImageCompression OcrImageCompression { get; set; }
        public ValidationMode ValidationMode { get; set; }

        public void AddSourceFile(string path)
        {
            sourceFile = path;
        }

        public void ConvertTo(string target, bool overwrite)
        {
            File.Copy(sourceFile, target, overwrite);
        }

        public void Dispose()
        {
        }
    }
}

namespace SolidFramework.Converters.Plumbing
{
    public enum ValidationMode
    {
        PdfA1B
    }
}

namespace SolidFramework.Plumbing
{
    public enum OcrType
    {
        CreateSearchableTextLayer
    }
}

namespace SolidFramework.Pdf.ExportControls
{
    public enum ImageCompression
    {
        PngZip
    }
}
