using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Coefficient.Diamond
{

    /// <summary>
    /// Control to render a gradient of multiple colors. Supports a BackgroundImage property for a centered image over the gradient.
    /// </summary>
    [Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.ComponentModel.Design.IRootDesigner))]
    internal partial class GradientPanel : BorderedPanel
    {

        #region Properties

        /// <summary>
        /// Gets or sets the starting color of the gradient.
        /// </summary>
        [Description("The start color of the gradient in the control."), DefaultValue(typeof(Color), "White"), Category("Appearance")]
        virtual public Color StartColor
        {
            get { return memberStartColor; }
            set
            {
                memberStartColor = value;
                Refresh();
            }
        }
        private Color memberStartColor = Color.White;

        /// <summary>
        /// Gets or sets the ending color of the gradient.
        /// </summary>
        [DefaultValue(typeof(Color), "Control"), Category("Appearance"), Description("The end color of the gradient in the control.")]
        virtual public Color EndColor
        {
            get { return memberEndColor; }
            set
            {
                memberEndColor = value;
                Refresh();
            }
        }
        private Color memberEndColor = SystemColors.Control;

        /// <summary>
        /// Gets or sets the angle to render the gradient at. 
        /// </summary>
        [DefaultValue(0F), Category("Appearance"), Description("The angle to render the gradient at.")]
        virtual public float Angle
        {
            get { return memberAngle; }
            set
            {
                memberAngle = value;
                Refresh();
            }
        }
        private float memberAngle = 0.0F;

        #region Background Image Stuff

        /// <summary>
        /// Represents the different options for rendering the BackgroundImage property.
        /// </summary>
        public enum ImageStyle
        {
            /// <summary>
            /// Renders nothing.
            /// </summary>
            None,

            /// <summary>
            /// Stretches the image to fill the control at its exact dimensions.
            /// </summary>
            Stretch,
            /// <summary>
            /// Renders the image at the top left corner of the control.
            /// </summary>
            PositionTopLeft,
            /// <summary>
            /// Renders the image at the center-top of the control.
            /// </summary>
            PositionTopCenter,
            /// <summary>
            /// Renders the image at the top right corner of the control.
            /// </summary>
            PositionTopRight,
            /// <summary>
            /// Renders the image at the center-left edge of the control.
            /// </summary>
            PositionMiddleLeft,
            /// <summary>
            /// Renders the image at the center of the control.
            /// </summary>
            PositionMiddleCenter,
            /// <summary>
            /// Renders the image at the right-center edge of the control.
            /// </summary>
            PositionMiddleRight,
            /// <summary>
            /// Renders the image at the bottom left corner of the control.
            /// </summary>
            PositionBottomLeft,
            /// <summary>
            /// Renders the image at the bottom-center of the control.
            /// </summary>
            PositionBottomCenter,
            /// <summary>
            /// Renders the image at the bottom right corner of the control.
            /// </summary>
            PositionBottomRight
        }

        /// <summary>
        /// Gets or sets the image to draw over the gradient. Should ideally have an alpha channel to not disrupt the look of the gradient.
        /// </summary>
        [Browsable(true), DefaultValue(null), Category("Appearance"), Description("Gets or sets the image to draw over the gradient. Should ideally have an alpha channel to not disrupt the look of the gradient.")]
        public override Image BackgroundImage
        {
            get { return memberBackgroundImage; }
            set
            {
                memberBackgroundImage = value;
                Refresh();
            }
        }
        private Image memberBackgroundImage = null;

        /// <summary>
        /// Deprecated. Use BackgroundImageStyle instead.
        /// </summary>
        [Browsable(false), System.Obsolete("Deprecated. Use BackgroundImageStyle instead."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public ImageLayout BackgroundImageLayout
        {
            // Always None with no setter; image placement is driven by BackgroundImageStyle
            // instead.
            get { return ImageLayout.None; }
        }

        /// <summary>
        /// Gets or sets the way in which to draw BackgroundImage.
        /// </summary>
        [Browsable(true), DefaultValue(null), Category("Appearance"), Description("Gets or sets the way in which to draw BackgroundImage.")]
        public ImageStyle BackgroundImageStyle
        {
            get { return memberBackgroundImageStyle; }
            set
            {
                memberBackgroundImageStyle = value;
                Refresh();
            }
        }
        private ImageStyle memberBackgroundImageStyle = ImageStyle.PositionMiddleCenter;

        /// <summary>
        /// Gets or sets the amount of padding, in pixels, to apply when drawing the BackgroundImage near the container's edge.
        /// </summary>
        [Browsable(true), DefaultValue(null), Category("Appearance"), Description("Gets or sets the amount of padding, in pixels, to apply when drawing the BackgroundImage near the container's edge.")]
        public Point BackgroundImagePadding
        {
            get { return memberBackgroundImagePadding; }
            // Unlike the other properties this setter does not call Refresh, so a new padding
            // shows only on the next repaint.
            set { memberBackgroundImagePadding = value; }
        }
        private Point memberBackgroundImagePadding = new Point(6, 6);

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the GradientPanel control.
        /// </summary>
        public GradientPanel()
        {
            InitializeComponent();
            // Adds OptimizedDoubleBuffer so the gradient fill does not flicker on resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Called when the container's contents should be painted.
        /// </summary>
        /// <param name="e">Paint event arguments.</param>
        /// <param name="rect">The container area for controls.</param>
        protected override void OnPaintInner(PaintEventArgs e, Rectangle rect)
        {
            /* Edge cases */
            if (rect.Width == 0 || rect.Height == 0)
                return;

            /* Create outer rectangle for the gradient to come from - this is so there isn't a skinny line at the edge */
            Rectangle rect2 = rect;
            // The brush rectangle is grown by 1 on every side while the fill stays within rect, so
            // the edge colour of the gradient does not appear as a thin line at the border.
            rect2.X -= 1;
            rect2.Y -= 1;
            rect2.Width += 2;
            rect2.Height += 2;

            /* Gradient and clipping */
            e.Graphics.SetClip(rect);
            // The brush is recreated on every paint and disposed immediately, so colour and angle
            // changes need no cached state.
            using (LinearGradientBrush brush = new LinearGradientBrush(rect2, memberStartColor, memberEndColor, memberAngle, false))
            {
                e.Graphics.FillRectangle(brush, rect);
            }

            /* Background image */
            if (this.BackgroundImage != null)
            {
                // Positions use the full control Width and Height, not rect, so padding is
                // measured from the outer edge including the border. Example: Width 200, image 50
                // wide, centred gives x = 100 - 25 = 75.
                switch (memberBackgroundImageStyle)
                {
                    case ImageStyle.None:
                        /* Render nothing */
                        break;
                    case ImageStyle.Stretch:
                        // Stretch applies padding only on the top and left; the size is Width
                        // minus padding, so the image runs to the right and bottom edges.
                        e.Graphics.DrawImage(this.BackgroundImage, memberBackgroundImagePadding.X, memberBackgroundImagePadding.Y,
                            (this.Width - memberBackgroundImagePadding.X), (this.Height - memberBackgroundImagePadding.Y));
                        break;
                    case ImageStyle.PositionTopLeft:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, memberBackgroundImagePadding.X, memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionTopCenter:
                        // Centred axes ignore padding, and integer division can leave the image
                        // one pixel off centre for odd sizes.
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, (this.Width / 2) - (this.BackgroundImage.Width / 2), memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionTopRight:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, this.Width - this.BackgroundImage.Width - memberBackgroundImagePadding.X, memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionMiddleLeft:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, memberBackgroundImagePadding.X, (this.Height / 2) - (this.BackgroundImage.Height / 2));
                        break;
                    case ImageStyle.PositionMiddleCenter:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, (this.Width / 2) - (this.BackgroundImage.Width / 2), (this.Height / 2) - (this.BackgroundImage.Height / 2));
                        break;
                    case ImageStyle.PositionMiddleRight:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, this.Width - this.BackgroundImage.Width - memberBackgroundImagePadding.X, (this.Height / 2) - (this.BackgroundImage.Height / 2));
                        break;
                    case ImageStyle.PositionBottomLeft:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, memberBackgroundImagePadding.X, this.Height - this.BackgroundImage.Height - memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionBottomCenter:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, (this.Width / 2) - (this.BackgroundImage.Width / 2), this.Height - this.BackgroundImage.Height - memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionBottomRight:
                        e.Graphics.DrawImageUnscaled(this.BackgroundImage, this.Width - this.BackgroundImage.Width - memberBackgroundImagePadding.X, this.Height - this.BackgroundImage.Height - memberBackgroundImagePadding.Y);
                        break;
                    default:
                        // Reached only when the enum holds a value outside the named members, for
                        // example one cast from an integer.
                        StringFormat strFormat = new StringFormat();
                        strFormat.Alignment = StringAlignment.Center;
                        strFormat.LineAlignment = StringAlignment.Center;
                        e.Graphics.DrawString("An unsupported BackgroundImageStyle has been selected.", this.Font, new SolidBrush(SystemColors.ControlText), e.ClipRectangle, strFormat);
                        break;
                }
            }
        }

        /// <summary>
        /// Called when the background of the inner area should be painted (only occurs at the start of OnPaint and OnPaintTransparent.
        /// </summary>
        /// <param name="e">Paint event arguments.</param>
        /// <param name="rect">The inner area of this control, past the border.</param>
        protected override void OnPaintInnerBackground(PaintEventArgs e, Rectangle rect)
        {
            /* Don't clear here to save some main thread GDI+ time */
        }

        #endregion

    }
}
