namespace Annotations
{
    using GARSALIX.Components.PDFEngine.PDFObjects;

    internal abstract partial class ColorSpace
    {
        internal string GetName()
        {
            return this.name;
        }

        /// <summary>
        /// Creates the colour space that a name, or a colour space array headed by its family
        /// name, describes; null for an unknown family.
        /// </summary>
        internal static ColorSpace Create(string name, PDFObject def)
        {
            PDFName family = def as PDFName;
            PDFArray array = def as PDFArray;
            if (family == null && array != null && array.Count > 0)
                family = array[0] as PDFName;
            string familyName = family != null ? family.Name : name;
            switch (familyName)
            {
                case "/DeviceGray":
                case "/G":
                case "/DeviceRGB":
                case "/DeviceCMYK":
                    return new ColorSpaces.DeviceGrayColorSpace(familyName, def);
                case "/ICCBased":
                    return new ColorSpaces.IccColorSpace(familyName, def);
                case "/Indexed":
                case "/I":
                    return new ColorSpaces.IndexedColorSpace(familyName, def);
                case "/Separation":
                    return new ColorSpaceModels.SeparationColorSpace(familyName, def);
                case "/DeviceN":
                    return new DeviceNColorSpace(familyName, def);
                case "/Lab":
                    return new App.Internals.LabColorSpace(familyName, def);
                case "/CalGray":
                    return new App.Digest.CalibratedGrayColorSpace(familyName, def);
                case "/CalRGB":
                    return new ColorSpaceModels.CalibratedRgbColorSpace(familyName, def);
                case "/Pattern":
                    return new App.Digest.PatternColorSpace(familyName, def);
            }
            return null;
        }
    }
}
