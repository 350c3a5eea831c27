using System.Drawing;
namespace Coefficient.Onyx
{
    /// <summary>
    /// Represents an item contained in a ListBoxEx control.
    /// </summary>
    public class ListBoxExItem
    {
        /// <summary>
        /// Initializes a new instance of the ListBoxExItem class.
        /// </summary>
        public ListBoxExItem()
        {
            memberText = string.Empty;
        }
        /// <summary>
        /// Initializes a new instance of the ListBoxExItem class using the specified text.
        /// </summary>
        /// <param name="text">The string the item will display.</param>
        public ListBoxExItem(string text)
        {
            // The text is kept as given, so it can be null, unlike the parameterless constructor,
            // which uses an empty string.
            memberText = text;
        }
        /// <summary>
        /// Initializes a new instance of the ListBoxExItem class using the specified text and renderer.
        /// </summary>
        /// <param name="text">The string the item will display.</param>
        /// <param name="renderer">The ListBoxExRenderer used to render the item.</param>
        public ListBoxExItem(string text, ListBoxExRenderer renderer)
        {
            memberText = text;
            memberRenderer = renderer;
        }


        /// <summary>
        /// This initializer runs before every constructor body, so items built without a renderer
        /// use ListBoxEx.DefaultRenderer. The two-argument constructor overwrites it, even with
        /// null.
        /// </summary>
        private ListBoxExRenderer memberRenderer = ListBoxEx.DefaultRenderer;
        /// <summary>
        /// Gets or sets the renderer used when drawing the item.
        /// </summary>
        public ListBoxExRenderer Renderer
        {
            get
            {
                return memberRenderer;
            }
            set
            {
                memberRenderer = value;
            }
        }
        private string memberText;
        /// <summary>
        /// Gets or sets the text to be displayed by the item.
        /// </summary>
        public string Text
        {
            get
            {
                return memberText;
            }
            set
            {
                memberText = value;
            }
        }
        private object memberTag;
        /// <summary>
        /// Gets or sets an arbitrary object value to associate with the item.
        /// </summary>
        public object Tag
        {
            get
            {
                return memberTag;
            }
            set
            {
                memberTag = value;
            }
        }



        /// <summary>
        /// This caches the last result of Measure and stays zero until Measure runs. Draw uses it
        /// as the item's height.
        /// </summary>
        private int memberHeight;
        internal int Height
        {
            get
            {
                return memberHeight;
            }
            set
            {
                memberHeight = value;
            }
        }

        /// <summary>
        /// Measure must run before Draw, because Draw reads the cached height instead of measuring
        /// again.
        /// </summary>
        internal int Measure(Graphics graphics, ListBoxEx listBox, Size clientSize)
        {
            memberHeight = memberRenderer.MeasureItem(graphics, listBox, this, clientSize);
            return memberHeight;
        }
        internal void Draw(Graphics graphics, ListBoxEx listBox, int yOffset, Size clientSize, int index)
        {
            ListBoxExItemFlags flags = listBox.CreateFlags(index);
            // The item gets the full client width starting at yOffset. For example, yOffset 40,
            // width 200 and height 18 give the rectangle (0,40,200,18).
            memberRenderer.DrawItem(graphics, listBox, this, new Rectangle(0, yOffset, clientSize.Width, memberHeight), clientSize, flags);
        }
        internal void DrawSeparator(Graphics graphics, ListBoxEx listBox, int yOffset, Size clientSize)
        {
            // The separator's height is the renderer's Spacing value, not the item height.
            memberRenderer.DrawSeparator(graphics, listBox, this, new Rectangle(0, yOffset, clientSize.Width, Renderer.Spacing),clientSize);
        }



    }
}
