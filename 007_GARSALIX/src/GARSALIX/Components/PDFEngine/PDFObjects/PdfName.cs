/*
 * Holds a PDF name as a plain string and emits it exactly as stored, with whatever prefix or
 * escaping the caller included. Unlike dictionary keys, which PdfDictionary.Write passes through
 * EncodeName, this value goes out unchanged. ToString, Write and the XML body all use the same
 * string, and Clone and binary serialization copy it.
 */
using System;
using System.IO;
using PdfCore;
using Cryptography;
using System.Xml;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	[Serializable]
	internal class PdfName : PdfCore.PdfObject, System.Runtime.Serialization.ISerializable
	{
		private string value;

		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		public PdfName()
		{
		}

		// --------------------------------------------------------------------------
		public PdfName(string value)
		{
			this.value = value;
		}

		// --------------------------------------------------------------------------
		protected PdfName(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}
			// Reads the "Name" entry stored by GetObjectData.
			this.Value = info.GetString("Name");
		}
		#endregion

		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		// --------------------------------------------------------------------------


		// --------------------------------------------------------------------------
		public override string ToString()
		{
			return this.value;
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			// Writes the stored text as it is, with no encoding step.
			this.WriteAscii(stream, this.ToString());
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
			// The clones table is not consulted; a string copy is all the state there is.
			PdfName result = new PdfName();
			result.Value = this.Value;
			return result;
		}

		// --------------------------------------------------------------------------
		internal override void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("name");
			writer.WriteString(this.ToString());
			writer.WriteEndElement();
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The value may be null, which the serialization constructor reads back as null.
			info.AddValue("Name", this.Value);
		}
	}
}
