/*
 * Holds glyph shapes keyed by byte code in two places: a dictionary used for lookup, and a
 * /CharProcs COS dictionary that the font references. The COS keys are hex names such as /0A,
 * which match the font's encoding names.
 */
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
    /// <summary>
    /// Represents a collection of visual character shapes holder object for embedded type 3 fonts.
    /// </summary>
    public class Type3VisualCharCollection
    {
        private Dictionary<byte, Type3VisualChar> characters;

        private PDFCosObject charProcs;

        internal Type3VisualCharCollection()
        {
            this.charProcs = new PDFCosObject();
            this.characters = new Dictionary<byte, Type3VisualChar>();
        }

        internal PDFCosObject CharProcs
        {
            get
            {
                return this.charProcs;
            }
        }


        ///<summary>
        /// Gets or sets the character shape which defines given character.
        ///</summary>
        public Type3VisualChar this[byte code]
        {
            get
            {
                Type3VisualChar result = null;
                // A code that has no assigned glyph returns null instead of throwing.
                if (this.characters.ContainsKey(code))
                    result = this.characters[code];

                return result;
            }
            set
            {
                // Code 10 gives /0A, which is the name the font's /Differences array maps to that
                // code.
                string charRef = "/" + code.ToString("X02");

                if (value != null)
                {
                    this.characters[code] = value;
                    this.charProcs.Dictionary[charRef] = value.GraphicsContainerObject;
                }
                else if (this.charProcs.Dictionary[charRef] != null)
                {
                    // Assigning null removes the code from both stores. If the code was never set,
                    // nothing changes.
                    this.charProcs.Dictionary.RemoveItem(charRef);
                    this.characters.Remove(code);
                }
            }
        }
    }
}
