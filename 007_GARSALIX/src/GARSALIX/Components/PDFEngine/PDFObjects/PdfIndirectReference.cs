/*
 * Represents a reference to another PDF object by object number and generation. The reference
 * appears as the text "N G R", which serves as ToString, as the written PDF form and as the XML
 * element body. The text is formatted with invariant culture. Binary serialization stores the two
 * numbers as named integers, and the protected constructor reads them back.
 */
using System;
using PdfCore;
using Cryptography;
using System.IO;
using System.Xml;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	[Serializable]
	internal class PdfIndirectReference : PdfCore.PdfObject, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The referenced object's number and generation; both are 0 when the default constructor
		/// is used.
		/// </summary>
		private int objectNumber;
		private int generationNumber;

		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		public PdfIndirectReference()
		{
		}

		// --------------------------------------------------------------------------
		public PdfIndirectReference(int objectNumber, int generationNumber)
		{
			this.objectNumber = objectNumber;
            this.generationNumber = generationNumber;
		}

		// --------------------------------------------------------------------------
		protected PdfIndirectReference(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}
			// Key names match those written by GetObjectData.
			this.SetObjectNumber(info.GetInt32("RefObjectId"));
			this.SetGenerationNumber(info.GetInt32("RefSeqNo"));
		}
		#endregion

        public int GetObjectNumber()
		{
			return this.objectNumber;
		}

		// --------------------------------------------------------------------------
		public void SetObjectNumber(int value)
		{
			this.objectNumber = value;
		}

		// --------------------------------------------------------------------------
		public int GetGenerationNumber()
		{
			return this.generationNumber;
		}

		// --------------------------------------------------------------------------
		public void SetGenerationNumber(int value)
		{
			this.generationNumber = value;
		}

		// --------------------------------------------------------------------------
		public override string ToString()
		{
            // For example, object 12 with generation 0 gives "12 0 R" regardless of the current
            // culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} R", this.objectNumber, this.generationNumber);
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			this.WriteAscii(stream, this.ToString());
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
			// The clones table is ignored. Each call returns a fresh reference with the same
			// numbers, so the clone still points at the same target number.
			PdfIndirectReference result = new PdfIndirectReference();
			result.SetObjectNumber(this.GetObjectNumber());
			result.SetGenerationNumber(this.GetGenerationNumber());
			return result;
		}

		// --------------------------------------------------------------------------
		internal override void WriteXml(XmlTextWriter writer)
		{
			// The element body is the same "N G R" text that Write emits.
			writer.WriteStartElement("indirectReference");
			writer.WriteString(this.ToString());
			writer.WriteEndElement();
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("RefObjectId", this.GetObjectNumber());
			info.AddValue("RefSeqNo", this.GetGenerationNumber());
		}
	}
}
