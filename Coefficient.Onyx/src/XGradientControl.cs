/*
 * XControl whose Render first calls the base rendering. It then builds a LinearGradientBrush with
 * three evenly spaced stops, black, gray and white, and disposes the brush before returning.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Coefficient.Onyx
{
    public class XGradientControl : XControl
    {
        public XGradientControl()
        {
            UserRendered = false;
        }

        public override void Render(Graphics graphics, Rectangle area)
        {
            base.Render(graphics, area);
            // A brush needs two different points, and a blend runs from position 0 to 1.
            var brush = new LinearGradientBrush(new Point(0, 0), new Point(10, 10), Color.Black, Color.White);
            // The three positions match the three colors one to one, with gray at the midpoint
            // 0.5.
            ColorBlend blend = new ColorBlend(3);
            blend.Colors = new[] { Color.Black, Color.Gray, Color.White };
            blend.Positions = new[] { 0f, 0.5f, 1f };
            brush.InterpolationColors = blend;
            brush.Dispose();
        }
    }
}
