/*
 * Builds an ICC-based colour space from a PDF array whose second entry must be a COS object. It
 * records the /Alternate name given there, or one derived from the /N component count.
 */
namespace ColorSpaces
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class IccColorSpace : Annotations.ColorSpace
    {
        #region Object Fields
        private string alternate;
        #endregion

        #region Object Constructors
        public IccColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject def)
            : base(name, def)
        {
            var defs = def as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            // Unlike the calibrated spaces, a bare dictionary is not accepted here: the cast gives
            // null and the next line throws.
            var dict = defs[1] as GARSALIX.Components.PDFEngine.PDFObjects.PDFCosObject;
            var N = dict.Dictionary.GetInt("/N", 3);
            var Alternate = dict.Dictionary.GetString("/Alternate", "");
            this.alternate = Alternate;
            if (this.alternate.Length == 0)
            {
                // Used when no /Alternate is given: 1 gives /DeviceGray and 4 gives /DeviceCMYK,
                // while 3, any other count or a missing /N (read as 3) gives /DeviceRGB.
                switch (N)
                {
                    case 1:
                        this.alternate = "/DeviceGray";
                        break;
                    case 3:
                        this.alternate = "/DeviceRGB";
                        break;
                    case 4:
                        this.alternate = "/DeviceCMYK";
                        break;
                    default:
                        this.alternate = "/DeviceRGB";
                        break;
                }
            }
        }
        #endregion
    }
    #endregion
}
