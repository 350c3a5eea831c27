/*
 * Scrollable container that paints its own border and then limits all further drawing to the area
 * inside it. OnPaint draws the border chosen by BorderStyle and shrinks the client rectangle by
 * that border's thickness. It then clips to the result and calls OnPaintInnerBackground followed
 * by OnPaintInner with it, so derived controls paint only inside the border. The pixel styles draw
 * with a cached pen that PixelBorderColor replaces.
 */
namespace Coefficient.Onyx
{
    using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Windows.Forms.VisualStyles;

	/// <summary>
	/// A control that represents a Scrolling Container control
	/// that contains a border around its edges and draws an
	/// inner background using the background color.
	/// </summary>
	[Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(IRootDesigner))]
	public class BorderedPanel : ScrollableControl
	{
		public BorderedPanel()
		{
			this.InitializeComponent();

			// All painting happens in OnPaint, and ResizeRedraw repaints the whole control on
			// resize so the edge border stays correct; double buffering hides the Clear done each
			// paint.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ContainerControl, true);
			this.SetStyle(ControlStyles.Selectable, false);

			this.DoubleBuffered = true;
		}

		/// <summary>
		/// The style of pixel border to paint around the edges of this control.
		/// </summary>
		[Category("Appearance")]
		[Description("The style the control will take around its borders.")]
		[DefaultValue(typeof(BorderedPanel), "PixelBorder")]
		public virtual BorderedPanelBorderStyle BorderStyle
		{
			get
			{
				return this.memberBorderStyle;
			}
			set
			{
				this.memberBorderStyle = value;
				// Refresh repaints at once, since the inner area's size depends on the border
				// thickness.
				this.Refresh();
			}
		}

		/// <summary>
		/// The color to apply to the pixel border.
		/// </summary>
		[Category("Appearance")]
		[Description("The color to apply to the pixel border around the edge of the control")]
		[DefaultValue(typeof(Color), "ControlDark")]
		public virtual Color PixelBorderColor
		{
			get
			{
				return this.memberPixelBorderColor;
			}
			set
			{
				this.memberPixelBorderColor = value;
				// The old pen is disposed before being replaced; OnPaint draws with the pen, not
				// the color field.
				this.pixelBorderPen.Dispose();
				this.pixelBorderPen = new Pen(this.memberPixelBorderColor);
				this.Refresh();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
		}

		protected virtual void OnPaintInner(PaintEventArgs e, Rectangle rect)
		{
		}

		protected virtual void OnPaintInnerBackground(PaintEventArgs e, Rectangle rect)
		{
			// Runs under the clip set by OnPaint, so Clear fills only the inner rectangle and
			// leaves the border alone.
			e.Graphics.Clear(this.BackColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// clear clip
			e.Graphics.ResetClip();

			// get the control area rectangle
			Rectangle rect = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);
			// DrawRectangle with a one-pixel pen covers Width + 1 pixels, so the outline is one
			// smaller: a 100x50 client gives (0,0,99,49), covering pixels 0–99 and 0–49.
			Rectangle outerrect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			Border3DSide sides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;

			// Each case shrinks rect by the border thickness; for 100x50, PixelBorder leaves
			// (1,1,98,48) and two-pixel styles leave (2,2,96,46). None keeps the full client area.
			switch (this.memberBorderStyle)
			{
				case BorderedPanelBorderStyle.PixelBorder:
					e.Graphics.DrawRectangle(this.pixelBorderPen, outerrect);
					this.ShrinkRectangle(ref rect, 1);
					break;
				case BorderedPanelBorderStyle.PixelBorderSpaced:
					e.Graphics.DrawRectangle(this.pixelBorderPen, outerrect);
					// A back-colored outline one pixel inside the first leaves a one-pixel gap
					// before the inner area.
					outerrect.X += 1;
					outerrect.Y += 1;
					outerrect.Width -= 2;
					outerrect.Height -= 2;
					using (Pen backPen = new Pen(this.BackColor))
					{
						e.Graphics.DrawRectangle(backPen, outerrect);
					}
					this.ShrinkRectangle(ref rect, 2);
					break;
				case BorderedPanelBorderStyle.RaisedThick:
					ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.Raised, sides);
					this.ShrinkRectangle(ref rect, 2);
					break;
				case BorderedPanelBorderStyle.RaisedThin:
					ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.RaisedInner, sides);
					this.ShrinkRectangle(ref rect, 1);
					break;
				case BorderedPanelBorderStyle.SunkenThick:
					ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.Sunken, sides);
					this.ShrinkRectangle(ref rect, 2);
					break;
				case BorderedPanelBorderStyle.SunkenThin:
					ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.SunkenInner, sides);
					this.ShrinkRectangle(ref rect, 1);
					break;
			}

			// Intersecting the clip keeps both overridable paint steps from drawing over the
			// border.
			e.Graphics.SetClip(rect, CombineMode.Intersect);

			this.OnPaintInnerBackground(e, rect);
			this.OnPaintInner(e, rect);
		}

		/// <summary>
		/// Insets every edge by shrinkBy, taking twice that from width and height.
		/// </summary>
		private void ShrinkRectangle(ref Rectangle rectangle, int shrinkBy)
		{
			rectangle.X += shrinkBy;
			rectangle.Y += shrinkBy;
			rectangle.Width -= (shrinkBy * 2);
			rectangle.Height -= (shrinkBy * 2);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				this.pixelBorderPen.Dispose();
			}

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		public enum BorderedPanelBorderStyle
		{
			None = 0,

			PixelBorder = 1,
			PixelBorderSpaced = 2,

			RaisedThick = 3,
			RaisedThin = 4,

			SunkenThick = 5,
			SunkenThin = 6
		}

		private System.Drawing.Color memberPixelBorderColor = SystemColors.ControlDark;
		private BorderedPanelBorderStyle memberBorderStyle;
		private Pen pixelBorderPen = new Pen(SystemColors.ControlDark);
	}
}
