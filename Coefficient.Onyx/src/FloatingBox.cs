/*
 * Shows a control in a small, borderless-looking popup form that closes itself as soon as it loses
 * focus or is deactivated. Open is the only way to create one, because the constructor is private.
 * Open wraps the given control in a new FloatingBox sized to that control and places it at the
 * requested point. It then moves the box to the rectangle that SnapToRectangle returns for the
 * union of all screen bounds, and shows it modelessly. The hasLoaded flag is set at the end of
 * OnLoad, and both close handlers check it first.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using Coefficient.Jade;

namespace Coefficient.Onyx
{
    public class FloatingBox : Form
    {

        #region Implementation

        #region Private Members

        /// <summary>
        /// Stays false until OnLoad has run, so any focus loss or deactivation that happens while
        /// the form is still being created does not close it.
        /// </summary>
        private bool hasLoaded = false;

        #endregion

        #region Public Override Methods


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The box is activated before the flag is set, so that a later deactivation means
            // focus really moved elsewhere.
            this.Activate();
            hasLoaded = true;

        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (hasLoaded)
                Close();

        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (hasLoaded)
                Close();


        }

        #endregion
        #region Public Methods
        /// <summary>
        /// No reference is returned: the caller cannot close the box, and the box only closes when
        /// it loses focus or is deactivated.
        /// </summary>
        public static void Open(Control control, Point location)
        {
            FloatingBox box = new FloatingBox();
            // The client area is sized to the control before the control is docked, so Fill
            // docking keeps the control at its own size.
            box.ClientSize = control.Size;

            box.Controls.Add(control);
            control.Dock = DockStyle.Fill;
            box.Location = location;
            // All four edges start at 0, so the combined rectangle always contains the origin,
            // even if every screen lies away from it.
            int right = 0, left = 0, top = 0, bottom = 0;

            foreach (Screen s in System.Windows.Forms.Screen.AllScreens)
            {
                Rectangle r = s.Bounds;
                right = Math.Max(r.Right, right);
                left = Math.Min(r.Left, left);
                top = Math.Min(r.Top, top);
                bottom = Math.Max(r.Bottom, bottom);
            }

            // Example: screens (0,0,1920,1080) and (1920,0,1280,1024) give bounds (0,0,3200,1080).
            Rectangle bounds = new Rectangle(left, top, right - left, bottom - top);

            {
                // The rectangle passed in is the box's outer size, border included, at the
                // requested location.
                Rectangle newArea = bounds.SnapToRectangle(new Rectangle(box.Location, box.Size));
                box.Location = newArea.Location;
                box.Show();
            }
        }

        #endregion
        #region Constructor
        private FloatingBox()
        {
            InitializeComponent();

        }
        #endregion
        #region Constructor Generated

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FloatingBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #endregion
    }
}
