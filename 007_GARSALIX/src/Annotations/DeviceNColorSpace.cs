/*
 * Builds a DeviceN colour space from a PDF array definition. It reads the entry at index 1 into
 * decode, an optional base colour space at index 2 and an optional function at index 3.
 */
namespace Annotations
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class DeviceNColorSpace : ColorSpace
    {
        #region Object Fields
        private GARSALIX.Components.PDFEngine.PDFObjects.PDFArray decode;
        private ColorSpace @base;
        private string baseName;
        private FunctionBase fun;
        private System.Collections.Generic.Dictionary<double, App.Utilities.ColorValue> patterns;
        #endregion

        #region Object Constructors
        public DeviceNColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject def)
            : base(name, def)
        {
            this.patterns = new System.Collections.Generic.Dictionary<double, App.Utilities.ColorValue>();
            // def is expected to be a PDF array with at least two entries; any other object leaves
            // defs null, and the indexing below then fails.
            var defs = def as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            this.decode = defs[1] as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            // This name is kept only when the array has two or fewer entries; otherwise the
            // created base colour space's own name replaces it.
            this.baseName = "/DeviceCMYK";
            if (defs.Count > 2)
            {
                var basecs = defs[2];
                // Both branches pass the entry at index 2 to ColorSpace.Create; only the static
                // type of the argument differs.
                var b1 = basecs as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
                if (b1 != null)
                    this.@base = ColorSpace.Create("", b1);
                else
                    this.@base = ColorSpace.Create("", basecs);
                this.baseName = this.@base.GetName();
                if (defs.Count > 3)
                    this.fun = FunctionBase.Create(defs[3]);
            }
        }
        #endregion
    }
    #endregion
}
