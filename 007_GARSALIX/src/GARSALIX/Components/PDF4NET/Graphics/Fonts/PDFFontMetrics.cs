using System.Text;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
    /// <summary>
    /// Font metrics in the font's own units, mostly per thousand of the em as read from a
    /// descriptor or standard tables. All values are fixed at construction.
    /// </summary>
    public class PDFFontMetrics
    {
        #region Private data members

        string _fontName;

        double _ascent;
        double _descent;
        double _leading;
        double _capHeight;
        double _xHeight;
        double _stemV;
        double _stemH;
        double _averageWidth;
        double _maxWidth;

        PDFRectangle _boundingBox;

        #endregion

        internal PDFFontMetrics(string name,
            double ascent,
            double descent,
            double leading,
            double capHeight,
            double xHeight,
            double stemV,
            double stemH,
            double avgWidth,
            double maxWidth,
            string bBox)
        {
            _fontName = name;
            _ascent = ascent;
            _descent = descent;
            _leading = leading;
            _capHeight = capHeight;
            _xHeight = xHeight;
            _stemV = stemV;
            _stemH = stemH;
            _averageWidth = avgWidth;
            _maxWidth = maxWidth;

            // Any failure parsing the bounding box text, such as fewer than four numbers, is
            // swallowed, so BoundingBox stays null rather than the constructor throwing.
            try
            {
                float[] bb = EncryptionBase.ToRectangle(CharacterMap.TextEncoding.GetBytes(bBox));
                // The four values are taken in order as lower-left x, lower-left y, upper-right x
                // and upper-right y.
                _boundingBox = new PDFRectangle(bb[0], bb[1], bb[2], bb[3]);
            }
            catch
            {

            }
        }

        #region Public properties

        /// <summary>
        /// Gets the name of the font
        /// </summary>
        public string Name
        {
            get { return _fontName; }
        }

        /// <summary>
        /// Returns max height of character above baseline
        /// </summary>
        public double Ascent
        {
            get { return _ascent; }
        }

        /// <summary>
        /// Returns max depth below baseline (as negative number)
        /// </summary>
        public double Descent
        {
            get { return _descent; }
        }

        /// <summary>
        /// Gets standard vertical distance between baselines of adjacent lines
        /// </summary>
        public double Leading
        {
            get { return _leading; }
        }

        /// <summary>
        /// Gets capital height
        /// </summary>
        public double CapHeight
        {
            get { return _capHeight; }
        }

        /// <summary>
        /// Gets the height of lower-case x
        /// </summary>
        public double XHeight
        {
            get { return _xHeight; }
        }

        /// <summary>
        /// Gets the width of vertical stem
        /// </summary>
        public double StemV
        {
            get { return _stemV; }
        }

        /// <summary>
        /// Gets the width of horizontal stem
        /// </summary>
        public double StemH
        {
            get { return _stemH; }
        }

        /// <summary>
        /// Gets average font width
        /// </summary>
        public double AverageWidth
        {
            get { return _averageWidth; }
        }

        /// <summary>
        /// Gets max font width
        /// </summary>
        public double MaxWidth
        {
            get { return _maxWidth; }
        }

        /// <summary>
        /// Gets the bounding box
        /// </summary>
        public PDFRectangle BoundingBox
        {
            get { return _boundingBox; }
        }

        #endregion
    }
}
