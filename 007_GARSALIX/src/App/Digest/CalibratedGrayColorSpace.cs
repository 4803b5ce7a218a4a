/*
 * Builds a calibrated gray colour space from a PDF array whose second entry is a dictionary, given
 * directly or wrapped in a COS object. It reads the white point, black point and gamma from it.
 * The white and black points are always set after construction, while gamma is 1 when the
 * dictionary lacks it and stays 0 when there is no usable dictionary.
 */
namespace App.Digest
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class CalibratedGrayColorSpace : Annotations.ColorSpace
    {
        #region Object Fields
        private double[] whitePoint;
        private double[] blackPoint;
        private double gamma;
        private string alternate;
        #endregion

        #region Object Constructors
        public CalibratedGrayColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject defArr)
            : base(name, defArr)
        {
            // A non-array defArr leaves defs null, and the Count check then throws.
            var defs = defArr as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            // Fixed value; nothing below changes alternate.
            this.alternate = "/DeviceRGB";
            if (defs.Count > 1)
            {
                var dict = defs[1] as GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary;
                if (dict == null)
                {
                    // The second entry may be a COS object wrapping the dictionary rather than a
                    // bare dictionary; anything else leaves dict null, and all the defaults then
                    // apply.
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
                    // Gamma defaults to 1 when absent. Without a usable dictionary this line is
                    // skipped and gamma keeps the field default 0.
                    this.gamma = dict.GetDouble("/Gamma", 1);
                }
            }
            // Defaults apply only when no array was read; a supplied array is kept as read,
            // whatever its length.
            if (this.whitePoint == null)
                this.whitePoint = new double[] { 0.9505000114440918, 1.0, 1.0889999866485596 };
            if (this.blackPoint == null)
                this.blackPoint = new double[3];
        }
        #endregion
    }
    #endregion
}
