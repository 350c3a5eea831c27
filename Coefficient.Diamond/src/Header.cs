/*
 * Builds a top-docked banner with a bold title, a description and an optional picture, all inside
 * a gradient panel that sits above a thin separator line. The Title, Description and Image setters
 * each push the value into a child control and then call UpdateSizes. UpdateSizes places the
 * labels around the picture and sets the control's height. The constructor runs
 * InitializeComponent first because UpdateSizes reads the child controls it creates.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Implements a standard 'header' control, which consists of a title and description and an image.
    /// </summary>
    internal class Header : UserControl
    {
        private IContainer components;
        private HorizontalSeparator separator;
        private PictureBox picture;
        private Label description;
        private Label title;
        public GradientPanel gradient;

        /// <summary>
        /// Instantiates a new header.
        /// </summary>
        public Header()
        {
            this.InitializeComponent();
            // Keeps the header from taking focus, so tabbing skips it.
            this.SetStyle(ControlStyles.Selectable, false);
            this.Dock = DockStyle.Top;
            if (!this.DesignMode)
                UpdateSizes();
            
        }

        /// <summary>
        /// Disposes the components used by this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets or sets the title to appear in the control.
        /// </summary>
        [DefaultValue("[Title]")]
        [Category("Apppearance")]
        [Description("The title to appear in the header")]
        public string Title
        {
            get
            {
                return this.title.Text;
            }
            set
            {
                this.title.Text = value;
                UpdateSizes();
            }
        }

        /// <summary>
        /// Backing field for the description; UpdateSizes tests this string, not the label text, to
        /// decide whether the description shows.
        /// </summary>
        private string memberDescription = "[Description]";
        /// <summary>
        /// Gets or sets the description to appear in the control.
        /// </summary>
        [DefaultValue("[Description]")]
        [Category("Apppearance")]
        [Description("The description to appear in the header bar")]
        public string Description
        {
            get { return memberDescription; }
            set
            {
                memberDescription = value;
                this.description.Text = memberDescription;
                UpdateSizes();
            }
        }
        /// <summary>
        /// Gets or sets the image to appear in the control.
        /// </summary>
        public Image Image
        {
            get
            {
                return this.picture.Image;
            }
            set
            {
                this.picture.Image = value;
                UpdateSizes();
            }
        }

        public void UpdateSizes()
        {
            // Without an image the height starts at 32; with one it becomes the image height plus
            // 20, so a 48-pixel image gives 68.
            int height = 32; // base height (fixed)
            bool imageLoaded = true;
            if (this.picture.Image == null)
            {
                imageLoaded = false;
                this.picture.Visible = false;
            }
            else
            {
                imageLoaded = true;
                // The picture takes the image's own size, so a larger image widens the text offset
                // and grows the header.
                this.picture.Size = new Size(this.picture.Image.Width, this.picture.Image.Height);
                this.picture.Visible = true;
                height = picture.Image.Height + 20;
            }
            if (!imageLoaded)
            {
                // With no image the title starts at 9 and the description at 17, with a width of
                // ClientSize.Width - 26, leaving 9 pixels on the right.
                this.title.Location = new Point(9, 7);
                this.description.SetBounds(17, 27, this.ClientSize.Width - 26, 28);
            }
            else
            {
                // With an image the text shifts right by the picture width. For a 48-pixel image
                // the title starts at 65 and the description at 73, leaving 9 pixels on the right.
                this.title.Location = new Point(17 + this.picture.Width, 7);
                this.description.SetBounds(25 + this.picture.Width, 27, this.ClientSize.Width - (34 + this.picture.Width), 28);
            }
            // A null, empty or whitespace description hides the label and adds nothing to the
            // height.
            if (string.IsNullOrWhiteSpace(memberDescription))
                description.Visible = false;
            else
            {
                description.Visible = true;
                // The description was just given a height of 28 at top 27, so this gives 27 + 28 +
                // 11 = 66. With no image that beats 32; with a 48-pixel image max(68, 66) keeps
                // 68.
                height = System.Math.Max(height, this.description.Height + this.description.Top + 11);
            }
            // The anchored gradient panel and the separator follow this new height.
            this.Height = height;
        }

        /// <summary>
        /// Instantiates critical control objects.
        /// </summary>
        private void InitializeComponent()
        {
            this.separator = new HorizontalSeparator();
            this.gradient = new GradientPanel();
            this.picture = new System.Windows.Forms.PictureBox();
            this.description = new System.Windows.Forms.Label();
            this.title = new System.Windows.Forms.Label();
            this.gradient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // separator
            // 
            this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separator.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.separator.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.separator.Location = new System.Drawing.Point(0, 64);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(461, 2);
            this.separator.TabIndex = 0;
            this.separator.Text = "horizontalSeparator1";
            // 
            // gradient
            // 
            this.gradient.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gradient.Angle = 90F;
            this.gradient.BackgroundImagePadding = new System.Drawing.Point(6, 6);
            this.gradient.BackgroundImageStyle = Coefficient.Diamond.GradientPanel.ImageStyle.PositionMiddleCenter;
            this.gradient.BorderStyle = BorderedPanel.BorderedPanelBorderStyle.None;
            this.gradient.Controls.Add(this.picture);
            this.gradient.Controls.Add(this.description);
            this.gradient.Controls.Add(this.title);
            this.gradient.EndColor = System.Drawing.SystemColors.ControlLight;
            this.gradient.Location = new System.Drawing.Point(0, 0);
            this.gradient.Name = "gradient";
            this.gradient.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
            this.gradient.Size = new System.Drawing.Size(461, 64);
            this.gradient.StartColor = System.Drawing.Color.White;
            this.gradient.TabIndex = 0;
            // 
            // picture
            // 
            this.picture.BackColor = System.Drawing.Color.Transparent;
            this.picture.Location = new System.Drawing.Point(9, 9);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(48, 48);
            this.picture.TabIndex = 3;
            this.picture.TabStop = false;
            // 
            // description
            // 
            this.description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.description.BackColor = System.Drawing.Color.Transparent;
            this.description.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.Location = new System.Drawing.Point(71, 27);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(378, 28);
            this.description.TabIndex = 2;
            this.description.Text = "[Description]";
            // 
            // title
            // 
            this.title.AutoSize = true;
            this.title.BackColor = System.Drawing.Color.Transparent;
            this.title.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.title.Location = new System.Drawing.Point(63, 7);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(47, 16);
            this.title.TabIndex = 1;
            this.title.Text = "[Title]";
            // 
            // Header
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.separator);
            this.Controls.Add(this.gradient);
            this.Name = "Header";
            this.Size = new System.Drawing.Size(461, 66);
            this.gradient.ResumeLayout(false);
            this.gradient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This only forwards to the base; width changes rely on the children's anchors rather than
        /// on UpdateSizes.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
        }
    }
}
