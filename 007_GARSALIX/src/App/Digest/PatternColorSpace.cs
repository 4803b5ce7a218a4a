/*
 * Builds a pattern colour space and records the name of its underlying colour space as alternate.
 * When the array has only one entry, alternate is /DeviceRGB.
 */
namespace App.Digest
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class PatternColorSpace : Annotations.ColorSpace
    {
        #region Object Fields
        private string alternate;
        #endregion

        #region Object Constructors
        public PatternColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject def)
            : base(name, def)
        {
            var defs = def as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            if (defs.Count > 1)
            {
                // The entry at index 1 is turned into a full colour space only to read its name;
                // the created object is not kept.
                Annotations.ColorSpace b = Annotations.ColorSpace.Create("", defs[1]);
                this.alternate = b.GetName();
            }
            else
            {
                this.alternate = "/DeviceRGB";
            }
        }
        #endregion
    }
    #endregion
}
