/*
 * Wraps a font file source and picks one decoder at construction. It uses a StreamCache over the
 * raw stream data when the source has stream data, and otherwise a FontFileParser built from the
 * same arguments. Only one of the two decoder fields is set; the other stays null.
 */
namespace App.Util
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class FontProgram : BitSequences.CacheBase
    {
        #region Object Fields
        private App.Utilities.FontFileParser mIDecoder;
        private Cloning.StreamCache mFDecoder;
        private App.Digest.FontFileSource fd;
        private bool symbolic;
        #endregion

        #region Object Constructors
        internal FontProgram() : base()
        {
            this.Cache = new System.Collections.Hashtable();
            this.Scale = 1d;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so Cache and Scale are set; stream must be
        /// non-null, because HasStreamData is called on it.
        /// </summary>
        internal FontProgram(App.Digest.FontFileSource stream, int options, GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary kids, string fonttype, bool islarge) : this()
        {
            this.fd = stream;
            // Bit value 4 of options marks the font symbolic; for example options 36 gives 36 & 4
            // = 4, so symbolic is true, while options 32 gives false.
            this.symbolic = (options & 4) == 4;
            if (this.fd.HasStreamData())
            {
                this.mFDecoder = new Cloning.StreamCache(stream.GetStreamData());
            }
            else
            {
                this.mIDecoder = new App.Utilities.FontFileParser(stream, options, kids, fonttype, islarge);
            }
        }
        #endregion
    }
    #endregion
}
