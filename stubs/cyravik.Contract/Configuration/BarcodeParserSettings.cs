// Stand-in for the dms.net contract's barcode parser settings (stubs/cyravik.Contract): plain data classes and enums.
using System.Collections.Generic;

namespace cyravik.Contract.Configuration.AutoProfiler
{
    public class BarcodeParserSettings
    {
        public bool AutomaticRecognition { get; set; }
        public bool ConvertToPdf { get; set; }
        public bool RenderPdfPages { get; set; }
        public int ScanInterval { get; set; }
        public int ExpectedBarcodes { get; set; }
        public List<SingleBarcodeParserSettings> BarcodeParserList { get; set; }
    }

    public class SingleBarcodeParserSettings
    {
        public enum ScanDirection { FromTopLeftToBottomRight }
        public enum BarcodeType { CODE128 }

        public string Name { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string BarcodeFieldName { get; set; }
        public string Pattern { get; set; }
        public ScanDirection BarcodeScanDirection { get; set; }
        public BarcodeType RecognitionBarcodeType { get; set; }
    }
}
