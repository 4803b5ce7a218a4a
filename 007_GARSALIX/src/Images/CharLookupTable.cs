/*
 * Declares one shared, static map from string keys to single characters.
 */
using System.Collections.Generic;

namespace Images
{
    internal partial class CharLookupTable
    {
        /// <summary>
        /// Starts null because no initializer is given here.
        /// </summary>
        private static Dictionary<string, char> charMap;
    }
}
