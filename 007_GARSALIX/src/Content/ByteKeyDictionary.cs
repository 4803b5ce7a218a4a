/*
 * Maps byte-array keys to PDF objects, with a string indexer that converts each key to bytes.
 */
using System.Collections;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using Annotations;
namespace Content
{
    internal class ByteKeyDictionary : Dictionary<byte[], PDFObject>
    {
        internal ByteKeyDictionary() : base()
        {}

        /// <summary>
        /// Default array equality is by reference, so lookup by content needs a byte comparer here.
        /// </summary>
        internal ByteKeyDictionary(IEqualityComparer<byte[]> ec) :
            base(ec)
        {}

        internal PDFObject this[string key]
        {
            get
            {
                PDFObject value;
                // A missing key gives null, not an exception.
                if (TryGetValue(StreamFilters.DateFormatter.StringToBytes(key), out value))
                    return value;
                return null;
            }
            set
            {
                this[StreamFilters.DateFormatter.StringToBytes(key)] = value;
            }
        }
    }
}
