/*
 * Carries the details of one change to a collection of T: the kind of change, the item before and
 * after, an index and the name of a changed property. Every value is set in a constructor and
 * exposed read-only. Overloads without a position leave it 0, and those without a property name
 * leave ChangedProperty null.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    /// <summary>
    /// Provides data for the PDFCollectionChanged event
    /// </summary>
    public class PDFCollectionChangedEventArgs<T> : EventArgs
    {
        private T oldItem;

        private T newItem;

        private int position;

        private ChangeType changeType;

        private string changedProperty;

        /// <summary>
        /// Gets the old item.
        /// </summary>
        public T OldItem
        {
            get
            {
                return oldItem;
            }
        }

        /// <summary>
        /// Gets the new item.
        /// </summary>
        public T NewItem
        {
            get
            {
                return newItem;
            }
        }

        /// <summary>
        /// Gets the position.
        /// </summary>
        public int Position
        {
            get
            {
                return position;
            }
        }

        public ChangeType ChangeType
        {
            get
            {
                return changeType;
            }
        }

        public string ChangedProperty
        {
            get
            {
                return changedProperty;
            }
        }

        /// <summary>
        /// Position stays 0 and ChangedProperty null here.
        /// </summary>
        public PDFCollectionChangedEventArgs(ChangeType changeType, T oldItem, T newItem)
        {
            this.changeType = changeType;
            this.oldItem = oldItem;
            this.newItem = newItem;
        }

        /// <summary>
        /// ChangedProperty is left null by this overload.
        /// </summary>
        public PDFCollectionChangedEventArgs(ChangeType changeType, T oldItem, T newItem, int position)
        {
            this.changeType = changeType;
            this.oldItem = oldItem;
            this.newItem = newItem;
            this.position = position;
        }

        /// <summary>
        /// Forwards to the full overload with position 0.
        /// </summary>
        public PDFCollectionChangedEventArgs(ChangeType changeType, T oldItem, T newItem, string changedProperty)
            : this(changeType, oldItem, newItem, changedProperty, 0)
        {
        }

        public PDFCollectionChangedEventArgs(ChangeType changeType, T oldItem, T newItem, string changedProperty, int position)
        {
            this.changeType = changeType;
            this.oldItem = oldItem;
            this.newItem = newItem;
            this.changedProperty = changedProperty;
            this.position = position;
        }
    }
}
