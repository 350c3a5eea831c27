/*
 * Holds an ordered, typed list of ColumnHeaderDetails on top of CollectionBase, and keeps the
 * ListViewEx given at construction as its Parent. Every member forwards to the inner List, so
 * indexes and order follow insertion.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace Coefficient.Diamond
{
	class ColumnHeaderDetailsCollection : CollectionBase
	{
		ListViewEx memberParent;
		public ColumnHeaderDetailsCollection(ListViewEx parent)
		{
			memberParent = parent;
		}

		public ListViewEx Parent
		{
			get { return memberParent; }
		}

		public ColumnHeaderDetails this[int index]
		{
			get { return (ColumnHeaderDetails)List[index]; }
			set { List[index] = value; }
		}

		public int Add(ColumnHeaderDetails value)
		{
			return List.Add(value);
		}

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

		/// <summary>
		/// Checks membership first, so removing an absent item does nothing instead of letting
		/// CollectionBase throw an ArgumentException.
		/// </summary>
		public void Remove(ColumnHeaderDetails value)
		{
			if (List.Contains(value))
				List.Remove(value);
		}

		public bool Contains(ColumnHeaderDetails value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Copies the items in list order into a new array sized to Count; an empty collection
		/// yields an empty array.
		/// </summary>
		public ColumnHeaderDetails[] ToArray()
		{
			ColumnHeaderDetails[] array = new ColumnHeaderDetails[Count];
			List.CopyTo(array, 0);
			return array;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
		}
	}
}
