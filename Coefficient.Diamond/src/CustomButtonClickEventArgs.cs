using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Holds event data for the CustomButtonClick event.
    /// </summary>
    public class CustomButtonClickEventArgs : EventArgs
    {

        /// <summary>
        /// The list is stored by reference, so handlers see the same instance the raiser passed in.
        /// </summary>
        private List<ListViewItem> memberListItems;

        /// <summary>
        /// Initializes a new instance of the CustomButtonClickEventArgs class.
        /// </summary>
        /// <param name="listItems">Items in the ListView that were selected upon the click of the CustomButton.</param>
        public CustomButtonClickEventArgs(List<ListViewItem> listItems)
        {
            // No copy is taken and null is not checked; ListItems returns exactly what was passed.
            memberListItems = listItems;
        }

        /// <summary>
        /// Gets a list of items in the ListView that were selected upon the click of the CustomButton.
        /// </summary>
        public List<ListViewItem> ListItems { get { return memberListItems; } }

    }
}
