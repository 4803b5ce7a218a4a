using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace cyravik.PdfUtility
{
    /// <summary>
    /// Writes images into a PDF/A document with a page for each image frame (each frame of a TIFF,
    /// a JPEG), on PdfHelper's PDF4NET document saved page by page.
    /// </summary>
    internal class TifToPdf
    {
        # region " Variables "
        private string _targetFile;
        // false: each page takes its image's size at the image's resolution; true: each image is
        // fitted, keeping its aspect ratio, into the document's default page
        private bool _fitToPage;
        private FileStream _stream = null;
        private PDFDocument _document = null;
        #endregion

        internal TifToPdf( string targetFile, bool fitToPage )
        {
            _targetFile = targetFile;
            _fitToPage = fitToPage;
        }

        internal void StartPdfADocument()
        {
            _stream = new FileStream( _targetFile, FileMode.Create, FileAccess.Write );
            _document = new PDFDocument();
            _document.BeginSave( _stream, PDFDocumentSaveFormat.PDFA1b );
        }

        internal void AppendImage( string imageFile )
        {
            using( Bitmap bmp = new Bitmap( imageFile ) )
            {
                FrameDimension dimension = new FrameDimension( bmp.FrameDimensionsList[0] );
                int frames = bmp.GetFrameCount( dimension );
                for( int i = 0; i < frames; i++ )
                {
                    bmp.SelectActiveFrame( dimension, i );
                    PDFPage page = _document.AddPage();
                    if( !_fitToPage )
                    {
                        // 72 points to the inch; an image that names no resolution is taken
                        // at 96 dpi, as GDI+ reports it on Windows
                        page.Width = bmp.Width * 72.0 / ( bmp.HorizontalResolution > 0 ? bmp.HorizontalResolution : 96 );
                        page.Height = bmp.Height * 72.0 / ( bmp.VerticalResolution > 0 ? bmp.VerticalResolution : 96 );
                    }
                    page.Canvas.DrawImage( new PDFImage( bmp, i ), 0, 0, page.Width, page.Height, 0,
                        _fitToPage ? PDFKeepAspectRatio.KeepBoth : PDFKeepAspectRatio.KeepNone );
                    _document.SavePage( _document.Pages.Count - 1 );
                }
            }
        }

        internal void FinishPdfADocument()
        {
            _document.EndSave();
            _stream.Close();
        }
    }
}
