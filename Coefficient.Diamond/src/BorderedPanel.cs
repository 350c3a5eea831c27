using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Establishes a border around a panel.
    /// </summary>
    [Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.ComponentModel.Design.IRootDesigner))]
    internal partial class BorderedPanel : ScrollableControl
    {

        #region Properties

        /// <summary>
        /// Gets or sets the style of border drawn around the control.
        /// </summary>
        [DefaultValue(typeof(BorderedPanel), "PixelBorder"), Category("Appearance"),
            Description("The style the control will take around its borders.")]
        virtual public BorderedPanelBorderStyle BorderStyle
        {
            get { return memberBorderStyle; }
            set
            {
                // Storing the style alone does not redraw; Refresh forces an immediate repaint so
                // the new border shows at once.
                memberBorderStyle = value;
                Refresh();
            }
        }
        private BorderedPanelBorderStyle memberBorderStyle = BorderedPanelBorderStyle.PixelBorder;

        /// <summary>
        /// Gets or sets the color to use if the border is PixelBorder.
        /// </summary>
        [DefaultValue(typeof(Color), "ControlDark"), Category("Appearance"),
            Description("The color to apply to the pixel border around the edge of the control")]
        virtual public Color PixelBorderColor
        {
            get { return memberPixelBorderColor; }
            set
            {
                memberPixelBorderColor = value;

                // The old pen is disposed before replacement so each colour change does not leak a
                // GDI handle; pixelBorderPen is therefore never null after construction.
                pixelBorderPen.Dispose();
                pixelBorderPen = new Pen(memberPixelBorderColor);

                Refresh();
            }
        }
        private Color memberPixelBorderColor = SystemColors.ControlDark;
        private Pen pixelBorderPen = new Pen(SystemColors.ControlDark);

        #endregion

        #region Variables

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the BorderedPanel control.
        /// </summary>
        public BorderedPanel()
        {
            InitializeComponent();

            // Lets BackColor take a transparent value so the parent shows through where the inner
            // background is not cleared.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint; ResizeRedraw
            // repaints the whole control on resize so the border is never left stretched or partly
            // drawn.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint
                | ControlStyles.ContainerControl, true);

            // The panel never takes focus itself; keyboard focus goes to its child controls.
            this.SetStyle(ControlStyles.Selectable, false);

            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Shrinks evenly on all four sides. Example: a 102x102 rectangle at 0,0 shrunk by 1
        /// becomes 100x100 at 1,1.
        /// </summary>
        private void ShrinkRectangle(ref Rectangle rectangle, int shrinkBy)
        {
            rectangle.X += shrinkBy;
            rectangle.Y += shrinkBy;
            rectangle.Width -= shrinkBy * 2;
            rectangle.Height -= shrinkBy * 2;
        }

        /// <summary>
        /// Handles this control's paint background message.
        /// </summary>
        /// <param name="pevent">The paint event.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            /* Allow the messages to hit the controls underneath so that our'e transparent! */
            base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// Called in the inner area of the border, if inner painting should occur.
        /// </summary>
        /// <param name="e">Paint event arguments.</param>
        /// <param name="rect">The inner area of this control, past the border.</param>
        protected virtual void OnPaintInner(PaintEventArgs e, Rectangle rect)
        {
        }

        /// <summary>
        /// Called when the background of the inner area should be painted (only occurs at the start of OnPaint and OnPaintTransparent.
        /// </summary>
        /// <param name="e">Paint event arguments.</param>
        /// <param name="rect">The inner area of this control, past the border.</param>
        protected virtual void OnPaintInnerBackground(PaintEventArgs e, Rectangle rect)
        {
            e.Graphics.Clear(BackColor);
        }

        /// <summary>
        /// Called when the control should be painted.
        /// </summary>
        /// <param name="e">Paint event arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            /* Do actual painting */
            base.OnPaint(e);

            // Clearing the clip lets the border be drawn across the full client area, whatever
            // region the paint message was limited to.
            e.Graphics.ResetClip();
            Rectangle rect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
            // DrawRectangle draws one pixel past the given width and height, so 1 is taken off to
            // keep the right and bottom edges inside the control.
            Rectangle rect2 = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            Border3DSide sides = Border3DSide.Bottom | Border3DSide.Left | Border3DSide.Right | Border3DSide.Top;

            switch (memberBorderStyle)
            {
                case BorderedPanelBorderStyle.PixelBorder:

                    // A one-pixel outline, so the inner area is inset by 1.
                    e.Graphics.DrawRectangle(pixelBorderPen, rect2);

                    ShrinkRectangle(ref rect, 1);
                    break;
                case BorderedPanelBorderStyle.PixelBorderSpaced:

                    // The outer outline plus a second ring in BackColor one pixel inside it gives
                    // the spaced look; together they use 2 pixels, hence the shrink by 2.
                    e.Graphics.DrawRectangle(pixelBorderPen, rect2);

                    rect2.X += 1;
                    rect2.Y += 1;
                    rect2.Width -= 2;
                    rect2.Height -= 2;

                    using (Pen backPen = new Pen(BackColor))
                        e.Graphics.DrawRectangle(backPen, rect2);

                    ShrinkRectangle(ref rect, 2);

                    break;
                case BorderedPanelBorderStyle.RaisedThick:

                    // Raised and Sunken 3D borders are two pixels thick, while the Inner variants
                    // are one, which matches each shrink amount below.
                    ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.Raised, sides);
                    ShrinkRectangle(ref rect, 2);

                    break;
                case BorderedPanelBorderStyle.RaisedThin:

                    ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.RaisedInner, sides);
                    ShrinkRectangle(ref rect, 1);

                    break;
                case BorderedPanelBorderStyle.SunkenThick:

                    ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.Sunken, sides);
                    ShrinkRectangle(ref rect, 2);

                    break;
                case BorderedPanelBorderStyle.SunkenThin:

                    ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.SunkenInner, sides);
                    ShrinkRectangle(ref rect, 1);

                    break;
            }

            // From here all inner drawing is clipped to the area inside the border, so subclasses
            // cannot paint over it. With style None the rectangle keeps the full client size.
            e.Graphics.SetClip(rect, CombineMode.Intersect);
            // Background comes before content so that OnPaintInner draws on top of it.
            OnPaintInnerBackground(e, rect);
            OnPaintInner(e, rect);
        }

        #endregion

        /// <summary>
        /// Specific border styles available to a BorderedPanel.
        /// </summary>
        public enum BorderedPanelBorderStyle
        {
            /// <summary>
            /// No border at all.
            /// </summary>
            None,
            /// <summary>
            /// Thin, gray outline.
            /// </summary>
            PixelBorder,
            /// <summary>
            /// Extra padding with a thin, gray outline.
            /// </summary>
            PixelBorderSpaced,
            /// <summary>
            /// Thick, raised border, that appears from the colors of the Control control.
            /// </summary>
            RaisedThick,
            /// <summary>
            /// Thin, raised border, that appears from the colors of the Control control.
            /// </summary>
            RaisedThin,
            /// <summary>
            /// Thick, sunken border, that appears from the colors of the Control control.
            /// </summary>
            SunkenThick,
            /// <summary>
            /// Thin, sunken border, that appears from the colors of the Control control.
            /// </summary>
            SunkenThin
        }
    }
}
