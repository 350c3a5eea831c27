using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Coefficient.Onyx
{
    /// <summary>
    /// File Selector Widget
    /// </summary>
    [DefaultEvent("FileSelected")]
    public partial class FileSelector : UserControl
    {
        /// <summary>
        /// Create an instance of the File Selector
        /// </summary>
        public FileSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts empty, never null by default. The SelectedFile setter, an accepted dialog and text
        /// typed into the box change this field.
        /// </summary>
        private string memberSelectedFile = string.Empty;
        private string memberTitle = "Select a file";
        private string memberFilter = "All Files (*.*)|*.*";

        /// <summary>
        /// Event of when a new file was selected
        /// </summary>
        public event EventHandler FileSelected;

        /// <summary>
        /// Fire the FileSelectd event
        /// </summary>
        protected void OnFileSelected()
        {
            // Raised only when at least one handler is attached. The sender is this control.
            if (this.FileSelected != null)
            {
                this.FileSelected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The selected file
        /// </summary>
        [DefaultValue("")]
        [Description("Gets or sets the selected file")]
        [Category("Appearance")]
        [Browsable(true)]
        public string SelectedFile
        {
            get
            {
                return memberSelectedFile;
            }
            set
            {
                // The field and the text box are written together so the box shows the value and
                // the next browse opens on it.
                memberSelectedFile = value;
                file.Text = value;
            }
        }

        /// <summary>
        /// Is the control read only?
        /// </summary>
        [Description("Gets or sets whether or not the control is readonly")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ReadOnly
        {
            get
            {
                return file.ReadOnly;
            }
            set
            {
                file.ReadOnly = value;
            }
        }

        /// <summary>
        /// Title of the window used to select files
        /// </summary>
        [Browsable(true)]
        [Description("Gets or sets a title used in the file browser")]
        [Category("Appearance")]
        [DefaultValue("Select a file")]
        public string Title
        {
            get
            {
                return memberTitle;
            }
            set
            {
                memberTitle = value;
            }
        }

        /// <summary>
        /// Access the text control of this object
        /// </summary>
        [Browsable(false)]
        public TextBoxBase TextControl
        {
            get
            {
                // Writing to this box's Text directly, as typing does, changes SelectedFile too.
                return file;
            }
        }

        /// <summary>
        /// Gets or sets the filter string used in the file drop down list box
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("All Files (*.*)|*.*")]
        [Description("Gets or sets the filter to use to pick files")]
        [Browsable(true)]
        public string Filter
        {
            get
            {
                return memberFilter;
            }
            set
            {
                memberFilter = value;
            }
        }



        #region Clicks
        void selectFolder_Click(object sender, EventArgs e)
        {
            // The setter accepts null, so the dialog's file name is only preset when a value
            // exists.
            if (memberSelectedFile != null)
            {
                openFile.FileName = memberSelectedFile;
            }
            // Title and Filter are copied into the dialog on every click, so a change takes effect
            // at the next browse.
            openFile.Title = memberTitle;
            openFile.Filter = memberFilter;

            // Cancelling leaves the selection unchanged and raises no event. The event fires only
            // after both the field and the box hold the new path.
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                memberSelectedFile = openFile.FileName;
                file.Text = openFile.FileName;
                OnFileSelected();
            }
        }

        void file_TextChanged(object sender, EventArgs e)
        {
            // Text typed into the box, when it is not read only, is a new selection; the setter
            // and the dialog store their value first, so they raise no event here.
            if (file.Text != (memberSelectedFile ?? string.Empty))
            {
                memberSelectedFile = file.Text;
                OnFileSelected();
            }
        }
        #endregion // Clicks
    }
}
