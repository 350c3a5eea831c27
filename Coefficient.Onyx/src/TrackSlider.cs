/*
 * Implements a horizontal slider whose Value stays between Minimum and Maximum. It draws a
 * three-line groove and, when ThumbImage is set, a thumb image. Pressing a mouse button starts a
 * drag: each move recomputes slidePosition from the pointer and raises ThumbSliding with the value
 * for that position, while Value itself stays unchanged. Releasing commits the position to Value
 * and raises ThumbReleased, and Escape ends the drag without committing. The Minimum and Maximum
 * setters pull the other bound and Value along, and Value raises ValueChanged only when the stored
 * number actually changes.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	[DefaultEvent("ValueChanged")]
	public class TrackSlider : UserControl
	{
		#region Construction
		public TrackSlider() : base()
		{
			// initialize components
			InitializeComponent();

			// arrange style bits
			this.DoubleBuffered = true;
			// Selectable lets the slider take keyboard focus, which OnKeyDown needs to receive
			// Escape during a drag.
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
		}
		#endregion
		#region Events
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TrackSlider
			// 
			this.Name = "TrackSlider";
			this.Size = new System.Drawing.Size(212, 43);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Raised on mouse up only when a drag was active, after Value has been updated from the
		/// final position.
		/// </summary>
		public event EventHandler ThumbReleased;
		protected void OnThumbReleased()
		{
			// evaluate event
			if ( ThumbReleased != null )
			{
				// invoke event
				ThumbReleased( this, EventArgs.Empty );
			}
		}

		public delegate void ThumbSlidingEventHandler( object sender, TrackSliderThumbSlidingEventArgs e );
		public event ThumbSlidingEventHandler ThumbSliding;
		/// <summary>
		/// The reported value is what Value would become if the button were released here; Value
		/// itself stays unchanged until release.
		/// </summary>
		protected void OnThumbSliding( int value )
		{
			// evaluate event
			if ( ThumbSliding != null )
			{
				// invoke event
				ThumbSliding( this, new TrackSliderThumbSlidingEventArgs( value ) );
			}
		}

		/// <summary>
		/// Carries the candidate value computed from the thumb position during a drag.
		/// </summary>
		public class TrackSliderThumbSlidingEventArgs : EventArgs
		{
			#region Construction
			public TrackSliderThumbSlidingEventArgs( int value )
			{
				this.memberValue = value;
			}
			#endregion
			#region Public Properties
			public int Value
			{
				get{ return memberValue; }
			}
			#endregion
			#region Private Members
			private int memberValue;
			#endregion
		}
		#endregion
		#region Public Members

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the image to use as a thumb graphic in the slider" )]
		[DefaultValue( null )]
		public Image ThumbImage
		{
			get{ return memberThumbImage; }
			set
			{
				memberThumbImage = value;
				Refresh();
			}
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the maximum value the slider can hold" )]
		[DefaultValue( 100 )]
		public int Maximum
		{
			get{ return memberMaximum; }
			set
			{
				// Minimum is lowered first, so the Value assignment below is bounded by both new
				// limits. Example: Minimum 0, Value 80, Maximum set to 50 makes Value 50 and
				// raises ValueChanged. Setting Maximum to -10 moves both Minimum and Value to -10.
				memberMaximum = value;

				// ensure minimum
				if ( memberMinimum > memberMaximum )
				{
					memberMinimum = memberMaximum;
				}

				// ensure value
				if ( memberValue > memberMaximum )
				{
					Value = memberMaximum;
				}

				// apply
				Refresh();
			}
		}

		[DefaultValue( 0 )]
		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "Gets or sets the minimum value the track bar can hold" )]
		public int Minimum
		{
			get{ return memberMinimum; }
			set
			{
				// This mirrors Maximum: Maximum is raised first when needed, then Value is lifted
				// through its setter, which raises ValueChanged.
				memberMinimum = value;

				// ensure mnaximum
				if ( memberMaximum < memberMinimum )
				{
					memberMaximum = memberMinimum;
				}

				// ensure value
				if (memberValue < memberMinimum )
				{
					Value = memberMinimum;
				}

				// apply
				Refresh();
			}
		}

		public event EventHandler ValueChanged;
		protected virtual void OnValueChanged()
		{
			// evaluate event
			if ( ValueChanged != null )
			{
				// invoke event
				ValueChanged( this, EventArgs.Empty );
			}
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[DefaultValue( 0 )]
		[Description( "Gets or sets the current value of the slider on the control" )]
		public int Value
		{
			get{ return memberValue; }
			set
			{
				// EnsureBetween is given the current minimum and maximum. Assigning the value
				// already stored raises no event and causes no repaint.
				int actual = value.EnsureBetween( memberMinimum, memberMaximum );
				if ( memberValue != actual )
				{
					memberValue = actual;
					OnValueChanged();
					Refresh();
				}
			}
		}
		#endregion
		#region Disposal
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Input Logic
		/// <summary>
		/// CancelSlide clears mouseDown, so the next mouse up commits nothing and raises no
		/// ThumbReleased; the thumb goes back to the position of Value.
		/// </summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// evaluate key
			if ( e.KeyCode == Keys.Escape )
			{
				// stop sliding
				CancelSlide();
			}

			// continue
			base.OnKeyDown( e );
		}

		/// <summary>
		/// Any mouse button starts a drag. The thumb jumps to the pointer on press, but Value
		/// changes only on release.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			// continue
			base.OnMouseDown( e );

			// calculate position
			CalculateSlidePosition( e.X, e.Y );

			// adjust logic
			mouseDown = true;

			// refresh
			Refresh();
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			// continue
			base.OnMouseUp( e );

			// evaluate
			if ( mouseDown )
			{
				// stop mouse logic
				mouseDown = false;

				// udpate value
				Value = TrackPositionToValue( slidePosition );

				// fire event
				OnThumbReleased();

				// refresh control
				Refresh();
			}
		}

		/// <summary>
		/// Repaints on every move, even when no drag is active.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			// continue
			base.OnMouseMove( e );

			// evaluate sliding mode
			if ( mouseDown )
			{
				// calculate position
				CalculateSlidePosition( e.X, e.Y );

				// notify slide update
				OnThumbSliding( TrackPositionToValue( slidePosition ) );
			}

			// refresh control
			Refresh();
		}
		#endregion
		#region Rendering
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			// define defaults
			int thumbSliderHeight = 3;
			int thumbWidth = 12;
			int thumbHeight = 12;

			// evaluate image
			if ( memberThumbImage != null )
			{
				// derive dimensions
				thumbWidth = memberThumbImage.Width;
				thumbHeight = memberThumbImage.Height;
			}

			// grab system pens
			Pen pen3dDarkShadow = SystemPens.ControlDark;
			Pen pen3dShadow = SystemPens.ControlDarkDark;
			Pen penLight = SystemPens.ControlLightLight;

			// derive size
			Size size = this.ClientSize;

			// prepare thumb slider area
			Rectangle sliderRect = new Rectangle( thumbWidth / 2, size.Height / 2 - ( thumbSliderHeight / 2 ), this.ClientSize.Width - thumbWidth, thumbSliderHeight );

			// draw 'control dark' line
			e.Graphics.DrawLine( pen3dDarkShadow, sliderRect.X, sliderRect.Y, sliderRect.Right, sliderRect.Y );

			// draw 'control dark dark' line
			e.Graphics.DrawLine( pen3dShadow, sliderRect.X, sliderRect.Y + 1, sliderRect.Right, sliderRect.Y + 1 );

			// draw light line
			e.Graphics.DrawLine( penLight, sliderRect.X, sliderRect.Y + 2, sliderRect.Right, sliderRect.Y + 2 );

			// evaluate state of thumb rendering
			if ( memberThumbImage != null )
			{
				// render fullscale image, evaluate state of mouse
				if ( mouseDown )
				{
					// render at current slide position
					GraphicsHelper.DrawImageExact( e.Graphics, memberThumbImage, slidePosition, size.Height / 2 - ( thumbHeight / 2 ) );
				}
				else
				{
					// calculate percentual position based on value
					double thumbPosition = 0;

					// caculate track width
					double trackWidth = memberMaximum - memberMinimum;

					// calculate position
					if ( trackWidth > 0 )
					{
						// This gives the thumb's left edge. With width 200, range 0..100 and Value
						// 50, the result is 100, so the 12-pixel thumb covers 100..112 and its
						// centre (106) lies at groove x 6 + 100. When the range is 0, the thumb
						// stays at 0.
						thumbPosition = ( sliderRect.Width / trackWidth ) * ( memberValue - memberMinimum );
					}

					// render fullscale image, based on value surface
					GraphicsHelper.DrawImageExact( e.Graphics, memberThumbImage, (int)thumbPosition, size.Height / 2 - ( thumbHeight / 2 ) );
				}
			}
		}
		#endregion
		#region Logic

		private void CancelSlide()
		{
			// reset logic
			mouseDown = false;

			// refresh ui
			Refresh();
		}

		private void CalculateSlidePosition( int x, int y )
		{
			// local vars
			int thumbWidth = 12;
			if ( memberThumbImage != null )
			{
				thumbWidth = memberThumbImage.Width;
			}

			Size size = this.ClientSize;
			int maxTrackPosition = size.Width - thumbWidth;
			// Subtracting half the thumb width centres the thumb under the pointer. A click at x =
			// 106 with a 12-pixel thumb gives 100, bounded to 0..200 for a 212-pixel width.
			x -= ( thumbWidth / 2 );

			// set slide position
			slidePosition = x.EnsureBetween( 0, maxTrackPosition );
		}

		private int TrackPositionToValue( int trackPosition )
		{
			// local vars
			int thumbWidth = 12;
			if ( memberThumbImage != null )
			{
				thumbWidth = memberThumbImage.Width;
			}
			int maxTrackPosition = this.ClientSize.Width - thumbWidth;
			int valueRange = memberMaximum - memberMinimum;

			// scale track to value
			double actual = Math.Round( (double)trackPosition / maxTrackPosition * valueRange ) + memberMinimum;

			// ensure range
			return (int)actual.EnsureBetween( memberMinimum, memberMaximum );
		}
		#endregion
		#region Object Dependencies
		private System.ComponentModel.IContainer components;

		private bool mouseDown;
		/// <summary>
		/// Left edge of the thumb in client pixels. It is written on press and on each move, and
		/// read by OnPaint and OnMouseUp while mouseDown is set.
		/// </summary>
		private int slidePosition;

		private int memberValue;
		private int memberMinimum;
		/// <summary>
		/// Starts at 100 to match the DefaultValue on Maximum.
		/// </summary>
		private int memberMaximum = 100;

		private Image memberThumbImage;
		#endregion

	}
}
