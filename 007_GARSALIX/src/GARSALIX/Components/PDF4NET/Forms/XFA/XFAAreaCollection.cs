using System;
using System.Collections;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Implements a indexable collection of XFA areas. The collection supports enumaration also.
    /// </summary>
    public class XFAAreaCollection: IEnumerator, IEnumerable
    {
	    int index;
	    ArrayList list;

        #region Construction

        internal  XFAAreaCollection()
        {
            list = new ArrayList();
            // -1 places the cursor before the first item, as IEnumerator requires.
            index = -1;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of areas in this collection.
        /// </summary>
        public int Count { get { return list.Count; } }
        /// <summary>
        /// Gets an area located at the specified index.
        /// </summary>
        /// <param name="index">The index of the area in the collection.</param>
        /// <returns>The area located at the specified index.</returns>
        /// <exception cref="ArgumentOutOfRangeException">The index is less than 0 or is greater 
        /// than the total number of items in the collection.</exception>
        public XFAArea this[int index]
        {
            get
            {
                if (index < 0 || index >= list.Count)
                    throw new ArgumentOutOfRangeException("index", index, "The area index is out of range.");
                return (XFAArea)list[index];
            }
        }

        /// <summary>
        /// Get an area based on the value of the Name property.
        /// </summary>
        /// <param name="name">The value of the Name property.</param>
        /// <returns>The area if the name match or null if the value does not match any area in this collection.</returns>
        public XFAArea this[string name]
        {
            get
            {
                // Returns the first match by ordinal comparison; duplicate names after it cannot
                // be reached through this indexer.
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Name == name)
                    {
                        return this[i];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the current area in the collection for the enumeration process.
        /// </summary>
        public Object Current
        {
            // Only valid after MoveNext returns true; at -1 the ArrayList throws.
            get { return list[index]; }
        }

        #endregion

        /// <summary>
        /// Advances the enumerator to the next area in the collection.
        /// </summary>
        /// <returns><c>true</c> if the enumerator is successfully advanced
	    /// to the next area and <c>false</c> it if has passed the end of the collection.</returns>
        public bool MoveNext()
        {
            index++;
            // On reaching the end the cursor is reset, so the next MoveNext loop starts again from the
            // beginning.
            if (index >= list.Count)
            {
                Reset();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the enumerator to the beginning of the collection.
        /// </summary>
        public void Reset()
        {
            index = -1;
        }

        /// <summary>
        /// Returns a new enumerator over the areas, independent of this instance's cursor.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        internal void Add(XFAArea area) { Insert((list).Count, area); }

        internal void Insert(int index, XFAArea area)
        {
            (list).Insert(index, area);
        }

        internal void RemoveAt(int index)
        {
            (list).RemoveAt(index);
        }

        internal void Remove(XFAArea area)
        {
            (list).Remove(area);
        }

        /// <summary>
        /// Removes the items but does not reset the enumeration cursor.
        /// </summary>
        internal void Clear()
        {
            (list).Clear();
        }

        internal Int32 IndexOf(XFAArea area) { return (list).IndexOf(area); }
    }
}
