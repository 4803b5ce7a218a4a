/*
 * Converts a Windows metafile (WMF, EMF or EMF+) into drawing calls on a PDF form object's Canvas.
 * Init opens a GDI display device context and has GDI+ enumerate every record. EnumEmf copies each
 * record's payload into a byte array, and PlayEmfRecord sends it by record type to a handler. The
 * GDI handlers share state kept in fields: current position, pen, brush, font, colours, map mode,
 * the path being built and a table of created objects keyed by index. Records therefore only work
 * in file order: objects are created, then selected, then used. Most EMF coordinates go through
 * ConvertCoords into points, while EMF+ records scale by 72 over their own DPI and keep their
 * objects in a separate table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using Annotations;
using PDFHatchType = GARSALIX.Components.PDFView4NET.Graphics.PDFHatchType;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
    /// <summary>
    /// Represents the PDF form object which is defined by the original
    /// WMF(windows metafile) or EMF(enhanced windows metafile) files.
    /// </summary>
    public class PDFMetafile : PDFFormXObject
    {
        /// <summary>
        /// Passed to SetGraphicsMode on emfDC in Init before any record is played.
        /// </summary>
        private const int GM_ADVANCED = 2;

        /// <summary>
        /// Map modes that ConvertCoords checks for; any other value of mapMode falls through to
        /// scaling by 72 over the metafile DPI.
        /// </summary>
        private const int MM_HIMETRIC = 3;
        private const int MM_TWIPS = 6;

        /// <summary>
        /// Text alignment flags that UpdateAlignMode adds together; TA_LEFT and TA_TOP are both
        /// zero, so a plain 0 selects top-left.
        /// </summary>
        private const int TA_LEFT = 0;
        private const int TA_TOP = 0;
        private const int TA_RIGHT = 2;
        private const int TA_CENTER = 6;
        private const int TA_BOTTOM = 8;
        private const int TA_BASELINE = 24;

        private MemoryStream recordstream = new MemoryStream();

        /// <summary>
        /// Shared by GDI fonts from GetFontFromName, with keys of a name plus three True/False
        /// words, and by EMF+ fonts from EmfFont, with keys of a family plus style words. Init
        /// creates a private dictionary when the constructor got null.
        /// </summary>
        private Dictionary<string, PDFFontBase> fontCache;
        private bool useUnicodeFonts;

        /// <summary>
        /// Current drawing position for LineTo, PolylineTo, PolyBezierTo and ArcTo. WMF handlers
        /// keep it in logical units; EMF handlers keep it in converted points.
        /// </summary>
        private PDFPoint curPos = new PDFPoint();
        /// <summary>
        /// Width of the most recent GDI pen record; UpdateBounds pads each tracked coordinate by
        /// about half of it.
        /// </summary>
        private float lineWidth;
        /// <summary>
        /// Attributes of the latest pen and brush records. EMF records also register full pen and
        /// brush objects in gdiObjects, while WMF pen and brush records only update these fields.
        /// </summary>
        private PDFRgbColor penColor = new PDFRgbColor(0, 0, 0);
        private PDFDashStyle dashStyle;
        private PDFLineCap lineCap;
        private PDFLineJoin lineJoin;
        private PDFRgbColor brushColor = new PDFRgbColor(255, 255, 255);
        private CanvasTextLayout.BrushStyle brushStyle;
        private PDFHatchType hatchStyle;
        /// <summary>
        /// Background colour and mode, read by the text handlers to paint opaque boxes and by
        /// EmfCreateBrushIndirect for the hatch background.
        /// </summary>
        private PDFRgbColor bkColor = new PDFRgbColor(255, 255, 255);
        private Filters.BackgroundMode bkMode = Filters.BackgroundMode.Opaque;
        private PDFRgbColor textColor = new PDFRgbColor(0, 0, 0);
        /// <summary>
        /// Font last returned by GetFontFromName. The WMF text handlers draw with it, whereas the
        /// EMF text handlers draw with selectedFont.
        /// </summary>
        private PDFFontBase font;
        /// <summary>
        /// Orientation from the latest font record, taken as tenths of a degree divided by ten,
        /// e.g. 900 becomes 90.
        /// </summary>
        private float fontOrientation;
        /// <summary>
        /// Fill rule passed to DrawPolyPolygon; set by both WMF and EMF poly-fill-mode records by
        /// casting the raw number.
        /// </summary>
        private PDFFillMode fillMode = PDFFillMode.EvenOdd;
        private PDFTextAlign textAlign = PDFTextAlign.TopLeft;
        /// <summary>
        /// Set by EmfSetMapMode; EmfSaveDC and EmfRestoreDC keep a single saved copy in
        /// savedMapMode.
        /// </summary>
        private int mapMode = 1;
        private int savedMapMode = 1;

        /// <summary>
        /// Bounding box of coordinates seen by UpdateBounds. It starts inverted, so the first call
        /// replaces both the minimum and the maximum.
        /// </summary>
        private int minX = 999999;
        private int minY = 999999;
        private int maxX = -999999;
        private int maxY = -999999;

        /// <summary>
        /// Not null between EmfBeginPath and the stroke, fill or clip record that consumes it.
        /// While it is set, the EMF shape handlers add to it instead of drawing on the Canvas.
        /// </summary>
        private PDFPath curPath;
        /// <summary>
        /// Current selection, set by EmfSelectObject and EmfCreateStockObject; any of these may be
        /// null, and the drawing handlers pass them on as they are.
        /// </summary>
        private PDFPen curPen;
        private PDFBrush curBrush;
        private PDFFontBase selectedFont;

        /// <summary>
        /// Pens, brushes and fonts created by EMF records and by WMF font records, keyed by object
        /// index in invariant-culture text, e.g. index 3 is stored under "3". Deleted slots hold
        /// null rather than being removed.
        /// </summary>
        private Hashtable gdiObjects = new Hashtable();

        /// <summary>
        /// Window and viewport mapping state read by ApplyTransform. The extents start at 1, so the
        /// scale is 1 and nothing is divided by zero before an extent record arrives.
        /// </summary>
        private PointF windowOrigin = new PointF(0, 0);
        private PointF viewportOrigin = new PointF(0, 0);
        private SizeF windowExt = new SizeF(1, 1);
        private SizeF viewportExt = new SizeF(1, 1);
        /// <summary>
        /// Copy of emfDC's world transform taken before ApplyTransform first replaces it;
        /// transformSaved tells whether that copy is current.
        /// </summary>
        private XFORM savedTransform = new XFORM();
        private bool transformSaved;

        /// <summary>
        /// EMF+ objects, keyed by the low byte of the defining record's flags in invariant-culture
        /// text; drawing records refer back to them by that byte.
        /// </summary>
        private Hashtable emfPlusObjects = new Hashtable();
        /// <summary>
        /// DPI that every EMF+ coordinate is divided by after being multiplied by 72. It is 96
        /// until EmfHeader sets 72, after which the conversion leaves values unchanged.
        /// </summary>
        private float emfPlusDpiX = 96;
        private float emfPlusDpiY = 96;

        /// <summary>
        /// GDI device context created in Init and deleted when enumeration ends; the transform
        /// handlers call into it only while records are being played.
        /// </summary>
        private IntPtr emfDC = IntPtr.Zero;
        /// <summary>
        /// Divisor used in ConvertCoords and in Init's size calculation; Init chooses it from the
        /// metafile header.
        /// </summary>
        private PointF emfImgDPI = new PointF(96, 96);

        /// <summary>
        /// GDI entry points used on emfDC to keep its graphics mode and world transform in step
        /// with the mapping and transform records.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateDC(
            string lpszDriver,
            string lpszDevice,
            string lpszOutput,
            IntPtr lpInitData
            );

        [DllImport("gdi32.dll")]
        private static extern int DeleteDC(
            IntPtr hdc
            );

        [DllImport("gdi32.dll")]
        private static extern int SetGraphicsMode(
            IntPtr hdc,
            int iMode
            );

        [DllImport("gdi32.dll")]
        private static extern bool LPtoDP(
            IntPtr hdc,
            ref Point lpPoints,
            int nCount
            );

        [DllImport("gdi32.dll")]
        private static extern bool SetWindowExtEx(
            IntPtr hdc,
            int nXExtent,
            int nYExtent,
            IntPtr lpSize
            );

        [DllImport("gdi32.dll")]
        private static extern bool SetViewportExtEx(
            IntPtr hdc,
            int nXExtent,
            int nYExtent,
            IntPtr lpSize
            );

        [DllImport("gdi32.dll")]
        private static extern bool SetWindowOrgEx(
            IntPtr hdc,
            int X,
            int Y,
            IntPtr lpPoint
            );

        [DllImport("gdi32.dll")]
        private static extern bool SetViewportOrgEx(
            IntPtr hdc,
            int X,
            int Y,
            IntPtr lpPoint
            );

        [DllImport("gdi32.dll")]
        private static extern bool ScaleWindowExtEx(
            IntPtr hdc,
            int Xnum,
            int Xdenom,
            int Ynum,
            int Ydenom,
            IntPtr lpSize
            );

        [DllImport("gdi32.dll")]
        private static extern bool ScaleViewportExtEx(
            IntPtr hdc,
            int Xnum,
            int Xdenom,
            int Ynum,
            int Ydenom,
            IntPtr lpSize
            );

        /// <summary>
        /// Fills the given XFORM with the DC's current world transform; ApplyTransform and
        /// EmfModifyWorldTransform use it to snapshot into savedTransform.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool GetWorldTransform(
            IntPtr hdc,
            [MarshalAs(UnmanagedType.LPStruct)]XFORM xForm
            );

        [DllImport("gdi32.dll")]
        private static extern bool SetWorldTransform(
            IntPtr hdc,
            [MarshalAs(UnmanagedType.LPStruct)]XFORM xForm
            );

        [DllImport("gdi32.dll")]
        private static extern bool ModifyWorldTransform(
            IntPtr hdc,
            [MarshalAs(UnmanagedType.LPStruct)]XFORM xForm,
            Interpreting.WorldTransformMode iMode
            );

        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject(
            IntPtr hdc,
            IntPtr hgdiobj
            );

        [DllImport("gdi32.dll")]
        private static extern int DeleteObject(
            IntPtr hgdiObj
            );

        [DllImport("gdi32.dll")]
        private static extern int GetObjectType(
            IntPtr hgdiobj
            );

        [DllImport("gdi32.dll", EntryPoint = "GetObjectType")]
        private static extern IntPtr GetStockObject(
            int fnObject
            );

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName">The FileName of the windows metafile(WMF/EMF).</param>
        public PDFMetafile(string fileName)
            : this(fileName, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName">The FileName of the windows metafile(WMF/EMF).</param>
        /// <param name="useUnicodeFonts">Indicates whether embed unicode fonts.</param>
        public PDFMetafile(string fileName, bool useUnicodeFonts)
            : this(fileName, useUnicodeFonts, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName">The FileName of the windows metafile(WMF/EMF).</param>
        /// <param name="useUnicodeFonts">Indicates whether embed unicode fonts.</param>
        /// <param name="fontCache">A cache used to cache the fonts while drawing the metafile, pass in 
        /// <code>null</code> to disable caching.</param>
        public PDFMetafile(string fileName, bool useUnicodeFonts, Dictionary<string, PDFFontBase> fontCache)
        {
            // Width and Height are set here from the metafile's own units; Init later replaces
            // them with sizes in points.
            this.fileName = fileName;
            this.stream = null;
            // The Metafile opened from the file lives only for Init and is disposed afterwards;
            // only the file name is kept.
            Metafile mf = new Metafile(fileName);
            this.Width = mf.Width;
            this.Height = mf.Height;
            this.useUnicodeFonts = useUnicodeFonts;
            this.fontCache = fontCache;
            this.Init(mf);
            mf.Dispose();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">A Stream that contains a windows metafile (WMF/EMF).</param>
        public PDFMetafile(Stream stream)
            : this(stream, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">A Stream that contains a windows metafile (WMF/EMF).</param>
        /// <param name="useUnicodeFonts">Indicates whether embed unicode fonts.</param>
        public PDFMetafile(Stream stream, bool useUnicodeFonts)
            : this(stream, useUnicodeFonts, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">A Stream that contains a windows metafile (WMF/EMF).</param>
        /// <param name="useUnicodeFonts">Indicates whether embed unicode fonts.</param>
        /// <param name="fontCache">A cache used to cache the fonts while drawing the metafile, pass in 
        /// <code>null</code> to disable caching.</param>
        public PDFMetafile(Stream stream, bool useUnicodeFonts, Dictionary<string, PDFFontBase> fontCache)
        {
            // The caller's stream is kept in Stream. The temporary Metafile built on it is
            // disposed once Init has enumerated it.
            this.stream = stream;
            this.fileName = "";
            Metafile mf = new Metafile(stream);
            this.Width = mf.Width;
            this.Height = mf.Height;
            this.useUnicodeFonts = useUnicodeFonts;
            this.fontCache = fontCache;
            this.Init(mf);
            mf.Dispose();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="metafile">A Metafile object.</param>
        public PDFMetafile(Metafile metafile)
            : this(metafile, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="metafile">A Metafile object.</param>
        /// <param name="useUnicodeFonts">Indicates whether embed unicode fonts.</param>
        public PDFMetafile(Metafile metafile, bool useUnicodeFonts)
            : this(metafile, useUnicodeFonts, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="metafile">A Metafile object.</param>
        /// <param name="useUnicodeFonts">Indicates whether embed unicode fonts.</param>
        /// <param name="fontCache">A cache used to cache the fonts while drawing the metafile, pass in 
        /// <code>null</code> to disable caching.</param>
        public PDFMetafile(Metafile metafile, bool useUnicodeFonts, Dictionary<string, PDFFontBase> fontCache)
        {
            // The caller's Metafile is used for enumeration but not disposed here; the caller
            // still owns it.
            this.Width = metafile.Width;
            this.Height = metafile.Height;
            this.useUnicodeFonts = useUnicodeFonts;
            this.fontCache = fontCache;
            this.Init(metafile);
        }

        /// <summary>
        /// Gets/Sets the FileName of the windows metafile(WMF/EMF)
        /// </summary>
        internal string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        /// Gets Sets the Stream that contains a windows metafile.
        /// </summary>
        internal Stream Stream
        {
            get { return this.stream; }
            set { this.stream = value; }
        }

        /// <summary>
        /// Empty when built from a stream and null when built from a Metafile object.
        /// </summary>
        private string fileName = null;

        private Stream stream = null;

        /// <summary>
        /// Initializes the PDFMetafile from a Metafile object.
        /// </summary>
        /// <param name="mf">The Metafile used to initializes this PDFMetafile</param>
        internal void Init(Metafile mf)
        {
            // A per-instance cache is made when none was supplied, so GetFontFromName and EmfFont
            // always have a dictionary to look up.
            if (fontCache == null)
                fontCache = new Dictionary<string, PDFFontBase>();

            // EMF+ content uses 72 as its DPI, so the default branch of ConvertCoords leaves its
            // device values unchanged; WMF and plain EMF use the metafile's recorded resolution.
            if (mf.GetMetafileHeader().IsEmfPlus())
            {
                // EMF+
                emfImgDPI.X = 72;
                emfImgDPI.Y = 72;
            }
            else
            {
                // WMF or non-dual-mode EMF
                emfImgDPI.X = mf.HorizontalResolution;
                emfImgDPI.Y = mf.VerticalResolution;
            }

            // Size in points: e.g. a metafile 800 units wide at 96 DPI gives 800 * 72 / 96 = 600;
            // with the EMF+ value of 72 the number stays 800.
            this.Width = mf.Width * 72 / emfImgDPI.X;
            this.Height = mf.Height * 72 / emfImgDPI.Y;

            // Init device context
            emfDC = PDFMetafile.CreateDC("DISPLAY", null, null, IntPtr.Zero);

            // Set graphics mode to advanced.
            // This is needed to support world transforms etc.
            PDFMetafile.SetGraphicsMode(emfDC, GM_ADVANCED);

            // Draw metafile
            Bitmap bmp = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // The 1x1 bitmap only supplies a Graphics to enumerate against. EnumEmf converts each
            // record itself and never plays it back, so nothing is drawn into the bitmap.
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);

            // EnumEmf is called once per record, in file order, during EnumerateMetafile; all
            // shared field state builds up across those calls.
            System.Drawing.Graphics.EnumerateMetafileProc epmlp = new System.Drawing.Graphics.EnumerateMetafileProc(this.EnumEmf);

            // The destination point is only a placeholder for the enumeration; handlers take
            // positions from the record data.
            g.EnumerateMetafile(mf, new Point(0, 0), epmlp);

            // Bitmap and Graphics are released once enumeration returns. emfDC is deleted only
            // after that, because ApplyTransform and the world-transform handlers use it during
            // the callbacks.
            bmp.Dispose();
            g.Dispose();

            // Release device context
            PDFMetafile.DeleteDC(emfDC);
        }

        /// <summary>
        /// Turns one logical coordinate pair into points according to mapMode. Twips and hundredths
        /// of a millimetre get fixed factors and a flipped y axis; every other mode divides by
        /// emfImgDPI. Pen widths and font heights also pass through here by converting a point or a
        /// pair of points.
        /// </summary>
        private System.Drawing.PointF ConvertCoords(float x, float y)
        {
            System.Drawing.PointF p = new PointF(x, y);
            Point.Truncate(p);	// probably not needed

            // Two different ways depending on the map mode
            if (mapMode == MM_TWIPS)
            {
                // Twips: 1440 per inch, so dividing by 20 gives points, e.g. (1440, 720) becomes
                // (72, -36); y is negated because this mode's y axis grows upward.
                p.X = ((float)p.X / 20.0f);
                p.Y = ((float)-p.Y / 20.0f);
            }
            else if (mapMode == MM_HIMETRIC)
            {
                // hundredths of a millimetre to points
                p.X = ((float)p.X * 0.028346457f);
                // 2540 hundredths of a millimetre (one inch) times 0.028346457 is about 72 points;
                // y is negated as in the twips case.
                p.Y = ((float)-p.Y * 0.028346457f);
            }
            else
            {
                // Device-unit case: scales by 72 over the DPI, e.g. 96 at 96 DPI becomes 72, and y
                // keeps its sign. For EMF+ files the DPI is 72, so the values pass through
                // unchanged.
                p.X = ((float)p.X * 72 / emfImgDPI.X);
                p.Y = ((float)p.Y * 72 / emfImgDPI.Y);
            }

            return p;
        }

        /// <summary>
        /// Rebuilds emfDC's world transform from the window and viewport origins and extents after
        /// any of them changes, so the DC maps logical to device units the way the records
        /// describe.
        /// </summary>
        private void ApplyTransform()
        {
            // The DC's transform is copied only before the first replacement;
            // EmfModifyWorldTransform restores that copy and clears the flag.
            if (!transformSaved)
                PDFMetafile.GetWorldTransform(emfDC, savedTransform);

            Matrix mtx = new Matrix(1, 0, 0, 1, 0, 0);

            // Scale is viewport extent over window extent on each axis, e.g. 500 / 1000 = 0.5.
            mtx.Scale(viewportExt.Width / windowExt.Width, viewportExt.Height / windowExt.Height);

            PointF delta = new PointF(0, 0);
            // Offset in window units, e.g. viewport origin 100, window extent 1000, viewport
            // extent 500 and window origin 0 give 100 * 1000 / 500 - 0 = 200.
            delta.X = viewportOrigin.X * windowExt.Width / viewportExt.Width - windowOrigin.X;
            delta.Y = viewportOrigin.Y * windowExt.Height / viewportExt.Height - windowOrigin.Y;
            // Matrix.Translate prepends by default, so a logical x becomes (x + delta.X) * scale,
            // which equals (x - windowOrigin.X) * scale + viewportOrigin.X. With the numbers
            // above, x = 0 maps to 100.
            mtx.Translate(delta.X, delta.Y);

            XFORM newXform = new XFORM(mtx.Elements);
            // SetWorldTransform replaces the DC transform, so any transform set by an EMF
            // world-transform record is overwritten by this mapping.
            PDFMetafile.SetWorldTransform(emfDC, newXform);

            // Marks savedTransform as holding the transform from before the mapping took over.
            transformSaved = true;
        }

        /// <summary>
        /// Widens the tracked bounding box to include a point plus a pen margin of (int)(lineWidth
        /// / 2) + 1. E.g. with lineWidth 3 the margin is 2, so a first point at x = 10 sets minX to
        /// 8 and maxX to 12.
        /// </summary>
        private void UpdateBounds(int x, int y)
        {
            if (x < minX)
            {
                minX = x;
                minX -= (int)(lineWidth / 2) + 1;
            }

            if (x > maxX)
            {
                maxX = x;
                maxX += (int)(lineWidth / 2) + 1;
            }

            if (y < minY)
            {
                minY = y;
                minY -= (int)(lineWidth / 2) + 1;
            }

            if (y > maxY)
            {
                maxY = y;
                maxY += (int)(lineWidth / 2) + 1;
            }
        }

        /// <summary>
        /// Callback given to EnumerateMetafile. It copies the unmanaged payload into a managed
        /// array so the handlers can index plain bytes; records without a payload arrive as null.
        /// </summary>
        bool EnumEmf(EmfPlusRecordType recordType, int flags, int dataSize, IntPtr dataPtr, PlayRecordCallback callbackData)
        {
            byte[] data = null;

            if (dataPtr != IntPtr.Zero)
            {
                data = new byte[dataSize];
                Marshal.Copy(dataPtr, data, 0, data.Length);
            }

            // PlayEmfRecord returns true in every case, so enumeration goes on through every
            // record.
            return PlayEmfRecord(recordType, flags, data);
        }

        /// <summary>
        /// Sends one record to its handler by type; types without a case are skipped. Offsets
        /// stored inside records count from 8 bytes before data[0], which is why several handlers
        /// subtract 8 from them.
        /// </summary>
        private bool PlayEmfRecord(EmfPlusRecordType recordType, int flags, byte[] data)
        {
            try
            {

                switch (recordType)
                {

                    // WMF records
                    case EmfPlusRecordType.WmfSetPolyFillMode:
                        // WMF mode values are 16-bit words cast straight to PDFFillMode, so both
                        // enums must use the same numbering.
                        fillMode = (PDFFillMode)Sentinel.GetUInt16(data, 0);
                        break;

                    case EmfPlusRecordType.WmfSetBkMode:
                        bkMode = (Filters.BackgroundMode)Sentinel.GetUInt16(data, 0);
                        break;

                    case EmfPlusRecordType.WmfSetBkColor:
                        // The first three bytes of the colour value are taken in order as red,
                        // green and blue.
                        bkColor = new PDFRgbColor(data[0], data[1], data[2]);
                        break;

                    case EmfPlusRecordType.WmfSetTextColor:
                        textColor = new PDFRgbColor(data[0], data[1], data[2]);
                        break;

                    case EmfPlusRecordType.WmfSetTextAlign:
                        // The alignment word goes through UpdateAlignMode; combinations it does
                        // not list leave textAlign as it was.
                        UpdateAlignMode(Sentinel.GetUInt16(data, 0));
                        break;

                    case EmfPlusRecordType.WmfCreatePenIndirect:
                        // WMF pen and brush records only update the attribute fields. The WMF font
                        // record goes through GetFontFromName, which also registers the font under
                        // index 0.
                        WmfCreatePenIndirect(data);
                        break;

                    case EmfPlusRecordType.WmfCreateBrushIndirect:
                        WmfCreateBrushIndirect(data);
                        break;

                    case EmfPlusRecordType.WmfCreateFontIndirect:
                        WmfCreateFontIndirect(data);
                        break;

                    case EmfPlusRecordType.WmfMoveTo:
                        // WMF drawing records work in raw logical units and move curPos and the
                        // bounds directly.
                        WmfMoveTo(data);
                        break;

                    case EmfPlusRecordType.WmfLineTo:
                        WmfLineTo(data);
                        break;

                    case EmfPlusRecordType.WmfPolyline:
                        WmfPolyline(data);
                        break;

                    case EmfPlusRecordType.WmfRectangle:
                        WmfRectangle(data);
                        break;

                    case EmfPlusRecordType.WmfEllipse:
                        WmfEllipse(data);
                        break;

                    case EmfPlusRecordType.WmfPolygon:
                        WmfPolygon(data);
                        break;

                    case EmfPlusRecordType.WmfTextOut:
                        WmfTextOut(data);
                        break;

                    case EmfPlusRecordType.WmfArc:
                        WmfArc(data);
                        break;

                    case EmfPlusRecordType.WmfPie:
                        WmfPie(data);
                        break;

                    case EmfPlusRecordType.WmfChord:
                        WmfChord(data);
                        break;

                    case EmfPlusRecordType.WmfPolyPolygon:
                        WmfPolyPolygon(data);
                        break;

                    case EmfPlusRecordType.WmfExtTextOut:
                        WmfExtTextOut(data);
                        break;

                    // Control records
                    case EmfPlusRecordType.EmfSetMapMode:
                        // EMF map modes are 32-bit; ConvertCoords reacts to the twips and
                        // hundredths-of-a-millimetre values and treats all others as device units.
                        mapMode = Sentinel.GetUInt32(data, 0);
                        break;

                    case EmfPlusRecordType.EmfSetWindowOrgEx:
                        // Each window or viewport record updates one origin or extent field and
                        // rebuilds emfDC's transform through ApplyTransform.
                        EmfSetWindowOrgEx(data);
                        break;

                    case EmfPlusRecordType.EmfSetViewportOrgEx:
                        EmfSetViewportOrgEx(data);
                        break;

                    case EmfPlusRecordType.EmfSetWindowExtEx:
                        EmfSetWindowExtEx(data);
                        break;

                    case EmfPlusRecordType.EmfSetViewportExtEx:
                        EmfSetViewportExtEx(data);
                        break;

                    case EmfPlusRecordType.EmfScaleWindowExtEx:
                        EmfScaleWindowExtEx(data);
                        break;

                    case EmfPlusRecordType.EmfScaleViewportExtEx:
                        EmfScaleViewportExtEx(data);
                        break;

                    case EmfPlusRecordType.EmfSelectObject:
                        // Selection and deletion use the object index at the start of the record;
                        // the high bit marks stock objects.
                        EmfSelectObject(data);
                        break;

                    case EmfPlusRecordType.EmfDeleteObject:
                        EmfDeleteObject(data);
                        break;

                    case EmfPlusRecordType.EmfSetPolyFillMode:
                        // Same as the WMF fill-mode record, but read as a 32-bit value.
                        fillMode = (PDFFillMode)Sentinel.GetUInt32(data, 0);
                        break;

                    case EmfPlusRecordType.EmfSetBkMode:
                        bkMode = (Filters.BackgroundMode)Sentinel.GetUInt32(data, 0);
                        break;

                    case EmfPlusRecordType.EmfSetBkColor:
                        bkColor = new PDFRgbColor(data[0], data[1], data[2]);
                        break;

                    case EmfPlusRecordType.EmfSetTextColor:
                        textColor = new PDFRgbColor(data[0], data[1], data[2]);
                        break;

                    case EmfPlusRecordType.EmfSetTextAlign:
                        // EMF alignment is read as 32 bits and goes through the same mapping as
                        // the WMF record.
                        UpdateAlignMode(Sentinel.GetUInt32(data, 0));
                        break;

                    case EmfPlusRecordType.EmfExtCreatePen:
                        // EMF pen, brush and font records build objects and store them in
                        // gdiObjects under the record's index; drawing uses them only after
                        // EmfSelectObject picks them.
                        EmfExtCreatePen(data);
                        break;

                    case EmfPlusRecordType.EmfCreatePen:
                        EmfCreatePen(data);
                        break;

                    case EmfPlusRecordType.EmfCreateBrushIndirect:
                        EmfCreateBrushIndirect(data);
                        break;

                    case EmfPlusRecordType.EmfExtCreateFontIndirect:
                        EmfExtCreateFontIndirect(data);
                        break;

                    // Drawing records
                    case EmfPlusRecordType.EmfRectangle:
                        // Shape handlers either draw at once with the current pen and brush or,
                        // when EmfBeginPath has created curPath, add to that path.
                        EmfRectangle(data);
                        break;

                    case EmfPlusRecordType.EmfRoundRect:
                        EmfRoundRect(data);
                        break;

                    case EmfPlusRecordType.EmfSetPixelV:
                        EmfSetPixelV(data);
                        break;

                    case EmfPlusRecordType.EmfMoveToEx:
                        EmfMoveToEx(data);
                        break;

                    case EmfPlusRecordType.EmfLineTo:
                        EmfLineTo(data);
                        break;

                    case EmfPlusRecordType.EmfPolyline:
                        EmfPolyline(data);
                        break;

                    case EmfPlusRecordType.EmfPolyline16:
                        EmfPolyline16(data);
                        break;

                    case EmfPlusRecordType.EmfPolyPolyline:
                        EmfPolyPolyline(data);
                        break;

                    case EmfPlusRecordType.EmfPolyPolyline16:
                        EmfPolyPolyline16(data);
                        break;

                    case EmfPlusRecordType.EmfPolyLineTo:
                        EmfPolylineTo(data);
                        break;

                    case EmfPlusRecordType.EmfPolylineTo16:
                        EmfPolylineTo16(data);
                        break;

                    case EmfPlusRecordType.EmfEllipse:
                        EmfEllipse(data);
                        break;

                    case EmfPlusRecordType.EmfAngleArc:
                        EmfAngleArc(data);
                        break;

                    case EmfPlusRecordType.EmfArcTo:
                        EmfArcTo(data);
                        break;

                    case EmfPlusRecordType.EmfRoundArc:
                        EmfArc(data);
                        // This arc record type is handled by EmfArc, which draws the arc and moves
                        // curPos to the end radial point.
                        break;

                    case EmfPlusRecordType.EmfPie:
                        EmfPie(data);
                        break;

                    case EmfPlusRecordType.EmfChord:
                        EmfChord(data);
                        break;

                    case EmfPlusRecordType.EmfPolyBezier:
                        EmfPolyBezier(data);
                        break;

                    case EmfPlusRecordType.EmfPolyBezier16:
                        EmfPolyBezier16(data);
                        break;

                    case EmfPlusRecordType.EmfPolyBezierTo:
                        EmfPolyBezierTo(data);
                        break;

                    case EmfPlusRecordType.EmfPolyBezierTo16:
                        EmfPolyBezierTo16(data);
                        break;

                    case EmfPlusRecordType.EmfPolygon:
                        EmfPolygon(data);
                        break;

                    case EmfPlusRecordType.EmfPolygon16:
                        EmfPolygon16(data);
                        break;

                    case EmfPlusRecordType.EmfPolyPolygon:
                        EmfPolyPolygon(data);
                        break;

                    case EmfPlusRecordType.EmfPolyPolygon16:
                        EmfPolyPolygon16(data);
                        break;

                    case EmfPlusRecordType.EmfExtTextOutA:
                        // The ANSI, wide and small text records decode their strings differently,
                        // but all draw with selectedFont.
                        EmfExtTextOutA(data);
                        break;

                    case EmfPlusRecordType.EmfExtTextOutW:
                        EmfExtTextOutW(data);
                        break;

                    case EmfPlusRecordType.EmfSmallTextOut:
                        EmfSmallTextOut(data);
                        break;

                    case EmfPlusRecordType.EmfBeginPath:
                        // Path records: BeginPath creates curPath, and the stroke, fill and
                        // clip-path records consume it and reset it to null.
                        EmfBeginPath();
                        break;

                    case EmfPlusRecordType.EmfCloseFigure:
                        EmfCloseFigure();
                        break;

                    case EmfPlusRecordType.EmfEndPath:
                        EmfEndPath();
                        break;

                    case EmfPlusRecordType.EmfStrokePath:
                        EmfStrokePath();
                        break;

                    case EmfPlusRecordType.EmfFillPath:
                        EmfFillPath();
                        break;

                    case EmfPlusRecordType.EmfStrokeAndFillPath:
                        EmfStrokeAndFillPath();
                        break;

                    case EmfPlusRecordType.EmfSelectClipPath:
                        EmfSelectClipPath();
                        break;

                    case EmfPlusRecordType.EmfSaveDC:
                        // DC save and restore map to the Canvas graphic-state stack plus a
                        // one-slot copy of the map mode.
                        EmfSaveDC();
                        break;

                    case EmfPlusRecordType.EmfRestoreDC:
                        EmfRestoreDC();
                        break;

                    case EmfPlusRecordType.EmfModifyWorldTransform:
                        // EMF world-transform records act on emfDC, not on the Canvas.
                        EmfModifyWorldTransform(data);
                        break;

                    case EmfPlusRecordType.EmfSetWorldTransform:
                        EmfSetWorldTransform(data);
                        break;

                    case EmfPlusRecordType.EmfStretchDIBits:
                        // Bitmap records decode the embedded bitmap through GetRgbData, or fill
                        // the destination with the current brush when the record carries no
                        // bitmap.
                        EmfStretchDIBits(data);
                        break;

                    case EmfPlusRecordType.EmfBitBlt:
                        EmfBitBlt(data);
                        break;

                    case EmfPlusRecordType.EmfStretchBlt:
                        EmfStretchBlt(data);
                        break;

                    // EMF+ records
                    case EmfPlusRecordType.Header:
                        // The EMF+ header only switches the EMF+ DPI to 72, so later EMF+
                        // coordinates are used as points unchanged.
                        EmfHeader(flags, data);
                        break;

                    case EmfPlusRecordType.Object:
                        // EMF+ object records define brushes, pens, paths, regions, images, fonts
                        // and string formats in emfPlusObjects; the drawing records below look
                        // them up by the low byte of their flags.
                        EmfObject(flags, data);
                        break;

                    case EmfPlusRecordType.SetClipRegion:
                        EmfSetClipRegion(flags, data);
                        break;

                    case EmfPlusRecordType.SetClipPath:
                        // Clip paths share the region handler, because both look up a PDFPath
                        // stored by an object record.
                        EmfSetClipRegion(flags, data);
                        break;

                    case EmfPlusRecordType.SetClipRect:
                        EmfSetClipRect(flags, data);
                        break;

                    case EmfPlusRecordType.ResetClip:
                        EmfResetClip(flags, data);
                        break;

                    case EmfPlusRecordType.SetWorldTransform:
                        // EMF+ transform records change the Canvas matrix directly instead of
                        // emfDC.
                        EmfSetWorldTransform(flags, data);
                        break;

                    case EmfPlusRecordType.TranslateWorldTransform:
                        EmfTranslateWorldTransform(flags, data);
                        break;

                    case EmfPlusRecordType.ScaleWorldTransform:
                        EmfScaleWorldTransform(flags, data);
                        break;

                    case EmfPlusRecordType.RotateWorldTransform:
                        EmfRotateWorldTransform(flags, data);
                        break;

                    case EmfPlusRecordType.ResetWorldTransform:
                        EmfResetWorldTransform(flags, data);
                        break;

                    case EmfPlusRecordType.DrawLines:
                        // EMF+ drawing records read their pen, brush, font or image from
                        // emfPlusObjects and their coordinates from the payload, scaled by 72 over
                        // emfPlusDpiX or emfPlusDpiY.
                        EmfDrawLines(flags, data);
                        break;

                    case EmfPlusRecordType.DrawArc:
                        EmfDrawArc(flags, data);
                        break;

                    case EmfPlusRecordType.DrawBeziers:
                        EmfDrawBeziers(flags, data);
                        break;

                    case EmfPlusRecordType.DrawEllipse:
                        EmfDrawEllipse(flags, data);
                        break;

                    case EmfPlusRecordType.FillEllipse:
                        EmfFillEllipse(flags, data);
                        break;

                    case EmfPlusRecordType.DrawPath:
                        EmfDraWPath(flags, data);
                        break;

                    case EmfPlusRecordType.FillPath:
                        EmfFillPath(flags, data);
                        break;

                    case EmfPlusRecordType.FillPie:
                        EmfFillPie(flags, data);
                        break;

                    case EmfPlusRecordType.DrawPie:
                        EmfDrawPie(flags, data);
                        break;

                    case EmfPlusRecordType.FillPolygon:
                        EmfFillPolygon(flags, data);
                        break;

                    case EmfPlusRecordType.FillRects:
                        EmfFillRects(flags, data);
                        break;

                    case EmfPlusRecordType.DrawRects:
                        EmfDrawRects(flags, data);
                        break;

                    case EmfPlusRecordType.DrawString:
                        EmfDrawString(flags, data);
                        break;

                    case EmfPlusRecordType.DrawDriverString:
                        EmfDrawDriverString(flags, data);
                        break;

                    case EmfPlusRecordType.DrawImage:
                        EmfDrawImage(flags, data);
                        break;

                    case EmfPlusRecordType.DrawImagePoints:
                        EmfDrawImagePoints(flags, data);
                        break;

                    case EmfPlusRecordType.BeginContainer:
                        EmfBeginContainer(flags, data);
                        break;

                    case EmfPlusRecordType.EndContainer:
                        EmfEndContainer(flags, data);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception from a handler, such as reading past the end of a short record, is
                // written to the console and swallowed, so the remaining records still play.
                System.Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
            }

            return true;
        }

        private void EmfCreateStockObject(Viewing.StockObject stockObject)
        {
            switch (stockObject)
            {
                case Viewing.StockObject.WHITE_BRUSH:
                    // Stock brushes are new solid grey-scale brushes; each selection creates a
                    // fresh object.
                    curBrush = new PDFBrush(new PDFRgbColor(255, 255, 255));
                    return;

                case Viewing.StockObject.LTGRAY_BRUSH:
                    curBrush = new PDFBrush(new PDFRgbColor(192, 192, 192));
                    return;

                case Viewing.StockObject.GRAY_BRUSH:
                    curBrush = new PDFBrush(new PDFRgbColor(128, 128, 128));
                    return;

                case Viewing.StockObject.DKGRAY_BRUSH:
                    curBrush = new PDFBrush(new PDFRgbColor(64, 64, 64));
                    return;

                case Viewing.StockObject.BLACK_BRUSH:
                    curBrush = new PDFBrush(new PDFRgbColor(0, 0, 0));
                    return;

                case Viewing.StockObject.NULL_BRUSH:
                    curBrush = null;
                    return;

                case Viewing.StockObject.WHITE_PEN:
                    // Stock pens are 1 unit wide with default dash, cap and join settings.
                    curPen = new PDFPen(new PDFRgbColor(255, 255, 255), 1);
                    return;

                case Viewing.StockObject.BLACK_PEN:
                    curPen = new PDFPen(new PDFRgbColor(0, 0, 0), 1);
                    return;

                case Viewing.StockObject.NULL_PEN:
                    curPen = null;
                    return;

                case Viewing.StockObject.OEM_FIXED_FONT:
                    // Stock fonts are requested at size 10, regular, with no rotation; the result
                    // becomes selectedFont and also updates the font field.
                    selectedFont = GetFontFromName(-1, "Courier", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.ANSI_FIXED_FONT:
                    selectedFont = GetFontFromName(-1, "Courier", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.ANSI_VAR_FONT:
                    selectedFont = GetFontFromName(-1, "Arial", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.SYSTEM_FONT:
                    selectedFont = GetFontFromName(-1, "Tahoma", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.DEVICE_DEFAULT_FONT:
                    selectedFont = GetFontFromName(-1, "MS Sans Serif", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.SYSTEM_FIXED_FONT:
                    selectedFont = GetFontFromName(-1, "Courier", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.DEFAULT_GUI_FONT:
                    selectedFont = GetFontFromName(-1, "Tahoma", false, false, false, 10, 0);
                    return;

                case Viewing.StockObject.DC_BRUSH:
                    // DC_BRUSH and DC_PEN are given white here.
                    curBrush = new PDFBrush(new PDFRgbColor(255, 255, 255));
                    return;

                case Viewing.StockObject.DC_PEN:
                    curPen = new PDFPen(new PDFRgbColor(255, 255, 255), 1);
                    return;
            }
        }

        /// <summary>
        /// Accessors used by every GDI drawing handler; they return the current selection as it is,
        /// which may be null.
        /// </summary>
        private PDFPen GetCurrentPen()
        {
            return curPen;
        }

        private PDFBrush GetCurrentBrush()
        {
            return curBrush;
        }

        /// <summary>
        /// Returns the angle in degrees of a point seen from a centre. It is measured from the
        /// positive x axis and counts positive toward smaller y, for use as start and sweep angles.
        /// E.g. centre (0,0): point (10,0) gives 0, (-10,0) gives 180 and (0,10) gives -90.
        /// </summary>
        private float CalculateAngle(float xCenter, float yCenter, float xDot, float yDot)
        {
            // Cosine of the angle between the x axis and the vector from centre to point; a point
            // equal to the centre divides zero by zero and gives NaN.
            double angleCos = (xDot - xCenter) / Math.Sqrt((xDot - xCenter) * (xDot - xCenter) + (yDot - yCenter) * (yDot - yCenter));

            float angle = (float)Math.Acos(angleCos);
            float angleDegree = (float)((angle / Math.PI) * 180);

            // Acos only yields 0 to 180, so points with larger y are mirrored to negative angles:
            // (0,10) around (0,0) gives 90 from Acos and then -90.
            if (yDot > yCenter)
                angleDegree = -angleDegree;

            return angleDegree;
        }

        /// <summary>
        /// Reads a WMF pen: style word at 0, width at 2 and colour bytes at 6 to 8. Styles above 4
        /// fall back to dash style 0, and style 5 gives width 0. Only the pen fields change; curPen
        /// stays as it was.
        /// </summary>
        private void WmfCreatePenIndirect(byte[] data)
        {
            int style = Sentinel.GetUInt16(data, 0);
            dashStyle = (PDFDashStyle)(style <= 4 ? style : 0);

            // PS_NULL has no width
            lineWidth = (style == 5) ? 0 : Sentinel.GetUInt16(data, 2);

            penColor = new PDFRgbColor(data[6], data[7], data[8]);

            // WMF pens always get flat caps and miter joins here.
            lineCap = PDFLineCap.Flat;
            lineJoin = PDFLineJoin.Miter;
        }

        /// <summary>
        /// Reads a WMF brush: style at 0, colour at 2 to 4 and, for hatched brushes, the hatch
        /// index at 6. A null-style brush clears brushColor. Like the pen record, it changes fields
        /// only, not curBrush.
        /// </summary>
        private void WmfCreateBrushIndirect(byte[] data)
        {
            brushStyle = (CanvasTextLayout.BrushStyle)Sentinel.GetUInt16(data, 0);

            brushColor = new PDFRgbColor(data[2], data[3], data[4]);

            if (brushStyle == CanvasTextLayout.BrushStyle.BS_HATCHED)
            {
                hatchStyle = (PDFHatchType)Sentinel.GetUInt16(data, 6);
            }

            if (brushStyle == CanvasTextLayout.BrushStyle.BS_NULL)
            {
                brushColor = null;
            }
        }

        /// <summary>
        /// Parses a 16-bit WMF font record and hands name, style flags, size and orientation to
        /// GetFontFromName with index 0. That sets the font field used by the WMF text handlers.
        /// </summary>
        private void WmfCreateFontIndirect(byte[] data)
        {
            int index = 0;

            // The height's magnitude is used directly as the font size, with no map-mode
            // conversion.
            float height = Math.Abs(Sentinel.GetUInt16(data, index));
            // Stepping 4 bytes from the height skips the width word, so the value read next sits
            // at offset 4 and is used as the orientation.
            index += 4;

            fontOrientation = Sentinel.GetUInt16(data, index) / 10;
            // Another 4-byte step lands on the weight word at offset 8.
            index += 4;

            // Weights of 600 and above count as bold.
            bool bold = Sentinel.GetUInt16(data, index) >= 600;
            index += 2;

            bool italic = data[index] != 0;
            index++;

            bool underline = data[index] != 0;
            index++;

            // strike out, charset, precisions, quality, pitch and family
            index += 6;

            // The face name is read up to the first zero byte, 32 bytes or the end of the record,
            // whichever comes first. It is then decoded as windows-1252 and lowercased for the
            // substring tests in GetFontFromName.
            byte[] buf = new byte[32];
            int length = 0;

            do
            {
                buf[length] = data[index + length];

                if (buf[length] == 0)
                {
                    break;
                }

                length++;

            } while ((length < buf.Length) &&
                    ((length + index) < data.Length));

            string fontName = System.Text.Encoding.GetEncoding("windows-1252").GetString(buf, 0, length).ToLower();

            // The return value is not needed: GetFontFromName has already set the font field and
            // stored the font in gdiObjects under "0".
            GetFontFromName(0, fontName, bold, italic, underline, height, fontOrientation);
        }

        /// <summary>
        /// Returns a font for a GDI font request, reusing fontCache where it can. It also sets the
        /// font field and, unless fontIndex is -1, stores the result in gdiObjects. Without unicode
        /// fonts, common names map to the standard PDF faces; everything else loads an installed
        /// font through System.Drawing.
        /// </summary>
        private PDFFontBase GetFontFromName(int fontIndex, string fontName, bool bold, bool italic, bool underline, float size, float orientation)
        {
            // Key of name plus three flags, e.g. "arialTrueFalseFalse". Size and orientation are
            // not part of the key, so they are checked against the cached entry below.
            string key = fontName + bold.ToString() + italic.ToString() + underline.ToString();

            if (fontCache.ContainsKey(key))
            {
                font = fontCache[key];

                // A TrueType entry is copied into a new TrueTypeFont when the size or orientation
                // differs; a matching entry is returned as it is.
                if (font is TrueTypeFont)
                {
                    TrueTypeFont trueTypeFont = (TrueTypeFont)font;
                    if (trueTypeFont.Size != size || ((PDFFontBase)trueTypeFont).Orientation != orientation)
                    {
                        font = new TrueTypeFont(trueTypeFont, size);
                        font.Orientation = orientation;
                    }
                }
                else if (font.Size != size || font.Bold != bold || font.Italic != italic || font.Underline != underline || font.Orientation != orientation)
                {
                    // A standard font is copied when any attribute differs, then resized and
                    // rotated.
                    font = new PDFFont(font as PDFFont);
                    font.Size = size;
                    font.Orientation = orientation;
                }

                // When no copy was made, these assignments change the cached instance itself.
                font.Bold = bold;
                font.Italic = italic;
                font.Underline = underline;

                // Stock fonts pass -1 and so are never stored in gdiObjects.
                if (fontIndex != -1)
                    gdiObjects[fontIndex.ToString(CultureInfo.InvariantCulture)] = font;

                return font;
            }

            bool found = false;

            // Names are matched by substring in sequence, and a later match replaces an earlier
            // one, e.g. "times new roman" matches both "times" and "roman" and ends as
            // Times-Roman.
            if (!useUnicodeFonts)
            {
                if (fontName.IndexOf("courier") != -1 || fontName.IndexOf("fixedsys") != -1 || fontName.IndexOf("terminal") != -1)
                {
                    font = new PDFFont(PDFFontFace.Courier, size);
                    font.Orientation = orientation;
                    found = true;
                }

                if (fontName.IndexOf("arial") != -1 || fontName.IndexOf("helvetica") != -1 || fontName.IndexOf("system") != -1 || fontName.IndexOf("ms sans serif") != -1)
                {
                    font = new PDFFont(PDFFontFace.Helvetica, size);
                    // "arial black" is drawn as bold Helvetica; the local bold flag is also set so
                    // the attribute block below keeps it.
                    if (fontName.IndexOf("arial black") != -1)
                    {
                        bold = true;
                        font.Bold = true;
                    }
                    font.Orientation = orientation;
                    found = true;
                }

                if (fontName.IndexOf("times") != -1 || fontName.IndexOf("ms serif") != -1 || fontName.IndexOf("roman") != -1)
                {
                    font = new PDFFont(PDFFontFace.TimesRoman, size);
                    font.Orientation = orientation;
                    found = true;
                }

                if (fontName.IndexOf("symbol") != -1)
                {
                    font = new PDFFont(PDFFontFace.Symbol, size);
                    font.Orientation = orientation;
                    found = true;
                }

                if (font != null)
                {
                    font.Bold = bold;
                    font.Italic = italic;
                    font.Underline = underline;
                }
            }

            // Names that matched no standard face, and every name when useUnicodeFonts is set,
            // load an installed font through System.Drawing with the requested style and wrap it
            // in a TrueTypeFont.
            if (!found)
            {
                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                if (bold)
                    style |= System.Drawing.FontStyle.Bold;
                if (italic)
                    style |= System.Drawing.FontStyle.Italic;
                if (underline)
                    style |= System.Drawing.FontStyle.Underline;

                System.Drawing.Font systemFont = new System.Drawing.Font(fontName, size, style);
                font = new TrueTypeFont(systemFont, true, useUnicodeFonts);
                font.Orientation = orientation;
            }

            // New fonts from either branch are cached under the key, so later requests for the
            // same name and style take the cached path.
            fontCache[key] = font;

            if (fontIndex != -1)
                gdiObjects[fontIndex.ToString(CultureInfo.InvariantCulture)] = font;

            return font;
        }

        /// <summary>
        /// WMF stores parameters in reverse order, so y is read before x. Coordinates stay in
        /// logical units, since WMF handlers never call ConvertCoords.
        /// </summary>
        private void WmfMoveTo(byte[] data)
        {
            curPos.Y = Sentinel.GetUInt16(data, 0);
            curPos.X = Sentinel.GetUInt16(data, 2);

            UpdateBounds((int)curPos.X, (int)curPos.Y);
        }

        /// <summary>
        /// Draws from curPos to the new point with curPen, then makes that point the current
        /// position and extends the bounds.
        /// </summary>
        private void WmfLineTo(byte[] data)
        {
            int y = Sentinel.GetUInt16(data, 0);
            int x = Sentinel.GetUInt16(data, 2);

            PDFPen pen = GetCurrentPen();
            Canvas.DrawLine(pen, curPos.X, curPos.Y, x, y);

            curPos.Y = y;
            curPos.X = x;

            UpdateBounds(x, y);
        }

        /// <summary>
        /// The four words come in reverse order: bottom, right, top, left. The rectangle is drawn
        /// with the current pen and brush, and both corners extend the bounds.
        /// </summary>
        private void WmfRectangle(byte[] data)
        {
            int bottom = Sentinel.GetUInt16(data, 0);
            int right = Sentinel.GetUInt16(data, 2);
            int top = Sentinel.GetUInt16(data, 4);
            int left = Sentinel.GetUInt16(data, 6);

            PDFPen pen = GetCurrentPen();
            PDFBrush brush = GetCurrentBrush();
            Canvas.DrawRectangle(pen, brush, left, top, right - left, bottom - top, 0);

            UpdateBounds(left, top);
            UpdateBounds(right, bottom);
        }

        /// <summary>
        /// Same reverse-order box as WmfRectangle; the ellipse fills that box.
        /// </summary>
        private void WmfEllipse(byte[] data)
        {
            int bottom = Sentinel.GetUInt16(data, 0);
            int right = Sentinel.GetUInt16(data, 2);
            int top = Sentinel.GetUInt16(data, 4);
            int left = Sentinel.GetUInt16(data, 6);

            PDFPen pen = GetCurrentPen();
            PDFBrush brush = GetCurrentBrush();
            Canvas.DrawEllipse(pen, brush, left, top, right - left, bottom - top);

            UpdateBounds(left, top);
            UpdateBounds(right, bottom);
        }

        /// <summary>
        /// Reads eight reverse-order words: end point, start point, then the bounding box. Start
        /// and sweep angles come from CalculateAngle around the box centre.
        /// </summary>
        private void WmfArc(byte[] data)
        {
            int yEnd = Sentinel.GetUInt16(data, 0);
            int xEnd = Sentinel.GetUInt16(data, 2);
            int yStart = Sentinel.GetUInt16(data, 4);
            int xStart = Sentinel.GetUInt16(data, 6);
            int bottom = Sentinel.GetUInt16(data, 8);
            int right = Sentinel.GetUInt16(data, 10);
            int top = Sentinel.GetUInt16(data, 12);
            int left = Sentinel.GetUInt16(data, 14);

            // center of the rectangle
            float centerX = (right + left) / 2;
            // Integer division truncates the centre, e.g. left 0 and right 5 give 2.
            float centerY = (top + bottom) / 2;

            float startAngle = CalculateAngle(centerX, centerY, xStart, yStart);
            float sweepAngle = CalculateAngle(centerX, centerY, xEnd, yEnd);

            // The sweep is the end angle minus the start angle, raised into 0 to 360. E.g. start
            // 90 and end -90 give -180, which becomes 180; equal angles give 0, which becomes 360,
            // a full ellipse.
            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            PDFPen pen = GetCurrentPen();
            Canvas.DrawArc(pen, left, top, right - left, bottom - top, startAngle, sweepAngle);

            UpdateBounds(left, top);
            UpdateBounds(right, bottom);
        }

        /// <summary>
        /// Same parsing as WmfArc. Only the pen is passed to DrawPie here, unlike EmfPie, which
        /// also passes the brush.
        /// </summary>
        private void WmfPie(byte[] data)
        {
            int yEnd = Sentinel.GetUInt16(data, 0);
            int xEnd = Sentinel.GetUInt16(data, 2);
            int yStart = Sentinel.GetUInt16(data, 4);
            int xStart = Sentinel.GetUInt16(data, 6);
            int bottom = Sentinel.GetUInt16(data, 8);
            int right = Sentinel.GetUInt16(data, 10);
            int top = Sentinel.GetUInt16(data, 12);
            int left = Sentinel.GetUInt16(data, 14);

            float centerX = (right + left) / 2;
            float centerY = (top + bottom) / 2;

            float startAngle = CalculateAngle(centerX, centerY, xStart, yStart);
            float sweepAngle = CalculateAngle(centerX, centerY, xEnd, yEnd);

            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            PDFPen pen = GetCurrentPen();
            Canvas.DrawPie(pen, left, top, right - left, bottom - top, startAngle, sweepAngle);

            UpdateBounds(left, top);
            UpdateBounds(right, bottom);
        }

        /// <summary>
        /// Same parsing as WmfArc, drawn with DrawChord and the current pen.
        /// </summary>
        private void WmfChord(byte[] data)
        {
            int yEnd = Sentinel.GetUInt16(data, 0);
            int xEnd = Sentinel.GetUInt16(data, 2);
            int yStart = Sentinel.GetUInt16(data, 4);
            int xStart = Sentinel.GetUInt16(data, 6);
            int bottom = Sentinel.GetUInt16(data, 8);
            int right = Sentinel.GetUInt16(data, 10);
            int top = Sentinel.GetUInt16(data, 12);
            int left = Sentinel.GetUInt16(data, 14);

            float centerX = (right + left) / 2;
            float centerY = (top + bottom) / 2;

            float startAngle = CalculateAngle(centerX, centerY, xStart, yStart);
            float sweepAngle = CalculateAngle(centerX, centerY, xEnd, yEnd);

            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            PDFPen pen = GetCurrentPen();
            Canvas.DrawChord(pen, left, top, right - left, bottom - top, startAngle, sweepAngle);

            UpdateBounds(left, top);
            UpdateBounds(right, bottom);
        }

        /// <summary>
        /// Reads a point-count word, then x,y word pairs from offset 2, updating bounds for each.
        /// The polygon is drawn with the current pen and brush.
        /// </summary>
        private void WmfPolygon(byte[] data)
        {
            int count = Sentinel.GetUInt16(data, 0);
            PDFPoint[] points = new PDFPoint[count];

            // The loop runs to the end of the record rather than to count; (i - 2) / 4 maps
            // offsets 2, 6 and 10 to points 0, 1 and 2.
            for (int i = 2; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                UpdateBounds(x, y);

                points[(i - 2) / 4] = new PDFPoint(x, y);
            }

            PDFPen pen = GetCurrentPen();
            PDFBrush brush = GetCurrentBrush();
            Canvas.DrawPolygon(pen, brush, points);
        }

        /// <summary>
        /// Layout: number of polygons, then one point-count word per polygon, then all x,y word
        /// pairs in order. E.g. count 2 with sizes 3 and 4 puts the points from offset 6.
        /// </summary>
        private void WmfPolyPolygon(byte[] data)
        {
            int index = 0;
            int count = Sentinel.GetUInt16(data, index);
            index += 2;

            PDFPoint[][] points = new PDFPoint[count][];

            for (int i = 0; i < count; i++)
            {
                // Each sub-array is sized from its count word, and the second loop fills them from
                // the shared index.
                points[i] = new PDFPoint[Sentinel.GetUInt16(data, index)];
                index += 2;
            }

            for (int i = 0; i < count; i++)
            {
                int pointCount = points[i].Length;

                for (int j = 0; j < pointCount; j++)
                {
                    int x = Sentinel.GetUInt16(data, index);
                    index += 2;
                    int y = Sentinel.GetUInt16(data, index);
                    index += 2;

                    UpdateBounds(x, y);

                    points[i][j] = new PDFPoint(x, y);
                }
            }

            PDFPen pen = GetCurrentPen();
            PDFBrush brush = GetCurrentBrush();
            // fillMode decides how overlapping polygons fill.
            Canvas.DrawPolyPolygon(pen, brush, points, fillMode);
        }

        /// <summary>
        /// Reads a point count and then x,y pairs as in WmfPolygon; the points are drawn as
        /// connected lines with curPen.
        /// </summary>
        private void WmfPolyline(byte[] data)
        {
            int count = Sentinel.GetUInt16(data, 0);
            PDFPoint[] points = new PDFPoint[count];

            for (int i = 2; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                UpdateBounds(x, y);

                points[(i - 2) / 4] = new PDFPoint(x, y);
            }

            PDFPen pen = GetCurrentPen();
            Canvas.DrawLines(pen, points);
        }

        /// <summary>
        /// Draws a WMF text record: y, x, string length and options words come first. An optional
        /// rectangle of four words follows, then the string bytes.
        /// </summary>
        private void WmfExtTextOut(byte[] data)
        {
            int index = 0;
            int y = Sentinel.GetUInt16(data, index);
            index += 2;
            int x = Sentinel.GetUInt16(data, index);
            index += 2;
            int length = Sentinel.GetUInt16(data, index);
            index += 2;
            int options = Sentinel.GetUInt16(data, index);
            index += 2;

            int left = 0;
            int top = 0;
            int right = 0;
            int bottom = 0;

            // ETO_OPAQUE or ETO_CLIPPED: the rectangle is present
            if ((options & 6) != 0)
            {
                left = Sentinel.GetUInt16(data, index);
                index += 2;
                top = Sentinel.GetUInt16(data, index);
                index += 2;
                right = Sentinel.GetUInt16(data, index);
                index += 2;
                bottom = Sentinel.GetUInt16(data, index);
                index += 2;
            }

            // Reading stops at length bytes, a zero byte or the end of the record.
            byte[] buf = new byte[length];
            int i = 0;

            do
            {
                buf[i] = data[index + i];

                if (buf[i] == 0)
                {
                    break;
                }

                i++;

            } while ((i < buf.Length) &&
                    ((i + index) < data.Length));

            string effectiveString = System.Text.Encoding.GetEncoding("windows-1252").GetString(buf, 0, i);

            // ETO_CLIPPED limits the text to the rectangle until ResetClipRegion after drawing.
            if ((options & 4) != 0)
            {
                PDFPath path = new PDFPath();
                path.Rectangle(left, top, right - left, bottom - top);
                Canvas.SetClipRegion(path);

                UpdateBounds(left, top);
                UpdateBounds(right, bottom);
            }

            // The background is filled for ETO_OPAQUE or an opaque background mode, but only when
            // all four rectangle values are non-zero, so a missing rectangle paints nothing.
            if (((options & 2) != 0) || (bkMode == Filters.BackgroundMode.Opaque))
            {
                if ((left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                {
                    PDFBrush bkColorBrush = new PDFBrush(bkColor);
                    Canvas.DrawRectangle(bkColorBrush, left, top, right - left, bottom - top);

                    UpdateBounds(left, top);
                    UpdateBounds(right, bottom);
                }
            }

            PDFBrush textColorBrush = new PDFBrush(textColor);
            // Drawn with the font field from the last WMF font record, plus the current
            // orientation and alignment.
            Canvas.DrawText(effectiveString, font, null, textColorBrush, x, y, fontOrientation, textAlign);

            if ((options & 4) != 0)
            {
                Canvas.ResetClipRegion();
            }

            UpdateBounds(x, y);
            // Bounds grow to cover the measured string width and one font size past the origin.
            UpdateBounds((int)(x + font.MeasureString(effectiveString)), (int)(y + font.Size));
        }

        /// <summary>
        /// WMF text record: length word, string bytes, then y and x after the string.
        /// </summary>
        private void WmfTextOut(byte[] data)
        {
            int index = 0;
            int length = Sentinel.GetUInt16(data, index);
            index += 2;

            byte[] buf = new byte[length];

            int i = 0;

            for (; (i < buf.Length) && ((index + i) < data.Length); i++)
            {
                buf[i] = data[index + i];

                if (buf[i] == 0)
                {
                    break;
                }
            }

            string effectiveString = System.Text.Encoding.GetEncoding("windows-1252").GetString(buf, 0, i);

            // The string is padded to an even number of bytes
            index += length + (length % 2);

            // The string is padded to an even byte count, e.g. length 5 moves index from 2 to 2 +
            // 5 + 1 = 8, so y is at 8 and x at 10.
            int y = Sentinel.GetUInt16(data, index);
            index += 2;
            int x = Sentinel.GetUInt16(data, index);

            PDFBrush textColorBrush = new PDFBrush(textColor);
            Canvas.DrawText(effectiveString, font, null, textColorBrush, x, y, fontOrientation, textAlign);

            UpdateBounds(x, y);
            UpdateBounds((int)(x + font.MeasureString(effectiveString)), (int)(y + font.Size));
        }

        /// <summary>
        /// Builds a PDFPen from an extended EMF pen record (index at 0, style at 20, width at 24,
        /// colour at 32) and stores it in gdiObjects. It also updates the shared pen fields; curPen
        /// changes only when the index is selected later.
        /// </summary>
        private void EmfExtCreatePen(byte[] data)
        {
            int penIndex = Sentinel.GetUInt32(data, 0);
            int penStyle = Sentinel.GetUInt32(data, 20);

            // The low four bits hold the style; values above 4 become dash style 0.
            dashStyle = (PDFDashStyle)((penStyle & 0xF) <= 4 ? penStyle & 0xF : 0);

            lineCap = PDFLineCap.Round;
            // Caps default to round; square is tested last, so it wins when both cap bits are set.
            if ((penStyle & 0x200) == 0x200) // PS_ENDCAP_FLAT
                lineCap = PDFLineCap.Flat;
            if ((penStyle & 0x100) == 0x100) // PS_ENDCAP_SQUARE
                lineCap = PDFLineCap.Square;

            lineJoin = PDFLineJoin.Round;
            // Joins default to round; miter is tested last, so it wins when both join bits are
            // set.
            if ((penStyle & 0x1000) == 0x1000) // PS_JOIN_BEVEL
                lineJoin = PDFLineJoin.Bevel;
            if ((penStyle & 0x2000) == 0x2000) // PS_JOIN_MITER
                lineJoin = PDFLineJoin.Miter;

            // Style 5 gives width 0; any other zero or negative width is raised to 0.1 so a
            // visible hairline pen is still made.
            lineWidth = ((penStyle & 0xF) == 5) ? 0 : Sentinel.GetUInt32(data, 24);
            if (lineWidth <= 0 && (penStyle & 0xF) != 5)
                lineWidth = 0.1f;

            // The width is scaled as a distance: converting w and 1001w and dividing the gap by
            // 1000 gives w times the x scale. E.g. at 96 DPI, w = 2 gives (1501.5 - 1.5) / 1000 =
            // 1.5.
            if (lineWidth != 0)
            {
                PointF p1 = ConvertCoords(lineWidth, 0);
                PointF p2 = ConvertCoords(1001 * lineWidth, 0);
                lineWidth = Math.Abs(p2.X - p1.X) / 1000;
            }

            penColor = new PDFRgbColor(data[32], data[33], data[34]);

            // A zero width stores null under the index.
            PDFPen pen = (lineWidth != 0) ? new PDFPen(penColor, lineWidth) : null;
            if (pen != null)
            {
                pen.DashStyle = dashStyle;
                pen.LineCap = lineCap;
                pen.LineJoin = lineJoin;
            }

            gdiObjects[penIndex.ToString(CultureInfo.InvariantCulture)] = pen;
        }

        /// <summary>
        /// Plain EMF pen record: index at 0, style at 4, width at 8 and colour at 16. Caps and
        /// joins are always round, and the pen is stored in gdiObjects like an extended pen.
        /// </summary>
        private void EmfCreatePen(byte[] data)
        {
            int index = 0;
            int penIndex = Sentinel.GetUInt32(data, index);
            index += 4;

            int style = Sentinel.GetUInt32(data, index);
            dashStyle = (PDFDashStyle)(style <= 4 ? style : 0);
            index += 4;

            lineWidth = (style == 5) ? 0 : Sentinel.GetUInt32(data, index);
            if (lineWidth <= 0 && style != 5)
                lineWidth = 0.1f;

            // Only the x scale is applied, e.g. width 20 in twips becomes 1 point and width 4 at
            // 96 DPI becomes 3.
            if (lineWidth != 0)
            {
                PointF width = ConvertCoords(lineWidth, 0);
                lineWidth = width.X;
            }

            lineCap = PDFLineCap.Round;
            lineJoin = PDFLineJoin.Round;

            penColor = new PDFRgbColor(data[16], data[17], data[18]);

            PDFPen pen = (lineWidth != 0) ? new PDFPen(penColor, lineWidth) : null;
            if (pen != null)
            {
                pen.DashStyle = dashStyle;
                pen.LineCap = lineCap;
                pen.LineJoin = lineJoin;
            }

            gdiObjects[penIndex.ToString(CultureInfo.InvariantCulture)] = pen;
        }

        /// <summary>
        /// EMF brush record: index at 0, style at 4, colour at 8 and hatch at 12. It stores a solid
        /// brush, a hatch brush or null (null style) in gdiObjects.
        /// </summary>
        private void EmfCreateBrushIndirect(byte[] data)
        {
            int index = 0;

            int brushIndex = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            brushStyle = (CanvasTextLayout.BrushStyle)Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            brushColor = new PDFRgbColor(data[index], data[index + 1], data[index + 2]);
            index += sizeof(uint);

            if (brushStyle == CanvasTextLayout.BrushStyle.BS_HATCHED)
            {
                hatchStyle = (PDFHatchType)(Sentinel.GetUInt32(data, index));
            }

            if (brushStyle == CanvasTextLayout.BrushStyle.BS_NULL)
            {
                brushColor = null;
            }

            PDFBrush brush = null;

            if (brushStyle == CanvasTextLayout.BrushStyle.BS_HATCHED)
            {
                PDFHatchBrush hatchBrush = new PDFHatchBrush(hatchStyle);
                // Hatch spacing is one hundredth of the form width in both directions.
                hatchBrush.HatchHorizontalSize = this.Width / 100.0;
                hatchBrush.HatchVerticalSize = this.Width / 100.0;
                hatchBrush.HatchForeColor = brushColor;
                // The hatch background uses bkColor only if the background mode was opaque when
                // this record was played; later mode changes do not reach the stored brush.
                hatchBrush.Color = (bkMode == Filters.BackgroundMode.Opaque) ? bkColor : null;
                brush = hatchBrush;
            }
            else
            {
                brush = (brushColor == null) ? null : new PDFBrush(brushColor);
            }

            gdiObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] = brush;
        }

        /// <summary>
        /// Parses an EMF font record and registers the font under its index through
        /// GetFontFromName. The field layout is the 32-bit counterpart of WmfCreateFontIndirect,
        /// with a UTF-16 face name.
        /// </summary>
        private void EmfExtCreateFontIndirect(byte[] data)
        {
            int index = 0;

            int fontIndex = Sentinel.GetUInt32(data, index);
            index += 4;

            float height = Math.Abs(Sentinel.GetUInt32(data, index));
            // Converting heights h and 2h and taking the y gap gives the size in points whatever
            // the sign, e.g. 16 units at 96 DPI give 12, and 240 twips give 12.
            PointF p1 = ConvertCoords(0, height);
            PointF p2 = ConvertCoords(0, 2 * height);
            float size = Math.Abs(p2.Y - p1.Y);
            // Skipping 8 bytes passes height and width, so the orientation is read at offset 12.
            index += 8;

            fontOrientation = Sentinel.GetUInt32(data, index) / 10;
            // Another 8 bytes land on the weight at offset 20; italic and underline follow at 24
            // and 25, and the face name starts at 32.
            index += 8;

            bool bold = Sentinel.GetUInt32(data, index) >= 600;
            index += 4;

            bool italic = data[index] != 0;
            index++;

            bool underline = data[index] != 0;
            index++;

            // strike out, charset, precisions, quality, pitch and family
            index += 6;

            // The UTF-16 face name ends at two zero bytes in a row, up to 64 bytes. For "Arial"
            // the loop stops at byte 10, where the low byte of the terminator follows the zero
            // high byte of "l", keeping 5 characters.
            byte[] buf = new byte[64];
            int length = 0;

            do
            {
                buf[length] = data[index + length];

                if (buf[length] == 0 && length > 0 && buf[length - 1] == 0)
                {
                    break;
                }

                length++;

            } while ((length < buf.Length) &&
                    ((length + index) < data.Length));

            string fontName = System.Text.Encoding.Unicode.GetString(buf, 0, length).ToLower();

            // The return value is not needed: the font is stored in gdiObjects under fontIndex and
            // also set as the font field.
            GetFontFromName(fontIndex, fontName, bold, italic, underline, size, fontOrientation);
        }

        /// <summary>
        /// A single pixel is drawn as a zero-length line with a 1-unit square-capped pen, which
        /// marks a small square at the converted point.
        /// </summary>
        private void EmfSetPixelV(byte[] data)
        {
            int x = Sentinel.GetUInt32(data, 0);
            int y = Sentinel.GetUInt32(data, 4);
            PointF p = ConvertCoords(x, y);

            PDFRgbColor color = new PDFRgbColor(data[8], data[9], data[10]);
            PDFPen pen = new PDFPen(color, 1);
            pen.LineCap = PDFLineCap.Square;

            Canvas.DrawLine(pen, p.X, p.Y, p.X, p.Y);
        }

        /// <summary>
        /// Sets curPos in points and, inside a path bracket, also starts a new subpath there.
        /// </summary>
        private void EmfMoveToEx(byte[] data)
        {
            int x = Sentinel.GetUInt32(data, 0);
            int y = Sentinel.GetUInt32(data, 4);

            PointF p = ConvertCoords(x, y);
            curPos.X = p.X;
            curPos.Y = p.Y;

            if (curPath != null)
                curPath.MoveTo(curPos.X, curPos.Y);
        }

        /// <summary>
        /// Draws from curPos with curPen, or adds a segment when a path is being built; curPos
        /// moves to the end in either case.
        /// </summary>
        private void EmfLineTo(byte[] data)
        {
            int x = Sentinel.GetUInt32(data, 0);
            int y = Sentinel.GetUInt32(data, 4);

            PointF p = ConvertCoords(x, y);

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawLine(pen, curPos.X, curPos.Y, p.X, p.Y);
            }
            else
            {
                curPath.LineTo(p.X, p.Y);
            }

            curPos.X = p.X;
            curPos.Y = p.Y;
        }

        /// <summary>
        /// Layout: 16-byte bounds, point count at 16, then 32-bit x,y pairs from offset 20. In a
        /// path the first point becomes a MoveTo and all points, including it, go to PolyLineTo.
        /// </summary>
        private void EmfPolyline(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count];

            int j = 0;
            for (int i = 20; i < data.Length; i += 8)
            {
                int x = Sentinel.GetUInt32(data, i);
                int y = Sentinel.GetUInt32(data, i + 4);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawLines(pen, points);
                return;
            }

            curPath.MoveTo(points[0].X, points[0].Y);
            curPath.PolyLineTo(points);
        }

        /// <summary>
        /// Same layout as EmfPolyline, but each point is a pair of 16-bit values taking 4 bytes.
        /// </summary>
        private void EmfPolyline16(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count];

            int j = 0;
            for (int i = 20; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawLines(pen, points);
                return;
            }

            curPath.MoveTo(points[0].X, points[0].Y);
            curPath.PolyLineTo(points);
        }

        /// <summary>
        /// Continues from curPos: the record's points are placed after the current position, so the
        /// first drawn segment starts there. In a path the whole array, including that first point,
        /// goes to PolyLineTo.
        /// </summary>
        private void EmfPolylineTo(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count + 1];
            points[0] = new PDFPoint(curPos.X, curPos.Y);

            int j = 1;
            for (int i = 20; i < data.Length; i += 8)
            {
                int x = Sentinel.GetUInt32(data, i);
                int y = Sentinel.GetUInt32(data, i + 4);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawLines(pen, points);
            }
            else
            {
                curPath.PolyLineTo(points);
            }

            // j - 1 is the last filled slot, so curPos ends on the record's last point; with no
            // points it stays at points[0], the old position.
            curPos.X = points[j - 1].X;
            curPos.Y = points[j - 1].Y;
        }

        /// <summary>
        /// 16-bit variant of EmfPolylineTo with the same position handling.
        /// </summary>
        private void EmfPolylineTo16(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count + 1];
            points[0] = new PDFPoint(curPos.X, curPos.Y);

            int j = 1;
            for (int i = 20; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawLines(pen, points);
            }
            else
            {
                curPath.PolyLineTo(points);
            }

            curPos.X = points[j - 1].X;
            curPos.Y = points[j - 1].Y;
        }

        /// <summary>
        /// Layout: bounds, number of polylines at 16 and the total point count at 20, then one
        /// 32-bit count per polyline, then all points.
        /// </summary>
        private void EmfPolyPolyline(byte[] data)
        {
            int index = 16;
            int count = Sentinel.GetUInt32(data, index);
            // Skipping 8 bytes passes the polyline count and the total point count, so the
            // per-polyline counts start at 24.
            index += 8;

            PDFPoint[][] points = new PDFPoint[count][];

            for (int i = 0; i < count; i++)
            {
                points[i] = new PDFPoint[Sentinel.GetUInt32(data, index)];
                index += 4;
            }

            for (int i = 0; i < count; i++)
            {
                int pointCount = points[i].Length;

                for (int j = 0; j < pointCount; j++)
                {
                    int x = Sentinel.GetUInt32(data, index);
                    index += 4;
                    int y = Sentinel.GetUInt32(data, index);
                    index += 4;

                    points[i][j] = new PDFPoint(ConvertCoords(x, y));
                }
            }

            PDFPen pen = GetCurrentPen();
            // Each polyline is drawn separately, or added to the path as its own subpath starting
            // at its first point.
            for (int i = 0; i < count; i++)
            {
                if (curPath == null)
                {
                    Canvas.DrawLines(pen, points[i]);
                }
                else
                {
                    curPath.MoveTo(points[i][0].X, points[i][0].Y);
                    curPath.PolyLineTo(points[i]);
                }
            }
        }

        /// <summary>
        /// 16-bit variant of EmfPolyPolyline: the counts are still 32-bit, only the points are
        /// 16-bit pairs.
        /// </summary>
        private void EmfPolyPolyline16(byte[] data)
        {
            int index = 16;
            int count = Sentinel.GetUInt32(data, index);
            index += 8;

            PDFPoint[][] points = new PDFPoint[count][];

            for (int i = 0; i < count; i++)
            {
                points[i] = new PDFPoint[Sentinel.GetUInt32(data, index)];
                index += 4;
            }

            for (int i = 0; i < count; i++)
            {
                int pointCount = points[i].Length;

                for (int j = 0; j < pointCount; j++)
                {
                    int x = Sentinel.GetUInt16(data, index);
                    index += 2;
                    int y = Sentinel.GetUInt16(data, index);
                    index += 2;

                    points[i][j] = new PDFPoint(ConvertCoords(x, y));
                }
            }

            PDFPen pen = GetCurrentPen();
            for (int i = 0; i < count; i++)
            {
                if (curPath == null)
                {
                    Canvas.DrawLines(pen, points[i]);
                }
                else
                {
                    curPath.MoveTo(points[i][0].X, points[i][0].Y);
                    curPath.PolyLineTo(points[i]);
                }
            }
        }

        /// <summary>
        /// Box corners at 0 to 12 are converted separately, so width and height are point
        /// differences; in twips the height comes out negative because y is flipped.
        /// </summary>
        private void EmfRectangle(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8);
            int bottom = Sentinel.GetUInt32(data, 12);

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawRectangle(pen, brush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, 0);
                return;
            }

            curPath.Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        /// <summary>
        /// Reads the box plus the corner ellipse size at 16 and 20; the corner size goes through
        /// ConvertCoords as if it were a point.
        /// </summary>
        private void EmfRoundRect(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8);
            int bottom = Sentinel.GetUInt32(data, 12);
            int cornerWidth = Sentinel.GetUInt32(data, 16);
            int cornerHeight = Sentinel.GetUInt32(data, 20);

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);
            PointF corner = ConvertCoords(cornerWidth, cornerHeight);

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawRoundRectangle(pen, brush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, corner.X, corner.Y, 0);
                return;
            }

            // Inside a path bracket the shape is added as a plain rectangle, without the corner
            // size.
            curPath.Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        /// <summary>
        /// Points are 32-bit x,y pairs from offset 20, placed in slots in order. Outside a path
        /// they are drawn with the current pen and brush; inside one they are added through
        /// curPath.Polygon.
        /// </summary>
        private void EmfPolygon(byte[] data)
        {
            int count = Sentinel.GetUInt16(data, 16);
            PDFPoint[] points = new PDFPoint[count];

            int j = 0;
            for (int i = 20; i < data.Length; i += 8)
            {
                int x = Sentinel.GetUInt32(data, i);
                int y = Sentinel.GetUInt32(data, i + 4);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawPolygon(pen, brush, points);
                return;
            }

            curPath.Polygon(points);
        }

        /// <summary>
        /// 16-bit variant of EmfPolygon, with 4 bytes per point.
        /// </summary>
        private void EmfPolygon16(byte[] data)
        {
            int count = Sentinel.GetUInt16(data, 16);
            PDFPoint[] points = new PDFPoint[count];

            int j = 0;
            for (int i = 20; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawPolygon(pen, brush, points);
                return;
            }

            curPath.Polygon(points);
        }

        /// <summary>
        /// Same layout as EmfPolyPolyline. Outside a path all polygons go to one DrawPolyPolygon
        /// call; inside one each polygon is added separately.
        /// </summary>
        private void EmfPolyPolygon(byte[] data)
        {
            int index = 16;
            int count = Sentinel.GetUInt32(data, index);
            index += 8;

            PDFPoint[][] points = new PDFPoint[count][];

            for (int i = 0; i < count; i++)
            {
                points[i] = new PDFPoint[Sentinel.GetUInt32(data, index)];
                index += 4;
            }

            for (int i = 0; i < count; i++)
            {
                int pointCount = points[i].Length;

                for (int j = 0; j < pointCount; j++)
                {
                    int x = Sentinel.GetUInt32(data, index);
                    index += 4;
                    int y = Sentinel.GetUInt32(data, index);
                    index += 4;

                    points[i][j] = new PDFPoint(ConvertCoords(x, y));
                }
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                // fillMode decides how the overlapping polygons fill.
                Canvas.DrawPolyPolygon(pen, brush, points, fillMode);
                return;
            }

            for (int i = 0; i < count; i++)
                curPath.Polygon(points[i]);
        }

        /// <summary>
        /// 16-bit variant of EmfPolyPolygon with 32-bit counts.
        /// </summary>
        private void EmfPolyPolygon16(byte[] data)
        {
            int index = 16;
            int count = Sentinel.GetUInt32(data, index);
            index += 8;

            PDFPoint[][] points = new PDFPoint[count][];

            for (int i = 0; i < count; i++)
            {
                points[i] = new PDFPoint[Sentinel.GetUInt32(data, index)];
                index += 4;
            }

            for (int i = 0; i < count; i++)
            {
                int pointCount = points[i].Length;

                for (int j = 0; j < pointCount; j++)
                {
                    int x = Sentinel.GetUInt16(data, index);
                    index += 2;
                    int y = Sentinel.GetUInt16(data, index);
                    index += 2;

                    points[i][j] = new PDFPoint(ConvertCoords(x, y));
                }
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawPolyPolygon(pen, brush, points, fillMode);
                return;
            }

            for (int i = 0; i < count; i++)
                curPath.Polygon(points[i]);
        }

        /// <summary>
        /// Right and bottom get 1 added, so the box is inclusive: left 0 and right 99 give a width
        /// of 100 units before conversion.
        /// </summary>
        private void EmfEllipse(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8) + 1;
            int bottom = Sentinel.GetUInt32(data, 12) + 1;

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);

            // Bounds use the converted corners truncated to integers.
            UpdateBounds((int)topLeft.X, (int)topLeft.Y);
            UpdateBounds((int)bottomRight.X, (int)bottomRight.Y);

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawEllipse(pen, brush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
                return;
            }

            curPath.Ellipse(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        /// <summary>
        /// Draws an arc given by centre, radius and angles.
        /// </summary>
        private void EmfAngleArc(byte[] data)
        {
            MemoryStream readStream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(readStream);

            // BinaryReader reads little-endian int32 and float32 values in record order: centre x,
            // centre y, radius, start angle, sweep angle.
            int centerX = reader.ReadInt32();
            int centerY = reader.ReadInt32();
            int radius = reader.ReadInt32();

            float startAngle = reader.ReadSingle();
            float sweepAngle = reader.ReadSingle();

            reader.Close();

            // The arc's square box: centre (50,50) and radius 10 give (40,40,20,20). These values
            // are not passed through ConvertCoords.
            int x = centerX - radius;
            int y = centerY - radius;
            int width = 2 * radius;
            int height = 2 * radius;

            UpdateBounds(x, y);
            UpdateBounds(x + width, y + height);

            // Inside a path bracket nothing is added, and curPos does not move.
            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawArc(pen, x, y, width, width, startAngle, sweepAngle);
            }
        }

        /// <summary>
        /// Box (with inclusive right and bottom) and two radial points. Angles come from
        /// CalculateAngle around the converted box centre; the arc is drawn outside a path, and
        /// curPos moves to the end radial point.
        /// </summary>
        private void EmfArcTo(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8) + 1;
            int bottom = Sentinel.GetUInt32(data, 12) + 1;
            int xStart = Sentinel.GetUInt32(data, 16);
            int yStart = Sentinel.GetUInt32(data, 20);
            int xEnd = Sentinel.GetUInt32(data, 24);
            int yEnd = Sentinel.GetUInt32(data, 28);

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);
            PointF start = ConvertCoords(xStart, yStart);
            PointF end = ConvertCoords(xEnd, yEnd);

            float centerX = (bottomRight.X + topLeft.X) / 2;
            float centerY = (bottomRight.Y + topLeft.Y) / 2;

            float startAngle = CalculateAngle(centerX, centerY, start.X, start.Y);
            float sweepAngle = CalculateAngle(centerX, centerY, end.X, end.Y);

            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawArc(pen, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, startAngle, sweepAngle);
            }

            curPos.X = end.X;
            curPos.Y = end.Y;
        }

        /// <summary>
        /// Same parsing and angle logic as EmfArcTo, and it also moves curPos. It is the only one
        /// of these arc handlers that updates bounds, and it does so with the unconverted box
        /// values.
        /// </summary>
        private void EmfArc(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8) + 1;
            int bottom = Sentinel.GetUInt32(data, 12) + 1;
            int xStart = Sentinel.GetUInt32(data, 16);
            int yStart = Sentinel.GetUInt32(data, 20);
            int xEnd = Sentinel.GetUInt32(data, 24);
            int yEnd = Sentinel.GetUInt32(data, 28);

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);
            PointF start = ConvertCoords(xStart, yStart);
            PointF end = ConvertCoords(xEnd, yEnd);

            float centerX = (bottomRight.X + topLeft.X) / 2;
            float centerY = (bottomRight.Y + topLeft.Y) / 2;

            float startAngle = CalculateAngle(centerX, centerY, start.X, start.Y);
            float sweepAngle = CalculateAngle(centerX, centerY, end.X, end.Y);

            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            UpdateBounds(left, top);
            UpdateBounds(right, bottom);

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawArc(pen, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, startAngle, sweepAngle);
            }

            curPos.X = end.X;
            curPos.Y = end.Y;
        }

        /// <summary>
        /// Same box and angle handling as EmfArcTo, drawn as a pie with the current pen and brush;
        /// curPos is not changed.
        /// </summary>
        private void EmfPie(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8) + 1;
            int bottom = Sentinel.GetUInt32(data, 12) + 1;
            int xStart = Sentinel.GetUInt32(data, 16);
            int yStart = Sentinel.GetUInt32(data, 20);
            int xEnd = Sentinel.GetUInt32(data, 24);
            int yEnd = Sentinel.GetUInt32(data, 28);

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);
            PointF start = ConvertCoords(xStart, yStart);
            PointF end = ConvertCoords(xEnd, yEnd);

            float centerX = (bottomRight.X + topLeft.X) / 2;
            float centerY = (bottomRight.Y + topLeft.Y) / 2;

            float startAngle = CalculateAngle(centerX, centerY, start.X, start.Y);
            float sweepAngle = CalculateAngle(centerX, centerY, end.X, end.Y);

            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawPie(pen, brush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, startAngle, sweepAngle);
            }
        }

        /// <summary>
        /// Like EmfPie but without the inclusive +1 on right and bottom, and drawn as a chord with
        /// only the pen.
        /// </summary>
        private void EmfChord(byte[] data)
        {
            int left = Sentinel.GetUInt32(data, 0);
            int top = Sentinel.GetUInt32(data, 4);
            int right = Sentinel.GetUInt32(data, 8);
            int bottom = Sentinel.GetUInt32(data, 12);
            int xStart = Sentinel.GetUInt32(data, 16);
            int yStart = Sentinel.GetUInt32(data, 20);
            int xEnd = Sentinel.GetUInt32(data, 24);
            int yEnd = Sentinel.GetUInt32(data, 28);

            PointF topLeft = ConvertCoords(left, top);
            PointF bottomRight = ConvertCoords(right, bottom);
            PointF start = ConvertCoords(xStart, yStart);
            PointF end = ConvertCoords(xEnd, yEnd);

            float centerX = (bottomRight.X + topLeft.X) / 2;
            float centerY = (bottomRight.Y + topLeft.Y) / 2;

            float startAngle = CalculateAngle(centerX, centerY, start.X, start.Y);
            float sweepAngle = CalculateAngle(centerX, centerY, end.X, end.Y);

            sweepAngle -= startAngle;

            if (sweepAngle <= 0)
                sweepAngle += 360;

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawChord(pen, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, startAngle, sweepAngle);
            }
        }

        /// <summary>
        /// Layout as EmfPolyline. Outside a path the points go to DrawPolyBezier; inside one they
        /// are split into a start point and bezier points.
        /// </summary>
        private void EmfPolyBezier(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count];

            int j = 0;
            for (int i = 20; i < data.Length; i += 8)
            {
                int x = Sentinel.GetUInt32(data, i);
                int y = Sentinel.GetUInt32(data, i + 4);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawPolyBezier(pen, points);
                return;
            }

            // E.g. with 4 points the first becomes the MoveTo and the other 3 (two control points
            // and an end point) go to PolyBezierTo.
            curPath.MoveTo(points[0].X, points[0].Y);
            PDFPoint[] controlPoints = new PDFPoint[count - 1];
            Array.Copy(points, 1, controlPoints, 0, controlPoints.Length);
            curPath.PolyBezierTo(controlPoints);
        }

        /// <summary>
        /// 16-bit variant of EmfPolyBezier.
        /// </summary>
        private void EmfPolyBezier16(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count];

            int j = 0;
            for (int i = 20; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawPolyBezier(pen, points);
                return;
            }

            curPath.MoveTo(points[0].X, points[0].Y);
            PDFPoint[] controlPoints = new PDFPoint[count - 1];
            Array.Copy(points, 1, controlPoints, 0, controlPoints.Length);
            curPath.PolyBezierTo(controlPoints);
        }

        /// <summary>
        /// Continues from curPos: the current position is put in front of the record's points for
        /// DrawPolyBezier, and curPos ends on the last record point.
        /// </summary>
        private void EmfPolyBezierTo(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count + 1];
            points[0] = new PDFPoint(curPos.X, curPos.Y);

            int j = 1;
            for (int i = 20; i < data.Length; i += 8)
            {
                int x = Sentinel.GetUInt32(data, i);
                int y = Sentinel.GetUInt32(data, i + 4);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawPolyBezier(pen, points);
            }
            else
            {
                // In a path only the record's own points are appended, since the path already ends
                // at curPos.
                PDFPoint[] controlPoints = new PDFPoint[count];
                Array.Copy(points, 1, controlPoints, 0, count);
                curPath.PolyBezierTo(controlPoints);
            }

            curPos.X = points[j - 1].X;
            curPos.Y = points[j - 1].Y;
        }

        /// <summary>
        /// 16-bit variant of EmfPolyBezierTo.
        /// </summary>
        private void EmfPolyBezierTo16(byte[] data)
        {
            int count = Sentinel.GetUInt32(data, 16);
            PDFPoint[] points = new PDFPoint[count + 1];
            points[0] = new PDFPoint(curPos.X, curPos.Y);

            int j = 1;
            for (int i = 20; i < data.Length; i += 4)
            {
                int x = Sentinel.GetUInt16(data, i);
                int y = Sentinel.GetUInt16(data, i + 2);

                points[j] = new PDFPoint(ConvertCoords(x, y));
                j++;
            }

            if (curPath == null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawPolyBezier(pen, points);
            }
            else
            {
                PDFPoint[] controlPoints = new PDFPoint[count];
                Array.Copy(points, 1, controlPoints, 0, count);
                curPath.PolyBezierTo(controlPoints);
            }

            curPos.X = points[j - 1].X;
            curPos.Y = points[j - 1].Y;
        }

        /// <summary>
        /// Draws an 8-bit EMF text record with selectedFont at the converted reference point,
        /// handling the optional clip and background rectangle.
        /// </summary>
        private void EmfExtTextOutA(byte[] data)
        {
            // bounds, graphics mode and scales
            int index = 28;

            // Offset 28 is 16 bytes of bounds plus 4 for the graphics mode plus 8 for the two
            // scale floats.
            float refX = Sentinel.GetUInt32(data, index);
            index += 4;
            float refY = Sentinel.GetUInt32(data, index);
            index += 4;
            PointF reference = ConvertCoords(refX, refY);

            int charCount = Sentinel.GetUInt32(data, index);
            index += 4;
            // The string's offset is stored relative to the record start.
            int stringOffset = Sentinel.GetUInt32(data, index);
            index += 4;
            int options = Sentinel.GetUInt32(data, index);
            index += 4;

            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            PointF topLeft = PointF.Empty;
            PointF bottomRight = PointF.Empty;

            // The rectangle is present when bit 2 or bit 4 of the options is set.
            if ((options & 6) != 0)
            {
                left = Sentinel.GetUInt32(data, index);
                index += 4;
                top = Sentinel.GetUInt32(data, index);
                index += 4;
                right = Sentinel.GetUInt32(data, index);
                index += 4;
                bottom = Sentinel.GetUInt32(data, index);
                index += 4;

                topLeft = ConvertCoords(left, top);
                bottomRight = ConvertCoords(right, bottom);
            }

            byte[] buf = new byte[charCount];
            // The stored offset counts from 8 bytes before data[0], hence the subtraction.
            index = stringOffset - 8;

            int length = 0;
            for (; (length < buf.Length) && ((index + length) < data.Length); length++)
            {
                buf[length] = data[index + length];

                if (buf[length] == 0)
                {
                    break;
                }
            }

            // An empty string draws nothing and sets no clip.
            if (length > 0)
            {
                string effectiveString = System.Text.Encoding.GetEncoding("windows-1252").GetString(buf, 0, length);

                // Clipping needs bit 4 and a rectangle with all four values non-zero; the same
                // test after drawing removes the clip.
                if (((options & 4) != 0) && (left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                {
                    PDFPath path = new PDFPath();
                    path.Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
                    Canvas.SetClipRegion(path);
                }

                if (((options & 2) != 0) || (bkMode == Filters.BackgroundMode.Opaque))
                {
                    if ((left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                    {
                        PDFBrush bkColorBrush = new PDFBrush(bkColor);
                        // The background box turns with selectedFont's orientation so it lines up
                        // with the text.
                        Canvas.DrawRectangle(bkColorBrush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, selectedFont.Orientation);
                    }
                }

                PDFBrush textColorBrush = new PDFBrush(textColor);
                // selectedFont comes from EmfSelectObject and textAlign from the last alignment
                // record.
                Canvas.DrawText(effectiveString, selectedFont, null, textColorBrush, reference.X, reference.Y, selectedFont.Orientation, textAlign);

                if (((options & 4) != 0) && (left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                {
                    Canvas.ResetClipRegion();
                }
            }
        }

        /// <summary>
        /// UTF-16 counterpart of EmfExtTextOutA with the same header layout; in opaque mode it also
        /// paints a box behind the measured text.
        /// </summary>
        private void EmfExtTextOutW(byte[] data)
        {
            // bounds, graphics mode and scales
            int index = 28;

            float refX = Sentinel.GetUInt32(data, index);
            index += 4;
            float refY = Sentinel.GetUInt32(data, index);
            index += 4;
            PointF reference = ConvertCoords(refX, refY);

            int charCount = Sentinel.GetUInt32(data, index);
            index += 4;
            int stringOffset = Sentinel.GetUInt32(data, index);
            index += 4;
            int options = Sentinel.GetUInt32(data, index);
            index += 4;

            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            PointF topLeft = PointF.Empty;
            PointF bottomRight = PointF.Empty;

            if ((options & 6) != 0)
            {
                left = Sentinel.GetUInt32(data, index);
                index += 4;
                top = Sentinel.GetUInt32(data, index);
                index += 4;
                right = Sentinel.GetUInt32(data, index);
                index += 4;
                bottom = Sentinel.GetUInt32(data, index);
                index += 4;

                topLeft = ConvertCoords(left, top);
                bottomRight = ConvertCoords(right, bottom);
            }

            // Two bytes per character.
            byte[] buf = new byte[charCount * 2];
            index = stringOffset - 8;

            int length = 0;
            for (; (length < buf.Length) && ((index + length) < data.Length); length++)
            {
                buf[length] = data[index + length];

                // Reading stops at two zero bytes in a row, the same rule as for face names.
                if (buf[length] == 0 && length > 0 && buf[length - 1] == 0)
                {
                    break;
                }
            }

            if (length > 0)
            {
                string effectiveString = System.Text.Encoding.Unicode.GetString(buf, 0, length);

                if (((options & 4) != 0) && (left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                {
                    PDFPath path = new PDFPath();
                    path.Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
                    Canvas.SetClipRegion(path);
                }

                if (((options & 2) != 0) || (bkMode == Filters.BackgroundMode.Opaque))
                {
                    if ((left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                    {
                        PDFBrush bkColorBrush = new PDFBrush(bkColor);
                        Canvas.DrawRectangle(bkColorBrush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, selectedFont.Orientation);
                    }
                }

                // In opaque mode a box as wide as the measured string and as tall as the font size
                // is filled. It is moved by half the difference between Size and AbsoluteHeight.
                if (bkMode == Filters.BackgroundMode.Opaque)
                {
                    PDFBrush textBackgroundBrush = new PDFBrush(bkColor);
                    double absoluteHeight = selectedFont.AbsoluteHeight;
                    Canvas.DrawRectangle(textBackgroundBrush, reference.X, reference.Y - (selectedFont.Size - absoluteHeight) / 2,
                        selectedFont.MeasureString(effectiveString), selectedFont.Size, selectedFont.Orientation);
                }

                PDFBrush textColorBrush = new PDFBrush(textColor);
                Canvas.DrawText(effectiveString, selectedFont, null, textColorBrush, reference.X, reference.Y, selectedFont.Orientation, textAlign);

                if (((options & 4) != 0) && (left != 0) && (top != 0) && (right != 0) && (bottom != 0))
                {
                    Canvas.ResetClipRegion();
                }
            }
        }

        /// <summary>
        /// Compact text record: reference point, character count and options come first, then three
        /// skipped fields. An optional rectangle and the characters follow, with no stored string
        /// offset.
        /// </summary>
        private void EmfSmallTextOut(byte[] data)
        {
            int index = 0;

            float refX = Sentinel.GetUInt32(data, index);
            index += 4;
            float refY = Sentinel.GetUInt32(data, index);
            index += 4;
            PointF reference = ConvertCoords(refX, refY);

            int charCount = Sentinel.GetUInt32(data, index);
            index += 4;
            int options = Sentinel.GetUInt32(data, index);
            index += 4;

            // graphics mode and scales
            index += 12;

            // Bit 0x100 set means no rectangle follows, so the characters start straight after the
            // options block.
            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            PointF topLeft = PointF.Empty;
            PointF bottomRight = PointF.Empty;

            // ETO_NO_RECT not set: the rectangle is present
            if ((options & 0x100) == 0)
            {
                left = Sentinel.GetUInt32(data, index);
                index += 4;
                top = Sentinel.GetUInt32(data, index);
                index += 4;
                right = Sentinel.GetUInt32(data, index);
                index += 4;
                bottom = Sentinel.GetUInt32(data, index);
                index += 4;

                topLeft = ConvertCoords(left, top);
                bottomRight = ConvertCoords(right, bottom);
            }

            // ETO_SMALL_CHARS: 8 bit characters
            int charSize = 1;
            // charSize is 1 only when bit 0x200 is set, e.g. 5 characters take 5 or 10 bytes.
            if ((options & 0x200) == 0)
                charSize = 2;

            byte[] buf = new byte[charCount * charSize];
            // The characters follow directly after the header or the rectangle, and exactly
            // charCount * charSize bytes are copied.
            Array.Copy(data, index, buf, 0, buf.Length);

            string s = "";
            if ((options & 0x200) == 0x200)
                s = System.Text.Encoding.GetEncoding("windows-1252").GetString(buf);
            else
                s = System.Text.Encoding.Unicode.GetString(buf);

            // Any rectangle that is present acts as a clip here, whereas the other EMF text
            // records clip only when bit 4 is set.
            if ((options & 0x100) == 0)
            {
                PDFPath path = new PDFPath();
                path.Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
                Canvas.SetClipRegion(path);
            }

            double orientation = 0;
            // With no font selected the orientation stays 0, and DrawText receives a null font.
            if (selectedFont != null)
                orientation = selectedFont.Orientation;

            // The background is filled when a rectangle is present or the mode is opaque, but only
            // if all four rectangle values are non-zero.
            if (((options & 0x100) == 0) || (bkMode == Filters.BackgroundMode.Opaque))
            {
                if (left != 0 && top != 0 && right != 0 && bottom != 0)
                {
                    PDFBrush bkColorBrush = new PDFBrush(bkColor);
                    Canvas.DrawRectangle(bkColorBrush, topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y, orientation);
                }
            }

            PDFBrush textColorBrush = new PDFBrush(textColor);
            Canvas.DrawText(s, selectedFont, null, textColorBrush, reference.X, reference.Y, orientation, textAlign);

            if ((options & 0x100) == 0)
            {
                Canvas.ResetClipRegion();
            }
        }

        /// <summary>
        /// Starting a path discards any unfinished one.
        /// </summary>
        private void EmfBeginPath()
        {
            curPath = new PDFPath();
        }

        private void EmfCloseFigure()
        {
            if (curPath != null)
                curPath.CloseSubpath();
        }

        /// <summary>
        /// Closing the bracket changes nothing; the path stays in curPath until a stroke, fill or
        /// clip record uses it.
        /// </summary>
        private void EmfEndPath()
        {
        }

        /// <summary>
        /// Strokes the finished path with the current pen and drops it; nothing happens without an
        /// open path.
        /// </summary>
        private void EmfStrokePath()
        {
            if (curPath != null)
            {
                PDFPen pen = GetCurrentPen();
                Canvas.DrawPath(pen, curPath);
                curPath = null;
            }
        }

        /// <summary>
        /// Fills the path with the current brush and drops it.
        /// </summary>
        private void EmfFillPath()
        {
            if (curPath != null)
            {
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawPath(brush, curPath);
                curPath = null;
            }
        }

        /// <summary>
        /// Strokes and fills in one call, then drops the path.
        /// </summary>
        private void EmfStrokeAndFillPath()
        {
            if (curPath != null)
            {
                PDFPen pen = GetCurrentPen();
                PDFBrush brush = GetCurrentBrush();
                Canvas.DrawPath(pen, brush, curPath);
                curPath = null;
            }
        }

        /// <summary>
        /// Makes the built path the Canvas clip and drops it.
        /// </summary>
        private void EmfSelectClipPath()
        {
            if (curPath != null)
            {
                Canvas.SetClipRegion(curPath);
                curPath = null;
            }
        }

        /// <summary>
        /// Only one map mode is kept, so after nested saves a restore returns the map mode from the
        /// latest save, while the Canvas states nest normally.
        /// </summary>
        private void EmfSaveDC()
        {
            // Save Canvas
            Canvas.SaveGraphicState();
            savedMapMode = mapMode;
        }

        private void EmfRestoreDC()
        {
            // Restore Canvas
            Canvas.RestoreGraphicState();
            mapMode = savedMapMode;
        }

        /// <summary>
        /// Selects a stored or stock object into curPen, curBrush or selectedFont according to the
        /// object's type.
        /// </summary>
        private void EmfSelectObject(byte[] data)
        {
            int objid = Sentinel.GetUInt32(data, 0);

            // Stock objects set the high bit, e.g. 0x80000000 plus a stock number; the low 31 bits
            // pick the case in EmfCreateStockObject.
            if ((objid & 0x80000000) == 0x80000000)
            {
                Viewing.StockObject stockObject = (Viewing.StockObject)(objid & 0x7FFFFFFF);
                EmfCreateStockObject(stockObject);
                return;
            }

            // Missing or deleted indices give null, which matches none of the type tests below and
            // leaves the selection unchanged.
            object target = gdiObjects[objid.ToString(CultureInfo.InvariantCulture)];

            if (target is PDFPen)
                curPen = (PDFPen)target;

            if (target is PDFBrush)
                curBrush = (PDFBrush)target;

            if (target is PDFFontBase)
                selectedFont = (PDFFontBase)target;
        }

        /// <summary>
        /// Stock objects are ignored. Other slots are set to null rather than removed, so an object
        /// already selected stays in use through curPen, curBrush or selectedFont.
        /// </summary>
        private void EmfDeleteObject(byte[] data)
        {
            int objid = Sentinel.GetUInt32(data, 0);

            if ((objid & 0x80000000) == 0x80000000)
                return;

            gdiObjects[objid.ToString(CultureInfo.InvariantCulture)] = null;
        }

        /// <summary>
        /// Window and viewport setters store the two 32-bit values and rebuild the DC transform at
        /// once.
        /// </summary>
        private void EmfSetWindowOrgEx(byte[] data)
        {
            windowOrigin.X = Sentinel.GetUInt32(data, 0);
            windowOrigin.Y = Sentinel.GetUInt32(data, 4);

            ApplyTransform();
        }

        private void EmfSetViewportOrgEx(byte[] data)
        {
            viewportOrigin.X = Sentinel.GetUInt32(data, 0);
            viewportOrigin.Y = Sentinel.GetUInt32(data, 4);

            ApplyTransform();
        }

        private void EmfSetWindowExtEx(byte[] data)
        {
            windowExt.Width = Sentinel.GetUInt32(data, 0);
            windowExt.Height = Sentinel.GetUInt32(data, 4);

            ApplyTransform();
        }

        private void EmfSetViewportExtEx(byte[] data)
        {
            viewportExt.Width = Sentinel.GetUInt32(data, 0);
            viewportExt.Height = Sentinel.GetUInt32(data, 4);

            ApplyTransform();
        }

        /// <summary>
        /// Scales the window extent by two fractions, e.g. width 1000 with 1/2 becomes 500; a zero
        /// denominator gives an infinite float.
        /// </summary>
        private void EmfScaleWindowExtEx(byte[] data)
        {
            float Xnum = Sentinel.GetUInt32(data, 0);
            float Xdenom = Sentinel.GetUInt32(data, 4);
            float Ynum = Sentinel.GetUInt32(data, 8);
            float Ydenom = Sentinel.GetUInt32(data, 12);

            windowExt.Width = windowExt.Width * Xnum / Xdenom;
            windowExt.Height = windowExt.Height * Ynum / Ydenom;

            ApplyTransform();
        }

        /// <summary>
        /// Scales the viewport extent the same way as EmfScaleWindowExtEx.
        /// </summary>
        private void EmfScaleViewportExtEx(byte[] data)
        {
            float Xnum = Sentinel.GetUInt32(data, 0);
            float Xdenom = Sentinel.GetUInt32(data, 4);
            float Ynum = Sentinel.GetUInt32(data, 8);
            float Ydenom = Sentinel.GetUInt32(data, 12);

            viewportExt.Width = viewportExt.Width * Xnum / Xdenom;
            viewportExt.Height = viewportExt.Height * Ynum / Ydenom;

            ApplyTransform();
        }

        /// <summary>
        /// Reads an XFORM (six floats) and a mode, then applies them to emfDC on top of the
        /// transform that was in place before the window/viewport mapping.
        /// </summary>
        private void EmfModifyWorldTransform(byte[] data)
        {
            MemoryStream st = new MemoryStream(data);
            BinaryReader br = new BinaryReader(st);

            XFORM xf = new XFORM();
            xf.eM11 = br.ReadSingle();
            xf.eM12 = br.ReadSingle();
            xf.eM21 = br.ReadSingle();
            xf.eM22 = br.ReadSingle();
            xf.eDx = br.ReadSingle();
            xf.eDy = br.ReadSingle();

            br.Close();
            br = null;
            st = null;

            // If ApplyTransform replaced the DC transform, the pre-mapping transform is put back
            // first and the flag is cleared.
            if (transformSaved)
            {
                PDFMetafile.SetWorldTransform(emfDC, savedTransform);
                transformSaved = false;
            }

            // The mode is read at offset 24, right after the six 4-byte floats.
            Interpreting.WorldTransformMode iMode = (Interpreting.WorldTransformMode)Sentinel.GetUInt32(data, 24);
            PDFMetafile.ModifyWorldTransform(emfDC, xf, iMode);

            // The result is copied into savedTransform. Because transformSaved is now false, the
            // next ApplyTransform snapshots the DC again before replacing it.
            PDFMetafile.GetWorldTransform(emfDC, savedTransform);
        }

        /// <summary>
        /// Reads six floats and sets them directly as emfDC's world transform; transformSaved is
        /// left as it is.
        /// </summary>
        private void EmfSetWorldTransform(byte[] data)
        {
            MemoryStream st = new MemoryStream(data);
            BinaryReader br = new BinaryReader(st);

            XFORM xf = new XFORM();
            xf.eM11 = br.ReadSingle();
            xf.eM12 = br.ReadSingle();
            xf.eM21 = br.ReadSingle();
            xf.eM22 = br.ReadSingle();
            xf.eDx = br.ReadSingle();
            xf.eDy = br.ReadSingle();

            PDFMetafile.SetWorldTransform(emfDC, xf);

            br.Close();
            br = null;
            st = null;
        }

        /// <summary>
        /// Draws an EMF device-independent bitmap record. The destination point and size are
        /// converted to points, the embedded BITMAPINFOHEADER and pixel bits are located by their
        /// stored offsets, and the pixels are converted to RGB by GetRgbData.
        /// </summary>
        private void EmfStretchDIBits(byte[] data)
        {
            // Offset 16 skips the bounds rectangle; destination x and y follow, then the source
            // rectangle and the bitmap offsets and sizes.
            int index = 16;
            int destPosX = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int destPosY = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            PointF dest = ConvertCoords(destPosX, destPosY);

            int xSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int ySrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int cxSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int cySrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int offBmiSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cbBmiSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int offBitsSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cbBitsSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int iUsageSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int dwRop = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            // The destination size is taken as a magnitude, so mirrored blits are drawn
            // unmirrored.
            int cxDest = Math.Abs(Sentinel.GetUInt32(data, index));
            index += sizeof(UInt32);
            int cyDest = Math.Abs(Sentinel.GetUInt32(data, index));
            index += sizeof(UInt32);

            // The size is converted like a point, so in twips dim.Y is negative until it is
            // flipped below.
            PointF dim = ConvertCoords(cxDest, cyDest);

            if ((offBmiSrc != 0) && (offBitsSrc != 0))
            {
                // The header sits at the stored offset minus 8; width, height and bit count drive
                // the conversion below.
                index = offBmiSrc - 8;
                int biSize = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biWidth = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biHeight = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biPlanes = Sentinel.GetUInt32(data, index);
                index += sizeof(short);
                int biBitCount = Sentinel.GetUInt32(data, index);
                index += sizeof(short);
                int biCompression = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biSizeImage = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biXPelsPerMeter = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biYPelsPerMeter = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biClrUsed = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biClrImportant = Sentinel.GetUInt32(data, index);
                index += sizeof(int);


                byte[] palette = null;
                // The palette is read right after the 40-byte header: 256 four-byte entries (1024
                // bytes) for 8-bit images and 16 entries (64 bytes) for 4-bit ones.
                if (biBitCount == 8)
                {
                    palette = new byte[1024];
                    Array.Copy(data, index, palette, 0, palette.Length);
                }
                if (biBitCount == 4)
                {
                    palette = new byte[64];
                    Array.Copy(data, index, palette, 0, palette.Length);
                }



                byte[] pixeldata = new byte[cbBitsSrc];
                // cbBitsSrc bytes are taken from the stored bits offset minus 8.
                Array.Copy(data, offBitsSrc - 8, pixeldata, 0, cbBitsSrc);

                pixeldata = GetRgbData(biWidth, biHeight, biBitCount, pixeldata, palette);

                // GetRgbData returns null for bit depths it does not handle, and the record is
                // then skipped.
                if (pixeldata == null)
                {
                    return;
                }

                // Whatever the source depth, the converted data is 8-bit-per-component RGB of
                // width times height pixels.
                PDFRawImage img = new PDFRawImage(pixeldata);
                img.Width = biWidth;
                img.Height = biHeight;
                img.BitsPerComponent = 8;
                img.ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);

                if (dim.Y < 0)
                    dim.Y = -dim.Y;

                Canvas.DrawImage(img, dest.X, dest.Y, dim.X, dim.Y);
            }
            else
            {
                // Without an attached bitmap the destination is filled with the current brush.
                Canvas.DrawRectangle(GetCurrentBrush(), dest.X, dest.Y, dim.X, dim.Y);
            }

        }

        /// <summary>
        /// StretchBlt layout: bounds, destination point and size, raster op, source origin, a
        /// 24-byte source transform, background colour, usage, the bitmap offsets and sizes, then
        /// the source size. Bitmap handling matches EmfStretchDIBits, but here the palette is
        /// copied only for 8-bit images.
        /// </summary>
        private void EmfStretchBlt(byte[] data)
        {
            int index = 16;
            int destPosX = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int destPosY = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            PointF dest = ConvertCoords(destPosX, destPosY);

            int cxDest = Math.Abs(Sentinel.GetUInt32(data, index));
            index += sizeof(UInt32);
            int cyDest = Math.Abs(Sentinel.GetUInt32(data, index));
            index += sizeof(UInt32);

            PointF dim = ConvertCoords(cxDest, cyDest);

            int dwRop = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int xSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int ySrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            // source transform
            index += 24;

            PDFRgbColor clrBkColorSrc = new PDFRgbColor(data[index], data[index + 1], data[index + 2]);
            index += sizeof(uint);

            int iUsageSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int offBmiSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cbBmiSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int offBitsSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cbBitsSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cxSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cySrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            if ((offBmiSrc != 0) && (offBitsSrc != 0))
            {
                index = offBmiSrc - 8;
                int biSize = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biWidth = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biHeight = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biPlanes = Sentinel.GetUInt16(data, index);
                index += sizeof(short);
                int biBitCount = Sentinel.GetUInt16(data, index);
                index += sizeof(short);
                int biCompression = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biSizeImage = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biXPelsPerMeter = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biYPelsPerMeter = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biClrUsed = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biClrImportant = Sentinel.GetUInt32(data, index);
                index += sizeof(int);


                byte[] palette = null;
                if (biBitCount == 8)
                {
                    palette = new byte[1024];
                    Array.Copy(data, index, palette, 0, palette.Length);
                }



                byte[] pixeldata = new byte[cbBitsSrc];
                Array.Copy(data, offBitsSrc - 8, pixeldata, 0, cbBitsSrc);

                pixeldata = GetRgbData(biWidth, biHeight, biBitCount, pixeldata, palette);

                if (pixeldata == null)
                {
                    return;
                }

                PDFRawImage img = new PDFRawImage(pixeldata);
                img.Width = biWidth;
                img.Height = biHeight;
                img.BitsPerComponent = 8;
                img.ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);

                // The destination size is used as converted, without the sign flip that
                // EmfStretchDIBits applies.
                Canvas.DrawImage(img, dest.X, dest.Y, dim.X, dim.Y);
            }
            else
            {
                Canvas.DrawRectangle(GetCurrentBrush(), dest.X, dest.Y, dim.X, dim.Y);
            }

        }

        /// <summary>
        /// Same layout as EmfStretchBlt up to the bits size, without the trailing source size; the
        /// bitmap is decoded and drawn the same way.
        /// </summary>
        private void EmfBitBlt(byte[] data)
        {
            int index = 16;
            int destPosX = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int destPosY = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            PointF dest = ConvertCoords(destPosX, destPosY);

            int cxDest = Math.Abs(Sentinel.GetUInt32(data, index));
            index += sizeof(UInt32);
            int cyDest = Math.Abs(Sentinel.GetUInt32(data, index));
            index += sizeof(UInt32);

            PointF dim = ConvertCoords(cxDest, cyDest);

            int dwRop = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int xSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);
            int ySrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            // source transform
            index += 24;

            PDFRgbColor clrBkColorSrc = new PDFRgbColor(data[index], data[index + 1], data[index + 2]);
            index += sizeof(uint);

            int iUsageSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int offBmiSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cbBmiSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int offBitsSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            int cbBitsSrc = Sentinel.GetUInt32(data, index);
            index += sizeof(int);

            if ((offBmiSrc != 0) && (offBitsSrc != 0))
            {
                index = offBmiSrc - 8;
                int biSize = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biWidth = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biHeight = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biPlanes = Sentinel.GetUInt16(data, index);
                index += sizeof(short);
                int biBitCount = Sentinel.GetUInt16(data, index);
                index += sizeof(short);
                int biCompression = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biSizeImage = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biXPelsPerMeter = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biYPelsPerMeter = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biClrUsed = Sentinel.GetUInt32(data, index);
                index += sizeof(int);
                int biClrImportant = Sentinel.GetUInt32(data, index);
                index += sizeof(int);


                byte[] palette = null;
                if (biBitCount == 8)
                {
                    palette = new byte[1024];
                    Array.Copy(data, index, palette, 0, palette.Length);
                }



                byte[] pixeldata = new byte[cbBitsSrc];
                Array.Copy(data, offBitsSrc - 8, pixeldata, 0, cbBitsSrc);



                pixeldata = GetRgbData(biWidth, biHeight, biBitCount, pixeldata, palette);

                if (pixeldata == null)
                {
                    return;
                }

                PDFRawImage img = new PDFRawImage(pixeldata);
                img.Width = biWidth;
                img.Height = biHeight;
                img.BitsPerComponent = 8;
                img.ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);

                Canvas.DrawImage(img, dest.X, dest.Y, dim.X, dim.Y);

            }
            else
            {
                Canvas.DrawRectangle(GetCurrentBrush(), dest.X, dest.Y, dim.X, dim.Y);
            }

        }

        /// <summary>
        /// Converts bottom-up, row-padded DIB pixels into top-down packed RGB triples for a PDF raw
        /// image. Handles 32, 24, 16, 8, 4 and 1 bits per pixel and returns null for any other
        /// depth.
        /// </summary>
        private byte[] GetRgbData(int width, int height, int bitsPerPixel, byte[] data, byte[] palette)
        {
            byte[] dataRow = null;
            int index = 0;
            int k = 0;

            if (bitsPerPixel == 32)
            {
                dataRow = new byte[width * height * 3];

                // DIB rows are stored bottom-up, so reading y from height - 1 down makes the first
                // output row the top of the picture.
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // 32-bit rows are width * 4 bytes, already a multiple of 4; only the first
                        // three bytes of each pixel are copied.
                        index = y * (width * 4) + x * 4;

                        Array.Copy(data, index, dataRow, k, 3);
                        // Stored order is blue, green, red, so the first and third bytes are
                        // swapped.
                        byte b = dataRow[k];
                        dataRow[k] = dataRow[k + 2];
                        dataRow[k + 2] = b;
                        k += 3;
                    }
                }
            }

            if (bitsPerPixel == 24)
            {
                // Rows are padded to 4 bytes, e.g. width 5 gives 15 bytes padded to 16.
                int actualWidth = width * 3;
                if ((actualWidth % 4) != 0)
                    actualWidth += (4 - (actualWidth % 4));

                dataRow = new byte[width * height * 3];

                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        index = y * actualWidth + x * 3;

                        Array.Copy(data, index, dataRow, k, 3);
                        byte b = dataRow[k];
                        dataRow[k] = dataRow[k + 2];
                        dataRow[k + 2] = b;
                        k += 3;
                    }
                }
            }

            if (bitsPerPixel == 16)
            {
                // Two bytes per pixel, padded, e.g. width 3 gives 6 bytes padded to 8.
                int actualWidth = width * 2;
                if ((actualWidth % 4) != 0)
                    actualWidth += (4 - (actualWidth % 4));

                dataRow = new byte[width * height * 3];

                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        index = y * actualWidth + x * 2;

                        int pixel = Sentinel.GetUInt16(data, index);

                        // 5 bits per component: red, green, blue
                        for (int shift = 10; shift >= 0; shift -= 5)
                        {
                            byte component = (byte)((pixel >> shift) & 0x1F);
                            // Five-bit values are stretched to 0 to 255 by component / 32 * 255,
                            // e.g. 31 gives 247.
                            dataRow[k] = (byte)(component / 32f * 255f);
                            k++;
                        }
                    }
                }
            }

            if (bitsPerPixel == 8)
            {
                // One palette index per byte, e.g. width 5 gives rows padded to 8.
                int actualWidth = width;
                if ((actualWidth % 4) != 0)
                    actualWidth += (4 - (actualWidth % 4));

                dataRow = new byte[width * height * 3];
                byte[] rgb = new byte[3];

                for (int y = height - 1; y >= 0; y--)
                {

                    for (int x = 0; x < width; x++)
                    {

                        int i = data[y * actualWidth + x];

                        // Palette entries are blue, green, red and a spare byte, so red is at
                        // offset 2.
                        rgb[0] = palette[i * 4 + 2];
                        rgb[1] = palette[i * 4 + 1];
                        rgb[2] = palette[i * 4];

                        Array.Copy(rgb, 0, dataRow, k, 3);

                        k += 3;

                    }

                }
            }

            if (bitsPerPixel == 4)
            {
                // Two pixels per byte, e.g. width 5 gives (4 / 2) + 1 = 3 bytes padded to 4.
                int actualWidth = ((width - 1) / 2) + 1;
                if ((actualWidth % 4) != 0)
                    actualWidth += (4 - (actualWidth % 4));

                dataRow = new byte[width * height * 3];
                byte[] rgb = new byte[3];

                for (int y = height - 1; y >= 0; y--)
                {

                    for (int x = 0; x < width; x++)
                    {

                        int i = data[y * actualWidth + (x / 2)];

                        // The high nibble holds the even pixel and the low nibble the odd one,
                        // e.g. x = 3 uses the low nibble of byte 1.
                        if ((x % 2) == 0)
                            i = (i >> 4) & 0xF;
                        else
                            i = i & 0xF;

                        rgb[0] = palette[i * 4 + 2];
                        rgb[1] = palette[i * 4 + 1];
                        rgb[2] = palette[i * 4];

                        Array.Copy(rgb, 0, dataRow, k, 3);

                        k += 3;

                    }

                }
            }

            if (bitsPerPixel == 1)
            {
                // Eight pixels per byte, e.g. width 10 gives 2 bytes padded to 4.
                int actualWidth = width / 8;
                if ((width % 8) != 0)
                    actualWidth += 1;
                if ((actualWidth % 4) != 0)
                    actualWidth += (4 - (actualWidth % 4));

                dataRow = new byte[width * height * 3];

                for (int y = height - 1; y >= 0; y--)
                {
                    // count limits output to width pixels per row, so padding bits are never
                    // emitted.
                    int count = width;

                    for (int x = 0; x < actualWidth; x++)
                    {
                        index = y * actualWidth + x;

                        byte b = data[index];

                        for (int i = 7; i >= 0; i--)
                        {
                            if (count == 0)
                            {
                                // Setting x to the row length ends the byte loop as well once the
                                // row is complete.
                                x = actualWidth;
                                break;
                            }

                            byte c = (byte)((b >> i) & 1);

                            // Bits are read from the most significant bit; 0 becomes black and 1
                            // white, without looking at a palette.
                            dataRow[k] = dataRow[k + 1] = dataRow[k + 2] = (byte)(c == 0 ? 0 : 255);
                            k += 3;

                            count--;
                        }
                    }
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Maps exact sums of the horizontal and vertical TA flags to PDFTextAlign. Baseline is
        /// treated as bottom, e.g. 30 (centre plus baseline) gives BottomCenter. Any other value,
        /// including extra flag bits, leaves textAlign unchanged.
        /// </summary>
        private void UpdateAlignMode(int align)
        {
            if (align == TA_LEFT + TA_TOP) textAlign = PDFTextAlign.TopLeft;
            if (align == TA_LEFT + TA_BOTTOM) textAlign = PDFTextAlign.BottomLeft;
            if (align == TA_LEFT + TA_BASELINE) textAlign = PDFTextAlign.BottomLeft;
            if (align == TA_CENTER + TA_TOP) textAlign = PDFTextAlign.TopCenter;
            if (align == TA_CENTER + TA_BOTTOM) textAlign = PDFTextAlign.BottomCenter;
            if (align == TA_CENTER + TA_BASELINE) textAlign = PDFTextAlign.BottomCenter;
            if (align == TA_RIGHT + TA_TOP) textAlign = PDFTextAlign.TopRight;
            if (align == TA_RIGHT + TA_BOTTOM) textAlign = PDFTextAlign.BottomRight;
            if (align == TA_RIGHT + TA_BASELINE) textAlign = PDFTextAlign.BottomRight;
        }

        /// <summary>
        /// After the header, EMF+ values are multiplied by 72 and divided by 72, so they are used
        /// unchanged.
        /// </summary>
        private void EmfHeader(int flags, byte[] data)
        {
            emfPlusDpiX = 72;
            emfPlusDpiY = 72;
        }

        /// <summary>
        /// Creates or replaces one EMF+ object. The slot is cleared first, so a type with no
        /// parser, or a parser that stores nothing, leaves null behind.
        /// </summary>
        private void EmfObject(int flags, byte[] data)
        {
            // The cast keeps the low 8 bits of flags, so object ids run from 0 to 255.
            int objectIndex = (byte)flags;
            emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = null;

            // Bits 8 to 11 of flags hold the object type, e.g. 0x200 for a pen.
            int graphicObjectType = flags & 0xF00;

            if (graphicObjectType == 0x100) // brush
                EmfBrush(objectIndex, data);

            if (graphicObjectType == 0x200) // pen
                EmfPen(objectIndex, data);

            if (graphicObjectType == 0x300) // path
                EmfPath(objectIndex, data, 0);

            if (graphicObjectType == 0x400) // region
                EmfRegion(objectIndex, data);

            if (graphicObjectType == 0x500) // image
                EmfImage(objectIndex, data);

            if (graphicObjectType == 0x600) // font
                EmfFont(objectIndex, data);

            if (graphicObjectType == 0x700) // string format
                EmfStringFormat(objectIndex, data);

            if (graphicObjectType == 0x800) // image attributes
                EmfImageAttributes(objectIndex, data);
        }

        /// <summary>
        /// Parses an EMF+ brush: a solid colour becomes a PDFBrush and a hatch becomes a
        /// PDFHatchBrush; other brush types leave the slot empty.
        /// </summary>
        private void EmfBrush(int objectIndex, byte[] data)
        {
            // The brush type follows the 4-byte version field.
            int brushType = BitConverter.ToInt32(data, 4);

            // Solid color
            if (brushType == 0)
            {
                // The colour is stored blue, green, red, alpha; an alpha of 0 stores nothing, so
                // later lookups get null.
                byte blue = data[8];
                byte green = data[9];
                byte red = data[10];
                byte alpha = data[11];

                if (alpha != 0)
                {
                    PDFBrush brush = new PDFBrush(new PDFRgbColor(red, green, blue));
                    emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = brush;
                }
            }

            // Hatch fill
            if (brushType == 1)
            {
                // The hatch style is at 8, with foreground and background colours at 12 and 16,
                // each read from blue-green-red order.
                HatchStyle style = (HatchStyle)BitConverter.ToInt32(data, 8);
                PDFRgbColor foreColor = new PDFRgbColor(data[14], data[13], data[12]);
                PDFRgbColor backColor = new PDFRgbColor(data[18], data[17], data[16]);

                // Any hatch style not matched below becomes Cross.
                PDFHatchType hatchType = PDFHatchType.Cross;
                if (style == HatchStyle.BackwardDiagonal)
                    hatchType = PDFHatchType.BackwardDiagonal;
                if (style == HatchStyle.ForwardDiagonal)
                    hatchType = PDFHatchType.ForwardDiagonal;
                if (style == HatchStyle.DiagonalCross)
                    hatchType = PDFHatchType.DiagonalCross;
                if (style == HatchStyle.Horizontal)
                    hatchType = PDFHatchType.Horizontal;
                if (style == HatchStyle.Vertical)
                    hatchType = PDFHatchType.Vertical;

                PDFHatchBrush hatchBrush = new PDFHatchBrush(hatchType);
                hatchBrush.HatchForeColor = foreColor;
                hatchBrush.HatchBackColor = backColor;

                emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = hatchBrush;
            }
        }

        /// <summary>
        /// Parses an EMF+ pen: width and dash data are read and the other optional fields are
        /// skipped according to the flag bits. A pen is stored only when the pen's brush is a solid
        /// colour with non-zero alpha.
        /// </summary>
        private void EmfPen(int objectIndex, byte[] data)
        {
            int index = 0;

            // version and type
            index += 8;

            int penFlags = BitConverter.ToInt32(data, index);
            index += 4;

            // unit
            index += 4;

            // The width is converted with the EMF+ DPI, e.g. 4 at 96 DPI gives 3 before the
            // header, and stays 4 after it.
            float width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;

            // Each optional field is present only when its flag bit is set, so the index advances
            // field by field in a fixed order.
            if ((penFlags & 0x1) == 0x1) // transform
                index += 24;
            if ((penFlags & 0x2) == 0x2) // start cap
                index += 4;
            if ((penFlags & 0x4) == 0x4) // end cap
                index += 4;
            if ((penFlags & 0x8) == 0x8) // join
                index += 4;
            if ((penFlags & 0x10) == 0x10) // miter limit
                index += 4;

            PDFDashStyle penDashStyle = PDFDashStyle.Solid;

            // GDI+ dash styles map one to one; any value not listed keeps Solid.
            if ((penFlags & 0x20) == 0x20) // line style
            {
                DashStyle style = (DashStyle)BitConverter.ToInt32(data, index);
                index += 4;

                if (style == DashStyle.Custom)
                    penDashStyle = PDFDashStyle.Custom;
                if (style == DashStyle.Dash)
                    penDashStyle = PDFDashStyle.Dash;
                if (style == DashStyle.DashDot)
                    penDashStyle = PDFDashStyle.DashDot;
                if (style == DashStyle.DashDotDot)
                    penDashStyle = PDFDashStyle.DashDotDot;
                if (style == DashStyle.Dot)
                    penDashStyle = PDFDashStyle.Dot;
                if (style == DashStyle.Solid)
                    penDashStyle = PDFDashStyle.Solid;
            }

            if ((penFlags & 0x40) == 0x40) // dashed line cap
                index += 4;
            if ((penFlags & 0x80) == 0x80) // dash offset
                index += 4;

            double[] dashPattern = null;

            // A dash pattern is a 32-bit count followed by that many floats, and it forces the
            // Custom dash style.
            if ((penFlags & 0x100) == 0x100) // dash pattern
            {
                int count = BitConverter.ToInt32(data, index);
                dashPattern = new double[count];
                index += 4;

                for (int i = 0; i < count; i++)
                {
                    dashPattern[i] = BitConverter.ToSingle(data, index);
                    index += 4;
                }

                penDashStyle = PDFDashStyle.Custom;
            }

            if ((penFlags & 0x200) == 0x200) // alignment
                index += 4;

            // Compound arrays and custom caps are skipped by reading their length prefix.
            if ((penFlags & 0x400) == 0x400) // compound array
            {
                int count = BitConverter.ToInt32(data, index);
                index += 4;
                index += count * 4;
            }

            if ((penFlags & 0x800) == 0x800) // custom start cap
            {
                int size = BitConverter.ToInt32(data, index);
                index += 4;
                index += size;
            }

            if ((penFlags & 0x1000) == 0x1000) // custom end cap
            {
                int size = BitConverter.ToInt32(data, index);
                index += 4;
                index += size;
            }

            // brush version
            index += 4;

            // Only a solid pen brush produces a pen; other brush types, or alpha 0, leave the slot
            // null.
            int brushType = BitConverter.ToInt32(data, index);
            index += 4;

            if (brushType == 0)
            {
                byte blue = data[index];
                byte green = data[index + 1];
                byte red = data[index + 2];
                byte alpha = data[index + 3];

                if (alpha != 0)
                {
                    PDFPen pen = new PDFPen(new PDFRgbColor(red, green, blue), width);
                    pen.DashStyle = penDashStyle;
                    pen.DashPattern = dashPattern;

                    emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = pen;
                }
            }
        }

        /// <summary>
        /// Builds a PDFPath from EMF+ path data starting at index. The start offset lets EmfRegion
        /// parse a path embedded after its own header. Points are read first, then one type byte
        /// per point.
        /// </summary>
        private void EmfPath(int objectIndex, byte[] data, int index)
        {
            // version
            index += 4;

            int pointCount = BitConverter.ToInt32(data, index);
            PDFPoint[] points = new PDFPoint[pointCount];
            byte[] pointTypes = new byte[pointCount];
            index += 4;

            int pathFlags = BitConverter.ToInt32(data, index);
            // Bit 0x4000 set means 16-bit integer points; otherwise the points are 32-bit floats.
            bool isFloatData = (pathFlags & 0x4000) == 0;
            index += 4;

            for (int i = 0; i < pointCount; i++)
            {
                points[i] = new PDFPoint();

                if (isFloatData)
                {
                    points[i].X = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    points[i].Y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                }
                else // 16bit integer
                {
                    points[i].X = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    points[i].Y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                }
            }

            // The point-type bytes follow directly after the coordinates.
            for (int i = 0; i < pointCount; i++)
            {
                pointTypes[i] = data[index];
                index++;
            }

            // Consecutive bezier points are collected and passed as one PolyBezierTo call when a
            // non-bezier point, a close flag or the end of the list is reached.
            ArrayList bezierPoints = new ArrayList();
            PDFPath path = new PDFPath();

            for (int i = 0; i < pointCount; i++)
            {
                // Bezier point, optionally closing the subpath
                if (pointTypes[i] == 3 || pointTypes[i] == 131)
                {
                    bezierPoints.Add(points[i]);

                    // 131 is a bezier point with the close flag (0x80) set, so the curve is
                    // flushed and the subpath closed.
                    if (pointTypes[i] == 131)
                    {
                        path.PolyBezierTo((PDFPoint[])bezierPoints.ToArray(typeof(PDFPoint)));
                        bezierPoints.Clear();
                        path.CloseSubpath();
                    }
                }
                else
                {
                    if (bezierPoints.Count > 0)
                    {
                        path.PolyBezierTo((PDFPoint[])bezierPoints.ToArray(typeof(PDFPoint)));
                        bezierPoints.Clear();
                    }

                    // 0 starts a subpath, 1 is a line point and 129 a line point that also closes;
                    // other type values add nothing.
                    if (pointTypes[i] == 0)
                        path.MoveTo(points[i].X, points[i].Y);

                    if (pointTypes[i] == 1 || pointTypes[i] == 129)
                        path.LineTo(points[i].X, points[i].Y);

                    if (pointTypes[i] == 129)
                        path.CloseSubpath();
                }
            }

            if (bezierPoints.Count > 0)
            {
                path.PolyBezierTo((PDFPoint[])bezierPoints.ToArray(typeof(PDFPoint)));
                bezierPoints.Clear();
            }

            emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = path;
        }

        /// <summary>
        /// Parses an EMF+ region: a rectangle node becomes a rectangular PDFPath, a path node is
        /// parsed by EmfPath, and an infinite node stores null so clipping is reset.
        /// </summary>
        private void EmfRegion(int objectIndex, byte[] data)
        {
            int index = 0;

            // version
            index += 4;

            // Half the stored count is read as 32-bit words before the node type.
            int nodeCount = BitConverter.ToInt32(data, index) / 2;
            int[] nodes = new int[nodeCount];
            index += 4;

            for (int i = 0; i < nodeCount; i++)
            {
                nodes[i] = BitConverter.ToInt32(data, index);
                index += 4;
            }

            int nodeType = BitConverter.ToInt32(data, index);
            index += 4;

            // Rectangle
            if (nodeType == 0x10000000)
            {
                // All four rectangle values use the x DPI.
                float x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                float y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                float width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                float height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;

                PDFPath path = new PDFPath();
                path.Rectangle(x, y, width, height);

                emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = path;
            }

            // Path
            if (nodeType == 0x10000001)
            {
                // path size
                index += 4;

                // The embedded path starts after its 4-byte size and is stored in the same slot by
                // EmfPath.
                EmfPath(objectIndex, data, index);
            }

            // Infinite
            if (nodeType == 0x10000003)
                emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = null;
        }

        /// <summary>
        /// Parses an EMF+ image into a PDFImage (type 1, bitmap) or a nested PDFMetafile (type 2)
        /// and stores it in emfPlusObjects.
        /// </summary>
        private void EmfImage(int objectIndex, byte[] data)
        {
            int index = 0;

            // version
            index += 4;

            int imageType = BitConverter.ToInt32(data, index);
            index += 4;

            // Bitmap
            if (imageType == 1)
            {
                int width = BitConverter.ToInt32(data, index);
                index += 4;
                int height = BitConverter.ToInt32(data, index);
                index += 4;
                int stride = BitConverter.ToInt32(data, index);
                index += 4;
                int pixelFormat = BitConverter.ToInt32(data, index);
                index += 4;

                // bitmap type
                index += 4;

                Bitmap bitmap = null;

                // Pixel format 0 is treated as encoded image data and decoded from the rest of the
                // record by Image.FromStream.
                if (pixelFormat == 0)
                {
                    MemoryStream ms = new MemoryStream();
                    ms.Write(data, index, data.Length - index);
                    bitmap = (Bitmap)System.Drawing.Image.FromStream(ms);
                }
                else
                {
                    System.Drawing.Imaging.PixelFormat format = (System.Drawing.Imaging.PixelFormat)pixelFormat;

                    // The pixel rows must lie within the record data
                    int available = data.Length - index;
                    long bitsPerPixel = System.Drawing.Image.GetPixelFormatSize(format);
                    // The raw rows must fit: e.g. width 100 at 32 bits needs a stride of at least
                    // 400 bytes, and height 50 then needs 20000 bytes left in the record;
                    // otherwise nothing is stored.
                    if (width <= 0 || height <= 0 || stride <= 0 || bitsPerPixel <= 0 ||
                        (long)width * bitsPerPixel > (long)stride * 8 ||
                        (long)stride * height > available)
                    {
                        return;
                    }

                    // The pixels are copied to unmanaged memory because this Bitmap constructor
                    // reads from a pointer.
                    IntPtr scan0 = Marshal.AllocHGlobal(data.Length - index);
                    Marshal.Copy(data, index, scan0, data.Length - index);
                    Bitmap wrapped = new Bitmap(width, height, stride, format, scan0);
                    // new Bitmap(wrapped) makes a copy that owns its pixels, so wrapped can be
                    // disposed and scan0 freed right after.
                    bitmap = new Bitmap(wrapped);
                    wrapped.Dispose();
                    Marshal.FreeHGlobal(scan0);
                }

                PDFImage image = new PDFImage(bitmap);
                emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = image;
            }

            // Metafile
            if (imageType == 2)
            {
                // metafile type
                index += 4;

                // A nested metafile is the next size bytes. It is converted by a separate
                // PDFMetafile with its own state, device context and font cache.
                int size = BitConverter.ToInt32(data, index);
                index += 4;

                MemoryStream ms = new MemoryStream(data, index, size);
                PDFMetafile metafile = new PDFMetafile(ms);
                emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = metafile;
            }
        }

        private void EmfImageAttributes(int objectIndex, byte[] data)
        {
            // Image attributes are not used.
            BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// Parses an EMF+ font (size, unit, style, family name) into a TrueTypeFont, using
        /// fontCache keyed by family and style words.
        /// </summary>
        private void EmfFont(int objectIndex, byte[] data)
        {
            int index = 0;

            // version
            index += 4;

            float emSize = BitConverter.ToSingle(data, index);
            index += 4;

            GraphicsUnit unit = (GraphicsUnit)BitConverter.ToInt32(data, index);
            // Point sizes are turned into 96-DPI units, e.g. 12 becomes 16.
            if (unit == GraphicsUnit.Point)
                emSize = emSize * 96 / 72;
            index += 4;

            System.Drawing.FontStyle style = (System.Drawing.FontStyle)BitConverter.ToInt32(data, index);
            index += 4;

            // reserved
            index += 4;

            int length = BitConverter.ToInt32(data, index);
            index += 4;

            // length counts UTF-16 characters, so 2 * length bytes are decoded.
            string familyName = System.Text.Encoding.Unicode.GetString(data, index, length * 2);

            TrueTypeFont trueTypeFont = null;

            // Style words are added in a fixed order, e.g. bold and italic Arial uses the key
            // "ArialBoldItalic".
            string styleKey = "";
            if ((style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                styleKey += "Bold";
            if ((style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                styleKey += "Italic";
            if ((style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline)
                styleKey += "Underline";

            if (!fontCache.ContainsKey(familyName + styleKey))
            {
                System.Drawing.Font systemFont = new System.Drawing.Font(familyName, emSize, style, unit);
                trueTypeFont = new TrueTypeFont(systemFont, true, useUnicodeFonts);
                fontCache[familyName + styleKey] = trueTypeFont;
            }
            else
            {
                TrueTypeFont cachedFont = fontCache[familyName + styleKey] as TrueTypeFont;
                // Cached entries are copied at the requested size each time; the cached font
                // itself keeps the size it was created with.
                trueTypeFont = new TrueTypeFont(cachedFont, emSize);
            }

            emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = trueTypeFont;
        }

        /// <summary>
        /// Keeps the format flags and the horizontal and vertical alignment of an EMF+ string
        /// format; EmfDrawString reads the alignments back.
        /// </summary>
        private void EmfStringFormat(int objectIndex, byte[] data)
        {
            int index = 0;
            BitConverter.ToInt32(data, index); // version
            index += 4;

            StringFormatFlags flags = (StringFormatFlags)BitConverter.ToInt32(data, index); // flags
            index += 4;

            BitConverter.ToInt32(data, index);
            index += 4;

            StringAlignment horAlign = (StringAlignment)BitConverter.ToInt32(data, index); // align
            index += 4;

            StringAlignment verAlign = (StringAlignment)BitConverter.ToInt32(data, index); // align
            index += 4;

            StringFormat format = new StringFormat();
            format.FormatFlags = flags;
            format.Alignment = horAlign;
            format.LineAlignment = verAlign;

            emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)] = format;

        }

        /// <summary>
        /// Clips the Canvas to the path stored at the low-byte index of flags. An empty slot resets
        /// clipping, and any exception from SetClipRegion is ignored.
        /// </summary>
        private void EmfSetClipRegion(int flags, byte[] data)
        {
            int objectIndex = (byte)flags;
            // Get the path
            object obj = emfPlusObjects[objectIndex.ToString(CultureInfo.InvariantCulture)];

            if (obj == null)
            {
                Canvas.ResetClipRegion();
                return;
            }

            PDFPath path = obj as PDFPath;
            if (path != null)
            {
                try{
                    Canvas.SetClipRegion(path);
                }catch{}
            }
        }

        /// <summary>
        /// Reads four floats from the start of the payload, converts them with the EMF+ DPI and
        /// clips to that rectangle, ignoring any exception from the Canvas.
        /// </summary>
        private void EmfSetClipRect(int flags, byte[] data)
        {
            int index = 0;

            float x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
            index += 4;
            float width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float heigth = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
            index += 4;

            PDFPath path = new PDFPath();
            path.Rectangle(x, y, width, heigth);
            
            try {

            Canvas.SetClipRegion(path);

            } catch {}
            

        }

        private void EmfResetClip(int flags, byte[] data)
        {
            Canvas.ResetClipRegion();
        }

        /// <summary>
        /// Multiplies the given matrix into the current Canvas matrix rather than replacing it;
        /// both offsets are scaled with the x DPI.
        /// </summary>
        private void EmfSetWorldTransform(int flags, byte[] data)
        {
            int index = 0;
            float m11 = BitConverter.ToSingle(data, index);
            index += 4;
            float m12 = BitConverter.ToSingle(data, index);
            index += 4;
            float m21 = BitConverter.ToSingle(data, index);
            index += 4;
            float m22 = BitConverter.ToSingle(data, index);
            index += 4;
            float dx = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float dy = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;

            Canvas.ConcatenateMatrix(m11,m12,m21,m22,dx,dy);
        }

        /// <summary>
        /// Both translation values are scaled with the x DPI.
        /// </summary>
        private void EmfTranslateWorldTransform(int flags, byte[] data)
        {
            int index = 0;

            float dx = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float dy = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;

            Canvas.ConcatenateTranslation(dx, dy);
        }

        /// <summary>
        /// Scale factors are used as they are, without DPI conversion.
        /// </summary>
        private void EmfScaleWorldTransform(int flags, byte[] data)
        {
            int index = 0;

            float scaleX = BitConverter.ToSingle(data, index);
            index += 4;
            float scaleY = BitConverter.ToSingle(data, index);

            Canvas.ConcatenateScale(scaleX, scaleY);
        }

        /// <summary>
        /// The angle is passed to the Canvas unchanged.
        /// </summary>
        private void EmfRotateWorldTransform(int flags, byte[] data)
        {
            int index = 0;

            float angle = BitConverter.ToSingle(data, index);

            Canvas.ConcatenateRotation(angle);
        }

        /// <summary>
        /// Resetting is done by popping one saved Canvas graphic state.
        /// </summary>
        private void EmfResetWorldTransform(int flags, byte[] data)
        {
            Canvas.PopGraphicState();
        }

        /// <summary>
        /// Maps a source rectangle onto a destination one. E.g. destination (10,20,100,50) and
        /// source (0,0,200,100) give a translation of (10,-20) followed by a scale of (2,2).
        /// </summary>
        private void EmfBeginContainer(int flags, byte[] data)
        {
            int index = 0;

            // destination rectangle
            float destX = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float destY = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
            index += 4;
            float destWidth = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float destHeight = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
            index += 4;

            // source rectangle
            float srcX = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float srcY = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
            index += 4;
            float srcWidth = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float srcHeight = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
            index += 4;

            // The y part of the translation is negated.
            Canvas.ConcatenateTranslation(destX - srcX, -(destY - srcY));
            Canvas.ConcatenateScale(srcWidth / destWidth, srcHeight / destHeight);
        }

        /// <summary>
        /// Ending a container pops one Canvas graphic state.
        /// </summary>
        private void EmfEndContainer(int flags, byte[] data)
        {
            Canvas.PopGraphicState();
        }

        /// <summary>
        /// Draws connected lines with the pen at the low-byte index. The point count comes first
        /// and the points follow as floats or 16-bit values depending on bit 0x4000.
        /// </summary>
        private void EmfDrawLines(int flags, byte[] data)
        {
            bool isFloatData = (flags & 0x4000) == 0;
            int penIndex = (byte)flags;

            // Get the points
            int pointCount = BitConverter.ToInt32(data, 0);
            PointF[] points = new PointF[pointCount];
            int index = 4;

            for (int iter = 0; iter < pointCount; iter++)
            {
                if (isFloatData)
                {
                    points[iter].X = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    points[iter].Y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                }
                else // 16bit integer
                {
                    points[iter].X = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    points[iter].Y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                }
            }

            // A missing or non-pen slot gives null, which is passed to DrawLines as it is.
            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;
            Canvas.DrawLines(pen, points);
        }

        /// <summary>
        /// Start and sweep angles come first, then the bounding box in float or 16-bit form; the
        /// angles are passed through unchanged.
        /// </summary>
        private void EmfDrawArc(int flags, byte[] data)
        {
            bool isFloatData = (flags & 0x4000) == 0;
            int penIndex = (byte)flags;
            int index = 0;

            // Get bounds and angles
            float startAngle = BitConverter.ToSingle(data, index);
            index += 4;
            float sweepAngle = BitConverter.ToSingle(data, index);
            index += 4;

            float x, y, width, height;

            if (isFloatData)
            {
                x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else
            {
                x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;
            Canvas.DrawArc(pen, x, y, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// The path index comes from the flags and the pen index from the first 32-bit value of the
        /// payload.
        /// </summary>
        private void EmfDraWPath(int flags, byte[] data)
        {
            int pathIndex = (byte)flags;
            int penIndex = BitConverter.ToInt32(data, 0);

            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;
            PDFPath path = emfPlusObjects[pathIndex.ToString(CultureInfo.InvariantCulture)] as PDFPath;
            Canvas.DrawPath(pen, path);
        }

        /// <summary>
        /// Bit 0x8000 set means the first four bytes are an inline colour rather than a brush
        /// index.
        /// </summary>
        private void EmfFillPath(int flags, byte[] data)
        {
            int pathIndex = (byte)flags;
            bool isColorData = (flags & 0x8000) == 0x8000;

            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[0];
                byte green = data[1];
                byte red = data[2];
                byte extra = data[3];
                // An alpha of 0 gives a null brush.
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, 0);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }

            PDFPath path = emfPlusObjects[pathIndex.ToString(CultureInfo.InvariantCulture)] as PDFPath;
            Canvas.DrawPath(brush, path);
        }

        /// <summary>
        /// Reads a point count and the points as in EmfDrawLines, then draws them as a bezier chain
        /// with the indexed pen.
        /// </summary>
        private void EmfDrawBeziers(int flags, byte[] data)
        {
            bool isFloatData = (flags & 0x4000) == 0;
            int penIndex = (byte)flags;
            int index = 0;

            // Get the points

            int pointCount = BitConverter.ToInt32(data, index);
            index += 4;

            PointF[] points = new PointF[pointCount];

            for (int iter = 0; iter < pointCount; iter++)
            {
                if (isFloatData)
                {
                    points[iter].X = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    points[iter].Y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                }
                else // 16bit integer
                {
                    points[iter].X = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    points[iter].Y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                }
            }
            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;
            Canvas.DrawPolyBezier(pen, points);
        }

        /// <summary>
        /// The bounding box is read from offset 0 and outlined with the pen at the low-byte index.
        /// </summary>
        private void EmfDrawEllipse(int flags, byte[] data)
        {

            bool isFloatData = (flags & 0x4000) == 0;
            int penIndex = (byte)flags;
            int index = 0;

            float x, y, width, height;

            if (isFloatData)
            {
                x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else
            {
                x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;
            Canvas.DrawEllipse(pen, x, y, width, height);
        }

        /// <summary>
        /// The brush or colour is at 0 and the box starts at 4.
        /// </summary>
        private void EmfFillEllipse(int flags, byte[] data)
        {

            // Get color data
            bool isFloatData = (flags & 0x4000) == 0;
            bool isColorData = (flags & 0x8000) == 0x8000;

            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[0];
                byte green = data[1];
                byte red = data[2];
                byte extra = data[3];
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, 0);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }

            int index = 4;

            float x, y, width, height;

            if (isFloatData)
            {
                x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else
            {
                x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            Canvas.DrawEllipse(brush, x, y, width, height);

        }


        /// <summary>
        /// Reads like EmfDrawArc and outlines a pie with a null brush.
        /// </summary>
        private void EmfDrawPie(int flags, byte[] data)
        {

            bool isFloatData = (flags & 0x4000) == 0;
            int penIndex = (byte)flags;
            int index = 0;

            // Get bounds and angles
            float startAngle = BitConverter.ToSingle(data, index);
            index += 4;
            float sweepAngle = BitConverter.ToSingle(data, index);
            index += 4;

            float x, y, width, height;

            if (isFloatData)
            {
                x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else
            {
                x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;
            Canvas.DrawPie(pen, null, x, y, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Brush or colour at 0, angles at 4 and 8, box from 12, filled with a null pen.
        /// </summary>
        private void EmfFillPie(int flags, byte[] data)
        {
            // Get color data
            bool isFloatData = (flags & 0x4000) == 0;
            bool isColorData = (flags & 0x8000) == 0x8000;

            int index = 0;
            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[0];
                byte green = data[1];
                byte red = data[2];
                byte extra = data[3];
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, 0);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }
            index = 4;

            // Get bounds and angles
            float startAngle = BitConverter.ToSingle(data, index);
            index += 4;
            float sweepAngle = BitConverter.ToSingle(data, index);
            index += 4;

            float x, y, width, height;
            if (isFloatData)
            {
                x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else
            {
                x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            Canvas.DrawPie(null, brush, x, y, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Brush or colour at 0, point count at 4 and points from 8. The pen comes from the low
        /// byte of flags, the same byte other records use for object ids.
        /// </summary>
        private void EmfFillPolygon(int flags, byte[] data)
        {
            // Get color data
            bool isFloatData = (flags & 0x4000) == 0;
            bool isColorData = (flags & 0x8000) == 0x8000;

            int index = 0;
            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[index];
                byte green = data[index + 1];
                byte red = data[index + 2];
                byte extra = data[index + 3];
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, index);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }

            int penIndex = (byte)flags;
            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;

            index += 4;

            // Get the points
            int pointCount = BitConverter.ToInt32(data, index);
            index += 4;
            PointF[] points = new PointF[pointCount];

            for (int iter = 0; iter < pointCount; iter++)
            {

                if (isFloatData)
                {
                    points[iter].X = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    points[iter].Y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                }
                else // 16bit integer
                {
                    points[iter].X = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    points[iter].Y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                }

            }

            Canvas.DrawPolygon(pen, brush, points);
        }

        /// <summary>
        /// The rectangle count is at 0 and rectangles start at 4, each outlined with the indexed
        /// pen.
        /// </summary>
        private void EmfDrawRects(int flags, byte[] data)
        {
            bool isFloatData = (flags & 0x4000) == 0;
            int penIndex = (byte)flags;
            PDFPen pen = emfPlusObjects[penIndex.ToString(CultureInfo.InvariantCulture)] as PDFPen;

            int index = 0;
            int rectCount = BitConverter.ToInt32(data, index);
            index += 4;

            for (int iter = 0; iter < rectCount; iter++)
            {

                float x, y, width, height;

                if (isFloatData)
                {
                    x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                    width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                }
                else // 16bit integer
                {
                    x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                    width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                }

                Canvas.DrawRectangle(pen, x, y, width, height);
            }
        }

        /// <summary>
        /// Fills each rectangle with one brush or inline colour.
        /// </summary>
        private void EmfFillRects(int flags, byte[] data)
        {

            // Get color data
            bool isFloatData = (flags & 0x4000) == 0;
            bool isColorData = (flags & 0x8000) == 0x8000;

            int index = 0;
            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[index];
                byte green = data[index + 1];
                byte red = data[index + 2];
                byte extra = data[index + 3];
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, index);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }

            // The count sits at 4, after the brush field, and rectangles start at 8.
            int rectCount = BitConverter.ToInt32(data, 4);
            index = 8;

            for (int iter = 0; iter < rectCount; iter++)
            {

                float x, y, width, height;

                if (isFloatData)
                {
                    x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                    width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                    index += 4;
                    height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                    index += 4;
                }
                else // 16bit integer
                {
                    x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                    width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                    index += 2;
                    height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                    index += 2;
                }

                Canvas.DrawRectangle(brush, x, y, width, height);

            }

        }

        /// <summary>
        /// Layout: brush or colour at 0, format id at 4, character count at 8, layout rectangle at
        /// 12 to 27 and UTF-16 text from 28. The font is the object at the low byte of flags.
        /// </summary>
        private void EmfDrawString(int flags, byte[] data)
        {
            int fontIndex = (byte)flags;
            bool isColorData = (flags & 0x8000) == 0x8000;

            int index = 0;
            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[index];
                byte green = data[index + 1];
                byte red = data[index + 2];
                byte extra = data[index + 3];
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, index);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }

            index += 4;

            PDFTextAlign align = PDFTextAlign.TopLeft;

            // Get the format
            int formatID = BitConverter.ToInt32(data, index);
            // An id of -1, or a slot without a StringFormat, keeps top-left alignment.
            if (formatID != -1)
            {
                StringFormat format = emfPlusObjects[formatID.ToString(CultureInfo.InvariantCulture)] as StringFormat;
                if (format != null)
                {

                    // Horizontal and vertical alignments combine into the nine PDFTextAlign
                    // values; near, center and far map to left/top, center/middle and
                    // right/bottom.
                    if (format.Alignment == StringAlignment.Near && format.LineAlignment == StringAlignment.Near)
                        align = PDFTextAlign.TopLeft;

                    if (format.Alignment == StringAlignment.Center && format.LineAlignment == StringAlignment.Near)
                        align = PDFTextAlign.TopCenter;

                    if (format.Alignment == StringAlignment.Far && format.LineAlignment == StringAlignment.Near)
                        align = PDFTextAlign.TopRight;

                    if (format.Alignment == StringAlignment.Near && format.LineAlignment == StringAlignment.Center)
                        align = PDFTextAlign.MiddleLeft;

                    if (format.Alignment == StringAlignment.Center && format.LineAlignment == StringAlignment.Center)
                        align = PDFTextAlign.MiddleCenter;

                    if (format.Alignment == StringAlignment.Far && format.LineAlignment == StringAlignment.Center)
                        align = PDFTextAlign.MiddleRight;

                    if (format.Alignment == StringAlignment.Near && format.LineAlignment == StringAlignment.Far)
                        align = PDFTextAlign.BottomLeft;

                    if (format.Alignment == StringAlignment.Center && format.LineAlignment == StringAlignment.Far)
                        align = PDFTextAlign.BottomCenter;

                    if (format.Alignment == StringAlignment.Far && format.LineAlignment == StringAlignment.Far)
                        align = PDFTextAlign.BottomRight;
                }
            }
            index += 4;

            int length = BitConverter.ToInt32(data, index);
            index += 4;

            // All four layout values use the x DPI.
            float layoutRectangleX = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float layoutRectangleY = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float layoutRectangleWidth = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float layoutRectangleHeight = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;

            string effectiveString = System.Text.Encoding.Unicode.GetString(data, index, length * 2);

            PDFFontBase textFont = emfPlusObjects[fontIndex.ToString(CultureInfo.InvariantCulture)] as PDFFontBase;

            // An empty layout rectangle means the text is anchored at a point; otherwise it is
            // wrapped in a text box with the chosen alignment.
            if (layoutRectangleWidth == 0 && layoutRectangleHeight == 0)
            {
                Canvas.DrawText(effectiveString, textFont, null, brush, layoutRectangleX, layoutRectangleY, 0, align);
                return;
            }

            PDFTextFormatOptions options = new PDFTextFormatOptions();
            options.Align = align;
            Canvas.DrawTextBox(effectiveString, textFont, null, brush, layoutRectangleX, layoutRectangleY,
                layoutRectangleWidth, layoutRectangleHeight, options);
        }

        /// <summary>
        /// Draws an EMF+ driver string: brush or colour, 8 bytes of options and matrix flag, glyph
        /// count, the glyph values, then positions.
        /// </summary>
        private void EmfDrawDriverString(int flags, byte[] data)
        {
            int fontIndex = (byte)flags;
            bool isColorData = (flags & 0x8000) == 0x8000;

            int index = 0;
            PDFBrush brush = null;

            if (isColorData)
            {
                // Create a brush from data
                byte blue = data[index];
                byte green = data[index + 1];
                byte red = data[index + 2];
                byte extra = data[index + 3];
                if (extra != 0)
                    brush = new PDFBrush(new PDFRgbColor(red, green, blue));
            }
            else
            {
                // Get the brush
                int brushIndex = BitConverter.ToInt32(data, index);
                brush = emfPlusObjects[brushIndex.ToString(CultureInfo.InvariantCulture)] as PDFBrush;
            }
            index += 4;

            // driver string options and matrix presence
            index += 8;

            int glyphCount = BitConverter.ToInt32(data, index);
            index += 4;

            // The glyph values are decoded as UTF-16 characters.
            string effectiveString = System.Text.Encoding.Unicode.GetString(data, index, glyphCount * 2);
            index += glyphCount * 2;

            // Only the first position is read, and the whole string is drawn as one run from it.
            float x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;
            float y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
            index += 4;

            PDFFontBase textFont = emfPlusObjects[fontIndex.ToString(CultureInfo.InvariantCulture)] as PDFFontBase;
            // Drawn with no rotation and bottom-left alignment.
            Canvas.DrawText(effectiveString, textFont, null, brush, x, y, 0, PDFTextAlign.BottomLeft);
        }

        /// <summary>
        /// Skips the attributes id, source unit and source rectangle, then reads the destination
        /// box in float or 16-bit form.
        /// </summary>
        private void EmfDrawImage(int flags, byte[] data)
        {
            int imageIndex = (byte)flags;
            bool isFloatData = (flags & 0x4000) == 0;

            int index = 0;

            // image attributes and source unit
            index += 8;

            // source rectangle
            index += 16;

            float x, y, width, height;

            if (isFloatData)
            {
                x = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                width = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                height = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else // 16bit integer
            {
                x = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                width = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                height = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            // Only slots holding a PDFImage are drawn; other objects and empty slots are skipped.
            PDFImage image = emfPlusObjects[imageIndex.ToString(CultureInfo.InvariantCulture)] as PDFImage;
            if (image != null)
                Canvas.DrawImage(image, x, y, width, height);
        }

        /// <summary>
        /// The start of the three destination points depends on the flag: 28 for floats (8 + 16 +
        /// 4) or 20 for 16-bit values (8 + 8 + 4).
        /// </summary>
        private void EmfDrawImagePoints(int flags, byte[] data)
        {
            int imageIndex = (byte)flags;
            bool isFloatData = (flags & 0x4000) == 0;

            int index = 0;

            // image attributes and source unit
            index += 8;

            // source rectangle
            index += isFloatData ? 16 : 8;

            // point count
            index += 4;

            float x1, y1, x2, y2, x3, y3;

            if (isFloatData)
            {
                x1 = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y1 = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                x2 = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y2 = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
                x3 = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiX;
                index += 4;
                y3 = BitConverter.ToSingle(data, index) * 72 / emfPlusDpiY;
                index += 4;
            }
            else // 16bit integer
            {
                x1 = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y1 = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                x2 = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y2 = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
                x3 = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiX;
                index += 2;
                y3 = BitConverter.ToInt16(data, index) * 72 / emfPlusDpiY;
                index += 2;
            }

            // The three points are reduced to their bounding box, so rotation or shear is not
            // applied, e.g. (0,0), (100,0) and (0,50) give the box (0,0,100,50).
            float left = Math.Min(x1, Math.Min(x2, x3));
            float top = Math.Min(y1, Math.Min(y2, y3));
            float right = Math.Max(x1, Math.Max(x2, x3));
            float bottom = Math.Max(y1, Math.Max(y2, y3));

            PDFImage image = emfPlusObjects[imageIndex.ToString(CultureInfo.InvariantCulture)] as PDFImage;
            if (image != null)
                Canvas.DrawImage(image, left, top, right - left, bottom - top);
        }
    }
}
