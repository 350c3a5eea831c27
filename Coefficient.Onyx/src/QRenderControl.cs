namespace Coefficient.Onyx
{
	using System.Drawing;

	/// <summary>
	/// A custom control that supports hit testing and rendering.
	/// </summary>
	public class QRenderControl
	{
		/// <summary>
		/// Gets or sets the location of the control.
		/// </summary>
		public Point Location
		{
			get { return this.memberLocation; }
			set { this.memberLocation = value; }
		}

		/// <summary>
		/// Gets or sets the size of the control.
		/// </summary>
		public Size Size
		{
			get { return this.memberSize; }
			set { this.memberSize = value; }
		}

		/// <summary>
		/// Gets or sets the rectangle for this control.
		/// </summary>
		public Rectangle Rectangle
		{
			// Rectangle is built from Location and Size on each read. Setting it updates both of
			// them.
			get { return new Rectangle(this.memberLocation, this.memberSize); }
			set
			{
				this.Location = value.Location;
				this.Size = value.Size;
			}
		}

		public Color BackColor
		{
			get { return this.memberBackColor; }
			set { this.memberBackColor = value; }
		}

		public Color ForeColor
		{
			get { return this.memberForeColor; }
			set { this.memberForeColor = value; }
		}

		/// <summary>
		/// Gets or sets whether or not the control is responsible for
		/// rendering itself. QRenderControl's base Render method will
		/// render the backcolor of this control on its own,
		/// however it is up to the control to call that method.
		/// </summary>
		public bool UserRendered
		{
			// When false, the base Render fills Rectangle with BackColor. When true, the base
			// Render draws nothing.
			get { return this.memberUserRendered; }
			set { this.memberUserRendered = value; }
		}

		/// <summary>
		/// Gets or sets whether or not the control is visible
		/// on the parent surface.
		/// </summary>
		public bool Visible
		{
			// Visible and Enabled start false, the default for bool.
			get { return this.memberVisible; }
			set { this.memberVisible = value; }
		}

		/// <summary>
		/// Gets or sets whether or not the control is enabled for
		/// mouse hit test / mouse interaction.
		/// </summary>
		public bool Enabled
		{
			get { return this.memberEnabled; }
			set { this.memberEnabled = value; }
		}

		/// <summary>
		/// Gets the QRenderSurface that owns this instance.
		/// </summary>
		public QRenderSurface Surface
		{
			get { return this.memberSurface; }
		}

		/// <summary>
		/// Virtual method to render itself.
		/// </summary>
		/// <param name="graphics"></param>
		public virtual void Render(Graphics graphics)
		{
			// draw the backcolor quadrangle if not userRendered
			if (this.memberUserRendered == false)
			{
				using (SolidBrush backbrush = new SolidBrush(this.memberBackColor))
				{
					graphics.FillRectangle(backbrush, this.Rectangle);
				}
			}
		}

		/// <summary>
		/// Forces the surface's redraw region to register this control's
		/// rectangle as dirty, and requests an update of the surface.
		/// </summary>
		public void Refresh()
		{
			// memberSurface is dereferenced here, so calling Refresh on a control without a
			// surface throws NullReferenceException.
			this.memberSurface.Invalidate(this.Rectangle);
			this.memberSurface.Update();
		}

		internal QRenderSurface memberSurface;
		/// <summary>
		/// Colors default to the system control and window-text colors.
		/// </summary>
		Color memberBackColor = SystemColors.Control;
		Color memberForeColor = SystemColors.WindowText;

		Point memberLocation;
		Size memberSize;
		bool memberUserRendered;
		bool memberVisible;
		bool memberEnabled;
	}
}
