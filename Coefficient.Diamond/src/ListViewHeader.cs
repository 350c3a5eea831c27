using System;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Represents header information about a single header.
    /// This class is used in conjunction with the ListViewEx class,
    /// but can be used on its own also.
    /// </summary>
    [Serializable()]
    public class ListViewHeader
    {
        //Holds the value of the Width property.
        private int memberWidth;

        //Holds the value of the DisplayIndex property.
        private int memberDisplayIndex;

        //Holds the value of the SortOrder property.
        private SortOrder memberSortOrder;

        //Holds the value of the Activated property.
        private bool memberActivated;

        /// <summary>
        /// Gets or sets width of the header.
        /// </summary>
        public int Width
        {
            // The class is [Serializable] and holds only value-type fields, so all four values
            // serialize with the header.
            get
            {
                return this.memberWidth;
            }
            set
            {
                this.memberWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the display index of the header.
        /// </summary>
        public int DisplayIndex
        {
            get
            {
                return this.memberDisplayIndex;
            }
            // The display index is stored as given. Nothing here keeps indexes unique across
            // headers.
            set
            {
                this.memberDisplayIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the sort order for the given header.
        /// </summary>
        public SortOrder SortOrder
        {
            get
            {
                return this.memberSortOrder;
            }
            // This is the Windows Forms SortOrder. Its zero value, and so the default here, is
            // None.
            set
            {
                this.memberSortOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not this header
        /// was selected by the user.
        /// </summary>
        public bool Activated
        {
            get
            {
                return this.memberActivated;
            }
            // Activated is false until set.
            set
            {
                this.memberActivated = value;
            }
        }
    }
}
