using System;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Portfolios
{
	/// <summary>
	/// Maps folders to a set of attribute-value pairs that can be used by the user interface of 
	/// the portfolio viewing application for the purpose of sorting and filtering.
	/// </summary>
	public class PDFPortfolioAttributes
	{
        private PDFDictionary attributesDictionary;
        /// <summary>
        /// Initializes a new instance of the PDFPortfolioAttributes.
        /// </summary>
        public PDFPortfolioAttributes()
        {
            // A new attribute set is tagged /CollectionItem; the indexer refuses the reserved key
            // "Type", so this tag cannot be overwritten through it.
            attributesDictionary = new PDFDictionary();
            attributesDictionary["/Type"] = new PDFName("/CollectionItem");
        }

        /// <summary>
        /// Initializes a new instance of the PDFPortfolioAttributes.
        /// </summary>
        /// <param name="portfolioAttributesDictionary">Portfolio attributes dictionary.</param>
        internal PDFPortfolioAttributes(PDFDictionary portfolioAttributesDictionary)
        {
            this.attributesDictionary = portfolioAttributesDictionary;
        }

        /// <summary>
        /// Gets a dictionary representing the attributes.
        /// </summary>
        internal PDFDictionary Dictionary
        {
            get { return attributesDictionary; }
        }

        /// <summary>
        /// Gets or sets an attribute value.
        /// </summary>
        /// <param name="attributeKey">Attribute key.</param>
        /// <returns>Attribute value.</returns>
        public PDFObject this[string attributeKey]
        {
            get
            {
                if (attributeKey == null || attributeKey.Length == 0)
                    throw new ArgumentNullException("attributeKey", "Attribute key cannot be null or empty." );

                // Public keys are bare names; stored keys carry a leading "/" and escaping, so
                // "Size" is looked up as "/Size".
                attributeKey = "/" + StreamFilters.StreamDecoder.EncodeName(attributeKey);
                PDFObject pdfObject = attributesDictionary[attributeKey];
                return pdfObject;
            }
            set
            {
                if (attributeKey == null || attributeKey.Length == 0)
                    throw new ArgumentNullException("attributeKey", "Attribute key cannot be null or empty.");
                // Only the exact string "Type" is refused; other cases such as "type" are
                // accepted.
                if (attributeKey == "Type")
                    throw new ArgumentException("'Type' is a reserved key, it cannot be used as an attribute key.", "attributeKey");

                attributeKey = "/" + StreamFilters.StreamDecoder.EncodeName(attributeKey);

                // Assigning null removes the key rather than storing a null value.
                if (value != null)
                    attributesDictionary[attributeKey] = value;
                else
                    attributesDictionary.RemoveItem(attributeKey);
            }
        }

        /// <summary>
        /// Gets the attribute keys.
        /// </summary>
        public string[] AttributeKeys
        {
            get
            {
                List<string> keys = new List<string>();

                string[] allKeys = attributesDictionary.Keys;
                for (int i = 0; i < allKeys.Length; i++)
                {
                    // The /Type entry is hidden; every other key has its "/" removed and is
                    // unescaped back to the form the indexer accepts.
                    if (allKeys[i] == "/Type")
                        continue;

                    string key = StreamFilters.StreamDecoder.DecodeName(allKeys[i].Substring(1));
                    keys.Add(key);
                }

                return keys.ToArray();
            }
        }
	}
}
