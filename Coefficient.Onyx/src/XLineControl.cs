#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	public class XLineControl : XControl
	{
		#region Constructors
		public XLineControl() : base()
		{
			UserRendered = true;
			ClickThrough = true;
		}

		/// <summary>
		/// Chains to the default constructor, so ClickThrough is set by this constructor too.
		/// </summary>
		public XLineControl( Point point1, Point point2 ) : this()
		{
			UserRendered = true;
			this.memberPoint1 = point1;
			this.memberPoint2 = point2;
			UpdateRectangle();
		}
		#endregion
		#region Public Methods
		public Point Point1
		{
			get{ return memberPoint1; }
			set
			{
				memberPoint1 = value;
				UpdateRectangle();
			}
		}
		public Point Point2
		{
			get{ return memberPoint2; }
			set
			{
				memberPoint2 = value;
				UpdateRectangle();
			}
		}
		public float Weight
		{
			get{ return foreColorPen.Width; }
			set
			{
				foreColorPen.Width = value;
				UpdateRectangle();
			}
		}
		public void SetLine( Point point1, Point point2 )
		{
			memberPoint1 = point1;
			memberPoint2 = point2;
			UpdateRectangle();
		}
		/// <summary>
		/// Bounds are the points' box grown by ceil(pen width) + 1 on each side. For pen width 1
		/// with points (10,10) and (50,30), the result is (8, 8, 44, 24).
		/// </summary>
		private void UpdateRectangle()
		{
			// define rectangle values
			int left = Math.Min( memberPoint1.X, memberPoint2.X );
			int top = Math.Min( memberPoint1.Y, memberPoint2.Y );
			int right = Math.Max( memberPoint1.X, memberPoint2.X );
			int bottom = Math.Max( memberPoint1.Y, memberPoint2.Y );
			int weight = (int)Math.Ceiling( foreColorPen.Width ) + 1;

			// create rectangle
			this.Rectangle = new Rectangle ( left - weight, top - weight, right - left + weight * 2, bottom - top + weight * 2 );
			this.Refresh();
		}
		#endregion

		#region Rendering
		/// <summary>
		/// Points are stored without the offset and are shifted by Surface.Offset only when drawn.
		/// </summary>
		public override void Render( Graphics graphics, Rectangle area )
		{
			// allow base to setup phase
			base.Render( graphics, area );

			// derive offset
			Point offset = Surface.Offset;

			// process points after offset
			Point point1 = memberPoint1;
			Point point2 = memberPoint2;
			point1.X -= offset.X;
			point1.Y -= offset.Y;
			point2.X -= offset.X;
			point2.Y -= offset.Y;

			// draw line
			graphics.DrawLine( foreColorPen, point1, point2 );
		}

		/// <summary>
		/// Rebuilds the bounds, which are sized from foreColorPen's width.
		/// </summary>
		protected override void OnForeColorChanged()
		{
			// base logic
			base.OnForeColorChanged();

			// redef bounding rectangle
			UpdateRectangle();
		}
		#endregion

		#region Private Members
		private Point memberPoint1;
		private Point memberPoint2;
		#endregion
	}
}
