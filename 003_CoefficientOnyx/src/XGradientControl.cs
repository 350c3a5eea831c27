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
            var br = new LinearGradientBrush(new Point(10, 10), new Point(10, 10), Color.Black, Color.White);
            ColorBlend cb = new ColorBlend(3);
            br.InterpolationColors = cb;
        }
    }
}
