using System;
using System.Collections;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>
	/// The collection also implements IEnumerator with one shared position; GetEnumerator hands out
	/// a separate enumerator, so loops over the collection do not disturb each other.
	/// </summary>
	public class XFASubformCollection:IEnumerator,IEnumerable
	{
		/// <summary>
		/// Cursor for the enumerator: -1 means before the first item, and it returns to -1 after
		/// MoveNext runs past the end.
		/// </summary>
		private int position;
		private ArrayList items;

		#region Constructors

		/// <summary> 
		/// Creates a new instance of the XFASubformCollection class.
		/// </summary> 
		internal XFASubformCollection()
		{
			this.items=new ArrayList();
			this.position=-1;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of subforms in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}


		/// <summary>
		/// Gets the XFASubform object in a collection at a specified index.
		/// </summary>
		public XFASubform this[int index]
		{
			get
			{
				// make sure the index is a valid index value.
				if(index<0||index>=this.items.Count)
					throw new ArgumentOutOfRangeException("index",index,"The subform index is out of range.");

				// The range check above turns a bad index into an ArgumentOutOfRangeException
				// naming the index instead of the ArrayList's own message.
				return (XFASubform)this.items[index];
			}
		}


		/// <summary>
		/// Gets the XFASubform object with a specified name.
		/// </summary>
		public XFASubform this[string name]
		{
			get
			{
				// Linear search with exact, case-sensitive string comparison; the first match wins
				// when names repeat, and null comes back when nothing matches.
				for(int a=0;a<this.Count;a++)
				{
					// compare the names
					if(this[a].Name==name)
						return this[a];
				}

				// return null (nothing found).
				return null;
			}
		}

		#endregion

		#region IEnumerator Members

		/// <summary>
		/// Gets the current element from a collection.
		/// </summary>
		public object Current
		{
			get
			{
				// Valid only after MoveNext has returned true; at position -1 the ArrayList
				// indexer throws.
				return this.items[this.position];
			}
		}


		/// <summary>
		/// Advances the enumerator to the next element in a collection.
		/// </summary>
		/// <returns>true if the enumerator was successfully advanced to the next element, false if the enumerator has reached the end of the collection.</returns>
		public bool MoveNext()
		{
			this.position++;
			
			if(this.position>=this.items.Count)
			{
				// Resetting here lets a later MoveNext loop start from the beginning without calling
				// Reset first.
				Reset();

				return false;
			}

			return true;
		}


		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in a collection.
		/// </summary>
		public void Reset()
		{
			this.position=-1;
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that can iterate through a collection.
		/// </summary>
		/// <returns>An IEnumerator object that can be used to iterate through the collection.</returns>
		public IEnumerator GetEnumerator()
		{
			// Returns a new enumerator over the items, so every caller has its own position.
			return this.items.GetEnumerator();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a XFASubform item to the collection.
		/// </summary>
		internal void Add(XFASubform subform)
		{
			// Appending is an insert at Count, so any rule later added to Insert also applies to
			// Add.
			this.Insert(this.items.Count,subform); //Insert the item at the last position;
		}


		/// <summary>
		/// Inserts a XFASubform item at a specified index.
		/// </summary>
		internal void Insert(int index,XFASubform subform)
		{
			this.items.Insert(index,subform); //Insert the item at the index.
		}


		/// <summary>
		/// Removes the collection item at a specified index.
		/// </summary>
		internal void RemoveAt(int index)
		{
			this.items.RemoveAt(index); // Remove the item at the index.
		}


		/// <summary>
		/// Removes a specific XFASubform item from the collection.
		/// </summary>
		internal void Remove(XFASubform subform)
		{
			this.items.Remove(subform); // Remove the item from the collection.
		}

		
		/// <summary>
		/// Clears the collection.
		/// </summary>
		internal void Clear()
		{
			this.items.Clear();
		}
		

		/// <summary>
		/// Returns an index value of the specified XFASubfom objects.
		/// </summary>
		internal int IndexOf(XFASubform subform)
		{
			return this.items.IndexOf(subform);
		}

		#endregion
	}
}
