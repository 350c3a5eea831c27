#region Using
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
#endregion

namespace Coefficient.Onyx
{
    /// <summary>
    /// provides a user control that displays a folder path and allows browsing of the folder system through a read only text-box and a button
    /// </summary>
    public class FolderSelector : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox folder;
        private Button selectFolder;
        private FolderBrowserDialog folderBrowser;

        public FolderSelector()
        {
            InitializeComponent();
        }

        #region Initialization
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderSelector));
            this.folder = new System.Windows.Forms.TextBox();
            this.selectFolder = new System.Windows.Forms.Button();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();

            this.folder.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.folder.Location = new System.Drawing.Point(0, 1);
            this.folder.Name = "folder";
            this.folder.ReadOnly = true;
            this.folder.Size = new System.Drawing.Size(552, 20);
            this.folder.TabIndex = 4;
            this.folder.TextChanged += new System.EventHandler(this.folder_TextChanged);

            this.selectFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.selectFolder.Image = ((System.Drawing.Image)(resources.GetObject("selectFolder.Image")));
            this.selectFolder.Location = new System.Drawing.Point(558, -1);
            this.selectFolder.Name = "selectFolder";
            this.selectFolder.Size = new System.Drawing.Size(26, 25);
            this.selectFolder.TabIndex = 3;
            this.selectFolder.UseVisualStyleBackColor = true;
            this.selectFolder.Click += new System.EventHandler(this.selectFolder_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.folder);
            this.Controls.Add(this.selectFolder);
            this.Name = "FolderSelector";
            this.Size = new System.Drawing.Size(584, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events
        /// <summary>
        /// raised when a folder is selected
        /// </summary>
        public event EventHandler FolderSelected;
        #endregion

        #region Raising Events
        protected void OnFolderSelected()
        {
            if (FolderSelected != null)
            {
                FolderSelected(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Starts empty. The SelectedPath setter also accepts null.
        /// </summary>
        string memberSelectedPath = string.Empty;
        /// <summary>
        /// gets or sets the path of the selected folder
        /// </summary>
        [Category("Appearance"),Browsable(true),DefaultValue(""),Description("Gets or sets the selected path")]
        public string SelectedPath
        {
            get
            {
                return memberSelectedPath;
            }
            set
            {
                // The field and the text box are set together. Setting the path here never raises
                // FolderSelected; only a confirmed browse or typed text does.
                memberSelectedPath = value;
                folder.Text = value;
            }
        }
        /// <summary>
        /// gets or sets whether or not the textbox can be edited. default is true
        /// </summary>
        [Category("Appearance"),Browsable(true)]
        [DefaultValue(true)]
        [Description("Gets or sets whether or not the control is readonly")]
        public bool ReadOnly
        {
            // This passes straight through to the inner text box, which InitializeComponent makes
            // read-only. Typing into it, once it is not, updates SelectedPath.
            get
            {
                return folder.ReadOnly;
            }
            set
            {
                folder.ReadOnly = value;
            }
        }
        string memberDescription = "Select Folder";
        /// <summary>
        /// Gets or sets a description to display within the folder browser
        /// </summary>
        [Category("Appearance"), DefaultValue("Select Folder")]
        [Browsable(true),Description("Gets or sets a description used in the folder browser")]
        public string Description
        {
            get
            {
                return memberDescription;
            }
            set
            {
                memberDescription = value;
            }
        }
        /// <summary>
        /// returns the text editor within this control
        /// </summary>
        [Browsable(false)]
        public TextBoxBase TextControl
        {
            // This returns the inner text box itself; setting its Text changes SelectedPath too.
            get
            {
                return folder;
            }
        }
        private void selectFolder_Click(object sender, EventArgs e)
        {
            // When a path is set, the dialog opens at that path.
            if (memberSelectedPath != null)
            {
                folderBrowser.SelectedPath = memberSelectedPath;
            }
            folderBrowser.Description = memberDescription;
            // Cancelling leaves the path unchanged and raises no event.
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                // The text box and the field are updated before the event is raised, so handlers
                // read the new path.
                memberSelectedPath = folderBrowser.SelectedPath;
                folder.Text = folderBrowser.SelectedPath;
                OnFolderSelected();
            }
        }

        private void folder_TextChanged(object sender, EventArgs e)
        {
            // Text typed into the box, when it is not read only, is a new selection; the setter
            // and the browse store their value first, so they raise no event here.
            if (folder.Text != (memberSelectedPath ?? string.Empty))
            {
                memberSelectedPath = folder.Text;
                OnFolderSelected();
            }
        }
    }
}
