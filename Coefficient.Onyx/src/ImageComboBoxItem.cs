/*
 * Holds the data for one ImageComboBox entry: display text, an optional explicit image, an index
 * into the combo box's ImageList, and Tag and Locator objects for callers. ToString returns the
 * text, so ordinary ComboBox text handling shows it.
 */
using System.Drawing;

namespace Coefficient.Onyx
{
    public class ImageComboBoxItem
    {
        private string memberText = null; // text to show
        private Image memberImage = null; // image EXPLICIT
        /// <summary>
        /// Defaults to 0, which ImageComboBox treats as a valid index; set -1 to draw no image.
        /// </summary>
        private int memberImageIndex; // otherwise lookup if its on image listing
        private object memberTag = null; // a tag area
        /// <summary>
        /// ImageComboBox lookups compare this by reference, so callers must pass the same object
        /// they stored.
        /// </summary>
        private object memberLocator = null; // this is used to locate things

        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string text, Image image)
        {
            memberImage = image;
            memberText = text;
        }
        public ImageComboBoxItem(string text)
        {
            memberText = text;
        }
        public ImageComboBoxItem(string text, int imageIndex)
        {
            memberText = text;
            memberImageIndex = imageIndex;
        }

        // link properties

        public string Text
        {
            get { return memberText; }
            set { memberText = value; }
        }
        public Image Image
        {
            get { return memberImage; }
            set { memberImage = value; }
        }
        public int ImageIndex
        {
            get { return memberImageIndex; }
            set { memberImageIndex = value; }
        }
        public object Tag
        {
            get { return memberTag; }
            set { memberTag = value; }
        }
        public object Locator
        {
            get { return memberLocator; }
            set { memberLocator = value; }
        }

        public override string ToString()
        {
            // Returns null when no text was set.
            return memberText;
        }
    }
}
