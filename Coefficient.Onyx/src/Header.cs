/*
 * Top-docked banner of fixed height showing a title, a description and an image over a gradient
 * panel, with a thin busy bar along its bottom. The description label shows one of two stored
 * strings: Description normally and DescriptionBusy while IsBusy is true. Setting IsBusy swaps the
 * label text and the bar's visibility together, while setting either string updates the label only
 * when that string is the one currently shown.
 */
namespace Coefficient.Onyx
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

    public class Header : UserControl
    {
		public Header()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.Selectable, false);

			this.Dock = DockStyle.Top;
		}

        #region Resize

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            
            // Any resize snaps the height back to 66, the layout built in InitializeComponent: a
            // 64-pixel gradient panel above a 2-pixel separator at y = 64.
            this.Height = 66;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The title to appear in the header
        /// </summary>
        [Category("Apppearance")]
        [Description("The title to appear in the header")]
        [DefaultValue("[Title]")]
        public string Title
        {
            get { return this.title.Text; }
            set { this.title.Text = value; }
        }

        /// <summary>
        /// The description to appear in the header bar
        /// </summary>
        [Category("Apppearance")]
        [Description("The description to appear in the header bar")]
        [DefaultValue("[Description]")]
        public string Description
        {
            get { return this.memberDescription; }
            set
            {
                this.memberDescription = value;
                if (!this.memberIsBusy)
                {
                    this.description.Text = this.memberDescription;
                }
            }
        }

        /// <summary>
        /// The description to appear in the header bar when busy
        /// </summary>
        [Category("Apppearance")]
        [Description("The description to appear in the header bar when busy")]
        [DefaultValue("[Description]")]
        public string DescriptionBusy
        {
            get { return this.memberDescriptionBusy; }
            set
            {
                this.memberDescriptionBusy = value;
                if (this.memberIsBusy)
                {
                    this.description.Text = this.memberDescriptionBusy;
                }
            }
        }

        /// <summary>
        /// Whether or not the header is busy, shows a busy bar and swaps out the description
        /// </summary>
        [Category("Apppearance")]
        [Description("Whether or not the header is busy, shows a busy bar and swaps out the description")]
        [DefaultValue(false)]
        public bool IsBusy
        {
            get { return this.memberIsBusy; }
            set
            {
                this.memberIsBusy = value;

                // Both strings are kept, so leaving busy mode restores the normal description even
                // if it changed meanwhile.
                this.description.Text = value ? this.memberDescriptionBusy : this.memberDescription;
                this.busy.Visible = value;
            }
        }

        public System.Drawing.Image Image
        {
            get { return this.picture.Image; }
            set { this.picture.Image = value; }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Children are anchored to stretch with the width; the gradient holds the picture, both
        /// labels and the busy bar along its bottom edge (y = 59, 5 high).
        /// </summary>
        private void InitializeComponent()
        {
			this.separator = new HorizontalSeparator();
			this.gradient = new GradientPanel();
			this.picture = new System.Windows.Forms.PictureBox();
			this.description = new System.Windows.Forms.Label();
			this.title = new System.Windows.Forms.Label();
			this.busy = new BusyBar();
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
			this.separator.Size = new System.Drawing.Size(735, 2);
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
			this.gradient.BackgroundImageStyle = Coefficient.Onyx.GradientPanel.ImageStyle.PositionMiddleCenter;
			this.gradient.BorderStyle = Coefficient.Onyx.BorderedPanel.BorderedPanelBorderStyle.None;
			this.gradient.Controls.Add(this.picture);
			this.gradient.Controls.Add(this.description);
			this.gradient.Controls.Add(this.title);
			this.gradient.Controls.Add(this.busy);
			this.gradient.EndColor = System.Drawing.SystemColors.ControlLight;
			this.gradient.Location = new System.Drawing.Point(0, 0);
			this.gradient.Name = "gradient";
			this.gradient.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
			this.gradient.Size = new System.Drawing.Size(735, 64);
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
			this.description.Size = new System.Drawing.Size(652, 28);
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
			// busy
			// 
			this.busy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.busy.BorderStyle = Coefficient.Onyx.BorderedPanel.BorderedPanelBorderStyle.None;
			this.busy.EndColor = System.Drawing.SystemColors.Control;
			this.busy.Location = new System.Drawing.Point(-1, 59);
			this.busy.Name = "busy";
			this.busy.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
			this.busy.RefreshTicks = 10;
			this.busy.Size = new System.Drawing.Size(736, 5);
			this.busy.Speed = 1F;
			this.busy.StartColor = System.Drawing.SystemColors.ActiveCaption;
			this.busy.TabIndex = 0;
			this.busy.UpdateTicks = 10;
			this.busy.Visible = false;
			// 
			// Header
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.separator);
			this.Controls.Add(this.gradient);
			this.Name = "Header";
			this.Size = new System.Drawing.Size(735, 66);
			this.gradient.ResumeLayout(false);
			this.gradient.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.ResumeLayout(false);
        }

        private bool memberIsBusy;
        /// <summary>
        /// Both start equal to the label's initial text, so toggling IsBusy before either is set
        /// shows no change.
        /// </summary>
        private string memberDescription = "[Description]";
        private string memberDescriptionBusy = "[Description]";
        private System.Windows.Forms.Label title;
		private System.Windows.Forms.Label description;
		private System.Windows.Forms.PictureBox picture;
		private GradientPanel gradient;
		private HorizontalSeparator separator;
		private BusyBar busy;

        #endregion
    }
}
