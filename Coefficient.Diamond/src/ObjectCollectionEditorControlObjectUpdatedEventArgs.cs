using System;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Holds event data for the ObjectUpdated event.
    /// </summary>
    public class ObjectCollectionEditorControlObjectUpdatedEventArgs : EventArgs
    {

        /// <summary>
        /// All three values are fixed at construction and exposed read-only, so handlers cannot
        /// change what is reported.
        /// </summary>
        private object memberEditedObject;
        private ListViewItem memberListViewItem;
        private ObjectUpdatedType memberType;

        /// <summary>
        /// Initializes a new instance of the ObjectCollectionEditorControlObjectUpdatedEventArgs class.
        /// </summary>
        /// <param name="editedObject">The object that was edited by the object editor.</param>
        /// <param name="item">The ListViewItem the time relates to or was inserted at.</param>
        /// <param name="type">The type of update that occured to the object.</param>
        public ObjectCollectionEditorControlObjectUpdatedEventArgs(object editedObject, ListViewItem item, ObjectUpdatedType type)
        {
            // No argument is checked, so EditedObject and ListViewItem can be null if the raiser
            // passes null.
            memberEditedObject = editedObject;
            memberListViewItem = item;
            memberType = type;
        }

        /// <summary>
        /// Gets the object that was edited by the object editor.
        /// </summary>
        public object EditedObject { get { return memberEditedObject; } }

        /// <summary>
        /// Gets the ListViewItem the time relates to or was inserted at.
        /// </summary>
        public ListViewItem ListViewItem { get { return memberListViewItem; } }

        /// <summary>
        /// Gets the type of update that occured to the object.
        /// </summary>
        public ObjectUpdatedType Type { get { return memberType; } }

    }
}
