using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Coefficient.Diamond
{
    #region enumerations

    /// <summary>
    /// Represents some updating options for the ObjectCollectionEditorControl's
    /// updating status.
    /// </summary>
    public enum ObjectUpdatedType { Edited, Added, Loaded }

    /// <summary>
    /// Determines how the editor will be utilized wrt adding objects and editing.
    /// </summary>
    public enum ObjectCollectionEditorControlAddMode { EditBeforeAdding, AddAndEdit, AddNoEdit }

    #endregion

    #region delegates

    /// <summary>
    /// Both delegates follow the (sender, args) pattern, with event-specific argument types.
    /// </summary>
    public delegate void SelectionChangedEventHandler(object sender, ObjectCollectionEditorControlSelectionChangedEventArgs e);
    public delegate void ObjectUpdatedEventHandler(object sender, ObjectCollectionEditorControlObjectUpdatedEventArgs e);

    #endregion
}
