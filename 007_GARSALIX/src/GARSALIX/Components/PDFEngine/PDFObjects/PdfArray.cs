/*
 * Models a PDF array as a list of PdfObject items. Typed getters pick out numbers, arrays,
 * dictionaries and stream objects by index, and converters produce number arrays and a rectangle.
 * ToString and Write render the array in PDF syntax, writing PdfStreamObject items as "N 0 R"
 * references instead of inline. The array round-trips through an "array" XML element and through
 * .NET serialization keyed by item index. Clone and CloneForOutput copy element by element through
 * each element's own override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Cryptography;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
    /// <summary>
    /// Represents a PDF array.
    /// </summary>
    [Serializable]
    internal class PdfArray : PdfCore.PdfObject, ISerializable
    {
        /// <summary>
        /// Can hold null only through the list constructor or the indexer setter, since Add and
        /// InsertAt reject null.
        /// </summary>
        private List<PdfObject> items;

        internal PdfArray()
        {
            items = new List<PdfObject>();
        }

        /// <summary>
        /// Keeps the given list itself, so later changes made through the list and through the
        /// array are shared.
        /// </summary>
        internal PdfArray(List<PdfObject> items)
        {
            this.items = items;
        }

        /// <summary>
        /// Each value becomes a PdfNumber, in order.
        /// </summary>
        internal PdfArray(double[] values) : this()
        {
            for (int idx = 0; idx < values.Length; idx++)
                items.Add(new PdfNumber(values[idx]));
        }

        /// <summary>
        /// Reads "Count" and then one item per index key "0", "1" and so on, matching
        /// GetObjectData.
        /// </summary>
        protected PdfArray(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            items = new List<PdfObject>();
            int count = info.GetInt32("Count");
            for (int idx = 0; idx < count; idx++)
            {
                PdfObject item = (PdfObject)info.GetValue(idx.ToString(), typeof(PdfObject));
                items.Add(item);
            }
        }

        public int Length
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The index must be in 0 to Length-1 and is checked before the list is touched; the setter
        /// accepts null.
        /// </summary>
        public PdfObject this[int index]
        {
            get
            {
                if (index < 0 || index >= items.Count)
                    throw new ArgumentOutOfRangeException("index");
                return items[index];
            }
            set
            {
                if (index < 0 || index >= items.Count)
                    throw new ArgumentOutOfRangeException("index");
                items[index] = value;
            }
        }

        public void Add(PdfObject item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "item cannot be null.");
            items.Add(item);
        }

        /// <summary>
        /// An index equal to Length appends; List.Insert throws ArgumentOutOfRangeException for an
        /// index outside 0 to Length.
        /// </summary>
        public void InsertAt(int index, PdfObject item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "item cannot be null.");
            items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= items.Count)
                throw new ArgumentOutOfRangeException("index");
            items.RemoveAt(index);
        }

        /// <summary>
        /// Removes the first equal item; an item that is not present leaves the array unchanged.
        /// </summary>
        public void Remove(PdfObject item)
        {
            items.Remove(item);
        }

        public int IndexOf(PdfObject item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// The typed getters below all go through this check, so a bad index throws instead of
        /// giving a default.
        /// </summary>
        internal PdfObject GetItem(int index)
        {
            if (index < 0 || index >= items.Count)
                throw new ArgumentOutOfRangeException("index");
            return items[index];
        }

        /// <summary>
        /// An item of another type gives null.
        /// </summary>
        internal PdfArray GetArray(int index)
        {
            return GetItem(index) as PdfArray;
        }

        internal PdfStreamObject GetReference(int index)
        {
            return GetItem(index) as PdfStreamObject;
        }

        /// <summary>
        /// An item that is not a number gives 0.
        /// </summary>
        internal double GetNumber(int index)
        {
            PdfNumber number = GetItem(index) as PdfNumber;
            if (number != null)
                return number.Value;
            return 0d;
        }

        /// <summary>
        /// Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2; an item that is not a number
        /// gives 0.
        /// </summary>
        internal int GetInt(int index)
        {
            PdfNumber number = GetItem(index) as PdfNumber;
            if (number != null)
                return (int)number.Value;
            return 0;
        }

        /// <summary>
        /// Gives null only for a null item.
        /// </summary>
        internal string GetString(int index)
        {
            PdfObject item = GetItem(index);
            if (item != null)
                return item.ToString();
            return null;
        }

        /// <summary>
        /// Returns a dictionary item directly, or the dictionary of a stream object; any other item
        /// gives null.
        /// </summary>
        internal PdfDictionary GetDictionary(int index)
        {
            PdfDictionary dictionary = GetItem(index) as PdfDictionary;
            if (dictionary != null)
                return dictionary;
            PdfStreamObject reference = GetItem(index) as PdfStreamObject;
            if (reference != null)
                return reference.GetDictionary();
            return null;
        }

        /// <summary>
        /// Every item must be a PdfNumber; values truncate as in GetInt.
        /// </summary>
        public int[] ToIntArray()
        {
            int[] result = new int[items.Count];
            for (int idx = 0; idx < result.Length; idx++)
            {
                PdfNumber number = items[idx] as PdfNumber;
                result[idx] = (int)number.Value;
            }
            return result;
        }

        /// <summary>
        /// Values pass through float, so precision drops to about seven digits; items that are not
        /// numbers stay 0.
        /// </summary>
        public double[] ToFloatArray()
        {
            double[] result = new double[items.Count];
            for (int idx = 0; idx < result.Length; idx++)
            {
                PdfNumber number = items[idx] as PdfNumber;
                if (number != null)
                    result[idx] = (float)number.Value;
            }
            return result;
        }

        /// <summary>
        /// As in ToIntArray, every item must be a PdfNumber; values keep full double precision.
        /// </summary>
        public double[] ToDoubleArray()
        {
            double[] result = new double[items.Count];
            for (int idx = 0; idx < result.Length; idx++)
            {
                PdfNumber number = items[idx] as PdfNumber;
                result[idx] = number.Value;
            }
            return result;
        }

        /// <summary>
        /// Each item is followed by a space, so two items give "[a b ]". Stream objects appear as
        /// their GetObjectOffset value followed by "0 R".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("[");
            for (int idx = 0; idx < items.Count; idx++)
            {
                PdfStreamObject reference = items[idx] as PdfStreamObject;
                if (reference != null)
                    builder.AppendFormat("{0} 0 R ", reference.GetObjectOffset());
                else
                    builder.AppendFormat("{0} ", items[idx].ToString());
            }
            builder.Append("]");
            return builder.ToString();
        }

        /// <summary>
        /// Needs exactly four numbers and otherwise returns null. The corners are put in order, so
        /// [100 200 0 50] gives left 0, bottom 50, right 100 and top 200; values pass through
        /// float.
        /// </summary>
        public PdfCore.PdfRectangle ToRectangle()
        {
            PdfCore.PdfRectangle rectangle = null;
            if (items.Count == 4 && items[0] is PdfNumber && items[1] is PdfNumber && items[2] is PdfNumber && items[3] is PdfNumber)
            {
                double left = (float)(items[0] as PdfNumber).Value;
                double bottom = (float)(items[1] as PdfNumber).Value;
                double right = (float)(items[2] as PdfNumber).Value;
                double top = (float)(items[3] as PdfNumber).Value;
                if (right < left)
                {
                    double swap = left;
                    left = right;
                    right = swap;
                }
                if (top < bottom)
                {
                    double swap = bottom;
                    bottom = top;
                    top = swap;
                }
                rectangle = new PdfCore.PdfRectangle(left, bottom, right, top);
            }
            return rectangle;
        }

        /// <summary>
        /// Uses the same layout as ToString, but items that are not references write their own
        /// bytes and receive the caller's number, security handler and position unchanged.
        /// </summary>
        public override void Write(int number, StandardSecurityHandler securityHandler, Stream stream, long position)
        {
            WriteAscii(stream, "[");
            for (int idx = 0; idx < items.Count; idx++)
            {
                PdfStreamObject reference = items[idx] as PdfStreamObject;
                if (reference != null)
                {
                    WriteAscii(stream, string.Format("{0} 0 R ", reference.GetObjectOffset()));
                }
                else
                {
                    items[idx].Write(number, securityHandler, stream, position);
                    WriteAscii(stream, " ");
                }
            }
            WriteAscii(stream, "]");
        }

        /// <summary>
        /// Empties the list only; the items themselves are not cleared.
        /// </summary>
        public override void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// The same clonedObjects table is handed to every element's Clone; results go through Add,
        /// so a null clone throws ArgumentNullException.
        /// </summary>
        public override PdfObject Clone(Hashtable clonedObjects)
        {
            PdfArray copy = new PdfArray();
            for (int idx = 0; idx < items.Count; idx++)
                copy.Add(this[idx].Clone(clonedObjects));
            return copy;
        }

        /// <summary>
        /// Follows the same pattern with CloneForOutput and the caller's flag.
        /// </summary>
        public override PdfObject CloneForOutput(bool flag)
        {
            PdfArray copy = new PdfArray();
            for (int idx = 0; idx < items.Count; idx++)
                copy.Add(this[idx].CloneForOutput(flag));
            return copy;
        }

        /// <summary>
        /// Writes each element as a child element in order; ParseArray reads this form back.
        /// </summary>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("array");
            for (int idx = 0; idx < items.Count; idx++)
                this[idx].WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A node not named "array" yields an empty array. Children that FromXml does not
        /// recognize, such as text nodes, are skipped rather than stored as null.
        /// </summary>
        internal static PdfObject ParseArray(XmlNode node)
        {
            PdfArray array = new PdfArray();
            if (node.Name == "array")
            {
                for (int idx = 0; idx < node.ChildNodes.Count; idx++)
                {
                    PdfObject item = PdfObject.FromXml(node.ChildNodes[idx]);
                    if (item != null)
                        array.Add(item);
                }
            }
            return array;
        }

        /// <summary>
        /// Stores the count and then each item under its index string, matching the serialization
        /// constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Count", items.Count);
            for (int idx = 0; idx < items.Count; idx++)
                info.AddValue(idx.ToString(), items[idx]);
        }
    }
}
