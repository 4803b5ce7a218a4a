/*
 * Wraps a bool as a PDF object rendered as the keyword true or false. Write emits that keyword and
 * WriteXml puts it inside a "bool" element, while PdfObject.FromXml turns only the text "true"
 * back into true. Serialization stores the value under "Bool".
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Cryptography;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
    /// <summary>
    /// Represents a PDF boolean value.
    /// </summary>
    [Serializable]
    internal class PdfBoolean : PdfCore.PdfObject, ISerializable
    {
        private bool value;

        /// <summary>
        /// Starts as false.
        /// </summary>
        public PdfBoolean()
        {
        }

        public PdfBoolean(bool value)
        {
            this.value = value;
        }

        protected PdfBoolean(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // Reads the key written by GetObjectData.
            Value = info.GetBoolean("Bool");
        }

        public bool Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override string ToString()
        {
            if (!value)
                return "false";
            return "true";
        }

        public override void Write(int number, StandardSecurityHandler securityHandler, Stream stream, long position)
        {
            WriteAscii(stream, ToString());
        }

        /// <summary>
        /// Ignores the table, so the base CloneForOutput, which passes null, reaches a plain copy
        /// of the value.
        /// </summary>
        public override PdfObject Clone(Hashtable clonedObjects)
        {
            PdfBoolean copy = new PdfBoolean();
            copy.Value = Value;
            return copy;
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("bool");
            writer.WriteString(ToString());
            writer.WriteEndElement();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Bool", Value);
        }
    }
}
