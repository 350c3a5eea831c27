using Coefficient.Diamond;

namespace Coefficient.Diamond
{
    public static class Object_Extensions
    {
        /// <summary>
        /// Edits the given object, using the
        /// normal code path to show the ObjectEditorDialog
        /// to edit the given type.
        /// </summary>
        /// <param name="toEdit">The object to edit.</param>
        /// <returns>True if the dialog was closed with OK.</returns>
        public static bool Edit(this object toEdit)
        {
            // The dialog is modal and disposed on return. Any result other than OK, such as Cancel
            // or closing the window, gives false.
            using (ObjectEditorDialog selectedObjectEditor = new ObjectEditorDialog())
            {
                selectedObjectEditor.SelectedObject = toEdit;
                return selectedObjectEditor.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }
    }
}
