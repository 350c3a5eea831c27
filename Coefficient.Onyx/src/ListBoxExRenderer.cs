using System.Drawing;
using System.Drawing.Drawing2D;

namespace Coefficient.Onyx
{
    /// <summary>
    /// Draws the items in a ListBoxEx control.  
    /// </summary>
    /// <remarks>
    /// The ListBoxEx control does not draw its own items; instead, it relies on a ListBoxExRenderer to contain all of
    /// the rendering behavior.  This enables multiple ListBoxEx controls to share appearance preferences and is what
    /// gives the ListBoxEx control such a great deal of flexibility.
    /// </remarks>
    public class ListBoxExRenderer
    {
        /// <summary>
        /// The format is shared by every DrawItem call on this renderer, so changing it affects all
        /// lists that use the renderer.
        /// </summary>
        private StringFormat format = new StringFormat(StringFormatFlags.NoWrap);

        public ListBoxExRenderer()
        {
            // Long item text is cut with an ellipsis on one line instead of wrapping past the row
            // height.
            format.Trimming = StringTrimming.EllipsisCharacter;
        }

        /// <summary>
        /// Pixel gap drawn after each item except the last; the list measures and hit-tests with
        /// it, so it must not change between measure and paint.
        /// </summary>
        public virtual int Spacing
        {
            get { return 0; }
        }

        /// <summary>
        /// The returned height is what the list uses for layout and hit-testing; the default is one
        /// line of the list's font.
        /// </summary>
        public virtual int MeasureItem(Graphics graphics, ListBoxEx listBox, ListBoxExItem item, Size clientSize)
        {
            return listBox.Font.Height;
        }

        public virtual void DrawItem(Graphics graphics, ListBoxEx listBox, ListBoxExItem item, Rectangle bounds, Size clientSize, ListBoxExItemFlags flags)
        {
            Brush backColor = SystemBrushes.Window;

            // Selection takes priority over hover when both flags are set.
            if ((flags & ListBoxExItemFlags.Selected) == ListBoxExItemFlags.Selected)
            {
                backColor = SystemBrushes.Highlight;
            }
            else if ((flags & ListBoxExItemFlags.MouseOver) == ListBoxExItemFlags.MouseOver)
            {
                backColor = Brushes.LightGray;
            }

            graphics.FillRectangle(backColor, bounds);
            // Selected text takes the highlight text colour to stand out on the highlight.
            graphics.DrawString(item.Text, listBox.Font, (flags & ListBoxExItemFlags.Selected) == ListBoxExItemFlags.Selected ? SystemBrushes.HighlightText : SystemBrushes.WindowText, bounds, format);
        }

        public virtual void DrawSeparator(Graphics graphics, ListBoxEx listBox, ListBoxExItem item, Rectangle bounds, Size clientSize)
        {
            using (SolidBrush backBrush = new SolidBrush(listBox.BackColor))
            {
                graphics.FillRectangle(backBrush, bounds);
            }
        }

        public virtual void OnMouseMove(ListBoxExMouseEventArgs e) { }

        public virtual void OnMouseEnter(ListBoxExMouseEventArgs e)
        {
            // Returning true makes the list invalidate the item so the hover background appears.
            e.RepaintItem = true;
        }

        public virtual void OnMouseLeave(ListBoxExMouseEventArgs e)
        {
            // Returning true makes the list invalidate the item so the hover background is
            // cleared.
            e.RepaintItem = true;
        }

        public virtual void OnMouseDown(ListBoxExMouseEventArgs e) { }
        public virtual void OnMouseUp(ListBoxExMouseEventArgs e) { }
    }
}
