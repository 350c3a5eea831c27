using System.Drawing;

namespace Coefficient.Onyx
{
    // a rectangle type control
    public class XRectangleControl : XControl
    {  
        public XRectangleControl()
        {
            UserRendered = true;
        }
        public XRectangleControl(Rectangle rectangle)
            : this()
        {
            Rectangle = rectangle;
        }

        // whether the rectangle is filled or only outlined
        private bool
            memberFilled = true;

        public bool Filled
        {
            get { return memberFilled; }
            set { memberFilled = value; }
        }

        // render
        public override void Render(Graphics graphics, Rectangle area)
        {
            // The base draws first, so the rectangle is painted over it.
            base.Render(graphics, area);

            // Nothing is drawn when Rectangle has no width or height, even though the drawing
            // fills area.
            if(Rectangle.Width > 0 &&
                Rectangle.Height > 0)
            {
                if (memberFilled)
                {
                    // Filled paints the whole area with the fore color; otherwise only its outline
                    // is drawn.
                    graphics.FillRectangle(foreColorBrush, area);
                }
                else
                {
                    // One pixel in from the right and bottom, so the outline stays inside the area.
                    graphics.DrawRectangle(foreColorPen, area.X, area.Y, area.Width - 1, area.Height - 1);
                }
            }
        }
    }
}
