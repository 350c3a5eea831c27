using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;


namespace Coefficient.Onyx
{
    /// <summary>
    /// Render Surface Widget
    /// </summary>
    public partial class XSurface : UserControl
    {
        XControlCollection memberXControls;

        /// <summary>
        /// Construct an instance of the XSurface
        /// </summary>
        public XSurface()
        {
            // The collection is created with this surface before the designer code runs.
            memberXControls = new XControlCollection(this);
            InitializeComponent();
            // Opaque plus AllPaintingInWmPaint skips the separate background erase, because
            // OnPaint clears the surface itself. ResizeRedraw repaints everything on resize.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
        }

        /// <summary>
        /// Access the XControls on this surface
        /// </summary>
        public XControlCollection XControls
        {
            get { return memberXControls; }
        }

        /// <summary>
        /// Scroll position in surface coordinates. Example: with Offset (100, 0), a control at X
        /// 150 is drawn at client X 50, and a click at client X 60 lands 10 pixels into it.
        /// </summary>
        private Point memberOffset = new Point(0, 0);

        /// <summary>
        /// The rendering offset
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the offset of the QRenderSurface")]
        public Point Offset
        {
            get
            {
                return memberOffset;
            }
            set
            {
                memberOffset = value;
                // Refresh repaints synchronously, so the new offset is visible before the setter
                // returns.
                this.Refresh();
            }
        }

        #region Rendering
        /// <summary>
        /// On Paint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (DesignMode)
            {
                e.Graphics.Clear(Color.Black);
                e.Graphics.DrawString("Design Mode - This is not seen at runtime.", this.Font, new SolidBrush(Color.White), 0, 0);                
            }
            else
            {
                e.Graphics.Clear(this.BackColor);
            }
            // Controls are drawn after the clear. The clip is reset afterwards because
            // RenderSection leaves it set to the last control's region.
            RenderSection(e.Graphics, e.ClipRectangle);
            e.Graphics.ResetClip();
        }        
        #endregion // Rendering

        #region Mouse Handling
        /// <summary>
        /// The current element the mouse is over
        /// </summary>
        XControl controlAtMouse = null;

        /// <summary>
        /// On MouseMove
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PerformMouseMove(e);
        }

        /// <summary>
        /// Perform the mouse move commands
        /// </summary>
        /// <param name="e"></param>
        void PerformMouseMove(MouseEventArgs e)
        {
            // Kept so that enter and leave can be raised when the control under the mouse changes.
            XControl lastElement = controlAtMouse;

            if (mouseDownOnControl != null)
            {
                // If the mouse was pressed down over a UIElement then that element
                // should be the only one generating the move event.
                // This method of processing the mousemove prevents the user 
                // from moving the mouse onto another element while holding
                // down the mouse.
                controlAtMouse = mouseDownOnControl;
            }
            else
            {
                controlAtMouse = GetXControlAtPoint(e.Location);
            }

            if (controlAtMouse != null)
            {
                // The new control gets enter, then move, and only then does the old one get leave.
                // Enter is raised even for disabled controls, while move and leave are raised only
                // for enabled ones.
                if (lastElement != controlAtMouse)
                {
                    controlAtMouse.OnMouseEnter();
                }

                if (controlAtMouse.Enabled)
                {
                    controlAtMouse.OnMouseMove(GetOffsetMouseArgs(e, controlAtMouse.memberLocation));
                }
            }

            if(lastElement != null && lastElement != controlAtMouse)
            {
                if(lastElement.Enabled)
                {
                    lastElement.OnMouseLeave();
                }
            }
        }

        /// <summary>
        /// Return the MouseEventArgs object based on the offset of Element, the ptovided mouse event args and the current offset of this component
        /// </summary>
        /// <param name="e"></param>
        /// <param name="controlLocation"></param>
        /// <returns></returns>
        MouseEventArgs GetOffsetMouseArgs(MouseEventArgs e, Point controlLocation)
        {
            // Converts to control-local coordinates: client X 60 with Offset.X 100 and a control
            // at X 150 gives 10.
            int offsetX = e.X + this.memberOffset.X - controlLocation.X;
            int offsetY = e.Y + this.memberOffset.Y - controlLocation.Y;

            return new MouseEventArgs(e.Button, e.Clicks,
                                      offsetX, offsetY, e.Delta);
                
        }

        /// <summary>
        /// Counts buttons currently held over the surface. Entering or leaving the surface resets
        /// it to zero.
        /// </summary>
        int mousePresses = 0;

        /// <summary>
        /// OnMouseLeave
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mousePresses = 0;
            if (controlAtMouse != null)
            {
                if (controlAtMouse.Enabled)
                {
                    controlAtMouse.OnMouseLeave();
                }
                controlAtMouse = null;
            }
        }

        /// <summary>
        /// OnMouseEnter
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mousePresses = 0;
        }

        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            mousePresses++;

            // While any button is held, the control pressed first keeps receiving presses, even if
            // a second button is pressed over another control.
            if (mouseDownOnControl == null)
            {
                mouseDownOnControl = GetXControlAtPoint(e.Location);
            }


            if (mouseDownOnControl != null && mouseDownOnControl.Enabled)
            {
                mouseDownOnControl.OnMouseDown(GetOffsetMouseArgs(e,
                                                                  mouseDownOnControl.memberLocation));
            }
        }

        XControl mouseDownOnControl = null;

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            mousePresses--;

            // Clamped so that a release whose press happened before entering the surface cannot
            // drive the count negative.
            if (mousePresses < 0)
            {
                mousePresses = 0;
            }

            if (mouseDownOnControl != null)
            {
                if (mouseDownOnControl.Enabled)
                {
                    mouseDownOnControl.OnMouseUp(GetOffsetMouseArgs(e,
                                                                    mouseDownOnControl.memberLocation));
                }

                // Capture ends only when the last button is released. PerformMouseMove then runs a
                // fresh hit test, so enter and leave match whatever control is now under the
                // pointer.
                if (mousePresses == 0)
                {
                    mouseDownOnControl = null;
                }
                PerformMouseMove(e);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            HandOnToControlAtPoint(e, (control, args) => control.OnMouseClick(args));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HandOnToControlAtPoint(e, (control, args) => control.OnMouseDoubleClick(args));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            HandOnToControlAtPoint(e, (control, args) => control.OnMouseWheel(args));
        }

        /// <summary>
        /// Raises the event on the enabled control under the pointer, with the arguments offset
        /// to that control.
        /// </summary>
        void HandOnToControlAtPoint(MouseEventArgs e, Action<XControl, MouseEventArgs> raise)
        {
            XControl control = GetXControlAtPoint(e.Location);
            if (control != null && control.Enabled)
            {
                raise(control, GetOffsetMouseArgs(e, control.memberLocation));
            }
        }

        /// <summary>
        /// Return the uppermost element on the sceen by the provided location
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public XControl GetXControlAtPoint(Point location)
        {
            XControl foundControl = null;
            location.X += memberOffset.X;
            location.Y += memberOffset.Y;

            // Every entry is tested and the last match wins, so later entries in the collection
            // count as uppermost. Click-through controls are never returned.
            foreach (XControl control in this.XControls)
            {
                if (!control.memberClickThrough)
                {
                    if (control.Rectangle.Contains(location))
                    {
                        foundControl = control;
                    }
                }
            }

            return foundControl;
        }
        #endregion // Mouse Handling

        /// <summary>
        /// Render this form using the provided graphics and section clipping
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="area"></param>
        public void RenderSection(Graphics graphics, Rectangle area)
        {
            // The clip rectangle is in client coordinates. It is shifted by Offset to test against
            // controls, whose rectangles are in surface coordinates.
            Rectangle selectedArea = new Rectangle(memberOffset.X + area.X,
                                                   memberOffset.Y + area.Y,
                                                   area.Width,
                                                   area.Height);

            foreach (XControl c in memberXControls)
            {
                if (selectedArea.IntersectsWith(c.Rectangle))
                {
                    Rectangle controlOffset = new Rectangle(c.Rectangle.X - this.Offset.X, 
                                                            c.Rectangle.Y - this.Offset.Y,
                                                            c.Rectangle.Width,
                                                            c.Rectangle.Height);
                    graphics.ResetClip();
                    // Each control is clipped to both the area being repainted and its own bounds,
                    // so it cannot draw outside either. Drawing follows collection order, so later
                    // controls paint on top, matching the hit test.
                    using (Region region = new Region(area))
                    {
                        region.Intersect(controlOffset);
                        graphics.Clip = region;
                        c.Render(graphics, controlOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Map the provided graphics to only allow rendering from the area
        /// of the given control
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="control"></param>
        /// <param name="area"></param>
        public static void MapGraphics(Graphics graphics, XControl control, Rectangle area)
        {
            graphics.ResetClip();
            graphics.SetClip(area);
            // RenderingOrigin moves only the hatch and dither origin, not coordinates, so callers
            // still draw using the area's own coordinates.
            graphics.RenderingOrigin = area.Location;
        }
    }
}
