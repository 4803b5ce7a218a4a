/*
 * Wraps a page's /SeparationInfo dictionary. DeviceColorant and ColorSpace read and write that
 * dictionary directly. Pages holds page positions in the document's /Kids array and lives only in
 * the int array; neither the constructor nor the setter writes it back.
 */
namespace GARSALIX.Components.PDF4NET
{
    using ByteGrids;
    using GARSALIX.Components.PDF4NET.Cos;
    using GARSALIX.Components.PDF4NET.Forms;
    using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
    using GARSALIX.Components.PDF4NET.PDFFile;
    using System;
    using System.Security.Permissions;

    public class PDFSeparationInfo
    {
        private GARSALIX.Components.PDF4NET.Cos.PDFDictionary separationInfoDictionary;
        private int[] pages;
        private PDFColorSpace colorSpace;

        /// <summary>
        /// A new instance names /Black as its colorant, and its pages and colorSpace start as null.
        /// </summary>
        public PDFSeparationInfo()
        {
            this.separationInfoDictionary = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
            this.separationInfoDictionary.SetName("/DeviceColorant", "/Black");
        }

        internal PDFSeparationInfo(GARSALIX.Components.PDF4NET.Cos.PDFArray pagesArray, GARSALIX.Components.PDF4NET.Cos.PDFDictionary separationInfoDictionary)
        {
            this.separationInfoDictionary = separationInfoDictionary;
            // The dictionary must carry a /Pages array, whose length sizes pages.
            GARSALIX.Components.PDF4NET.Cos.PDFArray array = separationInfoDictionary.GetArray("/Pages", null);
            this.pages = new int[array.Length];
            for (int i = 0; i < this.pages.Length; i++)
            {
                // Each entry becomes its page's position in /Kids, or -1 if that page is not
                // there. For example, /Pages [p3 p1] with /Kids [p1 p2 p3] gives {2, 0}.
                this.pages[i] = pagesArray.IndexOf(array[i]);
            }
            GARSALIX.Components.PDF4NET.Cos.PDFArray array2 = separationInfoDictionary.GetArray("/ColorSpace", null);
            // /ColorSpace is optional, and colorSpace stays null when it is not an array.
            if (array2 != null)
            {
                this.colorSpace = PDFColorSpace.CreateFromObject(array2);
            }
        }

        internal GARSALIX.Components.PDF4NET.Cos.PDFDictionary SeparationInfoDictionary
        {
            get => 
                this.separationInfoDictionary;
            set => 
                this.separationInfoDictionary = value;
        }

        public int[] Pages
        {
            get => 
                this.pages;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Pages", "Pages cannot be null.");
                }
                this.pages = value;
            }
        }

        public string DeviceColorant
        {
            get
            {
                string str = this.separationInfoDictionary.GetText("/DeviceColorant", "");
                // A name value loses its leading slash and is passed through DecodeName. A text
                // value is returned unchanged, and a missing entry gives "".
                if ((str.Length > 0) && (str[0] == '/'))
                {
                    str = str.Substring(1);
                    str = StreamFilters.StreamDecoder.DecodeName(str);
                }
                return str;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("DeviceColorant", "DeviceColorant cannot be null or empty.");
                }
                // A value starting with a slash is stored as a name exactly as given, with no
                // encoding. Anything else is stored as a text string.
                if (value.StartsWith("/"))
                {
                    this.separationInfoDictionary.SetName("/DeviceColorant", value);
                }
                else
                {
                    this.separationInfoDictionary.SetText("/DeviceColorant", value);
                }
            }
        }

        public PDFColorSpace ColorSpace
        {
            get => 
                this.colorSpace;
            set
            {
                this.colorSpace = value;
                // A null value removes /ColorSpace. Otherwise the color space's raw object
                // replaces the entry.
                if (this.colorSpace == null)
                {
                    this.separationInfoDictionary.RemoveItem("/ColorSpace");
                }
                else
                {
                    this.separationInfoDictionary["/ColorSpace"] = value.RawColorSpace;
                }
            }
        }
    }
}
