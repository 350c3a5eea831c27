/*
 * Wraps a private item list and, after every add, insert, remove, remove-at or clear, calls the
 * owning list box's CollectionUpdateInternal. That call clears hover and press tracking, resets an
 * out-of-range selected index to -1, marks items for remeasuring, and refreshes unless BeginUpdate
 * is in effect.
 */
using System;
using System.Collections.Generic;

namespace Coefficient.Onyx
{
    public sealed class ListBoxExItemCollection : IEnumerable<ListBoxExItem>
    {
        private ListBoxEx owner;

        internal ListBoxExItemCollection(ListBoxEx owner)
        {
            this.owner = owner;
        }

        private List<ListBoxExItem> items = new List<ListBoxExItem>();

        public int Count
        {
            get { return items.Count; }
        }

        public ListBoxExItem this[int index]
        {
            get { return items[index]; }
        }

        public void Add(ListBoxExItem item)
        {
            items.Add(item);
            // The owner is notified only after the list changes, so its range check sees the new
            // Count. For example, with index 2 selected in three items, removing the last leaves
            // Count 2, so the selection becomes -1.
            owner.CollectionUpdateInternal();
        }

        public void Insert(int index, ListBoxExItem item)
        {
            items.Insert(index, item);
            owner.CollectionUpdateInternal();
        }

        public void Remove(ListBoxExItem item)
        {
            items.Remove(item);
            owner.CollectionUpdateInternal();
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            owner.CollectionUpdateInternal();
        }

        public void Clear()
        {
            items.Clear();
            owner.CollectionUpdateInternal();
        }

        public IEnumerator<ListBoxExItem> GetEnumerator()
        {
            // Items are yielded one at a time from the live list, so changing the collection
            // inside a foreach makes the List enumerator throw InvalidOperationException.
            foreach (ListBoxExItem item in items) yield return item;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw (new Exception("The method or operation is not implemented. Use generic version instead."));
        }
    }
}
