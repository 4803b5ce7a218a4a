using System;
using System.IO;
using System.Text;
using System.Xml;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Manipulates with the XDP (XML Data Package) specification documents.
	/// </summary>
	public class XDPPackage
	{
		#region Construction

		/// <summary>
		/// Only static members are used, and the private constructor stops instances from being
		/// created.
		/// </summary>
		private XDPPackage()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Loads existing XDP packet. 
		/// </summary>
		/// <param name="fileName">The XDP package file name.</param>
		/// <returns>The <see cref="PDFDocument"/> object if success. <b>NULL</b> otherwise.</returns>
		public static PDFDocument LoadDocument(string fileName)
		{
			PDFDocument document = null;

			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				document = XDPPackage.LoadDocument(stream);
			}

			return document;
		}

		/// <summary>
		/// Loads XDP packet from a stream.
		/// </summary>
		/// <param name="stream">The packet stream.</param>
		/// <returns>The <see cref="PDFDocument"/> object if success. <b>NULL</b> otherwise.</returns>
		public static PDFDocument LoadDocument(Stream stream)
		{
			PDFDocument document = null;

			XmlDocument xml = new XmlDocument();
			// With no resolver, DTDs and entities that the package refers to are not fetched
			// during loading.
			xml.XmlResolver = null;
			xml.Load(stream);

			XmlNode root = xml.DocumentElement;
			// Only the first root child whose qualified name is exactly "pdf" is read. A prefixed
			// "xdp:pdf" does not match, and if nothing matches the method returns null.
			for (int i = 0; i < root.ChildNodes.Count; ++i)
			{
				if (root.ChildNodes[i].Name != "pdf")
					continue;

				// Whitespace is dropped on load by default, so in indented output the first child
				// is the document element. An empty pdf element ends the search and returns null.
				XmlNode nodeDocument = root.ChildNodes[i].FirstChild;
				if (nodeDocument == null)
					break;

				XmlNode nodeChunk = nodeDocument.FirstChild;
				if (nodeChunk == null)
					break;

				string base64 = nodeChunk.InnerText;
				byte[] buffer = Convert.FromBase64String(base64);

				MemoryStream memoryStream = new MemoryStream(buffer);
				document = new PDFDocument(memoryStream);

				// The stream is disposed right after construction, so the PDFDocument constructor
				// has to finish reading the buffer before it returns.
				memoryStream.Dispose();

				break;
			}

			xml = null;

			return document;
		}

		/// <summary>
		/// Saves XDP package into the specified file.
		/// </summary>
		/// <param name="fileName">The XDP package file.</param>
		/// <param name="document">The <see cref="PDFDocument"/> to save.</param>
		public static void SaveDocument(string fileName, PDFDocument document)
		{
			// FileMode.Create truncates an existing file.
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				XDPPackage.SaveDocument(stream, document);
			}
		}

		/// <summary>
		/// Saves XDP package into a stream.
		/// </summary>
		/// <param name="stream">The output <b>Stream</b> of the XDP package.</param>
		/// <param name="document">The <see cref="PDFDocument"/> to save.</param>
		public static void SaveDocument(Stream stream, PDFDocument document)
		{
			// Generating XDP XML
			XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding());
			writer.Formatting = Formatting.Indented;
			// UTF8Encoding created with no arguments writes no byte order mark.
			writer.WriteStartDocument();
			writer.WriteStartElement("xdp:xdp");
			writer.WriteAttributeString("xmlns:xdp", "http://ns.adobe.com/xdp/");

			writer.WriteStartElement("pdf");
			// The element stays unprefixed so that LoadDocument finds it by the name "pdf".
			writer.WriteAttributeString("xmlns", "http://ns.adobe.com/xdp/pdf/");

			writer.WriteStartElement("document");
			writer.WriteStartElement("chunk");

			byte[] buffer = document.GetPDFAsByteArray();
			// Base64 turns every 3 bytes into 4 characters, so a 300000-byte PDF becomes 400000
			// characters held in memory.
			string base64 = Convert.ToBase64String(buffer);
			buffer = null;

			writer.WriteString(base64);

			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			// Flushing without closing leaves the caller's stream open, and the caller disposes
			// it.
			writer.Flush();
			// Stop of xml generation
		}

		#endregion
	}

}
