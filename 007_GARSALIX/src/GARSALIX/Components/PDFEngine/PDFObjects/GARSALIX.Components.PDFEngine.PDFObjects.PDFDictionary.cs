using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a dictionary as found in a PDF file.
	/// </summary>
	[Serializable]
	internal class PDFDictionary : PdfObjectBase, ISerializable
	{
		#region private members

		private bool _disposed;
		
		private Hashtable _ht;

		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PDFDictionary()
		{
			_ht = new Hashtable();
		}

		public PDFDictionary(Hashtable elements)
		{
			// Uses the caller's Hashtable directly, so both see the same entries.
			_ht = elements;
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFDictionary(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			_ht=new Hashtable();			
			string keys=info.GetString("Keys");
			// Keys arrive as one string such as "Type;Size;"; empty pieces are dropped.
			string[] keysArray=keys.Split(new Char[]{';'},StringSplitOptions.RemoveEmptyEntries);
			for(int ii=0;ii<keysArray.Length;ii++)
				_ht[keysArray[ii]]=info.GetValue(keysArray[ii],typeof(PDFObject));
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of keys present in this dictionary.
		/// </summary>
		public int Count
		{
			get { return _ht.Count; }
		}


		#endregion

		#region Basic object overrides
		/// <overloads>
		/// Overloaded. 
		/// </overloads>
		/// 
		/// <summary>
		/// Returns a string representation of the dictionary.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("<<");
			// Hashtable order is unspecified, so key order in the output can vary.
			foreach(DictionaryEntry de in _ht)
			{
				PDFCosObject cosObj = de.Value as PDFCosObject;
				// Cos objects print as "<Offset> 0 R"; every other value must derive from
				// PdfObjectBase or the cast throws.
				if(cosObj != null)
					builder.AppendFormat("{0} {1} 0 R\n",(string)de.Key, cosObj.Offset);
				else
					builder.AppendFormat("{0} {1}\n", de.Key, ((PdfObjectBase)de.Value).ToString());
			}
			builder.Append(">>");
			return builder.ToString();
		}

		/// <summary>
		/// Frees all memory resources held by this dictionary.
		/// </summary>
		public override void Release()
		{
			if(_disposed)
				return;
			// Repeated calls do nothing; entries are dropped without being released.
			_disposed = true;

			_ht.Clear();
		}

		#endregion

		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			PDFDictionary dDict=new PDFDictionary();
			foreach(DictionaryEntry de in _ht)
			{
				PDFObject o=de.Value as PDFObject;
				// Every value must be non-null; the shared objCache keeps a cos object reached
				// twice as one copy.
				dDict[de.Key as string] = o.Clone(objCache);          
			}
			
			return dDict;
		}

		/// <param name="directIndex"></param>
		/// <returns></returns>
		public override PDFObject CloneWithReferences(bool directIndex)
		{
			PDFDictionary dDict
				= new PDFDictionary();
			foreach(DictionaryEntry de in _ht)
			{
				PDFObject o=de.Value as PDFObject;
				// With true, cos-object values turn into indirect references.
				dDict[de.Key as string] = o.CloneWithReferences(directIndex);          
			}
			return dDict;
		}

		#endregion

		#region serialization support
		/// <summary>
		/// Serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Exclusions must be ';'-wrapped: ";Parent;Length;" skips both keys, while plain
			// "Parent" skips nothing.
			string exclKeys=context.Context != null ? (string)context.Context : "";
			string keys="";
			foreach(DictionaryEntry entry in _ht)
			{
				string key=(string)entry.Key;
				if(exclKeys.IndexOf(";"+key+";")==-1)
				{
					// Only written keys enter "Keys", so excluded entries are absent after
					// deserialization.
					keys+=key+";";
					info.AddValue(key,(PDFObject)entry.Value);
				}
			}
			info.AddValue("Keys",keys);
		}

		#endregion

        #region Indexer

        /// <summary>
        /// Gets the PDFObject value for the given key.
        /// </summary>
        public PDFObject this[string key]
        {
            get
            {
                // A missing key or a non-PDFObject value gives null.
                return GetObject(key);
            }
            set
            {
                // Assigning null removes the key instead of storing null.
                if (value != null)
                    SetObject(key, value);
                else
                    Remove(key);       // remove element
            }
        }
        #endregion

        #region Dictionary implementation

        /// <summary>
        /// Gets all keys in the dictionary.
        /// </summary>
        public string[] Keys
        {
            get
            {
                // Returns a copy, so the dictionary can change while the result is walked.
                string[] keys = new string[_ht.Count];
                _ht.Keys.CopyTo(keys, 0);
                return keys;
            }
        }

        /// <summary>
        /// Gets the PDFObject value for the given key.
        /// </summary>
        internal PDFObject GetObject(string key)
        {
            return _ht[key] as PDFObject;
        }

        /// <summary>
        /// Gets the PDFArray value for the given key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="def">The default value to be returned.</param>
        /// <returns>The PDFArray object</returns>
        internal PDFArray GetArray(string key, PDFArray def)
        {
            // A value of the wrong type returns def, just like a missing key.
            PDFArray ret = _ht[key] as PDFArray;
            if (ret != null) return ret;
            return def;
        }

        /// <summary>
        /// Gets the double value for the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="def">The default value to be returned.</param>
        /// <returns>The value as a double.</returns>
        public double GetDouble(string key, double def)
        {
            PDFNumber ret = _ht[key] as PDFNumber;
            if (ret != null) return ret.Value;
            return def;
        }

        /// <summary>
        /// Gets the single value for the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="def">The default value to be returned.</param>
        /// <returns>The value rounded to single precision.</returns>
        public double GetFloat(string key, double def)
        {
            PDFNumber ret = _ht[key] as PDFNumber;
            // Rounded through float, so 0.1 comes back as about 0.100000001.
            if (ret != null) return (float)ret.Value;
            return def;
        }

        /// <summary>
        /// Gets the int value for the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="def">The default value to be returned.</param>
        /// <returns>The value as a int.</returns>
        public int GetInt(string key, int def)
        {
            PDFNumber ret = _ht[key] as PDFNumber;
            // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            if (ret != null) return (int)ret.Value;
            return def;
        }
        public long GetLong(string key, long def)
        {
            PDFNumber ret = _ht[key] as PDFNumber;
            if (ret != null) return (long)ret.Value;
            return def;
        }

		/// <summary>
		/// Gets the string value for the given key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="def">The default value to be returned.</param>
		/// <returns>The value as a string.</returns>
		public string GetString(string key, string def)
		{
            PDFObject ret = _ht[key] as PDFObject;
			// Any object type is accepted through its ToString, so a PDFNumber 0.5 returns "0.5"
			// and a PDFName its Name.
			if(ret!=null) return ret.ToString();
			return def;
		}

        /// <summary>
        /// Gets the byte array value for the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="def">The default value to be returned.</param>
        /// <returns>The value as a byte array.</returns>
        public byte[] GetBytes(string key, byte[] def)
        {
            PDFString ret = _ht[key] as PDFString;
            // Only a PDFString counts; its Bytes can be null when only Text was set.
            if (ret != null) return ret.Bytes;
            return def;
        }

        /// <summary>
        /// Gets the value for the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="def">The default value to be returned.</param>
        /// <returns>The value as a bool.</returns>
        public bool GetBoolean(string key, bool def)
        {
            PDFBoolean ret = _ht[key] as PDFBoolean;
            if (ret != null) return ret.Value;
            return def;
        }

		/// <summary>
		/// Gets the PDFDictionary value for the given key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="def">The default value to be returned.</param>
		/// <returns>The PDFDictionary value</returns>
		public PDFDictionary GetDictionary(string key, PDFDictionary def)
		{
            PDFDictionary a = _ht[key] as PDFDictionary;
			if(a != null)
				return a;
            // A cos object yields its inner dictionary, so edits to the result change that cos
            // object.
            PDFCosObject b= _ht[key] as PDFCosObject;
			if(b!=null)
				return b.Dictionary;
			return def;
		}

		/// <summary>
		/// Gets the item as long as it is a PDFCosObject.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="def"></param>
		/// <returns></returns>
		internal PDFCosObject GetStream(string key, PDFCosObject def)
		{
			PDFCosObject _cosObj = _ht[key] as PDFCosObject;
			if(_cosObj != null)
				return _cosObj;
			return def;
		}

		/// <summary>
		/// Adds a new item to the dictionary overwriting the item if it exists
		/// </summary>
		/// <param name="key"></param>
		/// <param name="pdfObject"></param>
		internal void SetObject(string key, PDFObject pdfObject)
		{
			// Stores null as a value, unlike the indexer setter, which removes the key.
			_ht[key] = pdfObject;
		}

        /// <summary>
        /// Sets the double item in the dictionary. It pulls the value, converts to a PDFNumber,
        /// and sets it.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetNumber(string key, double value)
        {
            // An existing PDFNumber is updated in place, so every holder of that instance sees the
            // new value; another type is replaced.
            PDFNumber n = _ht[key] as PDFNumber;
            if (n == null)
            {
                n = new PDFNumber();
                _ht[key] = n;
            }
            n.Value = value;
        }

        /// <summary>
        /// Sets the single item in the dictionary. It pulls the value, converts to a PDFNumber,
        /// and sets it.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetFloat(string key, double value)
        {
            // Stores the full double; no float rounding happens here, unlike GetFloat.
            PDFNumber n = _ht[key] as PDFNumber;
            if (n == null)
            {
                n = new PDFNumber();
                _ht[key] = n;
            }
            n.Value = value;
        }
        public void SetInt(string key, int value)
        {
            PDFNumber n = _ht[key] as PDFNumber;
            if (n == null)
            {
                n = new PDFNumber();
                _ht[key] = n;
            }
            n.Value = (double)value;
        }

        /// <summary>
        /// Sets the string item in the dictionary. It converts to a PDFName,
        /// and sets it. (routine since string go to a name usually)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetName(string key, string value)
        {
            // Stores a PDFName, not a PDFString; an existing PDFName is renamed in place.
            PDFName n = _ht[key] as PDFName;
            if (n == null)
            {
                n = new PDFName();
                _ht[key] = n;
            }
            n.Name = value;
        }

        /// <summary>
        /// Sets the string item as a pdfobject
        /// </summary>
        public void SetNameText(string key, string value)
        {
            // Behaves exactly like SetName.
            PDFName n = _ht[key] as PDFName;
            if (n == null)
            {
                n = new PDFName();
                _ht[key] = n;
            }
            n.Name = value;
        }

        /// <summary>
        /// Sets the bool item in the dictionary. It pulls the value, converts to a PDFBoolean,
        /// and sets it.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetBoolean(string key, bool value)
        {
            PDFBoolean n = _ht[key] as PDFBoolean;
            if (n == null)
            {
                n = new PDFBoolean();
                _ht[key] = n;
            }
            n.Value = value;
        }

		public void SetDictionary(string key, PDFDictionary value)
		{
			// Stores the instance itself without copying.
			_ht[key] = value;
		}
		public void SetStream(string key, PDFCosObject value)
		{
			_ht[key] = value;
		}

        /// <summary>
        /// Sets the array item in the dictionary. Simplifies setting the box values.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetNumbers(string key, double[] value)
        {
            // An existing array is emptied and refilled in place, so other holders see the new
            // numbers; value must not be null.
            PDFArray a = _ht[key] as PDFArray;
            if (a == null)
            {
                a = new PDFArray();
                _ht[key] = a;
            }
            else 
                a.Release();

            for (int ix = 0; ix < value.Length; ix++)
            {
                PDFNumber n = new PDFNumber(value[ix]);
                a.Add(n);
            }
        }

        internal void Remove(string key)
        {
            // A missing key is ignored.
            if (_ht.ContainsKey(key))
                _ht.Remove(key);
        }
        #endregion
    }
}
