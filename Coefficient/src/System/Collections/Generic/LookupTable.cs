using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    /// <summary>
    /// A collection of items that is lookup optimised, eg checking to see if an item is present is fast.
    /// </summary>
    /// <typeparam name="T">Type of item stored in this lookup table.</typeparam>
    public class LookupTable<T> : ICollection<T>
    {

        /// <summary>
        /// Internal storage of the table, only the keys are used.
        /// </summary>
        private Dictionary<T, object> dictionary;

        /// <summary>
        /// Creates a new empty lookup table.
        /// </summary>
        public LookupTable()
        {
            // Only the keys carry meaning; every value stored is null, so the dictionary acts as a
            // hash set keyed by T's equality.
            dictionary = new Dictionary<T, object>();
        }

        /// <summary>
        /// Creates a new lookup table with the given collectio of items allready present.
        /// </summary>
        public LookupTable(IEnumerable<T> collection)
            : this()
        {
            // Duplicates in the source collection are collapsed by Add, so Count can be smaller
            // than the input's length.
            foreach (T item in collection)
            {
                // A null collection throws here, and for a reference type T a null item throws
                // inside the dictionary key check.
                Add(item);
            }
        }

        /// <summary>
        /// Gets whether this collection is read only or not.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the number of items in this lookup table.
        /// </summary>
        public int Count
        {
            get { return dictionary.Count; }
        }

        /// <summary>
        /// Gets the internal collection for this lookup table.
        /// </summary>
        public Dictionary<T, object> Dictionary
        {
            // Callers get the live dictionary, so changes made through it show up in this table at
            // once.
            get
            {
                return dictionary;
            }
        }

        /// <summary>
        /// Checks for the presence of a particular item in the collection, eg if(table[item])
        /// </summary>
        public bool this[T item]
        {
            get
            {
                return Contains(item);
            }
        }


        /// <summary>
        /// Adds an item to the lookup table.
        /// </summary>
        public void Add(T item)
        {
            // Adding an item already present is a no-op instead of the dictionary's duplicate-key
            // exception.
            if (!dictionary.ContainsKey(item))
            {
                dictionary.Add(item, null);
            }
        }

        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        public bool Remove(T item)
        {
            // The separate check lets Remove report whether anything was actually taken out.
            if (dictionary.ContainsKey(item))
            {
                dictionary.Remove(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets whether or not the item is present in the collection.
        /// </summary>
        public bool Contains(T item)
        {
            return dictionary.ContainsKey(item);
        }

        /// <summary>
        /// Returns this collection as an array.
        /// </summary>
        public T[] ToArray()
        {
            // The array is sized from the current count, so the table must not change between
            // sizing and copying.
            T[] array = new T[dictionary.Count];
            CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// Gets an enumerator of this collection.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {

            // Order follows the dictionary's enumeration order, which is not insertion order once
            // items have been removed.
            foreach (KeyValuePair<T, object> p in dictionary)
            {
                yield return p.Key;
            }
        }

        /// <summary>
        /// The non-generic enumerator throws, so only code that uses the typed IEnumerable&lt;T&gt;
        /// path can iterate this table.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented, please use foreach to iterate.");
        }

        /// <summary>
        /// Clears all values from this collection.
        /// </summary>
        public void Clear()
        {
            dictionary.Clear();
        }

        /// <summary>
        /// Copies the values in this collection to the specified array.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // No bounds check is made; the array needs at least Count slots from arrayIndex on, or
            // the copy throws partway through.
            int i = arrayIndex;
            foreach (T item in this)
            {
                array[i] = item;
                i++;
            }
        }

        /// <summary>
        /// Returns a new collection that contains all items in the current collection that are not in the itemsToSubtract collection.
        /// </summary>
        public LookupTable<T> Subtract(LookupTable<T> itemsToSubtract)
        {
            // The result is a new table, and neither this table nor the argument is changed.
            LookupTable<T> items = new LookupTable<T>();
            foreach (T item in this)
            {
                // A null argument throws here on the first item, but an empty source table returns
                // an empty result without touching it.
                if (!itemsToSubtract[item])
                {
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Returns a new collection that con tains all items in the current collection that are in the given collection.
        /// </summary>
        public LookupTable<T> Intersect(LookupTable<T> lookup)
        {
            LookupTable<T> items = new LookupTable<T>();
            foreach (T item in this)
            {
                if (lookup[item])
                {
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Only the keys are taken; the values of the source dictionary are dropped.
        /// </summary>
        public static LookupTable<T> FromDictionary<TValue>(Dictionary<T, TValue> dictionary)
        {
            LookupTable<T> table = new LookupTable<T>();
            foreach (KeyValuePair<T, TValue> p in dictionary)
            {
                table.Add(p.Key);
            }
            return table;
        }

    }
}
