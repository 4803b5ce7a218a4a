using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics
{
    /// <summary>
    /// Base class for pattern objects
    /// </summary>
    public abstract class PDFPattern : PDFGraphicsContainer
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of PDFPattern class.
        /// </summary>
        public PDFPattern()
            : base(new PDFCosObject())
        {
        }

        /// <summary>
        /// Used to initialize using the rawPatternObject for pattern object defined
        /// in the underlying loaded document.
        /// </summary>
        /// <param name="rawFormXObject"></param>
        internal PDFPattern(PDFCosObject rawFormXObject)
            : base(rawFormXObject)
        {

        }

        /// <summary>
        /// Stored under /Src in the pattern dictionary; an empty string means no key is set.
        /// </summary>
        internal string CacheKey
        {
            get { return this.GraphicsContainerObject.Dictionary.GetText("/Src", ""); }
            set { this.GraphicsContainerObject.Dictionary.SetText("/Src", value); }
        }

        internal string Name
        {
            // Read-only; returns an empty string when /Name is absent.
            get { return this.GraphicsContainerObject.Dictionary.GetText("/Name", ""); }
        }


        #endregion
    }

}
