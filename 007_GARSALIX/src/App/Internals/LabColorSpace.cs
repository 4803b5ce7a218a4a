/*
 * Builds a Lab colour space from a PDF array whose second entry is a dictionary, bare or wrapped
 * in a COS object. It reads the white point, black point and range from it. Each value that is
 * missing gets a default, so all three arrays are non-null after construction, and alternate is
 * always /DeviceRGB.
 */
namespace App.Internals
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class LabColorSpace : Annotations.ColorSpace
    {
        #region object fields
        private double[] whitePoint;
        private double[] blackPoint;
        private double[] range;
        private string alternate;
        #endregion

        #region Object Constructors
        public LabColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject defArr)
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
                    // Accepts the dictionary directly or through a COS object's Dictionary; any
                    // other entry leaves all three defaults in place.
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
                    var R = dict["/Range"] as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
                    if (R != null)
                        this.range = R.ToDoubleArray();
                }
            }
            // Each default applies only when the dictionary gave no array of that name; a supplied
            // array is kept as read, whatever its length.
            if (this.whitePoint == null)
                this.whitePoint = new double[] { 0.9505000114440918, 1.0, 1.0889999866485596 };
            if (this.blackPoint == null)
                this.blackPoint = new double[3];
            if (this.range == null)
                this.range = new double[] { -100, 100, -100, 100 };
        }
        #endregion
    }
    #endregion
}
