using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Holds event data for the SelectionChanged event.
    /// </summary>
    public class ObjectCollectionEditorControlSelectionChangedEventArgs : EventArgs
    {

        /// <summary>
        /// Kept by reference with no copy or null check.
        /// </summary>
        private List<ListViewItem> memberItems;

        /// <summary>
        /// Initializes a new instance of the ObjectCollectionEditorControlSelectionChangedEventArgs class.
        /// </summary>
        /// <param name="items">The items that were selected by the user upon the selection changed of the Diamond collection editor.</param>
        public ObjectCollectionEditorControlSelectionChangedEventArgs(List<ListViewItem> items)
        {
            // Later changes the raiser makes to this list are visible through Items.
            memberItems = items;
        }

        /// <summary>
        /// Gets the items that were selected by the user upon the selection changed of the Diamond collection editor.
        /// </summary>
        public List<ListViewItem> Items { get { return memberItems; } }
    }
}
