using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Coefficient.Diamond
{
    /// <summary>
    /// A custom attribute that indicates what settings the internal
    /// folder dialog should have with respect to the built-in 
    /// folder dialog editor. These attributes are configurable.
    /// You can apply it to a class/struct field or property.
    /// This attribute only works for fields or properties of the type: System.String.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class FolderDialogAttribute : Attribute
    {
        //Holds the value of the Description property.
        private string memberDescription;

        //Holds the value of whether or not the description has been set.
        //This variable is used by other classes in the same assembly.
        //It is an internal variable which holds the state 
        //describing whether or not the user has set the description.
        internal bool descriptionSet = false;

        //Holds the value of the RootFolder property.
        private Environment.SpecialFolder memberRootFolder;

        //Holds the value of whether or not the rootFolder has been changed.
        internal bool rootFolderSet = false;

        //Holds the value of the ShowNewFolderButton property.
        private bool memberShowNewFolderButton = true;

        //Holds the value of the TextBoxEnabled property.
        private bool memberTextBoxEnabled = true;

        /// <summary>
        /// Nothing is marked as set, so the editor leaves Description and RootFolder to
        /// FolderBrowserDialog.
        /// </summary>
        public FolderDialogAttribute() { }

        /// <summary>
        /// Going through the setter marks Description as set, even when the argument is null.
        /// </summary>
        public FolderDialogAttribute(string description)
        {
            this.Description = description;
        }

        public FolderDialogAttribute(string description, Environment.SpecialFolder rootFolder)
        {
            this.Description = description;
            this.RootFolder = rootFolder;
        }

        public FolderDialogAttribute(string description, Environment.SpecialFolder rootFolder,
            bool showNewFolderbutton, bool textBoxEnabled)
        {
            this.Description = description;
            this.RootFolder = rootFolder;
            this.ShowNewFolderButton = showNewFolderbutton;
            this.TextBoxEnabled = textBoxEnabled;
        }

        /// <summary>
        /// Only the text box flag is set. ShowNewFolderButton stays true and nothing is marked as
        /// set.
        /// </summary>
        public FolderDialogAttribute(bool textBoxEnabled)
        {
            this.TextBoxEnabled = textBoxEnabled;
        }

        /// <summary>
        /// Gets or sets the description for the folder browser dialog.
        /// </summary>
        public string Description
        {
            get
            {
                return this.memberDescription;
            }
            set
            {
                this.memberDescription = value;
                // This flag is raised on any assignment, including null or an unchanged value, and
                // is never cleared.
                this.descriptionSet = true;
            }
        }

        /// <summary>
        /// Gets or sets the folder browser dialog root folder.
        /// </summary>
        public Environment.SpecialFolder RootFolder
        {
            get
            {
                return this.memberRootFolder;
            }
            set
            {
                this.memberRootFolder = value;
                // The flag is needed because Desktop, the enum's zero value, would otherwise be
                // indistinguishable from no root folder.
                this.rootFolderSet = true;
            }
        }

        /// <summary>
        /// Gets or sets whether or not to show the new folder
        /// button on the dialog.
        /// </summary>
        public bool ShowNewFolderButton
        {
            get
            {
                return this.memberShowNewFolderButton;
            }
            set
            {
                this.memberShowNewFolderButton = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the contained text box is enabled.
        /// </summary>
        public bool TextBoxEnabled
        {
            get
            {
                return this.memberTextBoxEnabled;
            }
            // When this is false the editor disables the text box, which leaves the browse button
            // for choosing a folder.
            set
            {
                this.memberTextBoxEnabled = value;
            }
        }
    }
}
