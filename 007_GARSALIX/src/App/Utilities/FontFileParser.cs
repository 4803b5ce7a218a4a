/*
 * A cache-based font file parser. The parameterless constructor sets up Cache, Aliases, Scale and
 * gmap. The full constructor runs it first, then records the stream and the symbolic flag, and
 * finally calls Initialize with the remaining arguments.
 */
namespace App.Utilities
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal partial class FontFileParser : BitSequences.CacheBase
    {
        #region Object Fields
        private ushort[] glyph;
        private object gmap;
        private App.Digest.FontFileSource gstream;
        private bool symbolic;
        private string[] mEncoding;
        #endregion

        #region Object Constructors
        internal FontFileParser()
            : base()
        {
            this.Cache = new System.Collections.Hashtable();
            this.Aliases = new System.Collections.Hashtable();
            this.Scale = 1d;
            gmap = new object();
        }

        internal FontFileParser(App.Digest.FontFileSource stream, int options, GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary kids, string fonttype, bool islarge)
            : this()
        {
            this.gstream = stream;
            // Same rule as in FontProgram: bit value 4 of options makes symbolic true.
            this.symbolic = (options & 4) == 4;
            this.gmap = new object();
            // Runs last, so gstream and symbolic are already set when it starts.
            this.Initialize(kids, fonttype, islarge);
        }
        #endregion
    }
    #endregion
}
