/*
 * Paints a panel's inner area with a linear gradient between two colors at a chosen angle, then
 * optionally draws an image over it in one of the ImageStyle placements. It hooks the base panel's
 * inner painting. OnPaintInnerBackground is left empty so no background color covers the gradient,
 * and OnPaintInner does the fill and the image. The setters for the colors, angle, image and image
 * style each store their value and call Refresh, so the panel repaints at once. Double buffering
 * is turned on to limit flicker during those repaints.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Coefficient.Onyx
{
    /// <summary>
    /// Registers the user-control document designer as the root designer, so the panel can be
    /// opened and laid out as a design surface of its own.
    /// </summary>
    [Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.ComponentModel.Design.IRootDesigner))]
    public class GradientPanel : BorderedPanel
    {
        private IContainer components;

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
        }

        public GradientPanel()
        {
            InitializeComponent();

            // AllPaintingInWmPaint together with OptimizedDoubleBuffer paints off-screen during
            // the paint message and copies the result in one step, which cuts flicker when the
            // setters call Refresh.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private Color memberStartColor = Color.White;
        /// <summary>
        /// Gets or sets the start color of the gradient.
        /// </summary>
        [Category("Appearance")]
        [Description("The start color of the gradient in the control.")]
        [DefaultValue(typeof(Color), "White")]
        public virtual Color StartColor
        {
            get { return memberStartColor; }
            set
            {
                memberStartColor = value;
                Refresh();
            }
        }

        private Color memberEndColor = SystemColors.Control;
        /// <summary>
        /// Gets or sets the end color of the gradient.
        /// </summary>
        [Category("Appearance")]
        [Description("The end color of the gradient in the control.")]
        [DefaultValue(typeof(Color), "Control")]
        public virtual Color EndColor
        {
            get { return memberEndColor; }
            set
            {
                memberEndColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// The angle is in degrees, passed straight to LinearGradientBrush and measured clockwise
        /// from the x-axis: 0 runs from StartColor on the left to EndColor on the right, and 90
        /// runs from top to bottom.
        /// </summary>
        private float memberAngle = 0F;
        /// <summary>
        /// Gets or sets the angle at which to render the gradient.
        /// </summary>
        [Category("Appearance")]
        [Description("The angle to render the gradient at.")]
        [DefaultValue(0F)]
        public virtual float Angle
        {
            get { return memberAngle; }
            set
            {
                memberAngle = value;
                Refresh();
            }
        }

        /// <summary>
        /// The image is held in this class's own field, not in the inherited property's storage;
        /// OnPaintInner reads it to draw the image over the gradient.
        /// </summary>
        private Image memberBackgroundImage;
        /// <summary>
        /// Gets or sets the image to draw over the gradient.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the image to draw over the gradient. Should ideally have an alpha channel to not disrupt the look of the gradient.")]
        [DefaultValue(null)]
        [Browsable(true)]
        public override Image BackgroundImage
        {
            get { return memberBackgroundImage; }
            set
            {
                memberBackgroundImage = value;
                Refresh();
            }
        }

        [Obsolete("Deprecated. Use BackgroundImageStyle instead.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImageLayout BackgroundImageLayout
        {
            // Reads as None whatever placement is in use, and there is no setter.
            get { return ImageLayout.None; }
        }

        /// <summary>
        /// Placement modes for BackgroundImage. None skips drawing, Stretch scales the image from
        /// the padding offset, and each Position value draws it unscaled at one of nine anchor
        /// points.
        /// </summary>
        public enum ImageStyle
        {
            None,
            Stretch,
            PositionTopLeft,
            PositionTopCenter,
            PositionTopRight,
            PositionMiddleLeft,
            PositionMiddleCenter,
            PositionMiddleRight,
            PositionBottomLeft,
            PositionBottomCenter,
            PositionBottomRight
        }

        private ImageStyle memberBackgroundImageStyle = ImageStyle.PositionMiddleCenter;
        /// <summary>
        /// Gets or sets the way in which the background image is drawn.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the way in which to draw BackgroundImage.")]
        [DefaultValue(null)]
        [Browsable(true)]
        public ImageStyle BackgroundImageStyle
        {
            get { return memberBackgroundImageStyle; }
            set
            {
                memberBackgroundImageStyle = value;
                Refresh();
            }
        }

        /// <summary>
        /// X is the horizontal inset and Y the vertical inset, in pixels, for styles anchored to an
        /// edge; a centered axis ignores it.
        /// </summary>
        private Point memberBackgroundImagePadding = new Point(6, 6);
        [Category("Appearance")]
        [Description("Gets or sets the amount of padding, in pixels, to apply when drawing the BackgroundImage near the container's edge.")]
        [DefaultValue(null)]
        [Browsable(true)]
        public Point BackgroundImagePadding
        {
            get { return memberBackgroundImagePadding; }
            set { memberBackgroundImagePadding = value; }
        }

        protected override void OnPaintInner(PaintEventArgs e, Rectangle rect)
        {
            // An empty inner area has nothing to fill, so painting stops before any brush is
            // built.
            if (rect.Width == 0 || rect.Height == 0)
                return;

            Rectangle gradientClip = rect;
            // The brush's bounds are grown by one pixel on every side so the filled rect lies
            // wholly inside them; for a rect of (10, 10, 100, 50) the brush covers (9, 9, 102,
            // 52).
            gradientClip.X -= 1; gradientClip.Y -= 1; gradientClip.Width += 2; gradientClip.Height += 2;

            // Clipping to the inner area keeps the gradient and any image inside it, even where an
            // image's computed position would spill past rect.
            e.Graphics.SetClip(rect);

            using (LinearGradientBrush brush = new LinearGradientBrush(gradientClip, memberStartColor, memberEndColor, memberAngle))
                e.Graphics.FillRectangle(brush, rect);

            if (BackgroundImage != null)
            {

                switch (memberBackgroundImageStyle)
                {
                    case ImageStyle.None:
                        break;

                    case ImageStyle.Stretch:
                        // Stretch draws from the padding offset, at the control's width and height
                        // minus one padding each; with Width 200, Height 100 and padding (6, 6)
                        // the image fills 194 by 94 starting at (6, 6).
                        e.Graphics.DrawImage(BackgroundImage, memberBackgroundImagePadding.X,
                            memberBackgroundImagePadding.Y,
                            Width - memberBackgroundImagePadding.X,
                            Height - memberBackgroundImagePadding.Y);
                        break;

                    case ImageStyle.PositionTopLeft:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            memberBackgroundImagePadding.X,
                            memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionTopCenter:
                        // Centered axes use the whole control's Width or Height, not rect, with
                        // integer division: Width 201 and an image 51 wide give 100 − 25 = 75.
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            Width / 2 - BackgroundImage.Width / 2,
                            memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionTopRight:
                        // Right and bottom anchors subtract both the image size and the padding
                        // from the control size: Width 200, an image 50 wide and padding X of 6
                        // place it at 144.
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            Width - BackgroundImage.Width - memberBackgroundImagePadding.X,
                            memberBackgroundImagePadding.Y);
                        break;

                    case ImageStyle.PositionMiddleLeft:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            memberBackgroundImagePadding.X,
                            Height / 2 - BackgroundImage.Height / 2);
                        break;
                    case ImageStyle.PositionMiddleCenter:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            Width / 2 - BackgroundImage.Width / 2,
                            Height / 2 - BackgroundImage.Height / 2);
                        break;
                    case ImageStyle.PositionMiddleRight:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            Width - BackgroundImage.Width - memberBackgroundImagePadding.X,
                            Height / 2 - BackgroundImage.Height / 2);
                        break;

                    case ImageStyle.PositionBottomLeft:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            memberBackgroundImagePadding.X,
                            Height - BackgroundImage.Height - memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionBottomCenter:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            Width / 2 - BackgroundImage.Width / 2,
                            Height - BackgroundImage.Height - memberBackgroundImagePadding.Y);
                        break;
                    case ImageStyle.PositionBottomRight:
                        e.Graphics.DrawImageUnscaled(BackgroundImage,
                            Width - BackgroundImage.Width - memberBackgroundImagePadding.X,
                            Height - BackgroundImage.Height - memberBackgroundImagePadding.Y);
                        break;

                    default:
                        // Reached only for a value outside the declared members, such as an
                        // integer cast to ImageStyle; a notice is drawn centered in the paint clip
                        // rectangle in place of the image.
                        StringFormat format = new StringFormat();
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        e.Graphics.DrawString(
                            "An unsupported BackgroundImageStyle has been selected.",
                            Font,
                            new SolidBrush(SystemColors.ControlText),
                            e.ClipRectangle,
                            format);
                        break;
                }
            }
        }

        protected override void OnPaintInnerBackground(PaintEventArgs e, Rectangle rect)
        {
            // Suppress drawing the background color, otherwise it interferes with the gradient.
        }
    }
}
