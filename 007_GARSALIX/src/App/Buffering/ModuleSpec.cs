using System;
using System.Collections;

namespace App.Buffering
{
    /// <summary>
    /// A value of an option for each tile and component. Each tile-component pair records which
    /// value applies to it (SpecTypes): 0 the default, 1 its component's default, 2 its tile's
    /// default, 3 its own value. A more specific value never yields to a less specific one.
    /// </summary>
    internal class ModuleSpec
    {
        private readonly int tileCount;
        private readonly int componentCount;
        private readonly byte specType;
        private readonly byte[][] specTypes;
        private readonly object[] tileDefaults;
        private readonly object[] componentDefaults;
        private readonly Hashtable tileComponentValues = new Hashtable();
        private object defaultValue;

        internal ModuleSpec(int nt, int nc, byte type)
        {
            this.tileCount = nt;
            this.componentCount = nc;
            this.specType = type;
            this.specTypes = new byte[nt][];
            for (int t = 0; t < nt; t++)
                this.specTypes[t] = new byte[nc];
            this.tileDefaults = new object[nt];
            this.componentDefaults = new object[nc];
        }

        protected int TileCount { get { return tileCount; } }
        protected int ComponentCount { get { return componentCount; } }
        protected byte[][] SpecTypes { get { return specTypes; } }
        protected object[] TileDefaults { get { return tileDefaults; } }
        protected object[] ComponentDefaults { get { return componentDefaults; } }
        /// <summary>Keyed "t&lt;tile&gt;c&lt;component&gt;".</summary>
        protected Hashtable TileComponentValues { get { return tileComponentValues; } }

        internal void SetDefault(object value)
        {
            this.defaultValue = value;
        }

        internal object GetDefault()
        {
            return this.defaultValue;
        }

        internal void SetTileDefault(int t, object value)
        {
            this.tileDefaults[t] = value;
            for (int c = 0; c < componentCount; c++)
                if (specTypes[t][c] < 2) specTypes[t][c] = 2;
        }

        internal void SetComponentDefault(int c, object value)
        {
            this.componentDefaults[c] = value;
            for (int t = 0; t < tileCount; t++)
                if (specTypes[t][c] < 1) specTypes[t][c] = 1;
        }

        internal void SetTileComponentValue(int t, int c, object value)
        {
            this.specTypes[t][c] = 3;
            this.tileComponentValues["t" + t + "c" + c] = value;
        }

        internal object GetTileComponentValue(int t, int c)
        {
            switch (specTypes[t][c])
            {
                case 1: return componentDefaults[c];
                case 2: return tileDefaults[t];
                case 3: return tileComponentValues["t" + t + "c" + c];
                default: return defaultValue;
            }
        }

        /// <summary>
        /// Parses a selector such as "t0,2-4" or "c1": the letter is followed by indices and
        /// ranges separated by commas. Returns a flag for each index below maxIndex.
        /// </summary>
        internal static bool[] ParseIndices(string word, int maxIndex)
        {
            bool[] selected = new bool[maxIndex];
            foreach (string part in word.Substring(1).Split(','))
            {
                string[] bounds = part.Split('-');
                int first, last;
                if (bounds.Length > 2 || !int.TryParse(bounds[0], out first) || !int.TryParse(bounds[bounds.Length - 1], out last))
                    throw new ArgumentException("Bad index in option: " + word);
                if (first < 0 || last >= maxIndex || first > last)
                    throw new ArgumentException("Index out of range in option: " + word);
                for (int i = first; i <= last; i++)
                    selected[i] = true;
            }
            return selected;
        }
    }
}
