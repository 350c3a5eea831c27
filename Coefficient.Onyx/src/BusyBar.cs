using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
    /// <summary>
    /// A thin strip that shows work in progress: while visible, a band of StartColor fading into
    /// EndColor runs along it from left to right and starts again.
    /// </summary>
    [ToolboxItem(false)]
    public class BusyBar : GradientPanel
    {
        public BusyBar()
        {
            this.timer = new Timer();
            this.timer.Tick += new EventHandler(timer_Tick);
        }

        #region Properties

        private int memberRefreshTicks = 10;
        /// <summary>
        /// Milliseconds between two repaints of the bar.
        /// </summary>
        [Category("Behavior")]
        [Description("Milliseconds between two repaints of the bar.")]
        [DefaultValue(10)]
        public int RefreshTicks
        {
            get { return memberRefreshTicks; }
            set
            {
                memberRefreshTicks = Math.Max(1, value);
                this.timer.Interval = memberRefreshTicks;
            }
        }

        private int memberUpdateTicks = 10;
        /// <summary>
        /// Milliseconds in which the band moves Speed pixels.
        /// </summary>
        [Category("Behavior")]
        [Description("Milliseconds in which the band moves Speed pixels.")]
        [DefaultValue(10)]
        public int UpdateTicks
        {
            get { return memberUpdateTicks; }
            set { memberUpdateTicks = Math.Max(1, value); }
        }

        private float memberSpeed = 1F;
        /// <summary>
        /// Pixels the band moves in UpdateTicks milliseconds.
        /// </summary>
        [Category("Behavior")]
        [Description("Pixels the band moves in UpdateTicks milliseconds.")]
        [DefaultValue(1F)]
        public float Speed
        {
            get { return memberSpeed; }
            set { memberSpeed = value; }
        }

        #endregion

        #region Animation

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The band starts from the left each time the bar is shown and stands still while hidden.
            this.started = DateTime.Now;
            this.position = 0;
            this.timer.Enabled = this.Visible && !this.DesignMode;
        }

        void timer_Tick(object sender, EventArgs e)
        {
            double elapsed = (DateTime.Now - this.started).TotalMilliseconds;
            float travel = this.Width + BandWidth;
            this.position = travel > 0 ? (float)(elapsed / memberUpdateTicks * memberSpeed % travel) : 0;
            Invalidate();
        }

        private int BandWidth
        {
            get { return Math.Max(16, this.Width / 4); }
        }

        protected override void OnPaintInner(PaintEventArgs e, Rectangle rect)
        {
            if (rect.Width == 0 || rect.Height == 0)
                return;

            using (SolidBrush back = new SolidBrush(this.EndColor))
                e.Graphics.FillRectangle(back, rect);

            // The band enters at the left edge and leaves at the right before it starts again.
            RectangleF band = new RectangleF(rect.X + this.position - BandWidth, rect.Y, BandWidth, rect.Height);
            using (LinearGradientBrush brush = new LinearGradientBrush(band, this.EndColor, this.StartColor, LinearGradientMode.Horizontal))
            {
                ColorBlend blend = new ColorBlend();
                blend.Colors = new Color[] { this.EndColor, this.StartColor, this.EndColor };
                blend.Positions = new float[] { 0F, 0.5F, 1F };
                brush.InterpolationColors = blend;
                e.Graphics.SetClip(rect);
                e.Graphics.FillRectangle(brush, band);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Variables

        private Timer timer;
        private DateTime started;
        private float position;

        #endregion
    }
}
