/*
 * A typed list of ColumnHeaderDetails, built on CollectionBase, that keeps a reference to the
 * ListView given at construction. The collection never reads or changes that ListView; Parent only
 * returns it. Every member passes straight to CollectionBase's inner List. That list's validation
 * rejects null entries with ArgumentNullException, so Add, Insert and the indexer setter all throw
 * on null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace Coefficient.Onyx
{
    #region Column Header Details

    /// <summary>
    ///  A list of ColumnHeaderDetails objects.
    /// </summary>
    public class ColumnHeaderDetailsCollection : System.Collections.CollectionBase
    {
        #region Constructors
        public ColumnHeaderDetailsCollection(ListView parent)
        {
            memberParent = parent;
        }
        #endregion

        #region Properties
        ListView memberParent;
        /// <summary>
        /// Gets the ListView control that contains this ColumnHeaderDetailsCollection
        /// </summary>
        public ListView Parent
        {
            get
            {
                return memberParent;
            }
        }
        #endregion

        #region Indexing
        public ColumnHeaderDetails this[int index]
        {
            get
            {
                // The cast succeeds for every stored entry, because the typed members are the only
                // way this class adds entries.
                return ((ColumnHeaderDetails)(List[index]));
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(ColumnHeaderDetails value)
        {
            return List.Add(value);
        }
        /// <summary>
        /// Items are added one at a time in array order, so a null entry throws after the earlier
        /// items are already stored. A null array throws before anything is added.
        /// </summary>
        public void AddRange(ColumnHeaderDetails[] items)
        {
            foreach (ColumnHeaderDetails item in items)
            {
                Add(item);
            }
        }
        public int IndexOf(ColumnHeaderDetails value)
        {
            return List.IndexOf(value);
        }
        public void Insert(int index, ColumnHeaderDetails value)
        {
            List.Insert(index, value);
        }
        public void Remove(ColumnHeaderDetails value)
        {
            // The Contains check makes removing an absent item do nothing; CollectionBase's own
            // Remove throws ArgumentException in that case.
            if (List.Contains(value))
            {
                List.Remove(value);
            }
        }
        public bool Contains(ColumnHeaderDetails value)
        {
            return List.Contains(value);
        }
        public ColumnHeaderDetails[] ToArray()
        {
            // The array is sized from Count and filled from index 0, so an empty collection gives
            // a zero-length array.
            ColumnHeaderDetails[] items = new ColumnHeaderDetails[this.Count];
            List.CopyTo(items, 0);
            return items;
        }
        #endregion

        #region CollectionBase override methods

        /// <summary>
        /// The two hooks below only call base, so inserts and removes cause no further action here.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
        }

        #endregion
    }
    #endregion
}
