/*
 * Control that draws a two-pixel etched horizontal line across its width, a dark row over a light
 * row, and keeps its height at two pixels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Coefficient.Diamond
{
    class HorizontalSeparator : Control
    {
        System.ComponentModel.IContainer components;

        public HorizontalSeparator()
        {
            InitializeComponent();

            // User painting with Opaque and AllPaintingInWmPaint leaves all drawing to OnPaint
            // with no background erase; the control is not selectable, so it takes no focus.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);

            // BackColor becomes the lower, light line and ForeColor the upper, dark line.
            this.BackColor = SystemColors.ControlLightLight;
            this.ForeColor = SystemColors.ControlDark;
        }
        #region | Drawing Functions |
        
        /// <summary>
        /// Paint the OnPaint event of the control
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            int width = this.ClientSize.Width;

            using(Pen p1 = new Pen(this.BackColor))
            using(Pen p2 = new Pen(this.ForeColor ))
            {
                // Row 0 in ForeColor and row 1 in BackColor fill the whole two-pixel client area,
                // which is why the background is never painted.
                e.Graphics.DrawLine(p2, 0, 0,           width, 0);
                e.Graphics.DrawLine(p1, 0, 0+1,         width, 0+1);
            }
        }

        /// <summary>
        /// Draw the background
        /// </summary>
        /// <param name="pevent">Event arguments</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //Draw same on the background to save repainting
        }

        /// <summary>
        /// Resize the control 
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnResize(EventArgs e)
        {
            // Any resize, including one from layout or docking, is forced back to a height of two
            // before the base handler runs.
            this.Height = 2;
            base.OnResize(e);
        }

        #endregion

        #region | Clean-up Code |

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
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
