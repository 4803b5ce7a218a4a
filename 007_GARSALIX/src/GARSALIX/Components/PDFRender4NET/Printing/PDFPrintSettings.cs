using System;
using System.Drawing.Printing;
using System.Drawing;
using PageScaling = GARSALIX.Components.PDFView4NET.Printing.PageScaling;

namespace GARSALIX.Components.PDFRender4NET.Printing
{
    /// <summary>
    /// Print settings from PDF to printer
    /// </summary>
    public class PDFPrintSettings
    {
        double penAdjust;
        bool downscaleLargeImages;
        string printRanges;
        string documentName;
        PrinterSettings printerSettings;

        double bitmapPrintResolution;
        Color bitmapTransparentColor;

        PageScaling pageScaling;
        int rows;
        int columns;
        bool autoRotate;

        PaperSize paperSize;
        PaperSource paperSource;

        /// <summary>
        /// PDF2Printer print settings
        /// </summary>
        public PDFPrintSettings()
            : this(null)
        { }

        /// <summary>
        /// PDF2Printer print settings with printer settings
        /// </summary>
        /// <param name="printerSettings"></param>
        public PDFPrintSettings(PrinterSettings printerSettings)
        {
            // Defaults: fit to printer margins, one page per sheet in a 1 by 1 grid, with auto
            // rotation.
            pageScaling = PageScaling.FitToPrinterMargins;
            this.rows = 1;
            this.columns = 1;
            this.autoRotate = true;

            // May be null when the parameterless constructor is used.
            this.printerSettings = printerSettings;
            // Color.Empty means no colour is treated as transparent.
            this.bitmapTransparentColor = Color.Empty;
            // Zero leaves the bitmap print resolution unset.
            this.bitmapPrintResolution = 0;
            // Zero leaves stroke widths unchanged.
            this.penAdjust = 0;
        }

        /// <summary>
        /// Gets or sets the adjustment of stroke pen width
        /// </summary>
        public double PenAdjust
        {
            get { return this.penAdjust; }
            set { this.penAdjust = value; }
        }

        /// <summary>
        /// Gets or sets the value specifying whether resample larger images
        /// </summary>
        public bool DownscaleLargeImages
        {
            get
            {
                return this.downscaleLargeImages;
            }
            set
            {
                this.downscaleLargeImages = value;
            }
        }

        /// <summary>
        /// Gets or sets the print ranges
        /// </summary>
        public string PrintRanges
        {
            get
            {
                return this.printRanges;
            }
            set
            {
                this.printRanges = value;
            }
        }

        /// <summary>
        /// Gets or sets the document name passed to printer dialog
        /// </summary>
        public string DocumentName
        {
            get
            {
                return this.documentName;
            }
            set
            {
                this.documentName = value;
            }
        }

        /// <summary>
        /// Gets the printer settings of the printer
        /// </summary>
        public PrinterSettings PrinterSettings
        {
            get
            {
                return this.printerSettings;
            }
        }

        /// <summary>
        /// Gets or sets the bitmap print resolution
        /// </summary>
        public double BitmapPrintResolution
        {
            get
            {
                return bitmapPrintResolution;
            }
            set
            {
                bitmapPrintResolution = value;
            }
        }

        /// <summary>
        /// Gets or sets the bitmap transparent color
        /// </summary>
        public Color BitmapTransparentColor
        {
            get
            {
                return bitmapTransparentColor;
            }
            set
            {
                bitmapTransparentColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the PageScaling type
        /// </summary>
        public PageScaling PageScaling
        {
            get
            {
                return pageScaling;
            }
            set
            {
                pageScaling = value;
            }
        }

        /// <summary>
        /// Gets or sets the rows
        /// </summary>
        public int Rows
        {
            get
            {
                return rows;
            }
            set
            {
                // At least 1 row is needed to lay out pages on a sheet; 0 or a negative value
                // throws.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("Rows", value, "Rows cannot be less than 1");

                rows = value;
            }
        }

        /// <summary>
        /// Gets or sets the columns
        /// </summary>
        public int Columns
        {
            get
            {
                return columns;
            }
            set
            {
                // At least 1 column is needed, for the same reason as rows.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("Columns", value, "Columns cannot be less than 1");

                columns = value;
            }
        }

        /// <summary>
        /// Gets or sets the value specifying whether auto rotate the pdf page
        /// </summary>
        public bool AutoRotate
        {
            get
            {
                return autoRotate;
            }
            set
            {
                autoRotate = value;
            }
        }

        /// <summary>
        /// Gets or sets the PaperSize
        /// </summary>
        public PaperSize PaperSize
        {
            get
            {
                return paperSize;
            }
            set
            {
                paperSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the PaperSource
        /// </summary>
        public PaperSource PaperSource
        {
            get
            {
                return paperSource;
            }
            set
            {
                paperSource = value;
            }
        }
    }
}
