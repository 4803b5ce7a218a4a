/*
 * Keeps the document's named JavaScript actions as a list backed by a flat array of name/action
 * pairs. The constructor reads the catalog's /Names /JavaScript name tree and collapses it in
 * place into one node whose /Names is that same array. It then wraps each action. The insert, set,
 * remove and clear overrides edit the list and the array together, so item n sits at slots 2n and
 * 2n+1. When the tree existed, these changes appear in the catalog, because the array is the
 * tree's /Names value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    public class PDFJavaScriptCollection : PDFCollection<PDFJavaScript, PDFDocument>
    {
        /// <summary>
        /// Pairs of name string and action object: item n has its name at slot 2n and its action at
        /// slot 2n+1.
        /// </summary>
        private PDFArray _javaScriptArray;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFJavaScriptCollection"/> class.
        /// </summary>
        /// <param name="catalogObject">The document catalog object.</param>
        internal PDFJavaScriptCollection(PDFCosObject catalogObject)
            : base(null)
        {
            // The collection is built from the catalog object alone, and base(null) passes no
            // parent document.
            PDFDictionary namesDictionary = catalogObject.Dictionary.GetDictionary("/Names", null);

            if (namesDictionary != null)
            {
                PDFDictionary fileEmbeddingsDictionary = namesDictionary.GetDictionary("/JavaScript", null);
                if (fileEmbeddingsDictionary != null)
                    _javaScriptArray = flatten(fileEmbeddingsDictionary);
            }
            // With no /Names or no /JavaScript entry, the array is new and is not attached to the
            // catalog.
            if (_javaScriptArray == null)
                _javaScriptArray = new PDFArray();

            for (int i = 0; i < _javaScriptArray.Length; i += 2)
            {
                PDFCosObject scriptObj = _javaScriptArray.GetCosObject(i + 1);
                // The wrapper builds its own action object and takes over only the /JS value,
                // while the array slot keeps the loaded action object.
                PDFJavaScript script = new PDFJavaScript(scriptObj); 

                PDFString name = _javaScriptArray[i] as PDFString;
                // Empty names are skipped because the Name setter throws on an empty string, so
                // such items keep a null Name.
                if (name != null && name.Value != "")
                    script.Name = name.Value;
                // This calls base.InsertItem rather than the override, so the loaded pairs are not
                // added to the array again.
                base.InsertItem(i / 2, script);
            }
        }


        #endregion
        #region Internal properties

        internal PDFArray JavaScriptArray
        {
            get { return _javaScriptArray; }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Besides returning the flat pairs, this rewrites the root so its /Names becomes the
        /// returned array, which makes the collection's array the tree's storage.
        /// </summary>
        private PDFArray flatten(PDFDictionary javaScriptDictionary)
        {
            PDFArray flattenedProperties = new PDFArray();
            flatten(flattenedProperties, javaScriptDictionary);
            javaScriptDictionary["/Names"] = flattenedProperties;
            // The child nodes are already in the flat list, so the root keeps none of them.
            javaScriptDictionary.RemoveItem("/Kids");
            return flattenedProperties;
        }

        private void flatten(PDFArray jsArray, PDFDictionary javaScriptDictionary)
        {
            flatten(jsArray, javaScriptDictionary, new List<PDFDictionary>());
        }

        /// <summary>
        /// References already walked are skipped, so a /Kids loop cannot recurse forever.
        /// </summary>
        private void flatten(PDFArray jsArray, PDFDictionary javaScriptDictionary, List<PDFDictionary> visited)
        {
            if (visited.Exists(d => object.ReferenceEquals(d, javaScriptDictionary)))
                return;
            visited.Add(javaScriptDictionary);
            PDFArray namesArray = javaScriptDictionary.GetArray("/Names", null);
            if (namesArray != null)
            {
                // Pairs are counted by integer division, so a trailing key without a value is
                // ignored: 5 entries give 2 pairs.
                int length = namesArray.Length / 2;
                for (int i = 0; i < length; i++)
                {
                    string name = namesArray.GetString(2 * i);
                    PDFCosObject js = namesArray.GetCosObject(2 * i + 1);
                    PDFDictionary jsDictionary = null;
                    // A direct dictionary value is wrapped in a new PDFCosObject. A value that is
                    // neither is dropped together with its name, which keeps the output
                    // even-length.
                    if (js == null)
                    {
                        jsDictionary = namesArray.GetDictionary(2 * i + 1);
                        if (jsDictionary != null)
                        {
                            js = new PDFCosObject(jsDictionary);
                        }

                    }
                    if (js != null)
                    {
                        jsArray.Add(new PDFString(name));
                        jsArray.Add(js);
                    }
                }
            }
            // Kids are walked depth first, after the node's own pairs.
            PDFArray kidsArray = javaScriptDictionary.GetArray("/Kids", null);
            if (kidsArray != null)
            {
                for (int i = 0; i < kidsArray.Length; i++)
                {
                    PDFDictionary kid = kidsArray.GetDictionary(i);
                    if (kid != null)
                        flatten(jsArray, kid, visited);
                }
            }
        }
        #endregion
        #region Overrides

        protected override void InsertItem(int index, PDFJavaScript newItem)
        {
            // A script already in the list is ignored.
            if (IndexOf(newItem) == -1)
            {
                base.InsertItem(index, newItem);
                // The item's Name becomes its key. Without a name, a key is built from the clock
                // ticks and the Count after insertion: Ticks 500 with 2 items gives "5002".
                if (string.IsNullOrEmpty(newItem.Name))
                    _javaScriptArray.Insert(index * 2, new PDFString(DateTime.Now.Ticks.ToString() + Count.ToString()));
                else
                        _javaScriptArray.Insert(index * 2, new PDFString(newItem.Name));
                _javaScriptArray.Insert(index * 2 + 1, newItem.JavaScriptObject);
            }
        }

        protected override void SetItem(int index, PDFJavaScript newItem)
        {
            PDFJavaScript oldItem = Items[index];
            base.SetItem(index, newItem);            
            // Only the action slot is replaced, so the old name at 2n stays the key for the new
            // item.
            _javaScriptArray[index * 2 + 1] = newItem.JavaScriptObject;            
        }

        protected override void RemoveItem(int index)
        {
            PDFJavaScript removedItem = Items[index];
            base.RemoveItem(index);
            // Slot 2n+1 is removed before slot 2n, so the first removal does not shift the second
            // target onto the next pair's name.
            _javaScriptArray.RemoveAt(index * 2 + 1);
            _javaScriptArray.RemoveAt(index * 2);            
        }

        protected override void ClearItems()
        {
            // Clearing in place also empties the catalog's /Names array when the collection was
            // loaded from a tree.
            _javaScriptArray.Clear();
            base.ClearItems();
        }
        #endregion

        public void Add(string javaScript)
        {
            // Creates an unnamed script from the text, applying the encoding and compression rules
            // of the Script setter, and adds it like any other item.
            PDFJavaScript script = new PDFJavaScript();
            script.Script = javaScript;
            base.Add(script);
        }
    }
}
