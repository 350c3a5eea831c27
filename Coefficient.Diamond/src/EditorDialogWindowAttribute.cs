using System;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// This attribute allows you to easily change the items for the
    /// editor dialog window that appears when editing a custom object.
    /// Notice that wrt the title, there are special types.
    /// You can write "TypeName", "Namespace", or "FullName"
    /// to utilize the type on the member object.
    /// You can use these types in your custom titles ...
    /// e.g. "{TypeName} Editor" would output something like "Object Editor"
    /// dependent on the value for: TypeName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class EditorDialogWindowAttribute : Attribute
    {
        //Holds the value of the Title property.
        private string memberTitle;

        //Holds the value of the BorderStyle property.
        private FormBorderStyle memberBorderStyle = FormBorderStyle.FixedSingle;

        /// <summary>
        /// The title is stored unexpanded. Any {TypeName}, {Namespace} or {FullName} placeholder
        /// stays as literal text here.
        /// </summary>
        public EditorDialogWindowAttribute(string title, FormBorderStyle borderStyle)
        {
            this.BorderStyle = borderStyle;
            this.Title = title;
        }
        
        /// <summary>
        /// With only a title, BorderStyle stays FixedSingle.
        /// </summary>
        public EditorDialogWindowAttribute(string title) 
        {
            this.Title = title;
        }

        /// <summary>
        /// With only a border style, Title is left null.
        /// </summary>
        public EditorDialogWindowAttribute(FormBorderStyle borderStyle)
        {
            this.BorderStyle = borderStyle;
        }

        /// <summary>
        /// Gets or sets the type of border for the editor form.
        /// </summary>
        public FormBorderStyle BorderStyle
        {
            get
            {
                return this.memberBorderStyle;
            }
            set
            {
                this.memberBorderStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the title for the edit form.
        /// </summary>
        public string Title
        {
            get
            {
                return this.memberTitle;
            }
            set
            {
                this.memberTitle = value;
            }
        }
    }
}
