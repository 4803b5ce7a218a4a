/*
 * Stores an ordered list of PDFObject items behind a bounds-checked indexer, Add, RemoveAt and
 * IndexOf. Helper methods turn all-number arrays into int, float-rounded or double arrays, or turn
 * four numbers into a normalised PdfRectangle. Clone copies each item with a shared object cache,
 * and CloneWithReferences passes its flag down to every item. Serialization writes Count and then
 * each item under its decimal index, which the deserializing constructor reads back in the same
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using App.Util;
using ColorSpaces;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents an array in a PDF.
	/// </summary>
	[Serializable]
	internal class PDFArray : PdfObjectBase, ISerializable
	{
		List<PDFObject> _items;
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal PDFArray()
		{
			_items = new List<PDFObject>();
		}

		/// <summary>
		/// The list is stored as given, so the caller and this array share it.
		/// </summary>
		internal PDFArray(List<PDFObject> Items)
		{
			_items = Items;
		}
		/// <summary>
		/// Wraps each double in a PDFNumber, keeping the order; {0, 0, 612, 792} becomes four
		/// numbers.
		/// </summary>
		internal PDFArray(double[] Items) : this()
		{
			for (int ii = 0; ii < Items.Length; ii++)
				_items.Add(new PDFNumber(Items[ii]));
		}
		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFArray(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			_items=new List<PDFObject>();
			int count=info.GetInt32("Count");
			for(int ii=0;ii<count;ii++)
			{
				PDFObject o=(PDFObject)info.GetValue(ii.ToString(),typeof(PDFObject));
				_items.Add(o);
			}

		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the count.
		/// </summary>
		public int Count
		{
			get {return _items.Count; }
		}

		/// <summary>
		/// Gets the PDFObject from the array located at index.
		/// </summary>
		/// <param name="index">An integer index into the array.</param>
		public PDFObject this[int index]
		{
			get
			{
				if(index < 0 || index >= _items.Count)
					throw new ArgumentOutOfRangeException("index");
				return _items[index];
			}
			set
			{
				if(index < 0 || index >= _items.Count)
					throw new ArgumentOutOfRangeException("index");
				_items[index] = value;
			}
		}

		#endregion

		#region Collection implementation

		public void Add(PDFObject item)
		{			
			// Null is refused here, but the indexer setter has no such check.
			if(item == null)
				throw new ArgumentNullException("item", "item cannot be null.");
			_items.Add(item);
		}

		public void RemoveAt(int index)
		{
			if(index < 0 || index >= _items.Count)
				throw new ArgumentOutOfRangeException("index");
			_items.RemoveAt(index);
		}

		public int IndexOf(PDFObject item)
		{
			return _items.IndexOf(item);
		}

		internal PDFObject GetObject(int index)
		{
			if(index < 0 || index >= _items.Count)
				throw new ArgumentOutOfRangeException("index");
			return _items[index];
		}
		#endregion

		#region Internal object model methods

		internal PDFDictionary GetDictionary(int index)
		{
			// A stream object answers with its Dictionary, any other item type gives null, and a
			// bad index throws.
			PDFDictionary a = this.GetObject(index) as PDFDictionary;
			if(a != null)
				return a;
			PDFCosObject b = this.GetObject(index) as PDFCosObject;
			if(b != null)
				return b.Dictionary;
			return null;
		}

		/// <summary>
		/// Each item must be a PDFNumber. The cast truncates toward zero, so 2.7 gives 2 and -2.7
		/// gives -2.
		/// </summary>
		public int[] ToIntArray()
		{
			int[] a = new int[_items.Count];
			for(int i = 0 ;i < a.Length; i++)
			{
				PDFNumber b = this._items[i] as PDFNumber;
				a[i] = (int)b.Value;
			}
			return a;
		}

		/// <summary>
		/// Items that are not numbers stay 0. Values pass through float, so 0.1 comes back as about
		/// 0.100000001.
		/// </summary>
		public double[] ToFloatArray()
		{
			double[] a = new double[_items.Count];
			for(int i = 0 ;i < a.Length; i++)
			{
				PDFNumber b = this._items[i] as PDFNumber;
				if(b != null)
					a[i] = (float)b.Value;
			}
			return a;
		}
		
		/// <summary>
		/// Keeps full double precision but, like ToIntArray, needs every item to be a PDFNumber.
		/// </summary>
		public double[] ToDoubleArray()
		{
			double[] result = new double[_items.Count];
			for(int i = 0 ;i < result.Length; i++)
			{
				PDFNumber c = this._items[i] as PDFNumber;
				result[i]= c.Value;
			}
			return result;
		}
		#endregion

		#region Basic object overrides

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();

			builder.Append("[");
			for(int ii = 0; ii < _items.Count; ii++)
			{
				// Stream objects print as their Offset followed by "0 R"; other items use ToString
				// plus a space, so items 1 and 2 give "[1 2 ]".
				PDFCosObject cosObj = _items[ii] as PDFCosObject;
				if(cosObj != null)
					builder.AppendFormat("{0} 0 R ", cosObj.Offset);
				else
					builder.AppendFormat("{0} ",_items[ii].ToString());
			}
			builder.Append("]");
			return builder.ToString();
		}

		#endregion

		#region Internal Helpers

		public PdfRectangle GetRectangle()
		{
			PdfRectangle a = null;
			// Only a four-item array yields a rectangle; otherwise the result is null. Min and max
			// reorder the corners, so [100 200 0 0] gives [0 0 100 200].
			if(this._items.Count == 4)
			{
				double llx = (float)(this._items[0] as PDFNumber).Value;
				double lly = (float)(this._items[1] as PDFNumber).Value;
				double urx = (float)(this._items[2] as PDFNumber).Value;
				double ury = (float)(this._items[3] as PDFNumber).Value;
				a = new PdfRectangle(Math.Min(llx, urx),
					Math.Min(lly, ury),
					Math.Max(llx, urx),
					Math.Max(lly, ury));
			}
			return a;        
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public override void Release()
		{
			// Empties the list without calling Release on the items.
			this._items.Clear();
		}
	
		#endregion

		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			// Passing the same objCache to every item lets a stream object that is reached twice
			// map to one copy.
			PDFArray __dstArray = new PDFArray();
			for(int ii=0;ii<this._items.Count;ii++)
				__dstArray.Add(this[ii].Clone(objCache));
			return __dstArray;
		}

		public override PDFObject CloneWithReferences(bool recursive)
		{
			// With true, stream items become PDFIndirectReference objects built from their
			// numbers; with false, the same instances are kept.
			PDFArray clonedObj = new PDFArray();
			for(int i = 0; i < this._items.Count;i++)
				clonedObj.Add(this[i].CloneWithReferences(recursive));
			return clonedObj;
		}
		#endregion

		#region serialization support
		/// <summary>
		/// Serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Writes Count first and then each item under its index string, the layout the
			// deserializing constructor reads.
			info.AddValue("Count", _items.Count);
			for(int ii=0;ii<_items.Count;ii++)
				info.AddValue(ii.ToString(),(object)_items[ii]);
		}
		#endregion
	}
}
