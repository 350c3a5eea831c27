namespace Coefficient.Onyx
{
	using System.Drawing;

	/// <summary>
	/// Creates an image-based button control for GDI programs.
	/// Non-selected image renders regularly.
	/// Selected image renders when Selected is true.
	/// </summary>
	public class GDIBitmapButtonQRenderControl : QRenderControl
	{
		/// <summary>
		/// With UserRendered set, base.Render draws no background, so only the image is painted.
		/// </summary>
		public GDIBitmapButtonQRenderControl()
		{
			// base class should get out of the way and let us deal with things
			this.UserRendered = true;
		}

		public GDIBitmap Image
		{
			get { return this.memberImage; }
			set { this.memberImage = value; }
		}

		public GDIBitmap HoverImage
		{
			get { return this.memberHoverImage; }
			set { this.memberHoverImage = value; }
		}

		public GDIBitmap SelectedImage
		{
			get { return this.memberSelectedImage; }
			set { this.memberSelectedImage = value; }
		}

		public GDIBitmap DisabledImage
		{
			get { return this.memberDisabledImage; }
			set { this.memberDisabledImage = value; }
		}

		public bool Selected
		{
			get { return this.memberSelected; }
			set
			{
				this.memberSelected = value;
				// Refresh needs a surface, so setting Selected on a button not yet on a surface
				// throws.
				this.Refresh();
			}
		}

		/// <summary>
		/// Only Image and SelectedImage are drawn, at Location. A null image for the current state
		/// draws nothing.
		/// </summary>
		public override void Render(Graphics graphics)
		{
			base.Render(graphics);

			if (this.memberSelected == true)
			{
				if (this.memberSelectedImage != null)
				{
					GraphicsHelper.DrawImage(
						graphics,
						this.memberSelectedImage,
						this.Location.X,
						this.Location.Y,
						true);
				}
			}
			else
			{
				if (this.memberImage != null)
				{
					GraphicsHelper.DrawImage(
						graphics,
						this.memberImage,
						this.Location.X,
						this.Location.Y,
						true);
				}
			}
		}

		private GDIBitmap memberImage;
		private GDIBitmap memberHoverImage;
		private GDIBitmap memberSelectedImage;
		private GDIBitmap memberDisabledImage;
		private bool memberSelected;
	}
}
