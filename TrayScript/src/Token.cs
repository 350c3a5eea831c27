/*
 * Defines a user-editable name/value pair that ScriptItem.GetParsedScript substitutes wherever a
 * script contains the name wrapped in double braces. The attributes configure its editor dialog
 * and its two list columns. NameFormatter shows the name in the list already wrapped in braces,
 * matching the form users type in scripts.
 */
using Coefficient.Diamond;
using System;

namespace TrayScript
{
    [Serializable]
    [CollectionOptions("TrayScript.Images.Token16.png")]
    [EditorDialogHeader(HeaderTitle = "Edit Token", HeaderDescription = "Use the controls below to edit the token and its replacement value.", HeaderImageNamespacePath = "TrayScript.Images.Token48.png")]
    [EditorDialogObjectEditor(300)]
    [EditorDialogWindow("Edit Token")]
    [EditorDialogIcon("TrayScript.MainIcon.ico")]
    [EditorDialogFooter("OK")]
    [SortOptions(SortFieldsAlphabetically = false, SortCategoriesAlphabetically = false)]
    public class Token
    {
        /// <summary>
        /// Defaults mean a new token is named "Untitled" and its value is empty text rather than
        /// null.
        /// </summary>
        private string memberName = "Untitled";
        private string memberValue = "";

        [DisplayText("Token Name")]
        [CollectionColumn(130, 0, "Token")]
        [SortOrder(0)]
        [LengthRange(0, 200)]
        [Focus]
        [ColumnFormatter(typeof(NameFormatter))]
        [AdditionalInformation("Any script with {{Token}} will be replaced at runtime with the following value:", AdditionalInformationLocation.AfterLabel, 28, false, AdditionalInformationColor.Gray)]
        public string Name
        {
            get
            {
                return memberName;
            }
            set
            {
                memberName = value;
            }
        }

        [DisplayText("Value")]
        [CollectionColumn(200, 1, "Value")]
        [SortOrder(1)]
        public string Value
        {
            get
            {
                return memberValue;
            }
            set
            {
                memberValue = value;
            }
        }

        private class NameFormatter : ColumnFormatter
        {
            public override string Format(object value)
            {
                // Wraps the name in double braces, so Path is shown as {{Path}} and a null name is
                // shown as {{}}.
                return "{{" + (value ?? "") + "}}";
            }
        }
    }
}
