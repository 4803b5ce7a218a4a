/*
 * Holds font metrics and font data in private fields; the constructor assigns none, so each starts
 * at its default of null, zero or false.
 */
using System.Collections.Generic;

using ColorSpaces;
using ColorSpaceModels;

namespace ErrorCorrection
{
    /// <summary>
    /// Font metrics data.
    /// </summary>
    internal partial class FontMetricsData
    {
        #region Private Fields

        private string fontName;
        private string fullName;
        private string familyName;
        private double[] fontBBox;
        private string[] charNames;
        private string[] glyphNames;
        private FontDescriptor descriptor;
        private string encodingScheme;
        private bool isFixedPitch;

        /// <summary>
        /// Widths keyed by name; null until assigned, as no dictionary is created here.
        /// </summary>
        private Dictionary<string, double> widthsByName;

        private double ascent;
        private double descent;
        private double capHeight;
        private double xHeight;
        private double italicAngle;

        private double[] cidWidths;
        private double[] widths;

        private string[] differences;
        /// <summary>
        /// CodeTable's constructor is protected, so this class cannot create one with a plain new
        /// CodeTable().
        /// </summary>
        private CodeTable codeTable;
        private int fontDataOffset;
        private int fontDataLength;
        private byte[] fontData;
        #endregion

        #region Constructors
        internal FontMetricsData()
        {
            
        }
        #endregion
    }
}
