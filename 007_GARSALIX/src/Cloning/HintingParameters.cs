/*
 * Plain holder of eleven integer fields for stem sizes, blue values, bold and language settings, a
 * random seed, count, zone and limit.
 */
namespace Cloning
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class HintingParameters
    {
        #region Object Fields
        public int StemWidth;
        public int StemHeight;
        public int BlueScale;
        public int BlueShift;

        public int BlueFuzz;
        public int ForceBold;
        public int LanguageGroup;
        public int InitialRandomSeed;

        public int Count;

        public int Zone;

        public int Limit;
        #endregion
    }
    #endregion
}
