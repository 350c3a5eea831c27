using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace Coefficient.Onyx
{
	/// <summary>
	/// Provides a tab strip for the vertical tab control
	/// </summary>
	[ToolboxItem(false)]
	class VerticalTabControlTabs : UserControl
	{
		/// <summary>
		/// Required designer variable
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Internal list of tab areas
		/// </summary>
		private List<TabRectangle> buttonAreas = new List<TabRectangle>();

		/// <summary>
		/// Provides pre-rendered mouse over area to hit detection
		/// </summary>
		private class TabRectangle
		{
			/// <summary>
			/// Rectangle is the hit area for RelatedPage in client coordinates, rebuilt on each
			/// measure pass. IsSelected is always set false.
			/// </summary>
			public Rectangle Rectangle;
			public VerticalTabPage RelatedPage;
			public Boolean IsSelected;
		}

		/// <summary>
		/// Internal height of tabs
		/// </summary>
		private Int32 memberTabHeight = 32;

		/// <summary>
		/// Internal colour of the selected tab text
		/// </summary>
		private Color memberSelectedTabColor = Color.White;

		/// <summary>
		/// Internal colout of the highlighted tab
		/// </summary>
		private Color memberSelectedTabHighlight = SystemColors.Highlight;

		/// <summary>
		/// Internal colour of the selected tab back colour
		/// </summary>
		private Color memberSelectedTabBackColor = Color.White;

		/// <summary>
		/// Internal colour for the border
		/// </summary>
		private Color memberBorderColor = Color.FromArgb(169, 180, 200);

		/// <summary>
		/// Height of the bottom lip
		/// </summary>
		private Int32 memberLipHeight = 34;

		/// <summary>
		/// Minimum tab width
		/// </summary>
		private Int32 memberMinimumTabWidth = 40;
		
		/// <summary>
		/// Internal tab background gradient start color
		/// </summary>
		private Color memberTabStartColor = Color.White;

		/// <summary>
		/// Internal tab background gradient end color
		/// </summary>
		private Color memberTabEndColor = Color.FromArgb(190, 200, 217);

		/// <summary>
		/// Internally cached currently selected rectangle
		/// </summary>
		private TabRectangle selected;

		/// <summary>
		/// Internal reference to the currently hovering tab
		/// </summary>
		private TabRectangle hover;

		/// <summary>
		/// Indicates if tab strip should recalculate things
		/// </summary>
		private Boolean performMeasure;

		/// <summary>
		/// Initialises a new instance of this object
		/// </summary>
		public VerticalTabControlTabs()
		{
			// AllPaintingInWmPaint with OptimizedDoubleBuffer paints each frame off-screen. This
			// keeps the many Refresh calls below from flickering.
			InitializeComponent();

			// Set styles
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			// Not selectable, so clicking a tab does not move focus into the strip.
			SetStyle(ControlStyles.Selectable, false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed</param>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the designer layout of the control
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "VerticalTabControlTabs";
			Size = new Size(149, 285);
			ResumeLayout(false);
		}

		/// <summary>
		/// Gets or sets the height of tabs
		/// </summary>
		public Int32 TabHeight
		{
			get
			{
				return memberTabHeight;
			}
			set
			{
				memberTabHeight = value;
				// Refresh repaints with the existing tab rectangles. They are rebuilt only after
				// MeasureButtons.
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the selected tab colour
		/// </summary>
		public Color SelectedTabColor
		{
			get
			{
				return memberSelectedTabColor;
			}
			set
			{
				memberSelectedTabColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets hover color of tabs
		/// </summary>
		public Color SelectedTabHighlight
		{
			get
			{
				return memberSelectedTabHighlight;
			}
			set
			{
				memberSelectedTabHighlight = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets selected tab background colour
		/// </summary>
		public Color SelectedTabBackColor
		{
			get
			{
				return memberSelectedTabBackColor;
			}
			set
			{
				memberSelectedTabBackColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color of the border around the control
		/// </summary>
		[Description("Gets or sets the color of the border around the control")]
		[DefaultValue((String)null)]
		[Browsable(true)]
		[Category("Appearance")]
		public Color BorderColor
		{
			get
			{
				return memberBorderColor;
			}
			set
			{
				memberBorderColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the height of the lip on the bottom of the tab strip.
		/// </summary>
		public Int32 LipHeight
		{
			get
			{
				return memberLipHeight;
			}
			set
			{
				memberLipHeight = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the minimum width of tabs in the strip in pixels.
		/// </summary>
		public Int32 MinimumTabWidth
		{
			get
			{
				return memberMinimumTabWidth;
			}
			set
			{
				// No repaint here. The new minimum applies at the next measure pass.
				memberMinimumTabWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the start color of the tab background gradient
		/// </summary>
		public Color TabStartColor
		{
			get
			{
				return memberTabStartColor;
			}
			set
			{
				memberTabStartColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the end colour of the tab background gradient
		/// </summary>
		public Color TabEndColor
		{
			get
			{
				return memberTabEndColor;
			}
			set
			{
				memberTabEndColor = value;
				Refresh();
			}
		}

		#region Internal Members
		/// <summary>
		/// Handles the event that is called when the mouse is over the control
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Base
			base.OnMouseMove(e);

			// Work out if they are over a tab
			Point mouse = PointToClient(Cursor.Position);

			TabRectangle found = GetTabAtPoint(mouse);
			// References are compared, so the strip repaints only when the pointer moves to
			// another tab or off all tabs, not on every move.
			if (!ReferenceEquals(found, hover))
			{
				hover = found;
				Refresh();
			}
		}

		/// <summary>
		/// Handles the event that is called when the control is clicked
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Base
			base.OnMouseDown(e);

			// In a valid hover??
			if (hover != null && Parent is VerticalTabControl)
			{
				var container = Parent as VerticalTabControl;
				// Activates the page under the last hover. A click outside every tab does nothing.
				container.ActivatePage(hover.RelatedPage);
				
				// Refresh
				Refresh();
			}
		}

		/// <summary>
		/// Handles the event that is called when the mouse leaves the control area
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clearing hover removes the highlight once the pointer has left.
			hover = null;
			Refresh();
		}

		/// <summary>
		/// Handles the event that is called when the mouse enters the control area
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Handles the event that is called when the control needs to redraw itself
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Measure?
			if (performMeasure)
			{
				// Measuring happens here because MeasureString needs the paint Graphics.
				if (Parent is VerticalTabControl)
				{
					var container = Parent as VerticalTabControl;

					// Basic height for things
					Int32 height = 6;
					
					buttonAreas.Clear();

					// Size to correct width
					Int32 newWidth = memberMinimumTabWidth;
					Int32 newHeight = 0;
					foreach(VerticalTabPage pg in container.Pages)
					{
						height += TabHeight;
						// The width is the widest caption plus 18 pixels, and never below
						// MinimumTabWidth.
						newWidth = Math.Max(newWidth, (Int32)(e.Graphics.MeasureString(pg.Text ?? "", Font).Width + 18));
					}
					// Six pixels above the first tab, LipHeight below the last, plus three. With 3
					// pages, TabHeight 32 and LipHeight 34, that is 6 + 96 + 34 + 3 = 139.
					newHeight = height + LipHeight + 3;

					// Hit Testing Control
					Boolean resized = false;
					if (Width != newWidth || Height != newHeight)
					{
						resized = true;
						// Only the size changes; BoundsSpecified.Size ignores the 0,0 location.
						SetBounds(0, 0, newWidth, newHeight, BoundsSpecified.Size);
					}
					// The rectangles are built after SetBounds, so they span the new client width.
					height = 6;
					foreach(VerticalTabPage pg in container.Pages)
					{
						var rect = new TabRectangle();
						// Each hit area starts two pixels into its slot, so the two separator rows
						// at each slot boundary belong to no tab.
						rect.Rectangle = new Rectangle(1, height + 2, ClientSize.Width - 1, TabHeight - 2);
						rect.IsSelected = false;
						rect.RelatedPage = pg;
						buttonAreas.Add(rect);

						height += TabHeight;
					}
					if (resized)
					{
						// Cleared before the parent repaints, because that repaint reaches this
						// control again and would otherwise measure a second time.
						performMeasure = false;
						container.Refresh();
					}

				}
				// Cleared even when the parent is not a VerticalTabControl, so no measuring
				// happens until MeasureButtons is called again.
				performMeasure = false;
			}

			// Base
			base.OnPaint(e);

			// Pens
			using (Pen borderPen = new Pen(memberBorderColor))
			{
				// Fill in a background
				using (LinearGradientBrush gradBrush = new LinearGradientBrush(new Rectangle(0, 0, ClientSize.Width, ClientSize.Height), memberTabStartColor, memberTabEndColor, LinearGradientMode.Horizontal))
				{
					int elementMargin = 3;

					// Clip out dotted areas on top left
					// The region starts as the client area; libgdiplus cannot exclude a path from an
					// infinite region.
					using (Region disposableRegion = new Region(ClientRectangle))
					{
						// The excluded pixels at the top-left and the lip polygon below stay
						// unpainted. This gives the strip a rounded top corner and a slanted lip.
						disposableRegion.Exclude(new Rectangle(1, 0, 4, 1));
						disposableRegion.Exclude(new Rectangle(1, 0, 1, 4));
						disposableRegion.Exclude(new Rectangle(1, 0, 2, 2));

						// Clip out the bottom curve
						Point[] bottomCurve = new Point[]
						{
							new Point( 1,							ClientSize.Height - LipHeight),
							new Point( 1,							ClientSize.Height),
							new Point( ClientSize.Width - (elementMargin + 5),	ClientSize.Height),
							new Point( ClientSize.Width - (elementMargin + 4),	ClientSize.Height - 2),
							new Point( 4,							ClientSize.Height - (LipHeight - 4)),
							new Point( 3,							ClientSize.Height - (LipHeight - 3)),
							new Point( 1,							ClientSize.Height - LipHeight)
						};
						using (GraphicsPath disposablePath = new GraphicsPath())
						{
							disposablePath.AddPolygon(bottomCurve);

							// Specify clip
							disposableRegion.Exclude(disposablePath);
							// The fill and the border lines below both honour this clip, so the
							// corner pixels stay empty.
							e.Graphics.SetClip(disposableRegion, CombineMode.Replace);

							// Render the gradient to the graphics object
							e.Graphics.FillRectangle(gradBrush, 2, 1, ClientSize.Width - 1, ClientSize.Height - 1);
							
							// Draw using clip
							e.Graphics.DrawLine(borderPen, new Point(1, 0), new Point(ClientSize.Width, 0));
							e.Graphics.DrawLine(borderPen, new Point(1, 0), new Point(1, ClientSize.Height));
							// These two short lines draw the diagonal of the rounded top-left
							// corner.
							e.Graphics.DrawLine(borderPen, new Point(3, 1), new Point(4, 1));
							e.Graphics.DrawLine(borderPen, new Point(2, 2), new Point(2, 3));
						}
					}

					// Draw round edge
					using (GraphicsPath disposablePath = new GraphicsPath())
					{
						disposablePath.AddLines(new Point[]
						{
							new Point( ClientSize.Width - (elementMargin + 5),	ClientSize.Height),
							new Point( ClientSize.Width - (elementMargin + 4),	ClientSize.Height - 2),
							new Point( 4,							ClientSize.Height - (LipHeight - 4)),
							new Point( 3,							ClientSize.Height - (LipHeight - 3)),
							new Point( 1,							ClientSize.Height - LipHeight)
						});

						// The clip is reset so the lip edge, which runs along the excluded
						// polygon, is drawn in full.
						e.Graphics.ResetClip();
						e.Graphics.DrawPath(borderPen, disposablePath);
					}
				}
			}

			// Now Paint the tab strips...
			RenderButtons(e.Graphics);

			// selected tab area
			selected = GetSelectedTabRectangle();

			// Now render the background to all the tabs, we do the selected first then the hovered
			// that way the hovered will paint over the selected for certain smooth...
			if (selected != null && selected.RelatedPage != null)
			{
				// expand selected rectangle by 1 pixel
				String txt = selected.RelatedPage.Text ?? "";
				// The selected tab is drawn before the hovered one, so the hover can paint over
				// it.
				var selectedArea = selected.Rectangle;
				selectedArea.X -= 1;
				// Widened one pixel to the left so the tab covers the strip's border at x=1. The
				// right edge stays put.
				selectedArea.Width += 1;
				RenderTab(e.Graphics, selectedArea, true, txt);
			}

			// Hovered tab
			if (hover != null && !ReferenceEquals(hover, selected))
			{
				// rectangle with pixels
				var rect = hover.Rectangle;
				rect.X -= 1;
				rect.Width += 1;
				// A hovered tab gets only the outline and marker, with no background or text.
				RenderTab(e.Graphics, rect, false, null);
			}
		}

		/// <summary>
		/// Gets the rectangle that refers to the visual layout for the currently selected tab.
		/// </summary>
		/// <returns>A rectangle that maps to the currently select page</returns>
		private TabRectangle GetSelectedTabRectangle()
		{
			// container
			if (Parent is VerticalTabControl)
			{
				var container = Parent as VerticalTabControl;
				var page = container.ActiveVerticalTabPage;
				if (page != null)
				{
					// Null when the active page has no hit area yet, for example before the first
					// measure pass.
					return buttonAreas.Find(match => ReferenceEquals(match.RelatedPage, page));
				}
			}
			return null;
		}

		/// <summary>
		/// Renders the tab buttons into the supplied graphics
		/// </summary>
		/// <param name="graphics"></param>
		private void RenderButtons(Graphics graphics)
		{
			// Render the individual page buttons
			if (Parent is VerticalTabControl)
			{
				var container = Parent as VerticalTabControl;
				// Starts at 6, the same top margin the measure pass uses, so the text lines up
				// with the hit areas.
				int elementCurrent = 6;
				var fmt = StringFormat.GenericDefault;
				fmt.Alignment = StringAlignment.Near;
				fmt.LineAlignment = StringAlignment.Center;
				using (SolidBrush textBrush = new SolidBrush(ForeColor))
				{
					using (Pen lightSeparator = new Pen(Color.FromArgb(250, 250, 250)))
					{
						using (Pen darkSeparator = new Pen(Color.FromArgb(206, 206, 213)))
						{
							foreach(VerticalTabPage pg in container.Pages)
							{
								// There is one separator above each tab and one after the last, so
								// N pages give N+1 separators.
								RenderSeparator(graphics, new Point(6, elementCurrent), new Point(ClientSize.Width - 4, elementCurrent), lightSeparator, darkSeparator);
								graphics.DrawString(pg.Text, Font, textBrush, new Rectangle(10, elementCurrent + 2, ClientSize.Width - 6, TabHeight - 2), fmt);
								elementCurrent += TabHeight;
							}
							RenderSeparator(graphics, new Point(6, elementCurrent), new Point(ClientSize.Width - 4, elementCurrent), lightSeparator, darkSeparator);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the tab rectangle at a particular point
		/// </summary>
		/// <param name="location">The location to search for</param>
		/// <returns>The rectangle that was found or null if no rectangle was found</returns>
		private TabRectangle GetTabAtPoint(Point location)
		{
			// Enumerate our tab areas
			foreach(var rect in buttonAreas)
			{
				// The first match wins. Areas never overlap, since each sits in its own TabHeight
				// slot.
				if (rect.Rectangle.Contains(location))
				{
					return rect;
				}
			}
			return null;
		}

		/// <summary>
		/// Indicates a recalculation of tab strip areas should occur
		/// </summary>
		internal void MeasureButtons()
		{
			// Setting the flag and then calling Refresh forces the paint that does the measuring.
			performMeasure = true;
			Refresh();
		}

		/// <summary>
		/// Renders a formatted tab to a specific location
		/// </summary>
		/// <param name="graphics">The graphics object to render onto</param>
		/// <param name="area">The area to render the rectangle into</param>
		/// <param name="renderBack">True to render the background as well as text</param>
		/// <param name="text">Text to render into the tab</param>
		private void RenderTab(Graphics graphics, Rectangle area, Boolean renderBack, String text)
		{
			using (SolidBrush solidText = new SolidBrush(ForeColor))
			{
				using (SolidBrush highlightFill = new SolidBrush(memberSelectedTabHighlight))
				{
					using (SolidBrush backFill = new SolidBrush(memberSelectedTabBackColor))
					{
						using (Pen clrBorder = new Pen(memberBorderColor))
						{
							Rectangle textArea = area;
							// textArea keeps the full rectangle for the outline, marker and text.
							// Only area is inset, for the background: (0,40,150,30) becomes
							// (3,41,147,28).
							area.X += 3;
							area.Y += 1;
							area.Width -= 3;
							area.Height -= 2;

							// Rough this out
							if (renderBack)
							{
								graphics.FillRectangle(backFill, area);

								// And some text
								var fmt = StringFormat.GenericDefault;
								fmt.Alignment = StringAlignment.Near;
								fmt.LineAlignment = StringAlignment.Center;
								Rectangle txtA = textArea;
								// The text starts 10 pixels in, the same x RenderButtons uses, so
								// the selected caption overlays its strip text exactly.
								txtA.X += 10;
								txtA.Width -= 10;
								graphics.DrawString(text, Font, solidText, txtA, fmt);
							}

							// Outline the tab
							graphics.DrawLine(clrBorder, textArea.X + 3, textArea.Y, textArea.Width, textArea.Y);
							graphics.DrawLine(clrBorder, textArea.X + 3, textArea.Bottom - 1, textArea.Width, textArea.Bottom - 1);

							// Render the traingle
							Point[] buttonTriangle = new Point[]
							{
							new Point(textArea.X + 3, textArea.Y - 1),
							new Point(textArea.X, textArea.Y + 2),
							new Point(textArea.X, textArea.Bottom - 3),
							new Point(textArea.X + 3, textArea.Bottom),
							new Point(textArea.X + 3, textArea.Y)
							};
							using (GraphicsPath path = new GraphicsPath())
							{
								// The marker on the tab's left edge is filled with the highlight
								// colour.
								path.AddPolygon(buttonTriangle);
								graphics.FillPath(highlightFill, path);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws a dotted separator line into the a graphics object
		/// </summary>
		/// <param name="graphics">The graphics object to render shapes into</param>
		/// <param name="p1">The first point to use</param>
		/// <param name="p2">The second point to use</param>
		/// <param name="color1">The first pen used when rendering</param>
		/// <param name="color2">The second pen used when rendering</param>
		private void RenderSeparator(Graphics graphics, Point p1, Point p2, Pen color1, Pen color2)
		{
			// A light line with a dark line one pixel below gives the separator an etched look.
			graphics.DrawLine(color1, p1, p2);
			p1.Y += 1;
			p2.Y += 1;
			graphics.DrawLine(color2, p1, p2);
		}
		#endregion
	}
}
