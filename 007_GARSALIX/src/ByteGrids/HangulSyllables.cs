/*
 * Holds the Unicode Hangul constants: the first code points of the precomposed syllables and of
 * the leading, vowel and trailing jamo, and how many of each exist.
 */
namespace ByteGrids
{
    internal class HangulSyllables
    {
        // UNICODE HANGUL
        private const int SBase = 0xAC00; // Hangul_SBase       // = 44032
        private const int LBase = 0x1100; //Hangul_LBase       // = 4352
        private const int VBase = 0x1161; //Hangul_VBase // = 4449
        private const int TBase = 0x11A7; //Hangul_TBase // = 4519
        private const int LCount = 19;
        private const int VCount = 21;
        private const int TCount = 28;

        /// <summary>
        /// Each leading jamo pairs with 21 vowels × 28 trailing forms, giving 588 syllables, and 19
        /// × 588 = 11172 is the size of the syllable block that starts at SBase.
        /// </summary>
        private static readonly int NCount = VCount * TCount; // 588
        private static readonly int SCount = LCount * NCount; // 11172
    }
}
