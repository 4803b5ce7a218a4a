using System;
using System.Collections;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA page area collection.</summary>
	public class XFAPageAreaCollection:
		System.Collections.IEnumerator,
		System.Collections.IEnumerable
	{
		/// <summary>
		/// GetEnumerator returns the list's own enumerator, so foreach never moves this class's
		/// MoveNext/Current cursor.
		/// </summary>
		private int iEnumeratorPosition;
		private ArrayList pageAreaArray;

		internal XFAPageAreaCollection()
		{
			pageAreaArray = new ArrayList();
			iEnumeratorPosition = -1;
		}

		/// <summary>Gets the page area count.</summary>
		public int Count
		{
			get
			{
				return pageAreaArray.Count;
			}
		}

		/// <summary>Gets a page area by index.</summary>
		public XFAPageArea this[int index]
		{
			get
			{
				if (index < 0 || index >= pageAreaArray.Count)
					throw new ArgumentOutOfRangeException("index", index, "The page area index is out of range.");

				return (XFAPageArea) pageAreaArray[index];
			}
		}

		/// <summary>Gets a page area by name.</summary>
		public XFAPageArea this[string name]
		{
			get
			{
				// Linear search: with duplicate names the first match wins, and null is returned
				// when nothing matches.
				for (int i = 0; i < this.Count; i++)
					if (this[i].Name == name)
						return this[i];
				return null;
			}
		}

		/// <summary>Gets an object for the page area located at the current enumerator position.</summary>
		public System.Object Current
		{
			get
			{
				// Valid only after MoveNext has returned true; at position -1 the list throws
				// ArgumentOutOfRangeException.
				return (System.Object)(pageAreaArray[iEnumeratorPosition]);
			}
		}

		/// <summary>Advances the enumerator to the next element of the page area collection.</summary>
		public bool MoveNext()
		{
			iEnumeratorPosition++;
            // Running past the end resets to -1, so the next MoveNext starts again at the first
            // page area.
            if (iEnumeratorPosition >= pageAreaArray.Count) {
				Reset();
				return false;
			}
			return true;
		}

		/// <summary>Sets the enumerator to its initial position, which is before the first element in the page area collection.</summary>
		public void Reset()
		{
			iEnumeratorPosition = -1;
		}

		/// <summary>Returns an enumerator that can iterate through the page area collection.</summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return pageAreaArray.GetEnumerator();
		}

		//NON GETSET

		internal void Add(XFAPageArea pageArea)
		{
			InsertPageArea(pageAreaArray.Count, pageArea);
		}

		/// <summary>
		/// The index may range from 0 to Count; the ArrayList throws for anything else.
		/// </summary>
		internal void InsertPageArea(int index, XFAPageArea pageArea)
		{
			pageAreaArray.Insert(index, pageArea);
		}

		internal void RemovePageAreaAt(int index)
		{
			pageAreaArray.RemoveAt(index);
		}

		internal void RemovePageArea(XFAPageArea pageArea)
		{
			// Removes only the first occurrence; does nothing if the page area is absent.
			pageAreaArray.Remove(pageArea);
		}

		internal void ClearPageAreas()
		{
			pageAreaArray.Clear();
		}

		internal int IndexOfPageArea(XFAPageArea pageArea)
		{
			return pageAreaArray.IndexOf(pageArea);
		}

	}
}
