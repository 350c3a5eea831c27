/*
 * A control that paints an enlarged copy of a screen area centered on ScreenHotSpot, given in
 * screen coordinates. The hot spot is set in three ways: through the property, by dragging with a
 * mouse button held, or on each timer tick when FollowMouse is on. UpdateInterval starts the
 * timer; 0 stops it, and the timer never runs in design mode. On each paint, the control captures
 * a region of client size divided by ZoomFactor and stretches it over the client area with
 * nearest-neighbor scaling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
    public class SimpleScreenMagnifierControl : UserControl
    {
        /// <summary>
        /// OnPaint divides the client size by this value, so it must be positive. A value of 1
        /// shows the screen unenlarged.
        /// </summary>
        private float memberZoomFactor = 1f;
        private bool memberFollowMouse;
        private bool mouseDown;
        /// <summary>
        /// This is the timer period in milliseconds; 0 means the display updates only on explicit
        /// repaints.
        /// </summary>
        private int memberUpdateInterval;
        private System.Drawing.Point memberScreenHotSpot;
        private bool memberShowCrosshair;
        private System.ComponentModel.IContainer components = null;
        private Timer timer;

        public SimpleScreenMagnifierControl()
        {
            InitializeComponent();
        }

        #region Initialization
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "SimpleScreenMagnifierControl";
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties

        [Category("Appearance"), Description("Gets or sets how much to zoom the screen"), DefaultValue(1), Browsable(true)]
        public float ZoomFactor
        {
            get
            {
                return memberZoomFactor;
            }
            set
            {
                // Refresh repaints at once, so the new zoom shows without waiting for a tick.
                memberZoomFactor = value;
                Refresh();
            }
        }

        [Description("Gets or sets whether to follow the mouse"), Category("Appearance"), Browsable(true), DefaultValue(false)]
        public bool FollowMouse
        {
            get
            {
                return memberFollowMouse;
            }
            set
            {
                // This is read only in timer_Tick, so following the mouse needs a nonzero
                // UpdateInterval.
                memberFollowMouse = value;
            }
        }
        [Category("Appearance"), Browsable(true), Description("Gets or sets how often to update the display"), DefaultValue(0)]
        public int UpdateInterval
        {
            get
            {
                return memberUpdateInterval;
            }
            set
            {
                memberUpdateInterval = value;
                // Outside design mode only, so a control on a designer surface never starts the
                // timer.
                if (!DesignMode)
                {
                    if (value == 0)
                    {
                        timer.Stop();
                    }
                    else
                    {
                        // Timer.Interval rejects values below 1 with ArgumentOutOfRangeException,
                        // so a negative interval throws here after it has been stored.
                        timer.Interval = memberUpdateInterval;
                        timer.Start();
                    }
                }
            }
        }

        [Browsable(true), Description("Gets or sets the location of the screen to magnify"), Category("Appearance")]
        public System.Drawing.Point ScreenHotSpot
        {
            get
            {
                return memberScreenHotSpot;
            }
            set
            {
                memberScreenHotSpot = value;
                Refresh();
            }
        }

        [Browsable(true), Description("Gets or sets whether to show a crosshair over the middle of the magnifier."), DefaultValue(false), Category("Appearance")]
        public bool ShowCrosshair
        {
            get
            {
                return memberShowCrosshair;
            }
            set
            {
                // No repaint is requested here; the crosshair appears or disappears on the next
                // paint.
                memberShowCrosshair = value;
            }
        }
        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int width = ClientSize.Width;
            int height = ClientSize.Height;
            // For example, with a 200x100 client and zoom 4, the capture is 50x25. Then x = hot
            // spot X - 25 and y = hot spot Y - 12, because the size is truncated to int before the
            // integer halving.
            float captureWidth = width / memberZoomFactor;
            float captureHeight = height / memberZoomFactor;
            int x = memberScreenHotSpot.X - (int)captureWidth / 2;
            int y = memberScreenHotSpot.Y - (int)captureHeight / 2;

            // The bitmap size truncates the capture size. When the zoom is larger than the client
            // width or height, one side becomes 0, and the Bitmap constructor throws
            // ArgumentException.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((int)captureWidth, (int)captureHeight))
            {
                using (System.Drawing.Graphics bitmapGraphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    bitmapGraphics.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(bitmap.Width, bitmap.Height), System.Drawing.CopyPixelOperation.SourceCopy);
                }
                // Nearest-neighbor scaling shows each screen pixel as a hard-edged block rather
                // than blurring it.
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
                // The overshoot covers the gap left by truncation. For example, with a 200-wide
                // client and zoom 3, the 66.67 capture becomes 66 pixels, and 66 x 3 is only 198.
                // Drawing into 204 pixels instead stretches the capture past the right edge.
                e.Graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, ClientSize.Width + (int)memberZoomFactor + 1, ClientSize.Height + (int)memberZoomFactor + 1)); // Fix the zoom to fill all space
                if (memberShowCrosshair)
                {
                    // An alpha of 120 makes the red lines semi-transparent over the magnified
                    // image.
                    using (Pen crosshairLine = new Pen(System.Drawing.Color.FromArgb(120, 255, 0, 0)))
                    {
                        e.Graphics.DrawLine(crosshairLine, width / 2, 0, width / 2, height); // Draw vert line in the center
                        e.Graphics.DrawLine(crosshairLine, 0, height / 2, width, height / 2);// Draw horiz line in the center
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The cross cursor marks that a drag is setting the hot spot.
            Cursor = System.Windows.Forms.Cursors.Cross;
            mouseDown = true;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Cursor = System.Windows.Forms.Cursors.Default;
            mouseDown = false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mouseDown)
            {
                // The field is set directly, not through ScreenHotSpot, so no repaint happens
                // here. The view updates on the next Refresh, for example from a timer tick.
                memberScreenHotSpot = System.Windows.Forms.Cursor.Position;
            }
        }

        #endregion

        private void timer_Tick(object sender, EventArgs e)
        {
            if(memberFollowMouse)
            {
                // Cursor.Position is already in screen coordinates, matching what OnPaint expects.
                // The Refresh that follows repaints whether or not the hot spot moved.
                memberScreenHotSpot = System.Windows.Forms.Cursor.Position;
            }
            Refresh();
        }
    }
}
