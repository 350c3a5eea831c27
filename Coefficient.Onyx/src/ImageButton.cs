/*
 * Paints a clickable image button that chooses one of four images from its enabled, hover and
 * pressed state, with an optional caption centred in a band along the bottom edge. The mouse
 * overrides update two flags, mouseOverControl and mouseDownOnControl, and call Refresh. OnPaint
 * then reads those flags to pick the image. The image setters repaint at once. Click and the other
 * standard events come from Control itself.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Coefficient.Onyx;

#endregion

namespace Coefficient.Onyx
{
	[DefaultEvent("Click")]
	public class ImageButton : Control
	{
		#region Constructor
		public ImageButton()
		{
			DoubleBuffered = true;
			// SupportsTransparentBackColor lets BackColor be transparent, so areas the image does
			// not cover show the parent.
			SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true );
			InitializeComponent();
		}
		#endregion

		#region Public Properties
		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the standard up image for the control" )]
		[DefaultValue( null )]
		public Image ImageNormal
		{
			get { return memberImageNormal; }
			set
			{
				memberImageNormal = value;
				Refresh();
			}
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the disabled image for the button. Shown when disabled is true." )]
		[DefaultValue( null )]
		public Image ImageDisabled
		{
			get { return memberImageDisabled; }
			set
			{
				memberImageDisabled = value;
				Refresh();
			}
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the image which is shown when the user clicks the button." )]
		[DefaultValue( null )]
		public Image ImageDown
		{
			get { return memberImageDown; }
			set
			{
				memberImageDown = value;
				Refresh();
			}
		}

		[Browsable( true )]
		[DefaultValue( null )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the image which is shown when the user hovers over the button with the mouse." )]
		public Image ImageHover
		{
			get { return memberImageHover; }
			set
			{
				memberImageHover = value;
				Refresh();
			}
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the title of the control" )]
		[DefaultValue( "" )]
		public string Title
		{
			get { return memberTitle; }
			set { memberTitle = value; }
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets whether or not to stretch the images used by the button to the size of the control." )]
		[DefaultValue( false )]
		public bool StretchImages
		{
			get { return memberStretchImages; }
			set { memberStretchImages = value; }
		}

		#endregion

		#region Drawing Logic
		protected override void OnPaint( PaintEventArgs e )
		{
			// call base class event
			base.OnPaint( e );

			// draw correct image based on state
			Image image = memberImageNormal;

			// The order is: disabled, then pressed, then hover, then normal. A state whose image
			// is null falls through to the next one; for example, hover with no hover image shows
			// the normal image. If every image is null, only the caption is drawn.
			if ( !Enabled && memberImageDisabled != null )
				image = memberImageDisabled;
			else if ( mouseDownOnControl && memberImageDown != null )
				image = memberImageDown;
			else if ( mouseOverControl && ( memberImageHover != null ) )
				image = memberImageHover;
			else if ( memberImageNormal != null )
				image = memberImageNormal;

			if ( image != null )
			{
				// Without stretching, the image is drawn at its own size from the top-left corner
				// and is clipped if it is larger than the client area.
				if ( StretchImages )
					e.Graphics.DrawImage( image, 0, 0, ClientSize.Width, ClientSize.Height );
				else
					e.Graphics.DrawImage( image, 0, 0, image.Width, image.Height );
			}

			// draw string at bottom if not empty
			if ( !string.IsNullOrEmpty( Title ) )
				using ( SolidBrush sb = new SolidBrush( ForeColor ) )
				{
					StringFormat sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					sf.FormatFlags = StringFormatFlags.NoWrap;
					// The caption band is Font.Height + 2 pixels tall and sits on the bottom edge.
					// For a client height of 64 and a font height of 13, the band starts at y = 49
					// with height 15. NoWrap keeps the text on one line.
					e.Graphics.DrawString( Title, Font, sb, new Rectangle( 0, ClientSize.Height - ( Font.Height + 2 ), ClientSize.Width, Font.Height + 2 ), sf );
				}
		}
		#endregion

		#region UI State Change Logic
		protected override void OnMouseEnter( EventArgs e )
		{
			base.OnMouseEnter( e );
			mouseOverControl = true;
			Refresh();
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			// Only the left button drives the pressed image; other buttons reach base events
			// without changing the look.
			if ( e.Button == MouseButtons.Left )
			{
				mouseDownOnControl = true;
				Refresh();
			}
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );
			mouseOverControl = false;
			Refresh();
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			if ( e.Button == MouseButtons.Left )
			{
				mouseDownOnControl = false;
				Refresh();
				IsMouseOverControl();
			}
		}

		// handle mouse enter/leave event for 'Graphical Button'
		protected override void OnMouseMove( MouseEventArgs e )
		{
			// call base event object
			base.OnMouseMove( e );

			// check if mouse is within control area
			if ( IsMouseOverControl() )
			{
				// When the pointer comes back inside, this raises the enter logic (which sets
				// mouseOverControl) and also sets mouseDownOnControl. Leaving clears both flags,
				// so the pressed image is not left showing while the pointer is outside.
				if ( !mouseOverControl )
				{
					// if not, make mouse enter event
					OnMouseEnter( new EventArgs() );
					mouseDownOnControl = true;
					Refresh();
				}
			}
			else if ( mouseOverControl )
			{
				// make mouse leave event
				OnMouseLeave( new EventArgs() );
				mouseDownOnControl = false;
				Refresh();
			}
		}

		// determines whether mouse pointer is within control's area
		private bool IsMouseOverControl()
		{
			// get control's bounds as a rectangle
			Rectangle controlRect = RectangleToScreen( Bounds );
			// RectangleToScreen treats Bounds, which is in parent coordinates, as if it were
			// client coordinates, so it comes out offset by Location. Subtracting Location gives
			// the control's own screen rectangle. Example: Location (10,20) with the client origin
			// at screen (100,200) maps Bounds to (110,220); after the subtraction it is (100,200),
			// which matches MousePosition's screen coordinates.
			controlRect.X -= Location.X;
			controlRect.Y -= Location.Y;

			// check if mouse pointer lies within bounds
			return controlRect.Contains( MousePosition );
		}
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
			components = new System.ComponentModel.Container();
		}
		#endregion


		// members
		private bool mouseDownOnControl;
		/// <summary>
		/// Set by enter and cleared by leave; together with mouseDownOnControl it is the only state
		/// OnPaint reads to choose an image.
		/// </summary>
		private bool mouseOverControl;

		/// <summary>
		/// Starts empty to match the DefaultValue of "", so no caption is drawn by default.
		/// </summary>
		private string memberTitle = string.Empty;

		private Image memberImageNormal;
		private Image memberImageDisabled;
		private Image memberImageDown;
		private Image memberImageHover;
		private bool memberStretchImages;

		// keeps track of the control's components
		private System.ComponentModel.IContainer components = null;
	}
}
