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
            var br = new LinearGradientBrush(new Point(0, 0), new Point(10, 10), Color.Black, Color.White);
            ColorBlend cb = new ColorBlend(3);
            cb.Colors = new[] { Color.Black, Color.Gray, Color.White };
            cb.Positions = new[] { 0f, 0.5f, 1f };
            br.InterpolationColors = cb;
            br.Dispose();
        }
    }
}
