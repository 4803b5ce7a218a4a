using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D ligthing schema data.
    /// </summary>
    public class PDF3DLightingScheme
    {
        private PDFDictionary _lightingSchemeDictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DLightingScheme" /> class.
        /// </summary>
        public PDF3DLightingScheme()
        {
            _lightingSchemeDictionary = new PDFDictionary();

            Style = PDF3DLightingStyle.Artwork;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DLightingScheme" /> class.
        /// </summary>
        /// <param name="style">The lighting style.</param>
        public PDF3DLightingScheme(PDF3DLightingStyle style)
            : this()
        {
            Style = style;
        }

        /// <summary>
        /// The wrapped dictionary is used as is, and no style is written.
        /// </summary>
        internal PDF3DLightingScheme(PDFDictionary lightingSchemeDictionary)
        {
            _lightingSchemeDictionary = lightingSchemeDictionary;
        }

        internal PDFDictionary LightingSchemeDictionary
        {
            get { return _lightingSchemeDictionary; }
            set { _lightingSchemeDictionary = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the style.
        /// </summary>
        /// <value>Indicates the <see cref="PDF3DLightingStyle"/>.</value>
        public PDF3DLightingStyle Style
        {
            get
            {
                // The stored name keeps its leading slash, which is stripped before a
                // case-insensitive enum parse; an unknown name makes Enum.Parse throw.
                string style = _lightingSchemeDictionary.GetText("/Subtype", "/Artwork");
                return (PDF3DLightingStyle)Enum.Parse(typeof(PDF3DLightingStyle), style.Substring(1), true);
            }
            // The enum member name is written as a PDF name, e.g. Artwork becomes /Artwork, so
            // member names must match the PDF names.
            set { _lightingSchemeDictionary.SetName("/Subtype", "/" + value.ToString()); }
        }
    }
}
