/*
 * Draws a two-pixel etched horizontal rule: a ForeColor line on the top row and a BackColor line
 * on the row below it. The control is not selectable, and it paints its own pixels instead of a
 * background. OnResize forces the height back to 2 on every resize, so only the width follows
 * layout. When the height is already 2, setting it again does not raise another resize.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	[Designer( typeof( HorizontalSeparatorDesigner ) )]
	public class HorizontalSeparator : System.Windows.Forms.Control
	{
		#region Construction

		private System.ComponentModel.IContainer components;
		#region Override Code
		protected override void Dispose( bool disposing )
		{
			// if control is being disposed
			if ( disposing )
			{
				// clean drawing objects
				if ( components != null )
				{
					components.Dispose();
				}
			}

			// call base class event
			base.Dispose( disposing );
		}
		#endregion

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		public HorizontalSeparator()
		{
			// initialize components
			InitializeComponent();

			// configure control styles
			SetStyle( ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.Selectable, false );
			// BackColor is used as the highlight line colour, not as a fill; OnPaintBackground
			// draws nothing.
			BackColor = SystemColors.ControlLightLight;
			ForeColor = SystemColors.ControlDark;
		}
		#endregion
		#region Drawing Logic
		protected override void OnPaint( PaintEventArgs e )
		{
			int width = this.ClientSize.Width;
			using ( Pen pback = new Pen( BackColor ) )
				using ( Pen pfore = new Pen( ForeColor ) )
				{
					// The dark line is on row 0 and the light line is on row 1. Together they fill
					// the whole two-pixel height, which the Opaque style relies on.
					e.Graphics.DrawLine( pfore, 0, 0, width, 0 );
					e.Graphics.DrawLine( pback, 0, 1, width, 1 );
				}
		}

		protected override void OnPaintBackground( PaintEventArgs pevent )
		{
			// ignore event, transparent background
		}
		#endregion

		#region Resizing
		protected override void OnResize( EventArgs e )
		{
			// Set before base.OnResize, so handlers that run after this see the corrected height.
			Height = 2;
			base.OnResize( e );
		}
		#endregion
	}
}
