/*
 * Stands for the PDF null object: it has no state, and its text "null" is used for ToString and
 * for writing. ReadXml in PdfDictionary also uses it for key elements that have no value.
 */
using System;
using System.IO;
using PdfCore;
using Cryptography;
using System.Xml;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	[Serializable]
	internal class PdfNull : PdfCore.PdfObject, System.Runtime.Serialization.ISerializable
	{
		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		public PdfNull()
		{
		}

		// --------------------------------------------------------------------------
		protected PdfNull(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
		#endregion

        public override string ToString()
		{
			return "null";
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			this.WriteAscii(stream, this.ToString());
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
			// Returns a new instance on every call rather than this one.
			return new PdfNull();
		}

		// --------------------------------------------------------------------------
		internal override void WriteXml(XmlTextWriter writer)
		{
			// Produces an empty element named null.
			writer.WriteElementString("null", "");
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Stores the "null" text, which the serialization constructor never reads back.
			info.AddValue("Null", this.ToString());
		}
	}
}
