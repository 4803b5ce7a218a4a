/*
 * Runs OCR on one source file and writes a searchable PDF/A-1b to the settings' output preview
 * path, returning an integer outcome code. Run chooses a branch from the file extension. A PDF is
 * converted only if its first page is a scanned image with no recognized text. A TIFF or JPEG is
 * first wrapped into a temporary PDF/A, which is then converted the same way. The result is 0
 * after a conversion, 1 for a PDF that needs no OCR, and 2 for an unsupported extension or any
 * exception.
 */
using System;
using System.IO;
using SolidFramework;
using SolidFramework.Pdf;
using SolidFramework.Converters;
using SolidFramework.Converters.Plumbing;
using SolidFramework.Pdf.ExportControls;
using SolidFramework.Pdf.Plumbing;
using SolidFramework.Imaging.Plumbing;
using SolidFramework.Plumbing;

namespace cyravik.OcrRunner
{
    internal class OcrRunnerWorker
    {
        # region " Variables "
        /// <summary>
        /// Supplies the source path that Run reads and the output path that each conversion writes
        /// to.
        /// </summary>
        private clsSettings _settings = null;
        #endregion

        # region " Constructor / Destructor "
        internal OcrRunnerWorker( clsSettings settings )
        {
            _settings = settings;
        }
        # endregion

        internal int Run()
        {
            FileInfo ofi = new FileInfo( _settings.SourceFile );
            // Normalizes the extension for comparison, so ".Tiff" becomes "TIFF"; a file with no
            // extension gives an empty string and ends at the final return 2.
            string ext = ofi.Extension.ToUpper().Trim( new char[]{'.'} );
            if( ext == "PDF" )
            {
                try
                {
                    // check if pdf starts with an scanned image
                    bool needsOcr = false;
                    using( PdfDocument doc = new PdfDocument( ofi.FullName ) )
                    {
                        doc.Open();
                        // Only the first page decides whether OCR is needed; later pages are never
                        // inspected.
                        if( doc.GetPages().Count > 0 )
                        {
                            PdfPage page = doc.GetPages()[0];
                            if( page.IsScanned )
                            {
                                SolidFramework.Imaging.Image si = page.GetScannedImage();
                                // A scanned page whose image statistics already report text is
                                // left alone, so Run returns 1.
                                if( !si.PageStatistics.HasFlag( PageStatistics.ContainsText ) )
                                    needsOcr = true;
                                si.Dispose();
                            }
                        }
                    }

                    if( needsOcr )
                    {
                        using( PdfToPdfAConverter x = new PdfToPdfAConverter() )
                        {
                            // Sets up German OCR that adds a text layer, with auto-rotation and
                            // PNG/Zip image compression, validated as PDF/A-1b; the image branch
                            // repeats these settings.
                            x.OcrType = OcrType.CreateSearchableTextLayer;
                            x.OcrLanguage = "de";
                            x.OcrAutoRotate = true;
                            x.OcrImageCompression = ImageCompression.PngZip;

                            x.ValidationMode = ValidationMode.PdfA1B;

                            // set source
                            x.AddSourceFile( ofi.FullName );
                            x.ConvertTo( _settings.OutputPreviewFile, true );
                        }
                        return 0;
                    }
                    else
                        return 1;
                }
                catch { return 2; }
            }
            else if( ext == "TIF" || ext == "TIFF" || ext == "JPG" || ext == "JPEG" )
            {
                // GetTempFileName creates an empty file on disk, which the finally block deletes
                // after both success and failure.
                string tempfile = Path.GetTempFileName();
                try
                {
                    cyravik.PdfUtility.TifToPdf tp = new cyravik.PdfUtility.TifToPdf( tempfile, false );
                    // The image is turned into a PDF/A in the temp file so it can go through the
                    // same PDF-to-PDF/A OCR conversion as the PDF branch.
                    tp.StartPdfADocument();
                    tp.AppendImage( ofi.FullName );
                    tp.FinishPdfADocument();

                    using( PdfToPdfAConverter x = new PdfToPdfAConverter() )
                    {
                        x.OcrType = OcrType.CreateSearchableTextLayer;
                        x.OcrLanguage = "de";
                        x.OcrAutoRotate = true;
                        x.OcrImageCompression = ImageCompression.PngZip;

                        x.ValidationMode = ValidationMode.PdfA1B;

                        // set source
                        x.AddSourceFile( tempfile );
                        x.ConvertTo( _settings.OutputPreviewFile, true );
                    }
                    // Image input returns 0 whenever no exception occurs; unlike the PDF branch,
                    // it is not checked for existing text.
                    return 0;
                }
                catch { return 2; }
                finally
                {
                    if( File.Exists( tempfile ) ) File.Delete( tempfile );
                }
            }
            else
                return 2;
        }
    }


}
