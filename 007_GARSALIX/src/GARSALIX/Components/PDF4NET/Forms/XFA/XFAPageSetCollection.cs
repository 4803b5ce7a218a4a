using System;
using System.Collections;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA page set collection.</summary>
	public class XFAPageSetCollection:
		System.Collections.IEnumerator,
		System.Collections.IEnumerable
	{
		/// <summary>
		/// Foreach uses the list's enumerator, which is separate from the MoveNext/Current cursor
		/// kept here.
		/// </summary>
		private int iEnumeratorPosition;
		private ArrayList pageSetArray;

		internal XFAPageSetCollection()
		{
			pageSetArray = new ArrayList();
			iEnumeratorPosition = -1;
		}

		/// <summary>Gets the page set count.</summary>
		public int Count
		{
			get
			{
				return pageSetArray.Count;
			}
		}

		/// <summary>Gets a page set by index.</summary>
		public XFAPageSet this[int index]
		{
			get
			{
				if (index < 0 || index >= pageSetArray.Count)
					throw new ArgumentOutOfRangeException("index", index, "The page set index is out of range.");

				return (XFAPageSet) pageSetArray[index];
			}
		}

		/// <summary>Gets a page set by name.</summary>
		public XFAPageSet this[string name]
		{
			get
			{
				// The first page set with a matching name is returned, or null when none matches.
				for (int i = 0; i < Count; i++)
					if (this[i].Name == name)
						return this[i];
				return null;
			}
		}

		/// <summary>Gets an object for the page set located at the current enumerator position.</summary>
		public System.Object Current
		{
			get
			{
				// Requires a preceding MoveNext that returned true; before that the position is -1
				// and the lookup throws.
				return (System.Object)(pageSetArray[iEnumeratorPosition]);
			}
		}

		/// <summary>Advances the enumerator to the next element of the page set collection.</summary>
		public bool MoveNext()
		{
			iEnumeratorPosition++;
            // Past the end the cursor rewinds to -1, so enumeration can start over without calling
            // Reset.
            if (iEnumeratorPosition >= pageSetArray.Count) {
				Reset();
				return false;
			}
			return true;
		}

		/// <summary>Sets the enumerator to its initial position, which is before the first element in the page set collection.</summary>
		public void Reset()
		{
			iEnumeratorPosition = -1;
		}

		/// <summary>Returns an enumerator that can iterate through the page set collection.</summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return pageSetArray.GetEnumerator();
		}
		//NON GETSET

		internal void Add(XFAPageSet pageSet)
		{
			InsertPageSet(pageSetArray.Count, pageSet);
		}

		/// <summary>
		/// Valid indexes run from 0 to Count inclusive.
		/// </summary>
		internal void InsertPageSet(int index, XFAPageSet pageSet)
		{
			pageSetArray.Insert(index, pageSet);
		}

		internal void RemovePageSetAt(int index)
		{
			pageSetArray.RemoveAt(index);
		}

		internal void RemovePageSet(XFAPageSet pageSet)
		{
			// Only the first matching page set is removed; a missing one is ignored.
			pageSetArray.Remove(pageSet);
		}

		internal void ClearPageSets()
		{
			pageSetArray.Clear();
		}

		internal int IndexOfPageSet(XFAPageSet pageSet)
		{
			return pageSetArray.IndexOf(pageSet);
		}
	}
}
