/*
 * Builds a document's XMP metadata packet and stores it in a /Metadata /XML stream object.
 * WriteXmpPacket writes the packet in a fixed order: the opening header, Dublin Core plus pdf and
 * xmp descriptions taken from the document information, each registered schema, any raw XML
 * assigned through XMPMetadata, a PDF/A identification block for PDF/A save formats, and the
 * closing trailer. SaveXmpToCosStream writes that packet into a memory stream and attaches it to
 * the metadata object. The XMPMetadata getter reads the decoded stream, so it shows the last saved
 * packet, not text that was just assigned.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using GARSALIX.Components.PDF4NET.Cos;
using Annotations;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a PDFX metadata that handles the Extensible Metadata Platform.
    /// </summary>
    public class PDFXMPMetadata
    {
        /// <summary>
        /// Opens the packet: a processing instruction, the x:xmpmeta wrapper and the start of
        /// rdf:RDF. Every description written later sits inside rdf:RDF until xmpMetaEnd closes all
        /// three.
        /// </summary>
        private const string xmpMetaStart = "<?xpacket begin=\"\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\r\n<x:xmpmeta xmlns:x=\"adobe:ns:meta/\" x:xmptk=\"Adobe XMP Core 4.2.1-c041\">\r\n<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\" >\r\n";
        private const string xmpMetaEnd = "</rdf:RDF>\r\n</x:xmpmeta>\r\n<?xpacket end=\"w\"?>\r\n";

        /// <summary>
        /// The stream object that holds the encoded packet. The public constructor creates it with
        /// /Type /Metadata and /Subtype /XML, while the internal constructor wraps a loaded object
        /// unchanged.
        /// </summary>
        PDFCosObject metadataObject;
        PDFMetadataSchemaCollection schemas;

        /// <summary>
        /// Raw XML set through XMPMetadata, appended verbatim inside rdf:RDF on the next write. It
        /// is null until assigned.
        /// </summary>
        string xmpMetadata;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFXMPMetadata"/> class.
        /// </summary>
        public PDFXMPMetadata()
        {
            // Both constructors give the schema collection a null parent and start it empty.
            this.schemas = new PDFMetadataSchemaCollection(null);
            this.metadataObject = new PDFCosObject();
            this.metadataObject.Dictionary.SetName("/Type", "/Metadata");
            this.metadataObject.Dictionary.SetName("/Subtype", "/XML");
        }

        internal PDFXMPMetadata(PDFCosObject metadataObject)
        {
            this.schemas = new PDFMetadataSchemaCollection(null);
            this.metadataObject = metadataObject;
        }

        internal PDFCosObject MetadataObject
        {
            get { return this.metadataObject; }
            set { this.metadataObject = value; }
        }

        /// <summary>
        /// Gets a collection of metadata schema to include in the XMP metadata stream
        /// </summary>
        /// <value>A collection of metadata schema to include in the XMP metadata stream.</value>
        public PDFMetadataSchemaCollection MetadataSchemas
        {
            get { return this.schemas; }
        }

        /// <summary>
        /// Gets or sets the XMP metadata of the document.
        /// </summary>
        /// <value>The XMP metadata of the document.</value>
        public string XMPMetadata
        {
            get
            {
                // An object without an internal stream yields an empty string rather than null.
                if (this.metadataObject.InternalStream == null)
                    return "";

                // The decoded stream bytes are interpreted as UTF-8, matching the encoding used
                // when the packet is written.
                return System.Text.Encoding.UTF8.GetString(this.metadataObject.DecodedStream);
            }
            set
            {
                // The text is only cached and the object marked modified. The stream content
                // changes only when SaveXmpToCosStream runs, and until then the getter keeps
                // returning the old packet.
                this.xmpMetadata = value;
                this.metadataObject.Modified = true;
            }
        }

        internal void SaveXmpToCosStream(PDFDocument document, PDFDocumentSaveOptions saveOptions)
        {
            // The complete packet is built in memory, and the new stream replaces whatever the
            // object held before.
            MemoryStream xmpStream = new MemoryStream();
            WriteXmpPacket(xmpStream, document, saveOptions);
            this.metadataObject.InternalStream = xmpStream;
        }

        internal void WriteXmpPacket(Stream stream, PDFDocument document, PDFDocumentSaveOptions saveOptions)
        {
            // Header first, then the three built-in descriptions. The line break separates them
            // from the schema XML, which is written straight to the stream.
            global::StreamFilters.StreamDecoder.WriteString(stream, xmpMetaStart);
            WriteDublinCoreAndXmpInfo(stream, document);            
            global::StreamFilters.StreamDecoder.WriteString(stream, "\r\n");

            // Schemas are written in collection order, after the built-in descriptions and before
            // any raw XML.
            for (int i = 0; i < schemas.Count; ++i)
                schemas[i].WriteXml(stream);

            // Raw XML lands between the schemas and the PDF/A block, so it must consist of
            // complete elements that are valid inside rdf:RDF, or the packet will not be well
            // formed.
            if (!string.IsNullOrEmpty(xmpMetadata))
            {
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(xmpMetadata);
                stream.Write(buffer, 0, buffer.Length);
            }

            // Only these five PDF/A save formats add the extension schema and the pdfaid
            // description; every other format writes neither.
            if (saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA1b || saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA2b ||
                saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA2u || saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA3b ||
                saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA3u)
                GeneratePDFAMetadata(stream, saveOptions);

            global::StreamFilters.StreamDecoder.WriteString(stream, xmpMetaEnd);
        }

        internal void ExportSchemasToDocInfo(PDFDocumentInformation docInfo)
        {
            // Only schemas flagged StoreSchemaInDocInfo are copied. Each property becomes a custom
            // document information entry keyed by the property name, prefixed with "prefix:" when
            // IncludeNamespacePrefixInDocInfo is set. For example, prefix ab and property Name
            // give the key ab:Name.
            for (int i = 0; i < schemas.Count; ++i)
                if (schemas[i].StoreSchemaInDocInfo)
                {
                    string schemaNamespacePrefix = schemas[i].IncludeNamespacePrefixInDocInfo ? schemas[i].NamespacePrefix + ":" : "";
                    foreach (KeyValuePair<string, string> pair in schemas[i].Properties)
                        docInfo.CustomProperties[schemaNamespacePrefix + pair.Key] = pair.Value;
                }
        }

        /// <summary>
        /// An XMP date: ISO 8601 with the local time zone, e.g. 2024-05-01T10:00:00+02:00.
        /// </summary>
        private static string FormatXmpDate(DateTime date)
        {
            // The literal T and the invariant culture keep the layout independent of the thread
            // culture, and zzz appends the local offset as a sign followed by hh:mm.
            return date.ToString("yyyy-MM-dd'T'HH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture);
        }

        internal void WriteDublinCoreAndXmpInfo(Stream stream, PDFDocument document)
        {
            // These values are used only when DocumentInformation is null: the creation time is
            // now and the modify time is one second later.
            string createDate = FormatXmpDate(DateTime.Now);
            DateTime modDate = DateTime.Now;
            string metadate = FormatXmpDate(modDate.AddSeconds(1));
            string author = "";
            string title = "";
            string subject = "";
            string keywords = "";
            string creatorTool = "";
            string producer = "";
            
            // With document information present, all six strings and both dates come from it.
            // Keywords must not be null here because its Length is read below.
            if (document.DocumentInformation != null)
            {
                title = document.DocumentInformation.Title;
                author = document.DocumentInformation.Author;
                subject = document.DocumentInformation.Subject;
                keywords = document.DocumentInformation.Keywords;
                creatorTool = document.DocumentInformation.Creator;
                producer = document.DocumentInformation.Producer;
                createDate = FormatXmpDate(document.DocumentInformation.CreationDate);
                metadate = FormatXmpDate(document.DocumentInformation.ModDate);
            }

            // The writer is flushed at the end but never closed, so the caller's stream stays open
            // for the schemas and trailer that follow. new UTF8Encoding() emits no byte order
            // mark, and since WriteStartDocument is never called, no XML declaration is written in
            // the middle of the packet either.
            XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding());
            writer.Formatting = Formatting.Indented;

            // Three sibling rdf:Description elements follow, declaring the dc, pdf and xmp
            // namespaces in turn. The empty rdf:about means each one describes the containing
            // document.
            writer.WriteStartElement("rdf:Description");
            writer.WriteAttributeString("rdf:about", "");
            writer.WriteAttributeString("xmlns:dc", "http://purl.org/dc/elements/1.1/");
            writer.WriteElementString("dc:format", "application/pdf");
            writer.WriteStartElement("dc:title");
            writer.WriteStartElement("rdf:Alt");
            writer.WriteStartElement("rdf:li");
            writer.WriteAttributeString("xml:lang", "x-default");
            writer.WriteString(title);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("dc:description");
            writer.WriteStartElement("rdf:Alt");
            writer.WriteStartElement("rdf:li");
            writer.WriteAttributeString("xml:lang", "x-default");
            writer.WriteString(subject);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            if (keywords.Length > 0)
            {
                writer.WriteStartElement("dc:subject");
                writer.WriteStartElement("rdf:Bag");

                // Keywords are split on commas and semicolons, and empty items are dropped. "a,
                // b;;c" gives "a", " b" and "c", so surrounding spaces are kept.
                string[] keywordsArray = keywords.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < keywordsArray.Length; i++)
                {
                    writer.WriteStartElement("rdf:li");
                    writer.WriteString(keywordsArray[i]);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteStartElement("dc:creator");
            writer.WriteStartElement("rdf:Seq");
            writer.WriteElementString("rdf:li", author);
            writer.WriteEndElement();
            writer.WriteEndElement();
            // This third WriteEndElement closes the first rdf:Description.
            writer.WriteEndElement();

            writer.WriteStartElement("rdf:Description");
            writer.WriteAttributeString("rdf:about", "");
            writer.WriteAttributeString("xmlns:pdf", "http://ns.adobe.com/pdf/1.3/");
            // The full keyword string goes to pdf:Keywords unsplit, and the element is written
            // even when empty, unlike dc:subject.
            writer.WriteElementString("pdf:Keywords", keywords);

            writer.WriteElementString("pdf:Producer", producer);
            writer.WriteEndElement();

            writer.WriteStartElement("rdf:Description");
            writer.WriteAttributeString("rdf:about", "");
            writer.WriteAttributeString("xmlns:xmp", "http://ns.adobe.com/xap/1.0/");
            writer.WriteElementString("xmp:CreatorTool", creatorTool);
            writer.WriteElementString("xmp:CreateDate", createDate);
            writer.WriteElementString("xmp:ModifyDate", metadate);


            writer.WriteEndElement();
            // Flush pushes the buffered XML into the stream before the caller writes the line
            // break and schemas directly to it.
            writer.Flush();
        }

        void GeneratePDFAMetadata(Stream stream, PDFDocumentSaveOptions saveOptions)
        {
            // Fixed PDF/A extension schema block declaring properties for the pdf, xmpMM and
            // pdfaid prefixes. It is written verbatim just ahead of the pdfaid description.
            string pdfaExtensionSchema = "<rdf:Description rdf:about=\"\"\r\n    xmlns:pdfaExtension=\"http://www.aiim.org/pdfa/ns/extension/\"    xmlns:pdfaSchema=\"http://www.aiim.org/pdfa/ns/schema#\"    xmlns:pdfaProperty=\"http://www.aiim.org/pdfa/ns/property#\">\r\n<pdfaExtension:schemas>\r\n   <rdf:Bag>\r\n      <rdf:li rdf:parseType=\"Resource\">\r\n         <pdfaSchema:namespaceURI>http://ns.adobe.com/pdf/1.3/</pdfaSchema:namespaceURI>\r\n         <pdfaSchema:prefix>pdf</pdfaSchema:prefix>\r\n         <pdfaSchema:schema>Adobe PDF Schema</pdfaSchema:schema>\r\n         <pdfaSchema:property>\r\n            <rdf:Seq>\r\n               <rdf:li rdf:parseType=\"Resource\">\r\n                  <pdfaProperty:category>internal</pdfaProperty:category>\r\n                  <pdfaProperty:description>A name object indicating whether the document has been modified to include trapping information</pdfaProperty:description>\r\n                  <pdfaProperty:name>Trapped</pdfaProperty:name>\r\n                  <pdfaProperty:valueType>Text</pdfaProperty:valueType>\r\n               </rdf:li>\r\n            </rdf:Seq>\r\n         </pdfaSchema:property>\r\n      </rdf:li>\r\n      <rdf:li rdf:parseType=\"Resource\">\r\n         <pdfaSchema:namespaceURI>http://ns.adobe.com/xap/1.0/mm/</pdfaSchema:namespaceURI>\r\n         <pdfaSchema:prefix>xmpMM</pdfaSchema:prefix>\r\n         <pdfaSchema:schema>XMP Media Management Schema</pdfaSchema:schema>\r\n         <pdfaSchema:property>\r\n            <rdf:Seq>\r\n               <rdf:li rdf:parseType=\"Resource\">\r\n                  <pdfaProperty:category>internal</pdfaProperty:category>\r\n                  <pdfaProperty:description>UUID based identifier for specific incarnation of a document</pdfaProperty:description>\r\n                  <pdfaProperty:name>InstanceID</pdfaProperty:name>\r\n                  <pdfaProperty:valueType>URI</pdfaProperty:valueType>\r\n               </rdf:li>\r\n            </rdf:Seq>\r\n         </pdfaSchema:property>\r\n      </rdf:li>\r\n      <rdf:li rdf:parseType=\"Resource\">\r\n         <pdfaSchema:namespaceURI>http://www.aiim.org/pdfa/ns/id/</pdfaSchema:namespaceURI>\r\n         <pdfaSchema:prefix>pdfaid</pdfaSchema:prefix>\r\n         <pdfaSchema:schema>PDF/A ID Schema</pdfaSchema:schema>\r\n         <pdfaSchema:property>\r\n            <rdf:Seq>\r\n               <rdf:li rdf:parseType=\"Resource\">\r\n                  <pdfaProperty:category>internal</pdfaProperty:category>\r\n                  <pdfaProperty:description>Part of PDF/A standard</pdfaProperty:description>\r\n                  <pdfaProperty:name>part</pdfaProperty:name>\r\n                  <pdfaProperty:valueType>Integer</pdfaProperty:valueType>\r\n               </rdf:li>\r\n               <rdf:li rdf:parseType=\"Resource\">\r\n                  <pdfaProperty:category>internal</pdfaProperty:category>\r\n                  <pdfaProperty:description>Amendment of PDF/A standard</pdfaProperty:description>\r\n                  <pdfaProperty:name>amd</pdfaProperty:name>\r\n                  <pdfaProperty:valueType>Text</pdfaProperty:valueType>\r\n               </rdf:li>\r\n               <rdf:li rdf:parseType=\"Resource\">\r\n                  <pdfaProperty:category>internal</pdfaProperty:category>\r\n                  <pdfaProperty:description>Conformance level of PDF/A standard</pdfaProperty:description>\r\n                  <pdfaProperty:name>conformance</pdfaProperty:name>\r\n                  <pdfaProperty:valueType>Text</pdfaProperty:valueType>\r\n               </rdf:li>\r\n            </rdf:Seq>\r\n         </pdfaSchema:property>\r\n      </rdf:li>\r\n   </rdf:Bag>\r\n</pdfaExtension:schemas>\r\n</rdf:Description>\r\n";
            global::StreamFilters.StreamDecoder.WriteString(stream, pdfaExtensionSchema);

            XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding());
            writer.Formatting = Formatting.Indented;

            // The defaults match the PDFA1b case. The switch covers the five formats that
            // WriteXmpPacket lets through; for example, PDFA2u gives part 2 and conformance U.
            string pdfaPart = "1";
            string pdfaConformance = "B";

            switch (saveOptions.SaveFormat)
            {
                case PDFDocumentSaveFormat.PDFA1b:
                    pdfaPart = "1";
                    pdfaConformance = "B";
                    break;
                case PDFDocumentSaveFormat.PDFA2b:
                    pdfaPart = "2";
                    pdfaConformance = "B";
                    break;
                case PDFDocumentSaveFormat.PDFA2u:
                    pdfaPart = "2";
                    pdfaConformance = "U";
                    break;
                case PDFDocumentSaveFormat.PDFA3b:
                    pdfaPart = "3";
                    pdfaConformance = "B";
                    break;
                case PDFDocumentSaveFormat.PDFA3u:
                    pdfaPart = "3";
                    pdfaConformance = "U";
                    break;
            }

            // This second writer works on the same stream after the verbatim block and is flushed,
            // not closed, so the caller can still append the packet trailer.
            writer.WriteStartElement("rdf:Description");
            writer.WriteAttributeString("rdf:about", "");
            writer.WriteAttributeString("xmlns:pdfaid", "http://www.aiim.org/pdfa/ns/id/");
            writer.WriteElementString("pdfaid:part", pdfaPart);
            writer.WriteElementString("pdfaid:conformance", pdfaConformance);
            writer.WriteEndElement();
            writer.Flush();
        }
    }
}
