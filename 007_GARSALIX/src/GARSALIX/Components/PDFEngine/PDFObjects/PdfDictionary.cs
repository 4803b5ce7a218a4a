/*
 * Three PDF object types: a stream object that pairs a dictionary with a byte buffer, a
 * placeholder that carries any .NET value but writes as PDF null, and the key-value dictionary
 * itself. Dictionary values are PdfObject instances keyed by strings that begin with a slash. When
 * a dictionary is written, stream values become "N 0 R" references numbered by the stream's object
 * offset, and every other value is written inline. Writing a stream object is split across two
 * calls: Write records where the object begins in the output, and WriteIndirect later prints that
 * position as a cross-reference line. Stream objects and dictionaries also round-trip through XML
 * elements and through binary serialization.
 */
using System;
using System.IO;
using System.Xml;
using PdfCore;
using Cryptography;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// A PDF stream object: a dictionary plus raw bytes held in a MemoryStream, together with an
	/// object id, a generation and an object offset. The object offset is what Write uses as the
	/// object number.
	/// </summary>
	[Serializable]
	internal class PdfStreamObject : PdfObject, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Output position at which Write begins the "obj" header; WriteIndirect prints it, and it
		/// stays 0 until Write has run.
		/// </summary>
		private Int64 xrefPosition;
		/// <summary>
		/// Set by the first Clear so that a second Clear does nothing.
		/// </summary>
		private bool released;
		/// <summary>
		/// Last key passed to UpdateOffset. It starts at 0, so a first call with key 0 returns the
		/// offset without assigning it.
		/// </summary>
		private int lastKey;
		private PdfDictionary dictionary;
		private Int64 objectId;
		private Int64 generation;
		/// <summary>
		/// Used as the object number in "N 0 obj", in the references that dictionaries write for
		/// this stream, and as the object number passed to encryption.
		/// </summary>
		private Int64 objectOffset;
		/// <summary>
		/// Null means no stream data, which is different from an empty buffer; Write and WriteXml
		/// treat the two cases differently.
		/// </summary>
		private MemoryStream streamBuffer;

		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
        public PdfStreamObject()
		{
			this.dictionary = new PdfDictionary();
        }

        // --------------------------------------------------------------------------
        public PdfStreamObject(PdfDictionary dictionary)
		{
			this.dictionary = dictionary;
		}

        // --------------------------------------------------------------------------
        protected PdfStreamObject(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Reads back the two entries written by GetObjectData. "Stream" may hold null, and
			// SetRawStream then leaves no buffer.
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}
			this.SetDictionary((PdfDictionary) info.GetValue("Dictionary", typeof (PdfDictionary)));
			this.SetRawStream((byte[]) info.GetValue("Stream", typeof (byte[])));
        }
		#endregion

		#region "Properties for de/serialization"
		// --------------------------------------------------------------------------
		internal int GetLastKey()
		{
			return this.lastKey;
		}

		// --------------------------------------------------------------------------
		public PdfDictionary GetDictionary()
		{
			return this.dictionary;
		}

		public void SetDictionary(PdfDictionary value)
		{
			this.dictionary = value;
		}

		public Int64 GetObjectId()
		{
			return this.objectId;
        }

        public void SetObjectId(Int64 value)
		{
			this.objectId = value;
        }

        public Int64 GetGeneration()
		{
			return this.generation;
        }

        public void SetGeneration(Int64 value)
		{
			this.generation = value;
        }

        public Int64 GetObjectOffset()
		{
			return this.objectOffset;
        }

        public void SetObjectOffset(Int64 value)
		{
			this.objectOffset = value;
		}

        public byte[] GetRawStream()
		{
			// Returns a new array from ToArray, so changing the result does not change the buffer;
			// returns null when no data was ever set.
			if (this.streamBuffer == null)
			{
				return null;
			}
			return this.streamBuffer.ToArray();
		}

		public void SetRawStream(byte[] data)
		{
			// The bytes are copied into a fresh MemoryStream; passing null drops the buffer
			// altogether.
			if (data != null)
			{
				this.streamBuffer = new MemoryStream();
				this.streamBuffer.Write(data, 0, data.Length);
				return;
			}
			this.streamBuffer = null;
		}
		#endregion

		#region "Helpers"
		// --------------------------------------------------------------------------
		internal byte[] GetDecodedData()
		{
			// The filter text is whatever the /Filter value's ToString gives, or empty when the
			// key is missing; decoding is delegated to StreamDecoder.
			string filter = this.GetDictionary().GetObjectText("/Filter", "");
			return StreamFilters.StreamDecoder.Decode(this.GetRawStream(), filter);
		}

		// --------------------------------------------------------------------------
		internal MemoryStream GetStreamBuffer()
		{
			// Returns the live buffer rather than a copy, so writing to it changes this object's
			// data; SetStreamBuffer likewise stores the given stream as it is.
			return this.streamBuffer;
		}

		internal void SetStreamBuffer(MemoryStream buffer)
		{
			this.streamBuffer = buffer;
		}

		public System.Drawing.Imaging.Metafile GetMetafile()
		{
			return this.metafile;
		}

		private System.Drawing.Imaging.Metafile metafile;
		public void SetMetafile(System.Drawing.Imaging.Metafile value)
		{
			// Disposes any metafile already held before storing the new one, so this object owns
			// the metafile it holds; Clear disposes the last one.
			if (this.metafile != null)
			{
				this.metafile.Dispose();
				this.metafile = null;
			}
			this.metafile = value;
        }
        #endregion

		// --------------------------------------------------------------------------
		public Int64 UpdateOffset(int key, Int64 offset)
		{
			// A repeated key returns the offset unchanged. A new key stores the current offset and
			// returns it plus one. For example, with lastKey 3, UpdateOffset(5, 10) sets
			// objectOffset to 10 and returns 11, and a following UpdateOffset(5, 11) returns 11.
			if (this.lastKey == key)
			{
				return offset;
			}
            this.lastKey = key;
            this.objectOffset = offset++;
            return offset;
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			byte[] data;
			// When HasObjectNumber(writePass) is true, nothing is written.
			if (this.HasObjectNumber(writePass))
			{
				return;
			}
			base.Write(writePass, security, stream, objectNumber);
			data = this.GetRawStream();
			if (data != null)
			{
				// Encrypted with objectOffset as the object number and generation 0. /Length is
				// set to the encrypted length because those are the bytes written below.
				data = StreamFilters.StreamDecoder.Encrypt(security, (int) this.objectOffset, 0, data);
				this.dictionary["/Length"] = new PdfNumber((double) data.Length);
			}
			// Captured before the header so that the cross-reference line points at the first byte
			// of "N 0 obj".
			this.xrefPosition = stream.Position;

			WriteAscii(stream, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} 0 obj\n", this.objectOffset));
			this.dictionary.Write(writePass, security, stream, this.objectOffset);
			// A stream section appears only when /Length is present and agrees with the data. Null
			// data with /Length 0 gives an empty section. A zero-length non-null buffer sets
			// /Length to 0 and so gets no section. Null data without /Length writes only the
			// dictionary.
			if (this.dictionary["/Length"] != null)
			{
				int length = this.dictionary.GetInt("/Length", 0);
				if (((length == 0) && (data == null)) || ((length != 0) && (data != null)))
				{
					WriteAscii(stream, "\nstream\n");
					if (data != null)
					{
						stream.Write(data, 0, data.Length);
					}
					WriteAscii(stream, "\nendstream");
				}
			}
			WriteAscii(stream, "\nendobj\n");
		}

		// --------------------------------------------------------------------------
		public override void WriteIndirect(int writePass, Stream stream)
		{
			// When HasGeneration(writePass) is true, nothing is written. Otherwise the line is the
			// ten-digit zero-padded position recorded by Write: for example 1234 gives "0000001234
			// 00000 n \n", 20 bytes.
			if (this.HasGeneration(writePass))
			{
				return;
			}
			base.WriteIndirect(writePass, stream);
			this.WriteAscii(stream, string.Format("{0:0000000000} 00000 n \n", this.xrefPosition));
		}

		// --------------------------------------------------------------------------
		public override void Clear()
		{
			// The released flag makes Clear run once. The buffer and the metafile are disposed and
			// the dictionary is emptied.
			if (this.released)
			{
				return;
			}
			this.released = true;
			if (this.streamBuffer != null)
			{
				this.streamBuffer.Dispose();
				this.streamBuffer = null;
			}
			this.dictionary.Clear();
			if (this.metafile != null)
			{
				this.metafile.Dispose();
				this.metafile = null;
			}
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
            PdfObject result = null;
            
			// The clones table maps each original to its copy. A stream reached twice yields the
			// same copy, so streams shared in the source are also shared in the clone.
			if (clones[this] != null)
			{
				result = clones[this] as PdfObject;
			}
            else
            {
                    PdfStreamObject copy = new PdfStreamObject();
                    // The copy is registered before the dictionary is cloned. A cycle that leads
                    // back to this stream then resolves to the copy instead of recursing without
                    // end.
                    clones[this] = copy;
                    copy.SetDictionary(this.GetDictionary().Clone(clones) as PdfDictionary);
                    // Only the dictionary and a copy of the bytes are carried over; id,
                    // generation, offset and metafile keep their defaults in the copy.
                    copy.SetRawStream(this.GetRawStream());
                    result = copy;
            }

         return result;
		}

		// --------------------------------------------------------------------------
		public override PdfObject ToReference(bool asReference)
		{
			// The reference uses objectId and generation, both narrowed to int, not the
			// objectOffset that Write uses as the object number.
			if (asReference)
			{
				PdfIndirectReference reference = new PdfIndirectReference((int) this.objectId, (int) this.generation);
				return reference;
			}
			return this;
		}

		// --------------------------------------------------------------------------
		internal override void WriteXml(XmlTextWriter writer)
        {
			// Produces a cosObject element holding the dictionary's XML and, when data exists, a
			// base64 "stream" child.
			writer.WriteStartElement("cosObject");
			this.dictionary.WriteXml(writer);
			byte[] data = this.GetRawStream();
            if (data != null)
            {
			    writer.WriteStartElement("stream");
			    writer.WriteString(System.Convert.ToBase64String(data));
			    writer.WriteEndElement();
            }
			writer.WriteEndElement();
		}

		// --------------------------------------------------------------------------
		internal static PdfObject ReadXml(XmlNode node)
		{
            PdfStreamObject result = new PdfStreamObject();
            // A node with any other name yields an empty stream object. If the same child name
            // appears more than once, the last one wins.
            if (node.Name == "cosObject")
			{
				for (int index = 0; index < node.ChildNodes.Count; index++)
				{
					if (node.ChildNodes[index].Name == "dictionary")
					{
						result.SetDictionary(PdfDictionary.ReadXml(node.ChildNodes[index]));
					}
					if (node.ChildNodes[index].Name == "stream")
					{
						result.SetRawStream(System.Convert.FromBase64String(node.ChildNodes[index].InnerText));
					}
				}
			}
            return result;
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The stored keys match those read by the serialization constructor; "Stream" may be
			// null.
			info.AddValue("Dictionary", this.GetDictionary());
			info.AddValue("Stream", this.GetRawStream());
		}
	}

	/// <summary>
	/// Carries an arbitrary value for in-memory use and is written as PDF null. Clone returns the
	/// same instance, so the value is shared. Serialization stores nothing, so a deserialized
	/// instance has a null Value.
	/// </summary>
	[Serializable]
	internal class PDFCustomObject : PdfCore.PdfObject, System.Runtime.Serialization.ISerializable
	{
		object value = null;
		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		public PDFCustomObject()
		{
		}

		// --------------------------------------------------------------------------
		public PDFCustomObject(object value)
		{
			this.value = value;
		}

		// --------------------------------------------------------------------------
		protected PDFCustomObject(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
		#endregion

		public object Value
		{
			get
			{
				return value;
			}
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			WriteAscii(stream, "null");
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
			return this;
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
	}

	/// <summary>
	/// Entries live in a Hashtable, so enumeration order, and with it the order of keys in written
	/// output, is not defined.
	/// </summary>
	[Serializable]
	internal class PdfDictionary : PdfCore.PdfObject, System.Runtime.Serialization.ISerializable
	{
		private bool released;
		/// <summary>
		/// Keys are expected to begin with a slash, because Write drops the first character before
		/// encoding the rest.
		/// </summary>
		private System.Collections.Hashtable items;

		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		public PdfDictionary()
		{
			this.items = new System.Collections.Hashtable();
        }

        // --------------------------------------------------------------------------
        public PdfDictionary(System.Collections.Hashtable items)
		{
			// The given table is used directly rather than copied, so later changes show through
			// both.
			this.items = items;
		}

        // --------------------------------------------------------------------------
        protected PdfDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// "Keys" holds the semicolon-terminated list built by GetObjectData, and empty pieces
			// are dropped. For example "/Type;/Size;" yields two keys, each read from its own
			// entry.
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}
			this.items = new System.Collections.Hashtable();
			string[] keys = info.GetString("Keys").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			for (int index = 0; index < keys.Length; index++)
			{
				this.items[keys[index]] = info.GetValue(keys[index], typeof (PdfObject));
			}
        }
		#endregion

        public int GetCount()
		{
			return this.items.Count;
		}

		// --------------------------------------------------------------------------
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("<<");
			// Stream values appear as "key N 0 R" using their object offset; every other value
			// uses its own ToString.
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				PdfStreamObject streamObject = entry.Value as PdfStreamObject;
					if (streamObject != null)
					{
						builder.AppendFormat("{0} {1} 0 R\n", (string) entry.Key, streamObject.GetObjectOffset());
				}
					else
					{
						builder.AppendFormat("{0} {1}\n", (string) entry.Key, entry.Value);
					}
				}
			builder.Append(">>");
			return builder.ToString();
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			this.WriteAscii(stream, "<<");
			// A stream value is written as a reference numbered by whatever object offset the
			// stream holds at that moment, with generation 0. Any other value is written inline,
			// followed by a newline.
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				string key = (string) entry.Key;
                // The first character, taken as the slash, is cut off before the rest of the key
                // goes through EncodeName, then put back; an empty key throws here.
                key = "/" + StreamFilters.StreamDecoder.EncodeName(key.Substring(1));
				PdfStreamObject streamObject = entry.Value as PdfStreamObject;
					if (streamObject != null)
					{
						this.WriteAscii(stream, string.Format("{0} {1} 0 R\n", key, streamObject.GetObjectOffset()));
				}
					else
					{
						this.WriteAscii(stream, string.Format("{0} ", key));
						((PdfCore.PdfObject) entry.Value).Write(writePass, security, stream, objectNumber);
						this.WriteAscii(stream, "\n");
					}
				}
			this.WriteAscii(stream, ">>");
		}

		// --------------------------------------------------------------------------
		public override void Clear()
		{
			// Runs once; later calls return early even if entries were added after the first
			// Clear.
			if (this.released)
			{
				return;
			}
			this.released = true;
			this.items.Clear();
		}

		// --------------------------------------------------------------------------
		public override PdfObject Clone(System.Collections.Hashtable clones)
		{
			// A new dictionary is built on each call and is not registered in clones, so a
			// dictionary reached twice is cloned twice. Stream objects inside are still matched up
			// through clones.
			PdfDictionary result = new PdfDictionary();
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				PdfObject value = entry.Value as PdfObject;
				result[(string) entry.Key] = value.Clone(clones);
			}
			return result;
		}

		// --------------------------------------------------------------------------
		public override PdfObject ToReference(bool asReference)
		{
			// Returns a new dictionary and leaves this one untouched. With true, stream values
			// become indirect references and nested dictionaries are converted recursively.
			PdfDictionary result = new PdfDictionary();
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				PdfObject value = entry.Value as PdfObject;
				result[(string) entry.Key] = value.ToReference(asReference);
			}
			return result;
		}

		// --------------------------------------------------------------------------
		internal override void WriteXml(XmlTextWriter writer)
		{
			// Each entry becomes a key element with a name attribute that wraps the value's own
			// XML; ReadXml reads this shape back.
			writer.WriteStartElement("dictionary");
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				PdfObject value = entry.Value as PdfObject;
				writer.WriteStartElement("key");
				writer.WriteAttributeString("name", entry.Key as string);
				value.WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		// --------------------------------------------------------------------------
		internal void WriteXmlExcluding(XmlTextWriter writer, string[] excludedKeys)
		{
			writer.WriteStartElement("dictionary");
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				string key = entry.Key as string;
				// Exclusion uses exact string matches. A null excludedKeys makes Array.IndexOf
				// throw ArgumentNullException.
				if (System.Array.IndexOf(excludedKeys, key) == -1)
				{
					PdfObject value = entry.Value as PdfObject;
					writer.WriteStartElement("key");
					writer.WriteAttributeString("name", key);
					value.WriteXml(writer);
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}

		// --------------------------------------------------------------------------
		internal static PdfDictionary ReadXml(XmlNode node)
		{
            PdfDictionary result = new PdfDictionary();
			// Keys with an empty or missing name are skipped. Only the first child of a key
			// element is parsed, and a key element with no children becomes PdfNull.
			if (node.Name == "dictionary")
			{
				for (int index = 0; index < node.ChildNodes.Count; index++)
				{
					XmlNode child = node.ChildNodes[index];
					if (child.Attributes["name"] != null)
					{
						string name = child.Attributes["name"].Value;
						if (name != "")
						{
							PdfObject value = new PdfNull();
							if (child.ChildNodes.Count > 0)
							{
								value = PdfObject.FromXml(child.ChildNodes[0]);
							}
							result[name] = value;
						}
					}
				}
			}
            return result;
		}

		// --------------------------------------------------------------------------
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
            // The context object, when present, is a string of excluded keys, each wrapped in
            // semicolons. For example, with entries /Type and /Contents and context ";/Contents;",
            // only /Type is stored and "Keys" becomes "/Type;".
            string excluded = context.Context != null ? (string) context.Context : "";
            string keys = "";
			foreach (System.Collections.DictionaryEntry entry in this.items)
			{
				string key = (string) entry.Key;
				if (excluded.IndexOf(";" + key + ";") == -1)
				{
					keys = keys + key + ";";
					info.AddValue(key, (PdfObject) entry.Value);
				}
			}
			info.AddValue("Keys", keys);
		}

		/// <summary>
		/// Get returns null for a missing key or a non-PdfObject value. Setting null removes the
		/// key instead of storing null.
		/// </summary>
		public PdfObject this[string key]
		{
			get { return this.GetObject(key); }
			set
			{
				if (value != null)
				{
					this.SetObject(key, value);
				}
				else
				{
					this.Remove(key);
				}
			}
		}

		public string[] GetKeys()
		{
			// Returns a snapshot of the keys, so the caller can change the dictionary while
			// looping over the result.
			string[] keys = new string[this.items.Count];
			this.items.Keys.CopyTo(keys, 0);
			return keys;
		}

		internal PdfObject GetObject(string key)
		{
			return this.items[key] as PdfObject;
		}

        internal PdfArray GetArray(string key, PdfArray defaultValue)
		{
            // Each typed getter returns the default when the value is missing or of another type;
            // no conversion between types is attempted.
            PdfArray array = this.items[key] as PdfArray;
			if (array != null)
			{
				return array;
			}
			return defaultValue;
		}

		public double GetNumber(string key, double defaultValue)
		{
            PdfNumber number = this.items[key] as PdfNumber;
			if (number != null)
			{
				return number.Value;
			}
			return defaultValue;
		}

		public double GetSingle(string key, double defaultValue)
		{
            PdfNumber number = this.items[key] as PdfNumber;
			if (number != null)
			{
				// Rounds through float precision and widens back to double, so 0.1 comes back as
				// about 0.100000001490116.
				return (float) number.Value;
			}
			return defaultValue;
		}

		public int GetInt(string key, int defaultValue)
		{
            PdfNumber number = this.items[key] as PdfNumber;
			if (number != null)
			{
				// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2. C# leaves the result
				// unspecified for values outside the int range.
				return (int) number.Value;
			}
			return defaultValue;
		}

        public long GetLong(string key, long defaultValue)
		{
            PdfNumber number = this.items[key] as PdfNumber;
			if (number != null)
			{
				// Truncates toward zero in the same way as GetInt, but into the long range.
				return (long) number.Value;
			}
			return defaultValue;
		}

		public string GetObjectText(string key, string defaultValue)
		{
			// Accepts any PdfObject and returns its ToString: a number 1.5 gives "1.5", and a
			// reference gives "12 0 R".
			PdfObject value = this.items[key] as PdfObject;
			if (value != null)
			{
				return value.ToString();
			}
			return defaultValue;
		}

		// --------------------------------------------------------------------------
		public byte[] GetBytes(string key, byte[] defaultValue)
		{
			PdfString text = this.items[key] as PdfString;
			if (text != null)
			{
				// Returns the string's raw bytes. These can be null even when the key exists,
				// because SetString clears them.
				return text.GetRawBytes();
			}
			return defaultValue;
		}

		// --------------------------------------------------------------------------
		public bool GetBool(string key, bool defaultValue)
		{
			PdfBoolean flag = this.items[key] as PdfBoolean;
			if (flag != null)
			{
				return flag.Value;
			}
			return defaultValue;
		}

		// --------------------------------------------------------------------------
		public PdfDictionary GetSubDictionary(string key, PdfDictionary defaultValue)
		{
			// A stream object under the key also counts, and its dictionary is returned.
			PdfDictionary dictionary = this.items[key] as PdfDictionary;
			if (dictionary != null)
			{
				return dictionary;
			}
			PdfStreamObject streamObject = this.items[key] as PdfStreamObject;
			if (streamObject != null)
			{
				return streamObject.GetDictionary();
			}
			return defaultValue;
		}

		// --------------------------------------------------------------------------
		internal PdfStreamObject GetStreamObject(string key, PdfStreamObject defaultValue)
		{
			PdfStreamObject streamObject = this.items[key] as PdfStreamObject;
			if (streamObject != null)
			{
				return streamObject;
			}
			return defaultValue;
		}

		// --------------------------------------------------------------------------
		internal void SetObject(string key, PdfObject value)
		{
			this.items[key] = value;
		}

		// --------------------------------------------------------------------------
		public void SetNumber(string key, double value)
		{
			// An existing PdfNumber is updated in place, so any other holder of that instance sees
			// the new value. A value of another type is replaced by a new number.
			PdfNumber number = this.items[key] as PdfNumber;
			if (number == null)
			{
				number = new PdfNumber();
				this.items[key] = number;
			}
			number.Value = value;
		}

		// --------------------------------------------------------------------------
		public void SetDouble(string key, double value)
		{
			// Behaves exactly like SetNumber.
			PdfNumber number = this.items[key] as PdfNumber;
			if (number == null)
			{
				number = new PdfNumber();
				this.items[key] = number;
			}
			number.Value = value;
		}

		// --------------------------------------------------------------------------
		public void SetInt(string key, int value)
		{
			PdfNumber number = this.items[key] as PdfNumber;
			if (number == null)
			{
				number = new PdfNumber();
				this.items[key] = number;
			}
			number.Value = (double) value;
		}

		// --------------------------------------------------------------------------
		public void SetName(string key, string value)
		{
			PdfName name = this.items[key] as PdfName;
			if (name == null)
			{
				name = new PdfName();
				this.items[key] = name;
			}
			name.Value = value;
		}

		// --------------------------------------------------------------------------
		public void SetText(string key, string value)
		{
			// Stores a PdfName, exactly as SetName does, not a PdfString, so the text is written
			// unquoted.
			PdfName name = this.items[key] as PdfName;
			if (name == null)
			{
				name = new PdfName();
				this.items[key] = name;
			}
			name.Value = value;
		}

		public void SetDate(string key, System.DateTime value)
		{
			// The date is stored as text from DateFormatter.FormatDate through SetString.
			this.SetString(key, StreamFilters.DateFormatter.FormatDate(value));
		}

		// --------------------------------------------------------------------------
        public void SetString(string key, string value)
		{
			// Null becomes empty text. Raw bytes are cleared so that the text value is what the
			// entry holds, and GetBytes then returns null.
			if (value == null)
			{
				value = "";
			}
			PdfString text = this.items[key] as PdfString;
			if (text == null)
			{
				text = new PdfString();
				this.items[key] = text;
			}
			text.Value = value;
			text.SetRawBytes(null);
		}

		// --------------------------------------------------------------------------
		public void SetBool(string key, bool value)
		{
			PdfBoolean flag = this.items[key] as PdfBoolean;
			if (flag == null)
			{
				flag = new PdfBoolean();
				this.items[key] = flag;
			}
			flag.Value = value;
		}

		// --------------------------------------------------------------------------
		public void SetDictionaryValue(string key, PdfDictionary value)
		{
			// Stores the given instance as it is; null is kept as an entry instead of removing the
			// key, unlike the indexer.
			this.items[key] = value;
		}

		// --------------------------------------------------------------------------
		public void SetStreamObject(string key, PdfStreamObject value)
		{
			this.items[key] = value;
		}

		// --------------------------------------------------------------------------
		public void SetNumberArray(string key, double[] values)
		{
            // An existing array is cleared and refilled in place, so other holders of it see the
            // new numbers; a value of another type is replaced by a new array.
            PdfArray array = this.items[key] as PdfArray;
            if (array == null)
            {
                array = new PdfArray();
                this.items[key] = array;
            }
            else
            {
                array.Clear();
            }
            for (int index = 0; index < values.Length; index++)
            {
                PdfNumber number = new PdfNumber(values[index]);
                array.Add(number);
            }
		}

        // --------------------------------------------------------------------------
        public void SetArray(string key, PdfArray value)
        {
            this.items[key] = value;
        }

		// --------------------------------------------------------------------------
		internal void Remove(string key)
		{
			// A missing key is ignored.
			if (this.items.ContainsKey(key))
			{
				this.items.Remove(key);
			}
		}
	}
}
