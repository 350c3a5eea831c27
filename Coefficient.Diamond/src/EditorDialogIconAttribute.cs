using System;
using System.Runtime;
using System.ComponentModel;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Indicates the Icon that should be used 
    /// on the EditorDialogWindow.
    /// Provide the namespace path to the icon.
    /// Applying this attribute to a class or struct, will use
    /// the icon in the editor for the object/collection of objects
    /// defined in the class or struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class EditorDialogIconAttribute : Attribute
    {
        //Holds the value of the IconNamespacePath property.
        private string memberIconNamespacePath;

        /// <summary>
        /// IconNamespacePath stays null, which matches its DefaultValue(null).
        /// </summary>
        public EditorDialogIconAttribute()
        {
 
        }
        /// <summary>
        /// This writes the field directly. The setter has no side effects, so it is the same as
        /// assigning IconNamespacePath.
        /// </summary>
        public EditorDialogIconAttribute(string iconNamespacePath)
        {
            this.memberIconNamespacePath = iconNamespacePath;
        }

        /// <summary>
        /// Gets or sets the icon namespace path embedded resource to use for the form.
        /// </summary>
        [Browsable(true)]
        [Description("The icon used for the form.")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public string IconNamespacePath
        {
            get
            {
                return this.memberIconNamespacePath;
            }
            set
            {
                this.memberIconNamespacePath = value;
            }
        }
    }
}
