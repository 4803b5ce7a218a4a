/*
 * Builds a calibrated RGB colour space from a PDF array whose second entry is a dictionary, bare
 * or inside a COS object. It reads the white point, black point, gamma and matrix arrays from it.
 * Any array that is not supplied gets a default, so all four are non-null after construction, and
 * alternate is always /DeviceRGB.
 */
namespace ColorSpaceModels
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class CalibratedRgbColorSpace : Annotations.ColorSpace
    {
        #region Object Fields
        private double[] whitePoint;
        private double[] blackPoint;
        private double[] gamma;
        private double[] matrix;
        private string alternate;
        #endregion

        #region Object Constructors
        public CalibratedRgbColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject defArr)
            : base(name, defArr)
        {
            // A non-array defArr leaves defs null, and the Count check then throws.
            var defs = defArr as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            this.alternate = "/DeviceRGB";
            if (defs.Count > 1)
            {
                var dict = defs[1] as GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary;
                if (dict == null)
                {
                    // Accepts a COS object wrapping the dictionary; any other entry leaves all
                    // four defaults in place.
                    var dictObj = defs[1] as GARSALIX.Components.PDFEngine.PDFObjects.PDFCosObject;
                    if (dictObj != null)
                        dict = dictObj.Dictionary;
                }
                if (dict != null)
                {
                    var W = dict["/WhitePoint"] as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
                    if (W != null)
                        this.whitePoint = W.ToDoubleArray();
                    var B = dict["/BlackPoint"] as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
                    if (B != null)
                        this.blackPoint = B.ToDoubleArray();
                    // Gamma is read only as an array here; a plain number fails the cast, so gamma
                    // falls back to 1, 1, 1.
                    var G = dict["/Gamma"] as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
                    if (G != null)
                        this.gamma = G.ToDoubleArray();
                    var M = dict["/Matrix"] as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
                    if (M != null)
                        this.matrix = M.ToDoubleArray();
                }
            }
            // Each default applies only when no array of that name was read; a supplied array is
            // kept whatever its length.
            if (this.whitePoint == null)
                this.whitePoint = new double[] { 0.9505000114440918, 1.0, 1.0889999866485596 };
            if (this.blackPoint == null)
                this.blackPoint = new double[3];
            if (this.gamma == null)
                this.gamma = new double[] { 1, 1, 1 };
            if (this.matrix == null)
                this.matrix = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        }
        #endregion
    }
    #endregion
}
