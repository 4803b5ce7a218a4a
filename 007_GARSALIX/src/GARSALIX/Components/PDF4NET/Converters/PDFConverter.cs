/*
 * Converts a multi-page TIFF into a PDF, with one page per image directory. The file-path
 * overloads open the files and pass the streams on. The stream overload starts an incremental
 * save, draws each directory onto a new page and saves that page before moving on, then closes the
 * reader and ends the save. Directories whose Compression is not -2 are drawn as stacked CCITT
 * strips, and the rest are drawn as one image decoded from the source stream.
 */
using System.IO;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace GARSALIX.Components.PDF4NET.Converters
{
    public class PDFConverter
    {
        private PDFConverter()
        {
        }

        public static void ConvertTiffToPDF(string sourceTiffFile, string destinationPdfFile)
        {
            PDFConverter.ConvertTiffToPDF(sourceTiffFile, destinationPdfFile, null);
        }

        public static void ConvertTiffToPDF(string sourceTiffFile, string destinationPdfFile, PDFConvertOptions options)
        {
            // The destination file is created or truncated, and both streams are disposed even if
            // the conversion throws.
            using (FileStream fileStream = new FileStream(sourceTiffFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (FileStream fileStream2 = new FileStream(destinationPdfFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    PDFConverter.ConvertTiffToPDF(fileStream, fileStream2, options);
                }
            }
        }

        public static void ConvertTiffToPDF(Stream sourceTiffStream, Stream destinationPdfStream)
        {
            PDFConverter.ConvertTiffToPDF(sourceTiffStream, destinationPdfStream, null);
        }

        public static void ConvertTiffToPDF(Stream sourceTiffStream, Stream destinationPdfStream, PDFConvertOptions options)
        {
            PDFDocument pdfDocument = new PDFDocument();
            // With null options, the document keeps its own page size.
            if (options != null)
            {
                pdfDocument.PageWidth = options.PageWidth;
                pdfDocument.PageHeight = options.PageHeight;
            }
            // This must come before any page is added, because each page is saved as soon as it is
            // drawn.
            pdfDocument.BeginSave(destinationPdfStream);
            Tiff.TiffReader tiffReader = new Tiff.TiffReader(sourceTiffStream);
            for (int i = 0; i < tiffReader.IFDEntries.Count; i++)
            {
                PDFPage page = pdfDocument.AddPage();
                if (tiffReader.IFDEntries[i].Compression != -2)
                {
                    byte[][] ccittStrips = tiffReader.ReadCcittStrips(tiffReader.IFDEntries[i]);
                    PDFConverter.DrawPage(page, tiffReader.IFDEntries[i], ccittStrips);
                }
                else
                {
                    PDFConverter.DrawPage(page, sourceTiffStream, i);
                }
                // Pages are saved by index, and that index matches the directory index i.
                pdfDocument.SavePage(i);
            }
            tiffReader.Close();
            pdfDocument.EndSave();
            destinationPdfStream.Flush();
        }

        private static void DrawPage(PDFPage page, ByteGrids.TiffDirectory ifdEntry, byte[][] ccittStrips)
        {
            double num = 0.0;
            for (int i = 0; i < ccittStrips.Length; i++)
            {
                PDFCcittImage pdfccittImage = new PDFCcittImage(ccittStrips[i]);
                // The directory's compression value is cast straight to the enum, so their numeric
                // values must line up.
                pdfccittImage.Compression = (PDFCcittFaxCompression)ifdEntry.Compression;
                // The image flag is set to the opposite of the directory's flag.
                pdfccittImage.BlackIs1 = !ifdEntry.BlackIs1;
                pdfccittImage.Width = ifdEntry.Width;
                // Every strip except the last is RowsPerStrip tall, and the last takes the rows
                // left over. For example, Height 100 and RowsPerStrip 30 with 4 strips gives 100 -
                // 3*30 = 10 rows.
                if (i != ccittStrips.Length - 1)
                {
                    pdfccittImage.Height = ifdEntry.RowsPerStrip;
                }
                else
                {
                    pdfccittImage.Height = ifdEntry.Height - (ccittStrips.Length - 1) * ifdEntry.RowsPerStrip;
                }
                // Scales the strip height to page units: on an 800-unit page, a 30-row strip of a
                // 100-row image gets 240. The num variable stacks the strips downward from 0.
                double num2 = page.Height * pdfccittImage.Height / ifdEntry.Height;
                page.Canvas.DrawImage(pdfccittImage, 0.0, num, page.Width, num2);
                num += num2;
            }
        }

        private static void DrawPage(PDFPage page, Stream sourceTiffStream, int pageNumber)
        {
            // The image is stretched to fill the whole page, and KeepNone drops its aspect ratio.
            page.Canvas.DrawImage(new PDFImage(sourceTiffStream, pageNumber), 0.0, 0.0, page.Width, page.Height, 0.0, PDFKeepAspectRatio.KeepNone);
        }
    }
}
