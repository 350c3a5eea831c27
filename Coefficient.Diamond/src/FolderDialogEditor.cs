/*
 * Edits a string field or property as a folder path, using a text box and a button that opens a
 * folder browser. OnLoad reads the member's FolderDialogAttribute, or a default one, fills the
 * text box without writing back, and registers the text box for Explorer drops. After that, every
 * text change, whether typed, dropped or picked in the dialog, is written to EditorValue by
 * path_TextChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// A "plumbed in" editor that can be used with Diamond_ObjectEditor.
    /// This editor can be used on the type: System.String.
    /// </summary>
    [ToolboxItem(false)]
    public class FolderDialogEditor : FieldEditor
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox path;
        private System.Windows.Forms.Button open;
        private ExplorerDragDropUtility dragDrop;
        /// <summary>
        /// True only while OnLoad copies EditorValue into the text box, so that path_TextChanged
        /// does not write the same value straight back.
        /// </summary>
        private bool dontUpdatePath;
        /// <summary>
        /// Set in OnLoad and not null after that, so open_Click can read it; a default instance is
        /// used when the member has no FolderDialogAttribute.
        /// </summary>
        private FolderDialogAttribute attribute;

        #region implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // Set to null after release so that a second Dispose call skips it.
            if (this.dragDrop != null)
            {
                this.dragDrop.Dispose();
                this.dragDrop = null;
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderDialogEditor));
            this.path = new System.Windows.Forms.TextBox();
            this.open = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // path
            // 
            this.path.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); this.path.Location = new System.Drawing.Point(1, 1);
            this.path.MaxLength = 99999999;
            this.path.Name = "path";
            this.path.Size = new System.Drawing.Size(382, 20);
            this.path.TabIndex = 1;
            this.path.TextChanged += new System.EventHandler(this.path_TextChanged);
            // 
            // open
            // 
            this.open.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.open.Image = ((System.Drawing.Image)(resources.GetObject("open.Image")));
            this.open.Location = new System.Drawing.Point(389, 0);
            this.open.Name = "open";
            this.open.Size = new System.Drawing.Size(25, 23);
            this.open.TabIndex = 2;
            this.open.UseVisualStyleBackColor = true;
            this.open.Click += new System.EventHandler(this.open_Click);
            // 
            // FolderDialogEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.open);
            this.Controls.Add(this.path);
            this.Name = "FolderDialogEditor";
            this.Size = new System.Drawing.Size(413, 22);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public FolderDialogEditor()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only exactly System.String passes; any other member type stops loading with an
            // exception.
            if (this.EditorFieldType.FullName != "System.String")
            {
                throw new InvalidOperationException("FolderDialogEditor must be used on type string.");
            }

            AttributesHelperCollection attributes = null;

            // The member is read as a field when it is a FieldInfo, and otherwise it is treated as
            // a property.
            if (this.EditorPropertyField is System.Reflection.FieldInfo)
            {
                attributes = new AttributesHelperCollection(this.EditorPropertyField as System.Reflection.FieldInfo);
            }
            else
            {
                attributes = new AttributesHelperCollection(this.EditorPropertyField as System.Reflection.PropertyInfo);
            }

            this.attribute = attributes.GetFirstAttribute<FolderDialogAttribute>();

            if (this.attribute == null)
            {
                this.attribute = new FolderDialogAttribute();
            }

            // Only the text box is disabled; the browse button can still set the path.
            if (!this.attribute.TextBoxEnabled)
            {
                path.Enabled = false;
            }

            this.dontUpdatePath = true;

            path.Text = this.EditorValue as string;

            this.dontUpdatePath = false;

            // Registered after the initial text is set; OnDragDrop receives the list of dropped
            // files.
            this.dragDrop = new ExplorerDragDropUtility(this.OnDragDrop);
            dragDrop.AddControl(path);
        }

        private void OnDragDrop(ExplorerDragDropUtility utility, List<string> files)
        {
            if (files != null && files.Count > 0)
            {
                // Only the first dropped item is used: a folder as it is, a file gives its folder.
                // For example, C:\Temp\a.txt gives C:\Temp, and a dropped folder C:\Temp\sub
                // gives C:\Temp\sub.
                path.Text = Directory.Exists(files[0]) ? files[0] : Path.GetDirectoryName(files[0]);
            }
        }

        private void open_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // These flags are true only when the attribute's setters ran, so a default
                // attribute leaves the dialog's own Description and RootFolder unchanged.
                if (this.attribute.descriptionSet)
                {
                    dialog.Description = this.attribute.Description;
                }

                if (this.attribute.rootFolderSet)
                {
                    dialog.RootFolder = this.attribute.RootFolder;
                }
                
                dialog.SelectedPath = path.Text;
                dialog.ShowNewFolderButton = this.attribute.ShowNewFolderButton;

                // On cancel the text is kept; on OK the new text reaches EditorValue through
                // path_TextChanged.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    path.Text = dialog.SelectedPath;
                    path.Focus();
                }
            }
        }

        private void path_TextChanged(object sender, EventArgs e)
        {
            // Skipped during OnLoad's initial fill; after that, each edit, drop or dialog choice
            // updates EditorValue.
            if (!this.dontUpdatePath)
            {
                this.EditorValue = path.Text;
            }
        }

        #endregion
    }
}
