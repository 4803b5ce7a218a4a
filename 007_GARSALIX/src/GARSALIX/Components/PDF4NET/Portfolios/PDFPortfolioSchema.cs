/*
 * Models a portfolio collection schema dictionary, in which each field key maps to a field
 * dictionary. A Dictionary cache mirrors those entries as PDFPortfolioSchemaField objects, keyed
 * by the stored form of the key: a slash plus the encoded name. The indexer accepts plain keys and
 * converts them to that form, and FieldKeys converts them back.
 */
namespace GARSALIX.Components.PDF4NET.Portfolios
{
    using ByteGrids;
    using GARSALIX.Components.PDF4NET.Cos;
    using System;
    using System.Collections.Generic;

    public class PDFPortfolioSchema
    {
        private GARSALIX.Components.PDF4NET.Cos.PDFDictionary schemaDictionary;
        /// <summary>
        /// Keys here are stored as "/" + EncodeName(key), the same form the schema dictionary uses.
        /// </summary>
        private Dictionary<string, PDFPortfolioSchemaField> fields;

        public PDFPortfolioSchema()
        {
            this.schemaDictionary = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
            this.schemaDictionary["/Type"] = new PDFName("/CollectionSchema");
            this.fields = new Dictionary<string, PDFPortfolioSchemaField>();
        }

        internal PDFPortfolioSchema(GARSALIX.Components.PDF4NET.Cos.PDFDictionary portfolioSchemaDictionary)
        {
            this.schemaDictionary = portfolioSchemaDictionary;
            this.fields = new Dictionary<string, PDFPortfolioSchemaField>();
            // Only keys whose value GetDictionary returns as a dictionary become fields, so
            // entries such as the /Type name stay out of the cache.
            foreach (string str in portfolioSchemaDictionary.Keys)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary dictionary = portfolioSchemaDictionary.GetDictionary(str, null);
                if (dictionary != null)
                {
                    PDFPortfolioSchemaField field = new PDFPortfolioSchemaField(dictionary);
                    this.fields[str] = field;
                }
            }
        }

        internal GARSALIX.Components.PDF4NET.Cos.PDFDictionary Dictionary =>
            this.schemaDictionary;

        public PDFPortfolioSchemaField this[string fieldKey]
        {
            get
            {
                if ((fieldKey == null) || (fieldKey.Length == 0))
                {
                    throw new ArgumentNullException("fieldKey", "Field key cannot be null or empty.");
                }
                // The lookup converts the plain key to its stored form. An unknown key returns
                // null rather than throwing.
                fieldKey = "/" + StreamFilters.StreamDecoder.EncodeName(fieldKey);
                if (this.fields.ContainsKey(fieldKey))
                {
                    return this.fields[fieldKey];
                }
                return null;
            }
            set
            {
                if ((fieldKey == null) || (fieldKey.Length == 0))
                {
                    throw new ArgumentNullException("fieldKey", "Field key cannot be null or empty.");
                }
                // The check runs on the caller's text before encoding, so only the exact plain key
                // Type is refused.
                if (fieldKey == "Type")
                {
                    throw new ArgumentException("'Type' is a reserved key, it cannot be used as a field key.", "fieldKey");
                }
                fieldKey = "/" + StreamFilters.StreamDecoder.EncodeName(fieldKey);
                // A non-null value replaces the entry in both the schema dictionary and the cache.
                // A null value removes the key from both, and a missing key is no error.
                if (value != null)
                {
                    this.schemaDictionary[fieldKey] = value.Dictionary;
                    this.fields[fieldKey] = value;
                }
                else
                {
                    if (this.fields.ContainsKey(fieldKey))
                    {
                        this.fields.Remove(fieldKey);
                    }
                    this.schemaDictionary.RemoveItem(fieldKey);
                }
            }
        }

        public string[] FieldKeys
        {
            get
            {
                // Each call builds a new array from the cache keys, dropping the leading slash and
                // decoding each one. The order follows the Dictionary's enumeration.
                string[] array = new string[this.fields.Count];
                this.fields.Keys.CopyTo(array, 0);
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = StreamFilters.StreamDecoder.DecodeName(array[i].Substring(1));
                }
                return array;
            }
        }
    }
}
