/*
 * Implements a PDF array over a PDFObjectList, with range-checked access, typed getters and a
 * modified flag. Every mutator sets the flag. Modified also reports true when a directly held
 * dictionary or array is modified, and SetModified pushes a value down the same tree. SaveObject
 * and ToString write indirect objects as references rather than inline. Clone and GetSelf build
 * new arrays item by item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDF4NET.Security;
using System.Globalization;
using BitSequences;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
	/// <summary>
	/// Represents an array PDF object.
	/// </summary>
	public class PDFArray : PDFObject
	{
		/// <summary>
		/// Uses the given list itself as storage and starts modified. The public constructor chains
		/// here, so every new array starts modified.
		/// </summary>
		internal PDFArray(PDFObjectList items)
		{
			if (items == null)
			{
				throw new InvalidPDFValueException("Items cannot be null");
			}

			_items = items;
			_modified = true;
		}

		bool _modified = false;
		PDFObjectList _items;

		/// <summary>
		/// Checks its own flag first, then each direct dictionary and array item, which in turn
		/// check their own children. A change at any depth of nested dictionaries and arrays
		/// therefore shows here.
		/// </summary>
		internal bool Modified
		{
			get
			{
				if (_modified)
					return _modified;

				for (int i = 0; i < _items.Count; i++)
				{
					PDFDictionary dict = _items[i] as PDFDictionary;
					if (dict != null)
					{
						if (dict.Modified)
						{
							return dict.Modified;
						}
					}
					else
					{
						PDFArray array = _items[i] as PDFArray;
						if (array != null)
						{
							if (array.Modified)
								return array.Modified;
						}
					}
				}
				return false;
			}

			// Sets only this array's flag. Example: setting false while a nested dictionary is
			// modified still reads true; SetModified clears the whole tree.
			set
			{
				_modified = value;
			}
		}
		internal void SetModified(bool modified)
		{

			_modified = modified;
			for (int i = 0; i < _items.Count; i++)
			{
				PDFDictionary dict = _items[i] as PDFDictionary;
				if (dict != null)
				{
					dict.SetModifiedRecursive(modified);
				}
				else
				{
					PDFArray array = _items[i] as PDFArray;
					if (array != null)
					{
						array.SetModified(modified);
					}
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFArray"/> class.
		/// </summary>
		public PDFArray(): this(new PDFObjectList())
		{
		}

		/// <summary>
		/// Null input throws only after the empty array has been built. Each value becomes a
		/// PDFNumber, in order.
		/// </summary>
		internal PDFArray(double[] items) : this()
		{
			if (items == null)
			{
				throw new InvalidPDFValueException("Items cannot be null");
			}

			for (int i = 0; i < items.Length; i++ )
			{
				_items.Add(new PDFNumber(items[i]));
			}
		}

		internal PDFArray(int[] items): this()
		{
			if (items == null)
			{
				throw new InvalidPDFValueException("Items cannot be null");
			}

			for (int i = 0; i < items.Length; i++)
			{
				_items.Add(new PDFNumber(items[i]));
			}
		}

		/// <summary>
		/// Gets a number of items in the array.
		/// </summary>
		public int Length
		{
			get
			{
				return _items.Count;
			}
		}

		/// <summary>
		/// Both accessors reject indexes outside 0 to Length - 1, and replacing an item marks the
		/// array modified.
		/// </summary>
		public PDFObject this[int index]
		{
			get 
			{ 
				if(index<0 || index >= _items.Count)
				{
					throw new ArgumentOutOfRangeException("index");
				}
				return _items[index];
			}
			set
			{
				if (index < 0 || index >= _items.Count)
				{
					throw new ArgumentOutOfRangeException("index");
				}
				_items[index] = value;

				_modified = true;
			}
		}

		public void Add(PDFObject item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item", "item cannot be null.");
			}

			_items.Add(item);
			_modified = true;
		}

		/// <summary>
		/// Insert an item to this array at specified index. 
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">An item to insert into an array.</param>
		public void Insert(int index, PDFObject item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item", "item cannot be null.");
			}
			// The index is not checked here; it goes to the list's Insert as given.
			_items.Insert(index, item);
			_modified = true;
		}

		/// <summary>
		/// Removes all items from the array.
		/// </summary>
		public void Clear()
		{
			// Clear sets the modified flag.
			_items.Clear();
			_modified = true;
		}
			/// <summary>
			/// Removes the array item at specified index.
			/// </summary>
		public void RemoveAt(int index)
		{
			if (index < 0 || index >= _items.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}

			_items.RemoveAt(index);
			_modified = true;
		}

		/// <summary>
		/// Removes specified item from the array.
		/// </summary>
		public void Remove(PDFObject obj)
		{
			// Marks the array modified even when obj is not in it.
			_items.Remove(obj);
			_modified = true;
		}

		/// <summary>
		/// Searches for the specified PDF object and gets the zero-based index of the first occurrence within the entire array.
		/// </summary>
		/// <param name="obj">The PDFObject to locate in the array.</param>
		public int IndexOf(PDFObject obj)
		{
			return _items.IndexOf(obj);
		}

		/// <summary>
		/// Shared range check for the typed getters below.
		/// </summary>
		internal PDFObject GetItem(int index)
		{
			if (index < 0 || index >= _items.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}

			return _items[index];
		}

		/// <summary>
		/// Returns null, not an exception, when the item has another type.
		/// </summary>
		internal PDFArray GetArray(int index)
		{
			return GetItem(index) as PDFArray;
		}

		internal PDFCosObject GetCosObject(int index)
		{
			return GetItem(index) as PDFCosObject;
		}

		/// <summary>
		/// Throws IncompatiblePDFObjectException unless the item is a PDFNumber.
		/// </summary>
		internal double GetDouble(int index)
		{
			PDFNumber number = GetItem(index) as PDFNumber;
			if (number != null)
			{
				return number.Value;
			}
			throw new IncompatiblePDFObjectException("Cannot convert array item to double.");
		}

		internal int GetInt(int index)
		{
			PDFNumber number = GetItem(index) as PDFNumber;
			if (number != null)
			{
				// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
				return (int)number.Value;
			}
			throw new IncompatiblePDFObjectException("Cannot convert array item to integer.");
		}

		internal string GetString(int index)
		{
			PDFObject obj = GetItem(index);
			if (obj != null)
			{
				return obj.ToString();
			}
			// Reached only when a null item was stored, since GetItem throws for bad indexes.
			return null;
		}

		internal bool GetBoolean(int index)
		{
			PDFBoolean booleanValue = GetItem(index) as PDFBoolean;
			if (booleanValue != null)
			{
				return booleanValue.Value;
			}
			throw new IncompatiblePDFObjectException("Cannot convert array item to boolean.");
		}

		/// <summary>
		/// Accepts a direct dictionary or an indirect object's dictionary; any other item gives
		/// null.
		/// </summary>
		internal PDFDictionary GetDictionary(int index)
		{
			PDFDictionary dictionary = GetItem(index) as PDFDictionary;
			if (dictionary != null)
			{
				return dictionary;
			}
			PDFCosObject cosObject = GetItem(index) as PDFCosObject;
			if (cosObject != null)
			{				
				return cosObject.Dictionary;
			}

			return null;
		}


		#region Methods

		/// <summary>
		/// Every item must be a PDFNumber. Any other type makes number null, and the Value read
		/// throws. Values are truncated as in GetInt.
		/// </summary>
		internal int[] ToIntArray()
		{
			int[] intValues = new int[_items.Count];

			for (int i = 0; i < intValues.Length; i++)
			{
				PDFNumber number = _items[i] as PDFNumber;
				intValues[i] = (int)number.Value;
			}

			return intValues;
		}

		internal double[] ToDoubleArray()
		{
			double[] dValues = new double[_items.Count];

			for (int i = 0; i < dValues.Length; i++)
			{
				PDFNumber number = _items[i] as PDFNumber;
				dValues[i] = number.Value;
			}

			return dValues;
		}
		#endregion

		/// <summary>
		/// Each item is followed by a space. Indirect objects are written as references with
		/// generation 0, and other items write themselves. Example: two indirect items with ids 5
		/// and 9 give [5 0 R 9 0 R ].
		/// </summary>
		internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
		{
			WriteValueToStream(saveSession.DestinationStream, "[");

			for (int i = 0; i < _items.Count; i++)
			{
				PDFCosObject co = _items[i] as PDFCosObject;
				if (co != null)
				{
					WriteValueToStream(saveSession.DestinationStream, string.Format(CultureInfo.InvariantCulture, "{0} 0 R ", co.ObjectID));
				}
				else
				{
					_items[i].SaveObject(saveSession, sm, objectId);

					WriteValueToStream(saveSession.DestinationStream, " ");
				}
			}

			WriteValueToStream(saveSession.DestinationStream, "]");
		}

		/// <summary>
		/// Finishes every item, then empties the list, so the array has no items afterwards.
		/// </summary>
		internal override void Finish()
		{
			
			for (int i = 0; i < _items.Count; i++)
			{
				_items[i].Finish();
			}

			_items.Clear();
		}

		internal override PDFObject GetSelf()
		{
			PDFArray copy = new PDFArray();
			for (int i = 0; i < _items.Count; i++)
			{
				copy.Add(_items[i].GetSelf());
			}
			return copy;
		}

		/// <summary>
		/// An array already in countedObjects adds 0, so a shared array counts once. Each item adds
		/// its own count plus one. Example: [true false] gives (4 + 1) + (5 + 1) = 11.
		/// </summary>
		internal override long CountObjects(Dictionary<PDFObject, bool> countedObjects)
		{
			long size = 0;
			if (!countedObjects.ContainsKey(this))
			{
				countedObjects[this] = true;
				for (int i = 0; i < Length; i++)
				{
					size += this[i].CountObjects(countedObjects) + 1;
				}
			}

			return size;
		}

		/// <summary>
		/// Each item is cloned with the same cloningCache passed through, into a new array.
		/// </summary>
		internal override PDFObject Clone(ObjectDictionary cloningCache)
		{
			PDFArray clonedObject = new PDFArray();
			for (int i = 0; i < _items.Count; i++)
			{
				PDFObject item = GetItem(i).Clone(cloningCache);
				clonedObject.Add(item);
			}

			return clonedObject;
		}

		/// <summary>
		/// Requires equal length and a pairwise match in order; each comparison is delegated to
		/// this array's item.
		/// </summary>
		protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
		{
			PDFArray array = objectToMatch as PDFArray;
			if (array == null)
			{
				return false;
			}

			if (array.Length != Length)
			{
				return false;
			}

			for (int i = 0; i < this.Length; i++)
			{
				PDFObject o1 = array.GetItem(i);
				PDFObject o2 = GetItem(i);
				if (!o2.IsLogicalMatch(o1))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Uses the same layout as SaveObject: references as id 0 R, PDFString items in parentheses
		/// and other items through ToString, each followed by a space. Example: [true false ].
		/// ValidationState relies on this text to find /LZWDecode in filter arrays.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[");
			for (int i = 0; i < _items.Count; i++)
			{
				
				PDFCosObject co = _items[i] as PDFCosObject;
				if (co != null)
				{
					sb.AppendFormat(CultureInfo.InvariantCulture, "{0} 0 R ", co.ObjectID);
				}
				else if( _items[i] is PDFString)
				{
					sb.AppendFormat(CultureInfo.InvariantCulture, "({0}) ", _items[i].ToString());
				}
				else
				{
					sb.AppendFormat(CultureInfo.InvariantCulture, "{0} ", _items[i].ToString());
				}
			}
			sb.Append("]");
			return sb.ToString();
		}
	}
}
