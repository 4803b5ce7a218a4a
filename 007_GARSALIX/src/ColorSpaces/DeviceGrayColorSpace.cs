/*
 * A device gray colour space that needs no definition object. Its name is trimmed, and the short
 * form /G is normalised to /DeviceGray.
 */
namespace ColorSpaces
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class DeviceGrayColorSpace : Annotations.ColorSpace
    {
        #region Object Constructors
        public DeviceGrayColorSpace(string name)
            : this(name, null)
        {
        }

        public DeviceGrayColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject def)
            : base(name, def)
        {
            // Replaces the name stored by the base constructor; a null name throws here. For
            // example " /G " becomes /DeviceGray.
            this.name = name.Trim();
            if (this.name == "/G")
                this.name = "/DeviceGray";
        }
        #endregion
    }
    #endregion
}
