using System;
using System.Collections;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA Radion Button field collection.</summary>
	public class XFARadioButtonFieldCollection:
		System.Collections.IEnumerator,
		System.Collections.IEnumerable
	{
		/// <summary>
		/// Foreach walks the items through the list's enumerator, independent of the
		/// MoveNext/Current cursor.
		/// </summary>
		private int iEnumeratorPosition;
		private ArrayList items;
		XFARadioButtonListField parent;

		internal XFARadioButtonFieldCollection(XFARadioButtonListField radioButtonListField)
		{
			iEnumeratorPosition = -1;
			items = new ArrayList();
			parent = radioButtonListField;
		}

		//GETSET PROPERTIES

		/// <summary>Gets the items count.</summary>
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		
		/// <summary>Gets a XFA radio button field by index.</summary>
		public XFARadioButtonField this[int index]
		{
			get
			{
				if (index < 0 || index >= items.Count)
					throw new ArgumentOutOfRangeException("index", index, "The index is out of range.");

				return (XFARadioButtonField) items[index];
			}
		}

		//ENUMERATOR PROPERTIES

		/// <summary>Gets an object for the element located at the current enumerator position.</summary>
		public System.Object Current
		{
			get
			{
				// Throws unless MoveNext has just returned true.
				return (System.Object)(items[iEnumeratorPosition]);
			}
		}

		/// <summary>Advances the enumerator to the next element of the element collection.</summary>
		public bool MoveNext()
		{
			iEnumeratorPosition++;
            // After the last item the cursor returns to -1.
            if (iEnumeratorPosition >= items.Count) {
				Reset();
				return false;
			}
			return true;
		}

		/// <summary>Sets the enumerator to its initial position, which is before the first element in the element collection.</summary>
		public void Reset()
		{
			iEnumeratorPosition = -1;
		}

		/// <summary>Returns an enumerator that can iterate through the element collection.</summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		//NON GETSET METHODS

		internal void Add(XFARadioButtonField item)
		{
			InsertItem(items.Count, item);
		}

		/// <summary>
		/// Null is rejected. The item must be inserted before the selection update, because
		/// SelectedItem finds it by index; otherwise the index is -1 and the selection is cleared.
		/// </summary>
		internal void InsertItem(int index, XFARadioButtonField item)
		{
			if (item == null)
				throw new ArgumentNullException("item", "The radio button can not be null.");
			items.Insert(index, item);

			// Links the button to its list. A checked button becomes the selection, which unchecks
			// any previously selected button.
			item.Group = parent;
			if (item.CheckedState == XFACheckButtonState.Checked)
				parent.SelectedItem = item;
		}
		
		internal int IndexOfItem(XFARadioButtonField item)
		{
			return items.IndexOf(item);
		}

		/// <summary>
		/// Removing or clearing leaves the button's Group and the list's selected index unchanged.
		/// </summary>
		internal void RemoveItem(XFARadioButtonField item)
		{
			items.Remove(item);
		}


		internal void RemoveItemAt(int index)
		{
			items.RemoveAt(index);
		}

		internal void ClearItems()
		{
			items.Clear();
		}

	}
}
