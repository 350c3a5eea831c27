/*
 * Edits a string field that holds file paths, using a text box, a button that opens a save or open
 * dialog, and files dragged from Explorer onto the box. OnLoad requires a string field and reads a
 * FileDialogAttribute from the field or property, falling back to a default instance when there is
 * none. It then fills the box from EditorValue and registers drop handling. Dialog choices and
 * dropped files all end by setting the box text, and its TextChanged handler copies that text to
 * EditorValue unless dontUpdatePath is raised. Several files become one string of quoted names
 * joined by commas.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;

namespace Coefficient.Diamond
{
    [ToolboxItem(false)]
    public class FileDialogEditor : FieldEditor
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox path;
        private Button open;
        /// <summary>
        /// Created in OnLoad and released in Dispose.
        /// </summary>
        private ExplorerDragDropUtility dragDrop;


        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }

            // Released whether or not disposing is true, then cleared so a second Dispose skips
            // it.
            if (dragDrop != null)
            {
                dragDrop.Dispose();
                this.dragDrop = null;
            }
            
            base.Dispose( disposing );
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileDialogEditor));
            this.path = new System.Windows.Forms.TextBox();
            this.open = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // path
            // 
            this.path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.path.Location = new System.Drawing.Point(1, 1);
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
            // FileDialogEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.open);
            this.Controls.Add(this.path);
            this.Name = "FileDialogEditor";
            this.Size = new System.Drawing.Size(413, 22);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public FileDialogEditor()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Full type names are compared, so any type other than string fails once the control
            // loads.
            if (this.EditorFieldType.FullName != (typeof(string).FullName))
            {
                throw new InvalidOperationException("FileDialogEditor must be used on type string.");
            }
            AttributesHelperCollection attrHelper = null;
            // Anything that is not a FieldInfo is handed over as a PropertyInfo.
            if (EditorPropertyField is FieldInfo)
            {
                attrHelper = new AttributesHelperCollection(EditorPropertyField as FieldInfo);
            }
            else
                attrHelper = new AttributesHelperCollection(EditorPropertyField as PropertyInfo);

            attribute = attrHelper.GetFirstAttribute<FileDialogAttribute>();
            if (attribute == null)
            {
                // With a default instance here, the handlers that follow never read a null
                // attribute.
                attribute = new FileDialogAttribute();
            }
            // Only typing is blocked; the browse button and drag-and-drop still set the text.
            if (!attribute.TextBoxEnabled)
                path.Enabled = false;

            // The flag stops path_TextChanged from writing the loaded text back into EditorValue.
            dontUpdatePath = true;
            path.Text = EditorValue as string;
            dontUpdatePath = false;

            dragDrop = new ExplorerDragDropUtility(OnDragDrop);
            dragDrop.AddControl(path);
        }

        void OnDragDrop(ExplorerDragDropUtility utility, List<string> files)
        {
            // An empty drop is ignored, so the current path stays.
            if (files != null && files.Count > 0)
            {
                SetMultiFile(files);
            }
        }

        /// <summary>
        /// One file is shown as a bare path and no files as an empty box. Two or more are quoted
        /// and joined, so a.txt and b.txt become "a.txt","b.txt". The list passed in is changed in
        /// place.
        /// </summary>
        private void SetMultiFile(List<string> files)
        {
            if (files.Count == 1)
            {
                path.Text = files[0];
                return;
            }
            if (files.Count == 0)
            {
                path.Text = "";
                return;
            }

            for (int i = 0; i < files.Count; i++)
            {
                files[i] = "\"" + files[i] + "\"";
            }
            path.Text = string.Join(",", files.ToArray());
        }

        void open_Click(object sender, EventArgs e)
        {
            if (this.attribute.IsSaveDialog)
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Title = attribute.Title;
                    saveFileDialog.Filter = GetFilter();
                    saveFileDialog.DefaultExt = attribute.DefaultExtension;
                    // These two options are copied only when the attribute marks them as set, so
                    // the dialog defaults stay otherwise.
                    if (attribute.addExtensionSet)
                        saveFileDialog.AddExtension = attribute.AddExtension;
                    if (attribute.checkFileExistsSet)
                        saveFileDialog.CheckFileExists = attribute.CheckFileExists;

                    // An empty box, or text that is no single path, such as several quoted names,
                    // leaves the dialog's default folder; otherwise it starts in the folder of the
                    // current text.
                    if (path.TextLength > 0)
                        try { saveFileDialog.InitialDirectory = Path.GetDirectoryName(path.Text); }
                        catch (ArgumentException) { }

                    // Only the save dialog is pre-filled with the current text; the open dialog
                    // just starts in its folder.
                    saveFileDialog.FileName = path.Text;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // With Multiselect set, the save dialog's FileNames also go through
                        // SetMultiFile.
                        if (attribute.Multiselect)
                        {
                            SetMultiFile(new List<string>(saveFileDialog.FileNames));
                        }
                        else
                            path.Text = saveFileDialog.FileName;

                        path.Focus();
                    }
                }
            }
            else
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Title = attribute.Title;
                    openFileDialog.Filter = GetFilter();
                    openFileDialog.Multiselect = attribute.Multiselect;
                    openFileDialog.DefaultExt = attribute.DefaultExtension;
                    if (attribute.addExtensionSet)
                        openFileDialog.AddExtension = attribute.AddExtension;
                    if (attribute.checkFileExistsSet)
                        openFileDialog.CheckFileExists = attribute.CheckFileExists;

                    // Works as in the save branch: a path that cannot be parsed leaves the
                    // dialog's default folder.
                    if (path.TextLength > 0)
                        try { openFileDialog.InitialDirectory = Path.GetDirectoryName(path.Text); }
                        catch (ArgumentException) { }

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (attribute.Multiselect)
                        {
                            SetMultiFile(new List<string>(openFileDialog.FileNames));
                        }
                        else
                            path.Text = openFileDialog.FileName;

                        path.Focus();
                    }
                }
            }
        }


        private string GetFilter()
        {
            // An explicit Filter wins unless it is blank or whitespace; otherwise the CommonFilter
            // value is turned into a filter string.
            if (!string.IsNullOrWhiteSpace(this.attribute.Filter))
                return attribute.Filter;

            return FileDialogAttribute.GetCommonFilter(this.attribute.CommonFilter);
        }

        void path_TextChanged(object sender, EventArgs e)
        {
            // Each edit, whether typed, dropped or chosen in a dialog, reaches EditorValue at once
            // unless this flag is raised.
            if (!dontUpdatePath)
                EditorValue = path.Text;
        }


        /// <summary>
        /// Raised only while OnLoad fills the box.
        /// </summary>
        bool dontUpdatePath = false;
        /// <summary>
        /// Assigned in OnLoad, and never null after it, so open_Click and GetFilter depend on
        /// OnLoad having run.
        /// </summary>
        FileDialogAttribute attribute;

    }
}
