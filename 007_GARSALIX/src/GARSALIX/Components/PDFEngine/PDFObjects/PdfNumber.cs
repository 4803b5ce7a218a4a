/*
 * Wraps a double as a PDF number. Its text form has at most six decimals and is formatted with
 * invariant culture. That text is used for ToString, writing and XML. Clone and binary
 * serialization copy the double itself, so no precision is lost there.
 */
using System;
using System.IO;
using PdfCore;
using Cryptography;
using System.Xml;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	[Serializable]
	internal class PdfNumber : PdfCore.PdfObject, System.Runtime.Serialization.ISerializable
	{
		private double value;

		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		public PdfNumber()
		{
		}

		// --------------------------------------------------------------------------
		public PdfNumber(double value)
		{
			this.value = value;
		}

		// --------------------------------------------------------------------------
		protected PdfNumber(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}
			// Reads the "Number" entry stored by GetObjectData.
			this.Value = info.GetDouble("Number");
		}
		#endregion

		public double Value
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
			// Rounds to six decimals, drops trailing zeros and uses a dot. For example, 2.0 gives
			// "2", 1.5 gives "1.5", and 0.1234567 gives "0.123457".
			return this.value.ToString("0.######", System.Globalization.CultureInfo.InvariantCulture);
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			this.WriteAscii(stream, this.ToString());
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
			// Copies only the double; the clones table is not used.
			PdfNumber result = new PdfNumber();
			result.Value = this.Value;
			return result;
		}

		// --------------------------------------------------------------------------
		internal override void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("number");
			writer.WriteString(this.ToString());
			writer.WriteEndElement();
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("Number", this.Value);
		}
	}
}
