/*
 * Owner-drawn drop-down list that draws, for each item, a 16-pixel image slot followed by its
 * text. The image comes, in order of preference, from an ImageComboBoxItem's Image, from its
 * ImageIndex in ImageList, or from a "{n}" prefix in the text of any item; the prefix is removed
 * before drawing. The style is held at DropDownList. LocateItem and SelectViaLocateItem find items
 * by comparing Locator references.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
    public class ImageComboBox : ComboBox
    {
        System.ComponentModel.IContainer components;

        public ImageComboBox()
        {
            InitializeComponent();
            // OwnerDrawFixed makes the control call OnDrawItem for each item; DropDownList leaves
            // no edit box, which could not show an image.
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyleChanged += new System.EventHandler(ImageComboBox_DropDownStyleChanged);
        }
        // we can't have an image combo box in style dropdown, without a textbox even
        private void ImageComboBox_DropDownStyleChanged(object sender, EventArgs e)
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // Detaches the handler added in the constructor.
                DropDownStyleChanged -= new System.EventHandler(ImageComboBox_DropDownStyleChanged);
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        private ImageList memberImageList; // image listing
        // image listing, right there below datasource
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Description("A list of images associated with the items in the combo box.")]
        [System.ComponentModel.DefaultValue(null)]
        public ImageList ImageList
        {
            get { return memberImageList; }
            set { memberImageList = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Zero-sized bounds and index -1 (no item, as when the list is empty) are skipped.
            if (e.Bounds.Width < 1 || e.Bounds.Height < 1 || e.Index == -1)
                return;
            object entry;
            // If the index is no longer in Items, the item is not drawn.
            try { entry = Items[e.Index]; }
            catch (Exception) { return; }
            Image image = null; // first all no images in entry
            string text = string.Empty;
            int imageIndex = -1; // and first on the item index
            bool imageIndexExplicit = false;

            if (entry is ImageComboBoxItem) // if its an item type image box spec
            {
                var item = (ImageComboBoxItem)entry;
                text = item.Text;
                // An explicit Image takes priority over any index.
                if (item.Image != null) // if its explicit then ok
                {
                    image = item.Image;
                }
                else if (memberImageList != null && item.ImageIndex > -1) // index not null
                {
                    // then use it
                    imageIndex = item.ImageIndex;
                    // An index from the item stops the text-prefix parse below.
                    imageIndexExplicit = true;
                }
            }
            else
            {
                // jus do tostring
                text = entry.ToString();
                // ToString can return null, as ImageComboBoxItem does when its text is unset, so
                // null becomes empty here.
                if (text == null) text = string.Empty;
            }
            if (image == null && memberImageList != null)
            {
                if (!imageIndexExplicit)
                {
                    // Needs at least three characters and a leading "{". For "{3}Name", if
                    // indexText is "3", the text loses 3 characters (the braces and digit) and
                    // becomes "Name", with imageIndex 3. The text is cut before parsing, so a
                    // non-number inside the braces is still removed, and imageIndex keeps its old
                    // value.
                    if (text.Length > 2 && text.StartsWith("{")) // here we check syntax
                    {
                        var indexText = text.Substring(1).Upto("}");
                        try
                        {
                            text = text.Substring(indexText.Length + 2);
                            imageIndex = int.Parse(indexText); // make index override
                        }
                        catch { }
                    }
                }
                // Keeps the index within Images.Count, so an index past the end draws no image.
                if (imageIndex > -1 && imageIndex < ImageList.Images.Count) // we are not out of bound
                {
                    try
                    {
                        image = ImageList.Images[imageIndex];
                    }
                    catch { }
                }
            }

            var x = e.Bounds.X;
            var y = e.Bounds.Y;
            var h = e.Bounds.Height;
            var w = e.Bounds.Width;
            using (var backBrush = new SolidBrush(BackColor))
            using (var highlightBrush = new SolidBrush(SystemColors.Highlight))
            using (var foreBrush = new SolidBrush(ForeColor))
            using (var highlightForeBrush = new SolidBrush(SystemColors.HighlightText))
            {
                var curtextBrush = foreBrush;
                // When focused, the first 16 pixels keep the back color and only the rest is
                // highlighted; the text switches to the highlight text color.
                if (((e.State & DrawItemState.Focus) == DrawItemState.Focus))
                {
                    e.Graphics.FillRectangle(backBrush, new Rectangle(x, y, 16, h));
                    e.Graphics.FillRectangle(highlightBrush, new Rectangle(x + 16, y, w - 16, h));
                    curtextBrush = highlightForeBrush;
                }
                else
                {
                    e.Graphics.FillRectangle(backBrush, new Rectangle(x, y, w, h));
                }
                // draw the image
                int xc = 0;
                // DrawImageUnscaled draws the image at its own size from the item's top-left
                // corner.
                if (image != null)
                {
                    // do the size and image here
                    e.Graphics.DrawImageUnscaled(
                        image,
                        new Rectangle(
                            new Point(x + xc, y),
                            new Size(16, 16)
                            )
                        );
                }
                // The text always starts 18 pixels in, with or without an image, so all item text
                // lines up in one column.
                xc += 18;
                using (var sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.None;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    // Hide keeps an "&" from being drawn or shown as an underline.
                    sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
                    // render the text
                    e.Graphics.DrawString(
                        text,
                        e.Font,
                        curtextBrush,
                        new Rectangle(
                            x + xc,
                            y,
                            w - xc - 2,
                            h
                            ),
                        sf
                        );
                }
                // focus rectangle
                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
                {
                    // The focus rectangle covers the same area as the highlight, leaving the image
                    // slot outside it.
                    ControlPaint.DrawFocusRectangle(
                        e.Graphics,
                        new Rectangle(
                            x + 16,
                            y,
                            w - 16,
                            h
                            ),
                        Color.Black,
                        e.BackColor
                        );
                }
            }
        }
        // this is used to find a item via a locator
        public ImageComboBoxItem LocateItem(object locator)
        {
            // Only ImageComboBoxItem entries are checked, and the first match wins.
            foreach (var entry in Items)
            {
                if(entry is ImageComboBoxItem)
                {
                    var item = (ImageComboBoxItem)entry;
                    // On object operands == compares references, so a boxed value matches only the
                    // exact same boxed instance.
                    if (item.Locator == locator)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        // this will locate via locator and select index
        public ImageComboBoxItem SelectViaLocateItem(object locator)
        {
            // i counts every entry, matching or not, so it stays equal to the entry's position in
            // Items.
            int i = 0;
            foreach (var entry in Items)
            {
                if (entry is ImageComboBoxItem)
                {
                    var item = (ImageComboBoxItem)entry;
                    if (item.Locator == locator)
                    {
                        try
                        {
                            // Any exception from setting the selection is ignored, and the item is
                            // still returned.
                            SelectedIndex = i;
                        }
                        catch { }
                        return item;
                    }
                }
                i++;
            }
            return null;
        }
    }
}
