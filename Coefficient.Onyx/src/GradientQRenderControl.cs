using System.Drawing;
using System.Drawing.Drawing2D;

namespace Coefficient.Onyx
{
	/// <summary>
	/// QRenderControl that prepares a test gradient brush
	/// </summary>
	public class GradientQRenderControl : QRenderControl
	{
		/// <summary>
		/// Initializes Gradient Renderer
		/// </summary>
		public GradientQRenderControl()
		{
			// UserRendered is a base member and is cleared before any Render call.
			UserRendered = false;
		}

		/// <summary>
		/// Renders the control
		/// </summary>
		/// <param name="graphics">The graphics to render on.</param>
		public override void Render(Graphics graphics)
		{
			base.Render(graphics);
			
			// The test brush and its three-entry blend are prepared after the base render; a brush
			// needs two different points, and a blend runs from position 0 to 1.
			LinearGradientBrush testBrush = new LinearGradientBrush(new Point(0,0), new Point(10,10), Color.Black, Color.White);
			ColorBlend clrBlend = new ColorBlend(3);
			clrBlend.Colors = new[] { Color.Black, Color.Gray, Color.White };
			clrBlend.Positions = new[] { 0f, 0.5f, 1f };
			testBrush.InterpolationColors = clrBlend;
			testBrush.Dispose();
		}
	}
}
