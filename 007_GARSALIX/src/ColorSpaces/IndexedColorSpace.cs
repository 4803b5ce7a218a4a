/*
 * Builds an indexed colour space from a PDF array of base colour space, highest index and lookup
 * table. The table comes either as a string's bytes or as a decoded stream.
 */
namespace ColorSpaces
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class IndexedColorSpace : Annotations.ColorSpace
    {
        #region Object Fields
        private Annotations.ColorSpace baseCs;
        private int hival;
        private byte[] lookup;
        #endregion

        #region Object Constructors
        public IndexedColorSpace(string name, GARSALIX.Components.PDFEngine.PDFObjects.PDFObject def)
            : base(name, def)
        {
            var defs = def as GARSALIX.Components.PDFEngine.PDFObjects.PDFArray;
            this.baseCs = Annotations.ColorSpace.Create("", defs[1]);
            // A non-number entry at index 2 makes the cast null, and this line throws.
            this.hival = (int)(defs[2] as GARSALIX.Components.PDFEngine.PDFObjects.PDFNumber).Value;
            var clut = defs[3] as GARSALIX.Components.PDFEngine.PDFObjects.PDFString;
            if (clut != null)
            {
                this.lookup = clut.Bytes;
                // Returning early keeps a string table from also being checked as a stream.
                return;
            }
            var dict = defs[3] as GARSALIX.Components.PDFEngine.PDFObjects.PDFCosObject;
            if (dict != null)
            {
                string filter = dict.Dictionary.GetString("/Filter", "");
                // Stream bytes are decoded using the /Filter name, which is empty when absent. If
                // the entry is neither a string nor a COS object, lookup stays null.
                this.lookup = StreamFilters.StreamDecoder.Decode(dict.StreamData, filter);
            }
        }
        #endregion
    }
    #endregion
}
