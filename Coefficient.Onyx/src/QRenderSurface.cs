#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	public class QRenderSurface : UserControl
	{
		#region Construction
		public QRenderSurface()
		{
			// The collection is created before InitializeComponent and is given this surface.
			memberQRenderControls = new QRenderControlCollection( this );
			InitializeComponent();
			// Opaque skips the background pass, so OnPaint must clear the surface itself before
			// drawing the controls.
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true );
			this.DoubleBuffered = true;
		}
		#endregion
		#region Private Members
		private System.ComponentModel.IContainer components;
		private QRenderControlCollection memberQRenderControls;
		#endregion
		#region Support Code
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// QRenderSurface
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "QRenderSurface";
			this.Size = new System.Drawing.Size(319, 277);
			this.ResumeLayout(false);

		}
		#endregion
		#region Public Properties
		public QRenderControlCollection QRenderControls
		{
			get{ return memberQRenderControls; }
		}

		public Point Offset { get; set; }
		#endregion

		#region Rendering
		protected override void OnPaint( PaintEventArgs e )
		{
			// evaluate design mode state
			if ( this.DesignMode )
			{
				// clear graphics
				e.Graphics.Clear( Color.Black );

				// write debug information
				e.Graphics.DrawString( "Design Mode - This is not seen at runtime.", this.Font, new SolidBrush( Color.White ), 0, 0 );
			}
			else
			{
				// clear graphics
				e.Graphics.Clear( this.BackColor );
			}

			// re-render clip
			RenderSection( e.Graphics, e.ClipRectangle );

			// reset area
			e.Graphics.ResetClip();
		}

		/// <summary>
		/// Controls draw in collection order, so later ones paint over earlier ones. Each is
		/// clipped to where the update area and its Rectangle overlap, and is skipped when they do
		/// not overlap.
		/// </summary>
		public void RenderSection( Graphics graphics, Rectangle area )
		{
			// loop through controls in collection order
			foreach ( QRenderControl control in memberQRenderControls )
			{
				// see if area intersects with control
				if ( area.IntersectsWith( control.Rectangle ) )
				{
					// reset clip
					graphics.ResetClip();

					// set clip; the graphics keeps its own copy, so the region is released here
					using ( Region clipRegion = new Region( area ) )
					{
						clipRegion.Intersect( control.Rectangle );
						graphics.Clip = clipRegion;

						// draw control
						control.Render( graphics );
					}
				}
			}
		}
		#endregion

		#region Static Operations
		public static void MapGraphics( Graphics graphics, QRenderControl control, Rectangle area )
		{
			// derive an area specific to the control
			// but within the update rectangle.
			graphics.ResetClip();
			graphics.SetClip( area );
			graphics.RenderingOrigin = area.Location;
		}
		#endregion
	}
}
