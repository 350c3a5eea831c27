/*
 * A button that opens an IconPopup just below itself, listing the images of its ImageList. When
 * the popup closes with a pick, that index becomes SelectedIconIndex, which sets the button's
 * Image. The popup is created on the first click. Its FormClosed handler reads the pick, then
 * disposes the popup and clears the field, so the next click creates a fresh one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
    public class IconPicker : Button
    {
        public IconPicker() : base()
        {
            InitializeComponent();
            // Clearing the text leaves the button showing only the chosen image.
            this.Text = string.Empty;
        }

        private System.ComponentModel.IContainer components = null;

        private ImageList memberImageList = null;
        [Description("A list of images that can appear in the icon picker")]
        [Category("Data")]
        public ImageList ImageList
        {
            get
            {
                return memberImageList;
            }
            set
            {
                memberImageList = value;
            }
        }
        /// <summary>
        /// -1 means no icon is selected.
        /// </summary>
        private int memberSelectedIconIndex = -1;
        [Description("The index of the selected icon from the image list."), Category("Data"), DefaultValue(-1)]
        public int SelectedIconIndex
        {
            get
            {
                return memberSelectedIconIndex;
            }
            set
            {
                // The index is stored even when no ImageList is set, but the Image then stays
                // unchanged. Assigning ImageList later does not refresh it.
                memberSelectedIconIndex = value;
                if (memberImageList != null)
                {
                    // An out-of-range index clears the image. For example, with 3 images, index 3
                    // or -1 gives no image and index 1 shows Images[1].
                    if (value < 0 || value >= memberImageList.Images.Count)
                    {
                        this.Image = null;
                    }
                    else
                    {
                        this.Image = memberImageList.Images[value];
                    }
                }
            }
        }

        private IconPopup popupWindow;

        public void ShowPopup()
        {
            // An already open popup is just shown again, so a second click does not create a
            // second window.
            if (popupWindow != null)
            {
                popupWindow.Show();
            }
            else if (memberImageList != null)
            {
                // Without an ImageList there is nothing to pick, so no popup opens.
                // Location is relative to the parent, so the parent converts it to screen
                // coordinates. Adding Height puts the popup under the button's bottom edge.
                Point screenPoint = Parent.PointToScreen(Location);
                screenPoint.Y += Height;
                popupWindow = new IconPopup(memberImageList, screenPoint);
                popupWindow.FormClosed += new FormClosedEventHandler(popupWindow_FormClosed);
                popupWindow.Show();
            }
        }
        private void popupWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The handler detaches itself before the popup is disposed and the field cleared.
            popupWindow.FormClosed -= new FormClosedEventHandler(popupWindow_FormClosed);
            // Only an index above -1 changes the selection, so closing the popup without a pick
            // keeps the current icon.
            if (popupWindow.SelectedItemIndex > -1)
            {
                SelectedIconIndex = popupWindow.SelectedItemIndex;
            }
            popupWindow.Dispose(); popupWindow = null;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Destroying the button's handle closes any open popup, so it does not outlive the
            // button.
            if (popupWindow != null)
            {
                popupWindow.Close(); popupWindow = null;
            }
        }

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
            this.SuspendLayout();
            this.ResumeLayout(false);

        }
    }

}
