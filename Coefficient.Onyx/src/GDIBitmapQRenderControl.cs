/*
 * Draws an optional GDIBitmap at the control's location after the base rendering, with
 * UserRendered set at construction; a null Image leaves only the base output.
 */
namespace Coefficient.Onyx
{
	using System.Drawing;
	
	public class GDIBitmapQRenderControl : QRenderControl
	{
		private GDIBitmap memberImage = null;
		
		public GDIBitmap Image
		{
			get
			{
				return this.memberImage;
			}
			set
			{
				this.memberImage = value;
			}
		}
		
		public GDIBitmapQRenderControl()
			: base()
		{
			this.UserRendered = true;
		}

		public override void Render(Graphics graphics)
		{
			base.Render(graphics);

			if (this.memberImage != null)
				GraphicsHelper.DrawImage(graphics, this.memberImage, this.Location.X, this.Location.Y, true);
		}
	}
}
