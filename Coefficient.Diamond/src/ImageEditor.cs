using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Diamond
{

    /// <summary>
    /// Represents a type editor for Image, String, and their arrays that displays a picture of the image.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ImageEditor : FieldEditor
    {

        #region Variables

        /// <summary>
        /// Created in OnLoad, not the constructor, so it is null until the control loads; Dispose
        /// checks for that.
        /// </summary>
        private ExplorerDragDropUtility dragDrop;
        private Image actualImage;
        /// <summary>
        /// True only when this control loaded the image from a file and so owns it; an Image
        /// supplied through EditorValue is never disposed here.
        /// </summary>
        private bool actualIsLoaded;
        /// <summary>
        /// Set around programmatic writes to imagePath.Text so TextChanged does not load or clear
        /// the image again.
        /// </summary>
        private bool dontUpdatePath = false;
        private bool isString;

        #endregion

        #region Methods

        /// <summary>
        /// Intializes a new instance of the ImageEditor class.
        /// </summary>
        public ImageEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises an event for when the load method completes.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            /* Load the starting image from the value of the editor */
            string filePath;
            // A string field holds a file path and is loaded from disk; any other type is treated
            // as an Image value.
            if (EditorFieldType.FullName == "System.String")
            {
                isString = true;
                filePath = EditorValue as string;

                // A null path returns false with no beep, so an empty string field just leaves the
                // drag-and-drop hint showing.
                SetImageFile(filePath);
            }
            else
            {
                actualImage = EditorValue as Image;
                if (actualImage != null)
                {
                    // A supplied Image has no path, so the box is disabled and shows a
                    // placeholder; a right click re-enables it.
                    imagePath.Enabled = false;
                    dontUpdatePath = true;
                    imagePath.Text = "(Image)";
                    dontUpdatePath = false;

                    picture.Image = actualImage;
                    picture.Visible = true;
                    dragDropLabel.Visible = false;

                    // Not owned, so ClearImageFile leaves this image undisposed.
                    actualIsLoaded = false; /* We didn't load it, they set it */
                }
            }

            /* Resize the border so that exposed portion equals double the desired preview size (to account for borders) */
            AttributesHelperCollection attributesHelper = null;
            if (EditorPropertyField is System.Reflection.FieldInfo)
                attributesHelper = new AttributesHelperCollection(EditorPropertyField as System.Reflection.FieldInfo);
            else
                attributesHelper = new AttributesHelperCollection(EditorPropertyField as System.Reflection.PropertyInfo);

            int previewSize = 100;
            ImageEditorPreviewSizeAttribute previewSizeAttribute = attributesHelper.GetFirstAttribute<ImageEditorPreviewSizeAttribute>();
            if (previewSizeAttribute != null)
                previewSize = previewSizeAttribute.Size;

            // Two extra pixels for the one-pixel PixelBorder on each side. Example: preview 100
            // gives a 102x102 border.
            border.Size = new Size(previewSize + 2, previewSize + 2);
            // 25 is the top of the border, plus the border height, plus 3 of bottom margin.
            // Example: preview 100 gives 130; this must match RequestCustomHeight.
            this.Size = new Size(this.Size.Width, 25 + previewSize + 2 + 3);

            /* Remove drag and drop text if the size is too small to render it */
            if (previewSize < 64)
                dragDropLabel.Text = "";

            /* Drag and drop capability */
            dragDrop = new ExplorerDragDropUtility(OnDragDrop);
            // Both cover the preview area; which one is visible depends on whether an image is
            // loaded.
            dragDrop.AddControl(picture);
            dragDrop.AddControl(dragDropLabel);
        }

        /* Drag-and-drop event from the utility */
        private void OnDragDrop(ExplorerDragDropUtility utility, List<string> files)
        {
            // Only the first dropped file is used; the rest are ignored.
            if (files != null && files.Count > 0)
            {
                /* Get first file */
                string filePath = files[0];
                SetImageFile(filePath);
            }
        }

        /// <summary>
        /// Requests a custom height for the ImageEditor. Return -1 for no custom height.
        /// </summary>
        /// <returns></returns>
        public override int RequestCustomHeight()
        {
            AttributesHelperCollection attributesHelper = null;
            if (EditorPropertyField is System.Reflection.FieldInfo)
                attributesHelper = new AttributesHelperCollection(EditorPropertyField as System.Reflection.FieldInfo);
            else
                attributesHelper = new AttributesHelperCollection(EditorPropertyField as System.Reflection.PropertyInfo);

            int customHeight = 100;
            ImageEditorPreviewSizeAttribute customHeightAttribute = attributesHelper.GetFirstAttribute<ImageEditorPreviewSizeAttribute>();
            if (customHeightAttribute != null)
                customHeight = customHeightAttribute.Size;

            // The same sum OnLoad uses for this.Size, so the height the host reserves matches the
            // control.
            return 25 + customHeight + 2 + 3;
        }

        /// <summary>
        /// Sets the image file to load into the control. Used to specify a path when no value is present.
        /// </summary>
        /// <param name="path">The path to the image file to load in.</param>
        /// <returns></returns>
        public bool SetImageFile(string path)
        {
            if (path == null)
                return false;

            // Missing files and failed loads both beep and return false, leaving the current image
            // and value unchanged.
            if (File.Exists(path))
            {
                try
                {
                    // Loaded before the old image is cleared, so a bad file cannot wipe the
                    // current preview.
                    Image image = Image.FromFile(path);

                    // False keeps EditorValue as it is; it is overwritten just below with the new
                    // image or path.
                    ClearImageFile(false);

                    actualImage = image;
                    picture.Image = actualImage;

                    picture.Visible = true;
                    dragDropLabel.Visible = false;
                    actualIsLoaded = true;

                    /* Update text box */
                    dontUpdatePath = true;
                    // Written under the guard so TextChanged does not call SetImageFile again for
                    // the same file.
                    imagePath.Text = path;
                    dontUpdatePath = false;
                    imagePath.Enabled = true;

                    /* Store changes in the editor */
                    if (isString)
                    {
                        EditorValue = imagePath.Text;
                    }
                    else
                    {
                        EditorValue = actualImage;
                    }
                }
                catch
                {
                    System.Media.SystemSounds.Beep.Play();
                    return false;
                }
            }
            else
            {
                System.Media.SystemSounds.Beep.Play();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the image currently loaded into the control and cleans up any assosciated resources. Does not make any changes to the value of the editor.
        /// </summary>
        /// <param name="setEditor">True to set the value of the editor to null as opposed to NOT making any changes to the value of the editor.</param>
        public void ClearImageFile(bool setEditor = true)
        {
            // Only an image this control loaded is disposed; picture.Image is cleared first so the
            // PictureBox does not paint a disposed image.
            if (actualIsLoaded && actualImage != null)
            {
                picture.Image = null;
                actualImage.Dispose();
                actualImage = null;
                actualIsLoaded = false;
            }

            if (setEditor)
            {
                EditorValue = null;
            }

            dragDropLabel.Visible = true;
            picture.Visible = false;
        }

        private void openImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDlg = new OpenFileDialog())
            {
                fileDlg.Title = "Select the image file";
                fileDlg.Filter = "All Supported Formats|*.jpg;*.png;*.bmp;*.jpeg;*.gif|JPEG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg|Portable Network Graphics Files (*.png)|*.png|Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format Files (*.gif)|*.gif|All Files (*.*)|*";
                fileDlg.Multiselect = false;

                // The placeholder, an empty box and text with characters no path may hold are not
                // paths, so no starting folder is set for them.
                if (imagePath.Text != "(Image)" && imagePath.TextLength > 0)
                {
                    try { fileDlg.InitialDirectory = System.IO.Path.GetDirectoryName(imagePath.Text); }
                    catch (ArgumentException) { }
                }

                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    SetImageFile(fileDlg.FileName);
                    imagePath.Focus();
                }
            }
        }

        private void imagePath_TextChanged(object sender, EventArgs e)
        {
            if (!dontUpdatePath)
            {
                /* Try and load what we can off the stream */
                if (File.Exists(imagePath.Text))
                {
                    /* Only actually set clear if the load fails - case where " and " is typed will get partial")" and "image" names which could resolve to an image... avoid unnecessary image clears */
                    if (!SetImageFile(imagePath.Text))
                        ClearImageFile(true);
                }
                else
                {
                    // Any text that is not an existing file clears the preview and sets
                    // EditorValue to null.
                    ClearImageFile(true);
                }
            }
        }

        private void dragDropLabel_Click(object sender, EventArgs e)
        {
            // Clicking the hint or the preview opens the same browse dialog as the button.
            openImage_Click(null, null);
        }

        private void picture_Click(object sender, EventArgs e)
        {
            openImage_Click(null, null);
        }

        private void dragDropLabel_MouseDown(object sender, MouseEventArgs e)
        {
            /* If they right click, clear out the image and put them back to square one */
            if (e.Button == MouseButtons.Right)
            {
                // Re-enabled first because a supplied Image disables the box; setting empty text
                // then runs TextChanged, which clears the image and the value.
                imagePath.Enabled = true;
                imagePath.Text = "";
            }
        }

        private void picture_MouseDown(object sender, MouseEventArgs e)
        {
            /* If they right click, clear out the image and put them back to square one */
            if (e.Button == MouseButtons.Right)
            {
                imagePath.Enabled = true;
                imagePath.Text = "";
            }
        }

        #endregion
    }
}
