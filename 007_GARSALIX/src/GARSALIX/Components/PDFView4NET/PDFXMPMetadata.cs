/*
 * Holds a document's XMP metadata stream and writes a fresh packet into it when the document is
 * saved. SaveToBytes runs Save into a memory buffer and replaces the stream's raw bytes with the
 * result. Save writes the packet that WriteXmpPacket builds from the document information, appends
 * any text given to the XMPMetadata setter, and stamps the total length into the output. Reading
 * XMPMetadata decodes the stream as UTF-8, so it does not see text set since the last save.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace GARSALIX.Components.PDFView4NET
{
    public class PDFXMPMetadata
    {
        private PdfStreamObject streamObject;
        /// <summary>
        /// Holds text from the XMPMetadata setter; Save appends it, and the getter never returns
        /// it.
        /// </summary>
        private string metadata;

        public PDFXMPMetadata()
        {
            this.streamObject = new PdfStreamObject();
            // A new stream is marked as an XML metadata stream in its dictionary.
            this.streamObject.GetDictionary().SetName("/Type", "/Metadata");
            this.streamObject.GetDictionary().SetName("/Subtype", "/XML");
        }

        internal PDFXMPMetadata(PdfStreamObject streamObject)
        {
            this.streamObject = streamObject;
        }

        internal PdfStreamObject GetNativeMetadata()
        {
            return this.streamObject;
        }

        public string XMPMetadata
        {
            get
            {
                // A stream with no raw data reads as an empty string instead of being decoded.
                if (streamObject.GetRawStream() == null)
                    return "";

                return System.Text.Encoding.UTF8.GetString(streamObject.GetDecodedData());
            }
            set
            {
                this.metadata = value;
            }
        }

        internal void SaveToBytes(PDFDocument document)
        {
            MemoryStream memoryStream = new MemoryStream();
            this.Save(memoryStream, document);
            // The buffer's bytes become the stream's raw data, replacing its previous content.
            streamObject.SetRawStream(memoryStream.ToArray());
            memoryStream.Dispose();
        }

        internal void Save(Stream stream, PDFDocument document)
        {
            // Records where this write starts, so the length and the patch offset are relative to
            // it even when the stream already holds data.
            long ms = stream.Position;
            StreamFilters.StreamDecoder.WriteString(stream, "");
            WriteXmpPacket(stream, document);
            // The setter's text follows the generated packet as UTF-8 and is skipped when null or
            // empty.
            if (!string.IsNullOrEmpty(metadata))
            {
                byte[] value = System.Text.Encoding.UTF8.GetBytes(metadata);
                stream.Write(value, 0, value.Length);
            }
            StreamFilters.StreamDecoder.WriteString(stream, "");
            long me = stream.Position;
            // m_len counts every byte written since ms. It is written as twelve zero-padded
            // invariant-culture digits at 56 bytes past the start, so 1234 bytes becomes
            // 000000001234.
            long m_len = me - ms;
            stream.Position = ms + 56;
            StreamFilters.StreamDecoder.WriteString(stream, m_len.ToString("000000000000", CultureInfo.InvariantCulture));
        }

        internal void WriteXmpPacket(Stream stream, PDFDocument document)
        {
            // Writes nothing at all when the document has no information object.
            if (document.DocumentInformation != null)
            {
                // Both dates come from the clock at save time, with the metadata date one second
                // after the creation date.
                string creationDate = StreamFilters.DateFormatter.FormatDate(DateTime.Now);
                string modifiedDate = StreamFilters.DateFormatter.FormatDate(DateTime.Now.AddSeconds(1));

                // A parameterless UTF8Encoding writes no byte order mark. The writer is flushed
                // rather than closed at the end, because closing an XmlTextWriter also closes the
                // stream that Save keeps writing to.
                XmlTextWriter xmlWriter = new XmlTextWriter(stream, new UTF8Encoding());

                // The first description repeats the information fields under the pdf prefix, with
                // the creation date as its only date.
                xmlWriter.WriteStartElement("rdf:Description");
                xmlWriter.WriteAttributeString("about", "");
                xmlWriter.WriteAttributeString("xmlns", "http://ns.adobe.com/pdf/1.3/");
                xmlWriter.WriteAttributeString("xmlns:pdf", "http://ns.adobe.com/pdf/1.3/");
                xmlWriter.WriteElementString("pdf:Title", document.DocumentInformation.Title);
                xmlWriter.WriteElementString("pdf:Author", document.DocumentInformation.Author);
                xmlWriter.WriteElementString("pdf:Subject", document.DocumentInformation.Subject);
                xmlWriter.WriteElementString("pdf:Keywords", document.DocumentInformation.Keywords);
                xmlWriter.WriteElementString("pdf:Creator", document.DocumentInformation.Creator);
                xmlWriter.WriteElementString("pdf:Producer", document.DocumentInformation.Producer);
                xmlWriter.WriteElementString("pdf:CreationDate", creationDate);
                xmlWriter.WriteEndElement();

                // The second description uses the xap prefix, wraps title and subject in language
                // alternatives tagged x-default, and carries both the creation and metadata dates.
                xmlWriter.WriteStartElement("rdf:Description");
                xmlWriter.WriteAttributeString("about", "");
                xmlWriter.WriteAttributeString("xmlns", "http://ns.adobe.com/xap/1.0/");
                xmlWriter.WriteAttributeString("xmlns:xap", "http://ns.adobe.com/xap/1.0/");

                xmlWriter.WriteStartElement("xap:Title");
                xmlWriter.WriteStartElement("rdf:Alt");
                xmlWriter.WriteStartElement("rdf:li");
                xmlWriter.WriteAttributeString("xml:lang", "x-default");
                xmlWriter.WriteString(document.DocumentInformation.Title);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.WriteElementString("xap:Author", document.DocumentInformation.Author);

                xmlWriter.WriteStartElement("xap:Description");
                xmlWriter.WriteStartElement("rdf:Alt");
                xmlWriter.WriteStartElement("rdf:li");
                xmlWriter.WriteAttributeString("xml:lang", "x-default");
                xmlWriter.WriteString(document.DocumentInformation.Subject);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.WriteElementString("xap:CreateDate", creationDate);
                xmlWriter.WriteElementString("xap:MetadataDate", modifiedDate);
                xmlWriter.WriteEndElement();

                // Pushes buffered XML into the stream, so the position Save reads afterwards
                // includes it.
                xmlWriter.Flush();
            }
        }
    }
}
