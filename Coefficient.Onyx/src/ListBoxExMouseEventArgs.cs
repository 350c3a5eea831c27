using System.Drawing;
namespace Coefficient.Onyx
{
    /// <summary>
    /// Represents a mouse event of a ListBoxEx control
    /// </summary>
    public class ListBoxExMouseEventArgs : System.EventArgs
    {
        /// <summary>
        /// Cancel and RepaintItem start false and change only when handlers set them. Location and
        /// Item are fixed at construction.
        /// </summary>
        private bool memberCancel;
        private bool memberRepaintItem;
        private Point memberLocation;
        private ListBoxExItem memberItem;

        /// <summary>
        /// Creates a new instance of ListBoxExMouseEventArgs using the specified location and item.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="item"></param>
        public ListBoxExMouseEventArgs(Point location, ListBoxExItem item)
        {
            memberLocation = location;
            // The item is stored as passed, and nothing here rejects null.
            memberItem = item;
        }
        /// <summary>
        /// Gets or sets whether to cancel the event.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return memberCancel;
            }
            set
            {
                memberCancel = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to repaint the item.
        /// </summary>
        public bool RepaintItem
        {
            get
            {
                return memberRepaintItem;
            }
            set
            {
                memberRepaintItem = value;
            }
        }
        /// <summary>
        /// Gets the location associated with this event.
        /// </summary>
        public Point Location
        {
            get
            {
                return memberLocation;
            }
        }
        /// <summary>
        /// Gets the item associated with this event.
        /// </summary>
        public ListBoxExItem Item
        {
            get
            {
                return memberItem;
            }
        }

    }
}
