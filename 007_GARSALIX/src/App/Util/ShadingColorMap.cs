/*
 * Stores two PDF dictionaries, a decode array and a number array, and sets the inherited Scale
 * from the first number.
 */
namespace App.Util
{
    #region Using Directives
    using System;
    using System.Collections;
    #endregion

    #region forms
    internal class ShadingColorMap : BitSequences.CacheBase
    {
        #region Object Fields
        private GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary D;
        private double[] Decode;
        private GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary fdict;
        private double[] fm;
        #endregion

        #region Object Constructors
        internal ShadingColorMap(GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary dict,
            GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary param, double[] D,
            double[] m)
        {
            this.fdict = dict;
            // The dictionary parameter param goes into field D, while the array parameter D goes
            // into Decode, so parameter and field names do not line up.
            this.D = param;
            this.Decode = D;
            this.fm = m;
            this.Cache = new Hashtable();
            // m must be non-null with at least one element, or this throws.
            this.Scale = m[0];
        }
        #endregion
    }
    #endregion
}
