using System;
using Annotations;
using App.CharTables;
using Cloning;
using Content;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using GARSALIX.Components.PDF4NET.Security;

    using GARSALIX.Components.PDF4NET.Actions;

    /// <summary>
    /// PDF Dictionary class which represents logical PDF dictionary.
    /// Dictionary keys are always of string type. The keys should be PDF names.
    /// PDF operator name should be preceeded by '/' character.
    /// </summary>
    public class PDFDictionary : PDFObject
    {
        /// <summary>
        /// Private field, indicates whether this dictionary or any
        /// of its nested IPDFObject type collection items have been modified.
        /// </summary>
        bool _modified;

        /// <summary>
        /// Entries are keyed by the byte form of the PDF name, so lookups by string go through the
        /// name-to-bytes conversion in ByteKeyDictionary.
        /// </summary>
        ByteKeyDictionary _itemsDict;

        /// <summary>
        /// This is a default constructor for the <see cref="PDFDictionary"/> class.
        /// </summary>
        public PDFDictionary()
        {
            // The byte array comparer is required; with the default comparer two equal keys held
            // in different arrays would never match.
            _itemsDict = new ByteKeyDictionary(new ByteArrayComparer());
            // A new dictionary starts out modified so that it is written out on the first save.
            _modified = true;
        }

        /// <summary>
        /// Gets/Sets flag that determines whether any member of this collection
        /// has been modified.
        /// </summary>
        internal bool Modified
        {
            get
            {
                // The own flag is checked first, so a dictionary marked as changed answers without
                // walking its children.
                if (_modified)
                    return _modified;
                // Only nested dictionaries and arrays are walked; other values do not count as
                // modified here, and a child reached through a reference object is not followed.
                foreach (KeyValuePair<byte[], PDFObject> keyValuePair in _itemsDict)
                {
                    PDFDictionary dict = keyValuePair.Value as PDFDictionary;
                    if (dict != null)
                    {
                        if (dict.Modified)
                        {
                            return dict.Modified;
                        }
                    }
                    else
                    {
                        PDFArray array = keyValuePair.Value as PDFArray;
                        if (array != null)
                            if (array.Modified)
                                return array.Modified;
                    }
                }
                return false;
            }
            set
            {
                _modified = value;
            }
        }

        internal ByteKeyDictionary Items
        {
            get
            {
                return _itemsDict;
            }
        }

        /// <summary>
        /// This property returns the number of items in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _itemsDict.Count;
            }
        }

        /// <summary>
        /// This property returns an array collection of string type containing the keys.
        /// </summary>
        public string[] Keys
        {
            get
            {
                // The array is sized from Count, so the key set must not change while this getter
                // runs.
                string[] arryStr = new string[this.Count];
                int i = 0;
                foreach (byte[] key in _itemsDict.Keys)
                {
                    arryStr[i] = global::ByteGrids.CharacterMap.TextEncoding.GetString(key);
                    ++i;
                }
                return arryStr;
            }
        }

        /// <summary>
        /// Gets value from dictionary by specific key or sets it.
        /// </summary>
        /// <param name="key">PDF dictionary key to retrieve or set.</param>
        /// <returns>Returns PDF object associated with specified 'key'.</returns>
        public PDFObject this[string key]
        {
            get
            {
                return GetItem(key);
            }
            set
            {
                // Assigning null removes the key instead of storing it, so the dictionary never
                // holds a null value through this indexer.
                if (value == null)
                    RemoveItem(key);
                else
                    SetItem(key, value);
            }
        }

        /// <summary>
        /// Returns the text representation of the dictionary.
        /// </summary>
        /// <returns>Dictionary string</returns>
        public override string ToString()
        {
            StringBuilder strDict = new StringBuilder();
            strDict.Append("<<\n");
            foreach (KeyValuePair<byte[], PDFObject> obj in _itemsDict)
            {
                // Reference objects are printed as "id 0 R" rather than by their content, so an
                // object graph with cycles can still be printed.
                PDFCosObject objReference = obj.Value as PDFCosObject;
                if (objReference != null)
                {
                    strDict.AppendFormat(
                        CultureInfo.InvariantCulture,
                        "{0} {1} 0 R\n",
                        global::ByteGrids.CharacterMap.TextEncoding.GetString(obj.Key),
                        objReference.ObjectID);
                }
                else
                {
                    strDict.AppendFormat(
                        CultureInfo.InvariantCulture,
                        "{0} {1}\n",
                        global::ByteGrids.CharacterMap.TextEncoding.GetString(obj.Key),
                        obj.Value.ToString());
                }
            }
            strDict.Append(">>");
            return strDict.ToString();
        }

        /// <summary>
        /// Sets Modify property for all of the nested dictionaries and collections and
        /// then the Modify property of this dictionary.
        /// </summary>
        internal void SetModifiedRecursive(bool modified)
        {
            // This flag is set before the children are walked; the children then get the same
            // value, including arrays through their own setter.
            this._modified = modified;
            foreach (KeyValuePair<byte[], PDFObject> obj in _itemsDict)
            {
                PDFDictionary dict = obj.Value as PDFDictionary;
                if (dict != null)
                    dict.SetModifiedRecursive(modified);
                else
                {
                    PDFArray array = obj.Value as PDFArray;
                    if (array != null)
                        array.SetModified(modified);
                }
            }
        }

        /// <summary>
        /// Every value is duplicated and none is shared; a missing value would throw here, since
        /// this[key] is dereferenced directly.
        /// </summary>
        internal override PDFObject GetSelf()
        {
            PDFDictionary clonedDict = new PDFDictionary();
            string[] keys = this.Keys;
            foreach (string key in keys)
                clonedDict.SetItem(key, this[key].GetSelf());
            return clonedDict;
        }

        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            PDFDictionary clonedDict = new PDFDictionary();
            string[] keys = this.Keys;
            foreach (string key in keys)
            {
                PDFObject obj = GetItem(key);
                clonedDict.SetItem(key, obj.Clone(cloningCache));
            }
            return clonedDict;
        }

        /// <summary>
        /// Keys found in noCloneKeys are copied by reference, not cloned, and the same exclusion
        /// list is passed down to nested dictionaries and reference objects.
        /// </summary>
        internal PDFDictionary CloneExcluding(ObjectDictionary cloningCache, string[] noCloneKeys)
        {
            PDFDictionary clonedDict = new PDFDictionary();
            string[] keys = this.Keys;
            foreach (string key in keys)
            {
                PDFObject obj = GetItem(key);
                if (System.Array.IndexOf(noCloneKeys, key) == -1)
                {
                    PDFDictionary dict = obj as PDFDictionary;
                    if (dict != null)
                        clonedDict.SetItem(key, dict.CloneExcluding(cloningCache, noCloneKeys));
                    else
                    {
                        PDFCosObject cosObj = obj as PDFCosObject;
                        if (cosObj != null)
                            clonedDict.SetItem(key, cosObj.CloneExcludingKeys(cloningCache, noCloneKeys));
                        else
                            clonedDict.SetItem(key, obj.Clone(cloningCache));
                    }
                }
                else
                    clonedDict[key] = obj;
            }
            return clonedDict;
        }

        /// <summary>
        /// Checks the if this instance is a logical match of specified object.
        /// </summary>
        /// <param name="objectToMatch">The object to match.</param>
        /// <returns>Returns true if this instance is a logical match of specified object,
        /// false otherwise.</returns>
        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            PDFDictionary dictToMatch = objectToMatch as PDFDictionary;
            if (dictToMatch == null)
                return false;
            // Equal counts plus every key of this instance being present in the other means both
            // hold the same key set.
            if (dictToMatch.Count != this.Count)
                return false;
            string[] keys = this.Keys;
            foreach (string key in keys)
            {
                PDFObject objToMatch = dictToMatch.GetItem(key);
                if (objToMatch == null)
                    return false;
                PDFObject obj = this.GetItem(key);
                if (!obj.IsLogicalMatch(objToMatch))
                    return false;
            }
            return true;
        }

        #region Internal functions =====================================
        /// <summary>
        /// The function returns the length of the buffer required to output the PDF dictionary
        /// </summary>
        /// <param name="countedObjects">Collection of objects which were already counted.</param>
        /// <returns>The function returns the length of the buffer required to output the PDF dictionary</returns>
        internal override long CountObjects(
            Dictionary<PDFObject, bool> countedObjects)
        {
            long length = 0;
            // Each object is counted only once, which stops endless recursion through shared or
            // cyclic objects.
            if (!countedObjects.ContainsKey(this))
            {
                countedObjects[this] = true;
                string[] keyNames = this.Keys;
                foreach (string key in keyNames)
                    length += (key.Length + 1 + this[key].CountObjects(countedObjects) + 1);
            }
            return length;
        }

        internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
        {
            WriteValueToStream(saveSession.DestinationStream, "<<\n");
            foreach (KeyValuePair<byte[], PDFObject> obj in _itemsDict)
            {
                PDFCosObject objReference = obj.Value as PDFCosObject;
                if (objReference != null)
                {
                    // The raw key bytes are written as they are, so the key's byte form must
                    // already be valid PDF name text.
                    saveSession.DestinationStream.Write(obj.Key, 0, obj.Key.Length);
                    WriteValueToStream(
                        saveSession.DestinationStream,
                        string.Format(
                                        CultureInfo.InvariantCulture,
                                        " {0} 0 R\n",
                                        objReference.ObjectID));
                }
                else
                {
                    saveSession.DestinationStream.Write(obj.Key, 0, obj.Key.Length);
                    saveSession.DestinationStream.WriteByte((byte)' ');
                    // The containing object id is passed down so that strings inside can be
                    // encrypted with the key of that object.
                    obj.Value.SaveObject(saveSession, sm, objectId);
                    WriteValueToStream(saveSession.DestinationStream, "\n");
                }
            }
            WriteValueToStream(saveSession.DestinationStream, ">>");
        }

        #region Private functions =======================================
        /// <summary>
        /// The function validates the specified dictionary key. 
        /// Throws InvalidPDFValueException exception if key is invalid.
        /// </summary>
        /// <param name="key">Dictionary key to validate.</param>
        private void ValidateKey(string key)
        {
            if (key == null || key.Length == 0)
                throw new InvalidPDFValueException("Dictionary key cannot be null or empty.");
            // A lone "/" is rejected, so every key has at least one character after the slash.
            if (!key.StartsWith("/") || key.Length == 1)
                throw new InvalidPDFValueException("Dictionary key must start with /.");
        }
        #endregion
        #endregion

        /// <summary>
        /// The values are released before the entries are cleared; the dictionary is left empty.
        /// </summary>
        internal override void Finish()
        {
            foreach (KeyValuePair<byte[], PDFObject> obj in _itemsDict)
                obj.Value.Finish();
            _itemsDict.Clear();
        }

        #region Dictionary specific helpers framework
        internal byte[] GetBinary(string key, byte[] defaultValue)
        {
            PDFString objString = GetItem(key) as PDFString;
            if (objString != null)
                return objString.BinaryValue;
            return defaultValue;
        }

        /// <summary>
        /// Gets a dictionary element value by its name
        /// </summary>
        /// <param name="key">The element's name</param>
        /// <returns>PDF object value <see cref="PDFObject" />.</returns>
        internal PDFObject GetItem(string key)
        {
            // This returns null for a missing key instead of throwing.
            return _itemsDict[key];
        }

        /// <summary>
        /// Gets a PDF array dictionary element value by its name
        /// </summary>
        /// <param name="key">The element's name</param>
        /// <param name="defaultValue">The value to return if the requested element doesn't exist</param>
        /// <returns>PDF array value <see cref="PDFArray" />.</returns>
        internal PDFArray GetArray(string key, PDFArray defaultValue)
        {
            PDFArray objArray = GetItem(key) as PDFArray;
            if (objArray != null)
                return objArray;
            return defaultValue;
        }

        internal PDFCosObject GetCosObject(string key, PDFCosObject defaultValue)
        {
            PDFCosObject objCosObject = GetItem(key) as PDFCosObject;
            if (objCosObject != null)
                return objCosObject;
            return defaultValue;
        }

        /// <summary>
        /// Gets a number dictionary element value by its name
        /// </summary>
        /// <param name="key">The element's name</param>
        /// <param name="defaultValue">The value to return if the requested element doesn't exist</param>
        /// <returns>PDF number value.</returns>
        internal double GetDouble(string key, double defaultValue)
        {
            PDFNumber objNumber = GetItem(key) as PDFNumber;
            if (objNumber != null)
                return objNumber.Value;
            return defaultValue;
        }

        internal int GetInt(string key, int defaultValue)
        {
            PDFNumber objNumber = GetItem(key) as PDFNumber;
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            if (objNumber != null)
                return (int)objNumber.Value;
            return defaultValue;
        }

        /// <summary>
        /// Gets a name or string dictionary element value by its name
        /// </summary>
        /// <param name="key">The element's name</param>
        /// <param name="defaultValue">The value to return if the requested element doesn't exist</param>
        /// <returns>PDF string value</returns>
        internal string GetText(string key, string defaultValue)
        {
            PDFObject obj = GetItem(key);
            // Any object type is turned into text, so a number comes back as its formatted text
            // and a name comes back with its slash.
            if (obj != null)
                return obj.ToString();
            return defaultValue;
        }

        /// <summary>
        /// Gets a bool dictionary element value by its name
        /// </summary>
        /// <param name="key">The element's name</param>
        /// <param name="defaultValue">The value to return if the requested element doesn't exist</param>
        /// <returns>PDF bool value</returns>
        internal bool GetBoolean(string key, bool defaultValue)
        {
            PDFBoolean boolObj = GetItem(key) as PDFBoolean;
            if (boolObj != null)
            {
                return boolObj.Value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets a PDF dictionary or PDF CosObject dictionary element value by its name
        /// </summary>
        /// <param name="key">The element's name</param>
        /// <param name="defaultValue">The value to return if the requested element doesn't exist</param>
        /// <returns>PDF dictionary value</returns>
        internal PDFDictionary GetDictionary(string key, PDFDictionary defaultValue)
        {
            PDFDictionary dictValue = GetItem(key) as PDFDictionary;
            if (dictValue != null)
                return dictValue;
            // A reference object is unwrapped to its dictionary, so callers get the referenced
            // dictionary directly.
            PDFCosObject cosObject = GetItem(key) as PDFCosObject;
            if (cosObject != null)
                return cosObject.Dictionary;

            return defaultValue;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and PDF object.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="obj">PDF object to set.</param>
        internal void SetItem(string key, PDFObject obj)
        {
            ValidateKey(key);
            _itemsDict[key] = obj;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and double value.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF number element (double value) to set.</param>
        internal void SetNumber(string key, double value)
        {
            ValidateKey(key);
            // An existing number is updated in place, so anyone holding that object sees the new
            // value; any other type under the key is replaced.
            PDFNumber number = GetItem(key) as PDFNumber;
            if (number == null)
            {
                number = new PDFNumber();
                _itemsDict[key] = number;
            }
            number.Value = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and integer value.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF number element (integer value) to set.</param>
        internal void SetInteger(string key, int value)
        {
            ValidateKey(key);
            PDFNumber number = GetItem(key) as PDFNumber;
            if (number == null)
            {
                number = new PDFNumber();
                _itemsDict[key] = number;
            }
            number.Value = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and PDF string
        /// which represents PDF name type.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF string,PDF name, "/S", for example, to set.</param>
        internal void SetName(string key, string value)
        {
            ValidateKey(key);
            PDFName name = GetItem(key) as PDFName;
            if (name == null)
            {
                name = new PDFName();
                _itemsDict[key] = name;
            }
            name.Value = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and DateTime value.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF date element (DateTime value) to set.</param>
        internal void SetDate(string key, DateTime value)
        {
            // Dates are stored as PDF date text in a string object.
            SetText(key, global::StreamFilters.DateFormatter.FormatDate(value));
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and string value.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF string, to set.</param>
        internal void SetText(string key, string value)
        {
            ValidateKey(key);
            if (value == null)
                throw new InvalidPDFValueException("value cannot be null.");
            PDFString strObj = GetItem(key) as PDFString;
            if (strObj == null)
            {
                strObj = new PDFString();
                _itemsDict[key] = strObj;
            }
            strObj.Value = value;
            // The binary form is cleared explicitly so the new text is what gets written out,
            // since writing prefers binary data.
            strObj.BinaryValue = null;
            this._modified = true;
        }

        internal void SetBinary(string key, byte[] value)
        {
            ValidateKey(key);
            if (value == null)
                throw new InvalidPDFValueException("value cannot be null.");
            PDFString strObj = GetItem(key) as PDFString;
            if (strObj == null)
            {
                strObj = new PDFString();
                _itemsDict[key] = strObj;
            }
            // Only the binary form is set; text that is already stored stays, but writing uses the
            // binary data.
            strObj.BinaryValue = value;
            this._modified = true;
        }

        internal void SetTextObject(string key, string value)
        {
            ValidateKey(key);
            PDFTextObject textObj = GetItem(key) as PDFTextObject;
            if (textObj == null)
            {
                textObj = new PDFTextObject();
                _itemsDict[key] = textObj;
            }
            textObj.Value = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and boolean value.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF bool element (bool value) to set.</param>
        internal void SetBoolean(string key, bool value)
        {
            ValidateKey(key);
            PDFBoolean boolObj = GetItem(key) as PDFBoolean;
            if (boolObj == null)
            {
                boolObj = new PDFBoolean();
                _itemsDict[key] = boolObj;
            }
            boolObj.Value = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and specified PDF array.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF array element (array of PDF objects) to set.</param>
        internal void SetArray(string key, PDFArray value)
        {
            ValidateKey(key);
            if (value == null)
                throw new InvalidPDFValueException("value cannot be null.");
            _itemsDict[key] = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and specified PDF dictionary.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF dictionary element to set.</param>
        internal void SetDictionary(string key, PDFDictionary value)
        {
            ValidateKey(key);
            if (value == null)
                throw new InvalidPDFValueException("value cannot be null.");
            _itemsDict[key] = value;
            this._modified = true;
        }

        /// <summary>
        /// Sets the value of the PDF dictionary object by its key and specified PDF cos object.
        /// </summary>
        /// <param name="key">PDF dictionary object element (PDF name).</param>
        /// <param name="value">PDF cos object element to set.</param>
        internal void SetCosObject(string key, PDFCosObject value)
        {
            ValidateKey(key);
            if (value == null)
                throw new InvalidPDFValueException("value cannot be null.");
            _itemsDict[key] = value;
            this._modified = true;
        }

        /// <summary>
        /// Removes a PDFobject from the dictionary by item key
        /// </summary>
        /// <param name="key">The element's identifier (key)</param>
        internal void RemoveItem(string key)
        {
            ValidateKey(key);
            byte[] bytesKey = global::ByteGrids.CharacterMap.TextEncoding.GetBytes(key);
            if (_itemsDict.ContainsKey(bytesKey))
            {
                _itemsDict.Remove(bytesKey);
                this._modified = true;
            }
        }

        /// <summary>
        /// Removes all existing dictionary entries.
        /// </summary>
        internal void Clear()
        {
            // Unlike RemoveItem, this does not set the modified flag.
            this._itemsDict.Clear();
        }
        #endregion
    }
}
