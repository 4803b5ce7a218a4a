/*
 * Wraps a /CollectionSort dictionary, in which /S lists sort field names and /A lists ascending
 * flags. Each entry may be a single value or an array. The getters turn a single value into a
 * one-element array and return null when the entry is missing, and the setters always write
 * arrays.
 */
namespace GARSALIX.Components.PDF4NET.Portfolios
{
    using ByteGrids;
    using GARSALIX.Components.PDF4NET;
    using GARSALIX.Components.PDF4NET.Cos;
    using System;

    public class PDFPortfolioSortInformation
    {
        private GARSALIX.Components.PDF4NET.Cos.PDFDictionary sortDictionary;

        public PDFPortfolioSortInformation()
        {
            this.sortDictionary = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
            this.sortDictionary["/Type"] = new PDFName("/CollectionSort");
        }

        internal PDFPortfolioSortInformation(GARSALIX.Components.PDF4NET.Cos.PDFDictionary portfolioSortDictionary)
        {
            this.sortDictionary = portfolioSortDictionary;
        }

        internal GARSALIX.Components.PDF4NET.Cos.PDFDictionary Dictionary =>
            this.sortDictionary;

        public bool[] Ascending
        {
            get
            {
                // The getter returns null when /A is absent, or is neither an array nor a boolean.
                bool[] flagArray = null;
                GARSALIX.Components.PDF4NET.Cos.PDFArray array = this.sortDictionary.GetArray("/A", null);
                if (array == null)
                {
                    // A lone boolean is wrapped in a temporary array, so /A false reads as
                    // {false}. The dictionary itself is not changed.
                    PDFBoolean boolean = this.sortDictionary["/A"] as PDFBoolean;
                    if (boolean != null)
                    {
                        array = new GARSALIX.Components.PDF4NET.Cos.PDFArray();
                        array.Add(boolean);
                    }
                }
                if (array != null)
                {
                    flagArray = new bool[array.Length];
                    for (int i = 0; i < flagArray.Length; i++)
                    {
                        // Entries that are not booleans read as true, so /A [false 5] gives
                        // {false, true}.
                        PDFBoolean boolean2 = array[i] as PDFBoolean;
                        if (boolean2 != null)
                        {
                            flagArray[i] = boolean2.Value;
                        }
                        else
                        {
                            flagArray[i] = true;
                        }
                    }
                }
                return flagArray;
            }
            set
            {
                // Null or empty removes /A, after which the getter returns null.
                if ((value == null) || (value.Length == 0))
                {
                    this.sortDictionary.RemoveItem("/A");
                }
                else
                {
                    GARSALIX.Components.PDF4NET.Cos.PDFArray array = new GARSALIX.Components.PDF4NET.Cos.PDFArray();
                    for (int i = 0; i < value.Length; i++)
                    {
                        array.Add(new PDFBoolean(value[i]));
                    }
                    this.sortDictionary["/A"] = array;
                }
            }
        }

        public string[] SortFields
        {
            get
            {
                string[] strArray = null;
                // The getter returns null when /S is absent, or is neither an array nor a name.
                GARSALIX.Components.PDF4NET.Cos.PDFArray array = this.sortDictionary.GetArray("/S", null);
                if (array == null)
                {
                    PDFName name = this.sortDictionary["/S"] as PDFName;
                    if (name != null)
                    {
                        array = new GARSALIX.Components.PDF4NET.Cos.PDFArray();
                        array.Add(name);
                    }
                }
                if (array != null)
                {
                    strArray = new string[array.Length];
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        // Each entry is read through GetString. A leading slash is dropped before
                        // DecodeName, so names come back as plain keys like those the schema
                        // indexer takes.
                        string str = array.GetString(i);
                        if (str.StartsWith("/"))
                        {
                            str = str.Substring(1);
                        }
                        str = StreamFilters.StreamDecoder.DecodeName(str);
                        strArray[i] = str;
                    }
                }
                return strArray;
            }
            set
            {
                // Unlike Ascending, null or empty is rejected, so /S cannot be removed through
                // this property.
                if ((value == null) || (value.Length == 0))
                {
                    throw new ArgumentNullException("SortFields", "SortFields property cannot be null or an empty array.");
                }
                GARSALIX.Components.PDF4NET.Cos.PDFArray array = new GARSALIX.Components.PDF4NET.Cos.PDFArray();
                for (int i = 0; i < value.Length; i++)
                {
                    // Each key is encoded and prefixed with a slash, the same stored form the
                    // schema uses, and the new array replaces /S.
                    string str = "/" + StreamFilters.StreamDecoder.EncodeName(value[i]);
                    array.Add(new PDFName(str));
                }
                this.sortDictionary["/S"] = array;
            }
        }
    }
}
