/*
 * Holds the PDF object that defines a color space, together with a resource name and a kind. Each
 * instance starts with its own name, "/CS_" plus a new GUID written as 32 uppercase hex digits
 * with no hyphens, so separately built resources get distinct names. The kind stays at the enum
 * default unless a derived class assigns it.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics.ColorSpaces;

namespace ColorSpaceResources
{
    /// <summary>
    /// Base class for ColorSpace objects
    /// </summary>
    internal class ColorSpaceResource
    {
        private PdfObject colorSpaceObject;
        protected string resourceName;
        protected ColorSpaceKind resourceKind;

        internal ColorSpaceResource(PdfObject def)
        {
            colorSpaceObject = def;
            resourceKind = default(ColorSpaceKind);
            resourceName = "/CS_" + Guid.NewGuid().ToString("N").ToUpper();
        }

        internal PdfObject GetColorSpaceObject()
        {
            return colorSpaceObject;
        }

        /// <summary>
        /// Replaces only the stored object; the name and kind stay as they were.
        /// </summary>
        internal void SetColorSpaceObject(PdfObject value)
        {
            colorSpaceObject = value;
        }

        /// <summary>
        /// Gets or sets ColorSpace name.
        /// </summary>
        internal virtual string Name
        {
            get { return resourceName; }
            set { resourceName = value;  }
        }

        /// <summary>
        /// Gets ColorSpaceType
        /// </summary>
        public ColorSpaceKind Type
        {
            get { return resourceKind; }
        }
    }
}
