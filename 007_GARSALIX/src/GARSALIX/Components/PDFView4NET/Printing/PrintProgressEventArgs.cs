using System;
using System.Drawing;
using System.Drawing.Printing;
using GARSALIX.Components.PDFRender4NET;

namespace GARSALIX.Components.PDFView4NET.Printing
{
    /// <summary>
    ///     Represents the settings used for printing.
    /// </summary>
    public class PDFPrintSettings
    {
        /// <summary>
        /// PaperSize and PaperSource stay null unless set. Per their descriptions, null means no
        /// override. PrintRanges and DocumentName also start as null.
        /// </summary>
        private double m_PenAdjust;
        private bool m_DownscaleLargeImages;
        private string m_PrintRanges;
        private string m_DocumentName;
        private PrinterSettings m_PrinterSettings;
        private double m_BitmapPrintResolution;
        private Color m_BitmapTransparentColor;
        private PageScaling m_PageScaling;
        private int m_Rows;
        private int m_Columns;
        private bool m_AutoRotate;
        private PaperSize m_PaperSize;
        private PaperSource m_PaperSource;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PDFPrintSettings() : this(null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="printerSettings"></param>
        public PDFPrintSettings(PrinterSettings printerSettings)
            : base()
        {
            // Defaults are fit to printer margins, one row and one column, and automatic rotation.
            // The constructor writes the fields directly, bypassing the Rows and Columns range
            // checks.
            this.m_PageScaling = PageScaling.FitToPrinterMargins;
            this.m_Rows = 1;
            this.m_Columns = 1;
            this.m_AutoRotate = true;
            // This may be null when the parameterless constructor is used. PrinterSettings has no
            // setter, so this reference stays fixed for the object's lifetime.
            this.m_PrinterSettings = printerSettings;
            // Color.Empty marks "not set". It is not equal to black or to a transparent ARGB
            // color, so test with IsEmpty.
            this.m_BitmapTransparentColor = Color.Empty;
            this.m_BitmapPrintResolution = 0;
            this.m_PenAdjust = 0;
        }


        /// <summary>
        ///     Gets or sets the extra width by which to increase extremely 
        /// thin lines that would otherwise not be shown in print.
        /// </summary>
        public double PenAdjust
        {
            get
            {
                return m_PenAdjust;
            }
            set
            {
                m_PenAdjust = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether images larger than printing resolution
        /// are downscaled when printing.
        /// </summary>
        public bool DownscaleLargeImages
        {
            get
            {
                return m_DownscaleLargeImages;
            }
            set
            {
                m_DownscaleLargeImages = value;
            }
        }

        /// <summary>
        ///     Gets or sets a string specifying the pages to print.
        /// </summary>
        public string PrintRanges
        {
            get
            {
                return m_PrintRanges;
            }
            set
            {
                m_PrintRanges = value;
            }
        }

        /// <summary>
        ///     Gets or sets the document name.
        /// </summary>
        public string DocumentName
        {
            get
            {
                return m_DocumentName;
            }
            set
            {
                m_DocumentName = value;
            }
        }

        /// <summary>
        ///     Gets the Windows printer settings.
        /// </summary>
        public PrinterSettings PrinterSettings
        {
            get
            {
                return m_PrinterSettings;
            }
        }

        /// <summary>
        ///     Gets or sets the print resolution in DPI used to print PDF as bitmaps. If set to 0,
        /// preferable between  printer's minimum and maximum possible resolution will be used.
        /// </summary>
        public double BitmapPrintResolution
        {
            get
            {
                return m_BitmapPrintResolution;
            }
            set
            {
                m_BitmapPrintResolution = value;
            }
        }

        /// <summary>
        /// Starts as Color.Empty. Check IsEmpty to tell whether a color was assigned.
        /// </summary>
        public Color BitmapTransparentColor
        {
            get
            {
                return m_BitmapTransparentColor;
            }
            set
            {
                m_BitmapTransparentColor = value;
            }
        }


        /// <summary>
        ///     Returns scaling mode used for printing.
        /// </summary>
        public PageScaling PageScaling
        {
            get
            {
                return m_PageScaling;
            }
            set
            {
                m_PageScaling = value;
            }
        }

        /// <summary>
        ///     Gets or sets the number of PDF pages to print on a paper sheet.
        /// </summary>
        public int Rows
        {
            get
            {
                return m_Rows;
            }
            set
            {
                // Values below 1 throw, so the sheet grid always has at least one cell.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("Rows", value, "Rows cannot be less than 1");
                m_Rows = value;
            }
        }

        /// <summary>
        ///     Gets or sets the number of PDF pages to print horizontally on a paper sheet.
        /// </summary>
        public int Columns
        {
            get
            {
                return m_Columns;
            }
            set
            {
                // Same rule as Rows: 0 and negative values throw.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("Columns", value, "Columns cannot be less than 1");
                m_Columns = value;
            }
        }

        /// <summary>
        ///     Set or sets whether the paper orientation can be rotated automatically
        /// based on the PDF page orientation. If set to true (default), landscape pages will be
        /// printed in landscape orientation, and portrait pages in portrait, if set to false,
        /// the paper orientation settings in the PrinterSettings are used for all pages.
        /// </summary>
        public bool AutoRotate
        {
            get
            {
                return m_AutoRotate;
            }
            set
            {
                m_AutoRotate = value;
            }
        }

        /// <summary>
        ///     Overrides the dimensions of the page to be used with printer settings.
        /// If not set, the original size specified in the PDF file is used.
        /// </summary>
        public PaperSize PaperSize
        {
            get
            {
                return m_PaperSize;
            }
            set
            {
                m_PaperSize = value;
            }
        }

        /// <summary>
        ///     Overrides the print tray to select the paper from.
        /// </summary>
        public PaperSource PaperSource
        {
            get
            {
                return m_PaperSource;
            }
            set
            {
                m_PaperSource = value;
            }
        }

    }


    /// <summary>
    ///     Provides data for PrintProgressEvent.
    /// </summary>
    public class PrintProgressEventArgs : System.EventArgs
    {
        /// <summary>
        /// Cancel starts false and can be set by any handler. The page values have internal
        /// setters, so only this assembly can move them after construction.
        /// </summary>
        private bool m_Cancel;
        private int m_PageNumber;
        private int m_CurrentPage;
        private int m_PrintPageCount;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="currentPage">The current page index in the print task.</param>
        /// <param name="printPageCount">Total number of pages that will be printed.</param>
        public PrintProgressEventArgs(int pageNumber, int currentPage, int printPageCount)
            : base()
        {
            // PageNumber identifies the document page. CurrentPage counts positions within this
            // print task and can differ when print ranges or multiple pages per sheet apply.
            this.m_PageNumber = pageNumber;
            this.m_CurrentPage = currentPage;
            this.m_PrintPageCount = printPageCount;
            this.m_Cancel = false;
        }


        /// <summary>
        ///     Gets or sets whether to cancel printing.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return m_Cancel;
            }
            set
            {
                m_Cancel = value;
            }
        }

        /// <summary>
        ///     Gets the the page number being printed.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return m_PageNumber;
            }
            internal set
            {
                m_PageNumber = value;
            }
        }

        /// <summary>
        ///     Gets the current page index in the print task. This value depends on the page scaling
        /// setting and the specified print ranges.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return m_CurrentPage;
            }
            internal set
            {
                m_CurrentPage = value;
            }
        }

        /// <summary>
        ///     Gets the total number of PDF pages that should be printed in the current print task.
        /// </summary>
        public int PrintPageCount
        {
            get
            {
                return m_PrintPageCount;
            }
            internal set
            {
                m_PrintPageCount = value;
            }
        }

    }


}
