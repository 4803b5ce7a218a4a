/*
 * Stores a stream with its offset, length and flag values, and builds a 256-entry
 * code-to-glyph-name table from the standard encoding string. It also creates empty charstring
 * dictionaries keyed by name, by code and by the Sid string.
 */
namespace App.Util
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.IO;
    #endregion

    #region forms
    internal class GlyphNameEncoding
    {
        #region Object Fields
        private System.IO.Stream stream;
        private int offset;
        private int length;
        private int embeddingFlags;
        private Dictionary<string, object> charstringsByName;
        private Dictionary<int, byte[]> charstringsByCode;
        private Dictionary<string, byte[]> charstringsBySid;
        private double scale;
        private string[] efontw;
        private int defaultCharSetIndex;
        #endregion

        #region Methods
        /// <summary>
        /// The one-argument form passes zero for offset, length and flags.
        /// </summary>
        public GlyphNameEncoding(System.IO.Stream param0) : this(param0, 0, 0, 0) { }

        public GlyphNameEncoding(System.IO.Stream param0, int param1, int param2, int param3)
        {
            int a;
            int b;
            this.stream = param0;
            this.offset = param1;
            this.length = param2;
            this.embeddingFlags = param3;
            this.scale = 1d;
            this.charstringsByName = new Dictionary<string, object>();
            this.charstringsByCode = new Dictionary<int, byte[]>();
            this.charstringsBySid = new Dictionary<string, byte[]>();
            this.defaultCharSetIndex = 4;
            this.efontw = new string[256];
            // Every code starts as .notdef, so codes missing from the standard list stay .notdef.
            for (a = 0; a < this.efontw.Length; a = a + 1)
                this.efontw[a] = ".notdef";
            var names = App.Internals.StandardEncodingProvider.StandardEncodingNames.Split('|');
            for (b = 0; b < names.Length; b = b + 1)
                if (names[b].Length > 0)
                {
                    var name = names[b];
                    var xy = name.Split('*');
                    var c = int.Parse(xy[1]);
                    this.efontw[c] = xy[0];
                }
        }
        #endregion
    }
    #endregion
}
