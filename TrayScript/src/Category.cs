/*
 * Describes one category of script items: a name, an icon and its list of scripts. The class is
 * serializable, and its attributes drive a generated "Edit Category" dialog. That dialog shows the
 * name as a focused text field and edits the icon through CategoryListEditor.
 */
using Coefficient.Diamond;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TrayScript
{
    [Serializable]
    [SortOptions(false, false, SortFieldsAlphabetically = false, SortCategoriesAlphabetically = false)]
    [EditorDialogObjectEditor(300, 0)]
    [EditorDialogIcon("TrayScript.MainIcon.ico")]
    [EditorDialogWindow("Edit Category")]
    [EditorDialogFooter("Save")]
    [EditorDialogHeader(
        HeaderTitle = "Edit Category",
        HeaderDescription = "Use the controls below to edit the category details and appearance.",
        HeaderImageNamespacePath = "TrayScript.Images.Category48.png")]
    public class Category
    {
        #region Properties

        /// <summary>
        /// The name is the first field and fills the "Category" column in collection lists; its
        /// length is limited to 0–200 characters by attribute, not by the setter.
        /// </summary>
        [Focus]
        [DisplayText("Category Name")]
        [CollectionColumn(190, 0, "Category")]
        [SortOrder(0)]
        [LengthRange(0, 200)]
        public string Name
        {
            get { return memberName; }
            set { memberName = value; }
        }
        /// <summary>
        /// New categories start as "Untitled" rather than null.
        /// </summary>
        string memberName = "Untitled";

        [FieldEditor(typeof(CategoryListEditor))]
        [DisplayText("Icon")]
        [SortOrder(1)]
        public IconType Icon
        {
            get { return memberIcon; }
            set { memberIcon = value; }
        }
        IconType memberIcon;

        /// <summary>
        /// Hidden from the editor dialog, so the dialog edits only the name and icon while the
        /// scripts stay attached to the object.
        /// </summary>
        [Browsable(false)]
        public List<ScriptItem> ScriptItems
        {
            get { return memberScriptItems; }
            set { memberScriptItems = value; }
        }
        List<ScriptItem> memberScriptItems = new List<ScriptItem>();

        #endregion
    }
}
