using System;
using System.Collections;
using System.Text;
using System.IO;
using PdfCore;
using Cryptography;
using System.Xml;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
    /// <summary>
    /// String object.
    /// </summary>
    [Serializable]
    internal class PdfString : PdfCore.PdfObject, ISerializable
    {
        /// <summary>
        /// Constructor for PdfString.
        /// </summary>
        public PdfString()
        {
        }

        /// <summary>
        /// Construct a PdfString and initialize it with a value.
        /// </summary>
        public PdfString(string val)
        {
            m_value = val;
        }

        /// <summary>
        /// Construct a PdfString using a bytearray.
        /// </summary>
        public PdfString(byte[] val)
        {
            m_content=val;
        }
        
        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context"></param>
        protected PdfString(SerializationInfo info, StreamingContext context)
            : base()
        {
            if (info == null)
                throw new System.ArgumentNullException("info");

            // Only the text value is restored; raw bytes are not part of the serialized data, so
            // after a round trip Write falls back to the text value.
            Value = info.GetString("String");
        }

        /// <summary>
        /// Return the value of this string.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Returns the content of this string
        /// </summary>
        /// <returns>content of the string</returns>
        public byte[] GetRawBytes()
        {
            return m_content;
        }

        /// <summary>
        /// Sets content of the string
        /// </summary>
        /// <param name="content"></param>
        public void SetRawBytes(byte[] content) 
        {
            m_content = content;
        }

        /// <summary>
        /// Returns a string representation of this string object
        /// </summary>
        /// <returns>String representation of this string object</returns>
        public override string ToString()
        {
            return m_value;
        }

        /// <summary>
        /// This method writes the output stream.
        /// </summary>
        /// <param name="fileIndex">File index associated with this object.</param>
        /// <param name="securityHandler">Security handler used to encrypt the string.</param>
        /// <param name="output">The outputstream to write to. </param>
        /// <param name="objectIndex">The objectIndex that is associated with this stream.</param>
        public override void Write(int fileIndex, StandardSecurityHandler securityHandler, Stream output,long objectIndex)
        {
            // Raw bytes, when set, take precedence over the text value, so both may be held but
            // only the bytes are written.
            byte[] uniBytes = StreamFilters.DateFormatter.EncodeText(m_value);
            if (m_content != null)
                uniBytes = m_content;

            // Encrypt string
            uniBytes = StreamFilters.StreamDecoder.Encrypt(securityHandler, (int)objectIndex, 0, uniBytes);

            // Writes a literal string in parentheses; the backslash, both parentheses and the
            // control characters below are escaped so the encrypted bytes cannot end the string
            // early or be taken as escapes.
            output.WriteByte((byte)'(');
            for (int i = 0; i < uniBytes.Length; i++)
                if (uniBytes[i] == '\n')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'n');
                }
                else if (uniBytes[i] == '\r')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'r');
                }
                else if (uniBytes[i] == '\t')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'t');
                }
                else if (uniBytes[i] == '\b')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'b');
                }
                else if (uniBytes[i] == '\f')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'f');
                }
                else if (uniBytes[i] == (byte)'\\')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'\\');
                }
                else if (uniBytes[i] == (byte)'(')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)'(');
                }
                else if (uniBytes[i] == (byte)')')
                {
                    output.WriteByte((byte)'\\');
                    output.WriteByte((byte)')');
                }
                else
                    output.WriteByte(uniBytes[i]);

            output.WriteByte((byte)')');
        }

        /// <summary>
        /// Clone function for PdfString.
        /// </summary>
        /// <param name="visited">visited objects.</param>
        /// <returns>Cloned object.</returns>
        public override PdfObject Clone(Hashtable visited)
        {
            // Raw bytes are copied into a new array so edits to the clone's bytes do not reach
            // this object; the visited table is not used.
            PdfString obj = new PdfString();
            if (GetRawBytes() != null)
            {
                byte[] val = new byte[GetRawBytes().Length];
                Array.Copy(GetRawBytes(), val, val.Length);
                obj.SetRawBytes(val);
            }
            obj.Value = this.Value;
            return obj;
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            // Exports the text value only; raw bytes are not written to XML.
            writer.WriteStartElement("string");
            writer.WriteString(this.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Populates the instance of SerializationInfo with information about this string object.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Key must match the one read in the deserialization constructor.
            info.AddValue("String", this.Value);
        }


        private string m_value;
        private byte[] m_content;
    }
}
