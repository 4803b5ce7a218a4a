/*
 * Defines a cache-based provider tied to a glyph name encoding, plus the static table of standard
 * glyph names and codes that GlyphNameEncoding parses to fill its code-to-name array. The
 * constructor only stores the font and allocates caches and buffers.
 */
namespace App.Internals
{
    #region Using Directives
    using System;
    using System.Collections;
    #endregion

    #region forms
    internal class StandardEncodingProvider : BitSequences.CacheBase
    {
        #region Object Fields

        private object fonts;
        private App.Util.GlyphNameEncoding ffont;
        private double[] fm;
        private bool fHasCustomEncoding;

        private ColorSpaces.Point[] fPoints;
        private int numPoints;

        /// <summary>
        /// Entries are separated by '|' and each one is name*code; for example space*32 maps code
        /// 32 to space. The leading and trailing '|' produce empty entries, which the parser skips.
        /// Every code must be an integer from 0 to 255, because GlyphNameEncoding writes it into a
        /// 256-slot array. Codes that are not listed, such as 0 to 31 and 127, keep .notdef there.
        /// </summary>
        internal static string StandardEncodingNames =
            "|space*32|exclam*33|quotedbl*34|numbersign*35|dollar*36|percent*37|ampersand*38|" +
            "quoteright*39|parenleft*40|parenright*41|asterisk*42|plus*43|comma*44|hyphen*45|" +
            "period*46|slash*47|zero*48|one*49|two*50|three*51|four*52|five*53|six*54|seven*55|" +
            "eight*56|nine*57|colon*58|semicolon*59|less*60|equal*61|greater*62|question*63|" +
            "at*64|A*65|B*66|C*67|D*68|E*69|F*70|G*71|H*72|I*73|J*74|K*75|L*76|M*77|N*78|O*79|" +
            "P*80|Q*81|R*82|S*83|T*84|U*85|V*86|W*87|X*88|Y*89|Z*90|bracketleft*91|backslash*92|" +
            "bracketright*93|asciicircum*94|underscore*95|quoteleft*96|a*97|b*98|c*99|d*100|e*101|" +
            "f*102|g*103|h*104|i*105|j*106|k*107|l*108|m*109|n*110|o*111|p*112|q*113|r*114|s*115|" +
            "t*116|u*117|v*118|w*119|x*120|y*121|z*122|braceleft*123|bar*124|braceright*125|" +
            "asciitilde*126|exclamdown*161|cent*162|sterling*163|fraction*164|yen*165|florin*166|" +
            "section*167|currency1*168|quotesingle*169|quotedblleft*170|guillemotleft*171|guilsinglleft*172|" +
            "guilsinglright*173|fi*174|fl*175|endash*177|dagger*178|daggerdbl*179|periodcentered*180|" +
            "paragraph*182|bullet*183|quotesinglbase*184|quotedblbase*185|quotedblright*186|" +
            "guillemotright*187|ellipsis*188|perthousand*189|questiondown*191|grave*193|acute*194|" +
            "circumflex*195|tilde*196|macron*197|breve*198|dotaccent*199|dieresis*200|ring*202|" +
            "cedilla*203|hungarumlaut*205|ogonek*206|caron*207|emdash*208|AE*225|ordfeminine*227|" +
            "Lslash*232|Oslash*233|OE*234|ordmasculine*235|ae*241|dotlessi*245|lslash*248|oslash*249|" +
            "oe*250|germandbls*251|";
        #endregion

        #region Object Constructors
        internal StandardEncodingProvider(App.Util.GlyphNameEncoding font)
        {
            this.ffont = font;
            // Cache and Aliases come from CacheBase and get fresh tables for each provider, so
            // providers never share cached entries.
            this.Cache = new Hashtable();
            this.Aliases = new Hashtable();
            // Fixed-size buffers of seven points and 32 numbers are allocated once per provider.
            this.fPoints = new ColorSpaces.Point[7];
            this.Scale = 1d;
            this.fm = new double[32];
            this.fonts = new object();
        }
        #endregion
    }
    #endregion
}
