/*
 * Base of the PDF object model; the concrete types shown derive from it through PdfCore.PdfObject.
 * Each type overrides Write to emit PDF syntax, WriteXml to produce XML, Clone to copy itself and
 * GetObjectData for .NET serialization. The base Write and WriteIndirect only record the object
 * number and generation that HasObjectNumber and HasGeneration compare against. FromXml rebuilds
 * objects by dispatching on the element name.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Cryptography;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
    /// <summary>
    /// Base class of the PDF objects.
    /// </summary>
    [Serializable]
    internal abstract class PdfObject : ISerializable
    {
        protected int objectNumber;
        protected int generation;

        public PdfObject()
        {
        }

        /// <summary>
        /// Encoding.ASCII turns characters above 127 into '?'.
        /// </summary>
        protected void WriteAscii(Stream stream, string text)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        internal bool HasObjectNumber(int number)
        {
            return objectNumber == number;
        }

        internal bool HasGeneration(int value)
        {
            return generation == value;
        }

        public virtual void Write(int number, StandardSecurityHandler securityHandler, Stream stream, long position)
        {
            objectNumber = number;
        }

        public virtual void WriteIndirect(int value, Stream stream)
        {
            generation = value;
        }

        public virtual void Clear()
        {
        }

        /// <summary>
        /// Types that do not override Clone throw NotSupportedException, including when Clone is
        /// reached through CloneForOutput.
        /// </summary>
        public virtual PdfObject Clone(Hashtable clonedObjects)
        {
            throw new NotSupportedException("Clone method not implemented in child class.");
        }

        /// <summary>
        /// Passes a null table, so any Clone override reached this way must accept null.
        /// </summary>
        public virtual PdfObject CloneForOutput(bool flag)
        {
            return Clone(null);
        }

        /// <summary>
        /// A direct object stands for itself; streams and dictionaries override this.
        /// </summary>
        public virtual PdfObject ToReference(bool asReference)
        {
            return this;
        }

        internal virtual void WriteXml(XmlTextWriter writer)
        {
        }

        internal static PdfObject FromXml(XmlNode node)
        {
            if (node.Name == "string")
                return new PdfString(node.InnerText);
            if (node.Name == "number")
            {
                double value = 0d;
                // Invariant culture makes "1.5" parse the same under every locale; text that fails
                // to parse falls through the remaining checks and gives null.
                if (double.TryParse(node.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return new PdfNumber(value);
            }
            if (node.Name == "name")
                return new PdfName(node.InnerText);
            // Only the exact text "true" becomes true, so "True" or "1" give false.
            if (node.Name == "bool")
                return new PdfBoolean(node.InnerText == "true");
            if (node.Name == "null")
                return new PdfNull();
            if (node.Name == "array")
                return PdfArray.ParseArray(node);
            if (node.Name == "dictionary")
                return PdfDictionary.ReadXml(node);
            if (node.Name == "cosObject")
                return PdfStreamObject.ReadXml(node);
            // Unknown element names give null, which ParseArray skips.
            return null;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
