using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// MetaDataSchema: Implements a metadata schema and holds a collection of
	/// metadata properties. 
	/// </summary>    
	public class PDFMetadataSchema
	{
		#region Private Members

		/// <summary>
		/// Name holds the namespace URI and fNs the prefix used for elements and the xmlns
		/// attribute.
		/// </summary>
		private string fName;
		private string fNs;
		private bool fStoreInDocInfo;
		private bool fIncludeNamespacePrefixInDocInfo;
		private Dictionary<string, string> m_properties;

		#endregion Private Members
		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFMetadataSchema"/> class.
        /// </summary>
        public PDFMetadataSchema()
        {
            // The defaults mean an unconfigured schema still writes a valid prefixed namespace.
            fName = "http://ns.pdfmetadata.example/schema/pdf/1.4/";
            fNs = "garsalix";
            m_properties = new Dictionary<string, string>();
        }

		#endregion Constructors
		#region Public properties

		/// <summary>
		/// Gets or sets the name of the current <see cref="PDFMetadataSchema"/>.
		/// </summary>
		/// <value>A string value containing the name of the current <see cref="PDFMetadataSchema"/>.</value>
		public string Name
		{
			get { return fName; }
			set { fName = value; }
		}

		/// <summary>
		/// Gets or sets the namespace prefix of the current <see cref="PDFMetadataSchema"/>.
		/// </summary>
		/// <value>A string value containing the namespace prefix of the current <see cref="PDFMetadataSchema"/>.</value>
		public string NamespacePrefix
		{
			get { return fNs; }
			set { fNs = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="PDFMetadataSchema"/> should store its metadata in the document information dictionary.
		/// </summary>
		/// <value><c>true</c> if <see cref="PDFMetadataSchema"/> should store its metadata in the document information dictionary; otherwise <c>false</c>.</value>
		public bool StoreSchemaInDocInfo
		{
			get { return fStoreInDocInfo; }
			set { fStoreInDocInfo = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether document information dictionary entries for this <see cref="PDFMetadataSchema"/> should include its namespace prefix.
		/// </summary>
		/// <value><c>true</c> if document information dictionary entries for this <see cref="PDFMetadataSchema"/> should include its namespace prefix; otherwise <c>false</c>.</value>
		public bool IncludeNamespacePrefixInDocInfo
		{
			get { return fIncludeNamespacePrefixInDocInfo; }
			set { fIncludeNamespacePrefixInDocInfo = value; }
		}

		/// <summary>
		/// Gets the metadata properties of the current <see cref="PDFMetadataSchema"/>.
		/// </summary>
		/// <value>A dictionary that maps property names to their values.</value>
		public Dictionary<string, string> Properties
		{
			get { return m_properties; }
		}

		/// <summary>
		/// Gets or sets the value of the specified metadata property.
		/// </summary>
		/// <value>The string value of the specified metadata property, or <c>null</c> if the property is not set.</value>
		public string this[string propertyName]
		{
			get
			{
				// Returns null for an unknown key instead of throwing as the dictionary indexer
				// would.
				if (m_properties.ContainsKey(propertyName))
					return m_properties[propertyName];
				else
					return null;
			}
			set
			{
					// Setting adds or overwrites; the value may be null.
					m_properties[propertyName] = value;				
			}
		}

		#endregion PUBLIC_PROPERTIES
        #region Internal methods

        /// <summary>
        /// Writes a single rdf:Description element declaring the prefix and one prefixed element
        /// for each property, in dictionary order. The rdf prefix itself is not declared here.
        /// </summary>
        internal void WriteXml(Stream stream)
        {
            // The writer is flushed but not closed, so the caller's stream stays open.
            XmlTextWriter xmlWriter = new XmlTextWriter(stream, new UTF8Encoding());
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartElement("rdf:Description");
            xmlWriter.WriteAttributeString("xmlns:" + NamespacePrefix, Name);

            foreach (KeyValuePair<string, string> kvp in m_properties)
                xmlWriter.WriteElementString(NamespacePrefix + ":" + kvp.Key, kvp.Value);            

            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
        }

        #endregion Internal methods
    }
}
