namespace Coefficient.Onyx
{
    using System;
    using System.Collections;
    using System.Linq;

	#region Vertical Tab Page Collection Class

	/// <summary>
	/// Defines a collection for <see cref="VerticalTabPage"/> objects.
	/// </summary>
	public class VerticalTabPageCollection : CollectionBase
	{

		#region Variables

		private VerticalTabControl memberParent;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VerticalTabPageCollection"/> class.
		/// </summary>
		/// <param name="parent">Parent <see cref="VerticalTabControl"/>.</param>
		public VerticalTabPageCollection(VerticalTabControl parent)
		{
			this.memberParent = parent;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets parent <see cref="VerticalTabControl"/>.
		/// </summary>
		public VerticalTabControl Parent
		{
			get
			{
				return this.memberParent;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="VerticalTabPage"/> at the specified index.
		/// </summary>
		public VerticalTabPage this[int index]
		{
			get
			{
				return (VerticalTabPage)this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}

		#endregion

		#region Indexers

		/// <summary>
		/// Adds the specified vertical tab page.
		/// </summary>
		/// <param name="value">The <see cref="VerticalTabPage"/> to add.</param>
		/// <returns>The index of which the <see cref="VerticalTabPage"/> was added to.</returns>
		public int Add(VerticalTabPage value)
		{
			return this.List.Add(value);
		}

		/// <summary>
		/// Pages are added one at a time, so each one runs the insert handling and the selection
		/// and layout updates.
		/// </summary>
		public void AddRange(VerticalTabPage[] pages)
		{
			foreach(VerticalTabPage page in pages)
			{
				this.Add(page);
			}
		}

		/// <summary>
		/// Determines the specified vertical tab page index.
		/// </summary>
		/// <param name="value">The <see cref="VerticalTabPage"/> to get the index of.</param>
		/// <returns>The index of the specified <see cref="VerticalTabPage"/>.</returns>
		public int IndexOf(VerticalTabPage value)
		{
			return this.List.IndexOf(value);
		}

		/// <summary>
		/// Inserts the specified vertical tab page at the specified index.
		/// </summary>
		/// <param name="index">The index to insert the <see cref="VerticalTabPage"/> at.</param>
		/// <param name="value">The <see cref="VerticalTabPage"/> to insert.</param>
		public void Insert(int index, VerticalTabPage value)
		{
			this.List.Insert(index, value);
		}

		/// <summary>
		/// Removes the specified vertical tab page.
		/// </summary>
		/// <param name="value">The <see cref="VerticalTabPage"/> to remove.</param>
		public void Remove(VerticalTabPage value)
		{
			// Removing a page that is not in the collection does nothing instead of throwing.
			if (this.List.Contains(value))
			{
				this.List.Remove(value);
			}
		}

		/// <summary>
		/// Determines whether the specified vertical tab page is contained.
		/// </summary>
		/// <param name="value">The <see cref="VerticalTabPage"/> to find.</param>
		/// <returns><see langword="true"/> if the <see cref="VerticalTabPage"/> was found, otherwise <see langword="false"/>.</returns>
		public bool Contains(VerticalTabPage value)
		{
			return this.List.Contains(value);
		}

		/// <summary>
		/// Converts <see cref="VerticalTabPageCollection"/> to a array.
		/// </summary>
		/// <returns>The <see cref="VerticalTabPage"/> array.</returns>
		public VerticalTabPage[] ToArray()
		{
			// The array is a snapshot; later changes to the collection do not alter it.
			VerticalTabPage[] tabPages = new VerticalTabPage[this.Count];
			this.List.CopyTo(tabPages, 0);
			return tabPages;
		}

		#endregion

		#region Events

		/// <summary>
		/// Indicates whether an item has been added.
		/// </summary>
		/// <param name="index">The index to which the item was added.</param>
		/// <param name="value">The <see cref="VerticalTabPage"/> that has been added.</param>
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index, value);

			// Set the PageIndex to the index of the newly added tab page should it be required.
			if (this.memberParent.ActiveVerticalTabPage.Unavailable())
			{
				this.memberParent.PageIndex = index;
			}
			else if (index <= this.memberParent.PageIndex)
			{
				// A page inserted at or before the selected one moves PageIndex on with it.
				this.memberParent.PageIndex++;
			}

			// Update the control display.
			this.Parent.MeasureTabs();
			this.Parent.Refresh();
		}

		/// <summary>
		/// Indicates whether an item has been removed.
		/// </summary>
		/// <param name="index">The index to which the item was removed.</param>
		/// <param name="value">The <see cref="VerticalTabPage"/> that has been removed.</param>
		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete(index, value);

			// Removing a page before the selected one moves PageIndex back with it, so the same page
			// stays selected.
			if (this.memberParent.PageIndex > index)
			{
				this.memberParent.PageIndex--;
			}
			else if (this.memberParent.PageIndex == index)
			{
				// The next page has slid into the removed slot, so the same index stays selected;
				// removing the last page selects the new last one, and emptying the collection
				// sets PageIndex to -1.
				if (index < this.InnerList.Count)
				{
					this.memberParent.PageIndex = index;
				}
				else
				{
					this.memberParent.PageIndex = (this.InnerList.Count - 1);
				}
			}

			// Update the control display.
			this.Parent.MeasureTabs();
			this.Parent.Refresh();
		}

		#endregion
	}

	#endregion
}
