/*
 * A gradient header bar that shows or hides one attached control when the user clicks the bar, its
 * label or either arrow image. The two arrow images sit at the same spot, and only one is visible
 * at a time. The down arrow shows while the attached control is visible or none is attached. The
 * up arrow shows while the control is hidden. The arrows are refreshed only when Control is
 * assigned or a click toggles it, so changing the control's Visible elsewhere leaves them stale.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Coefficient.Onyx
{
	public class ExpanderBar : GradientPanel
	{
		private System.ComponentModel.IContainer components = null;
        public Label text;
        public PictureBox imageDown;
        public PictureBox imageUp;

		
        protected override void Dispose( bool disposing ) {
			if( disposing ){
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpanderBar));
            this.text = new System.Windows.Forms.Label();
            this.imageDown = new System.Windows.Forms.PictureBox();
            this.imageUp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imageDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageUp)).BeginInit();
            this.SuspendLayout();
            // 
            // text
            // 
            this.text.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text.BackColor = System.Drawing.Color.Transparent;
            this.text.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text.Location = new System.Drawing.Point(23, 2);
            this.text.Name = "text";
            this.text.Size = new System.Drawing.Size(247, 16);
            this.text.TabIndex = 0;
            this.text.Text = "text";
            this.text.Click += new System.EventHandler(this.anyControl_Click);
            // 
            // imageDown
            // 
            this.imageDown.BackColor = System.Drawing.Color.Transparent;
            this.imageDown.Image = ((System.Drawing.Image)(resources.GetObject("imageDown.Image")));
            this.imageDown.Location = new System.Drawing.Point(3, 2);
            this.imageDown.Name = "imageDown";
            this.imageDown.Size = new System.Drawing.Size(16, 16);
            this.imageDown.TabIndex = 1;
            this.imageDown.TabStop = false;
            this.imageDown.Click += new System.EventHandler(this.anyControl_Click);
            // 
            // imageUp
            // 
            this.imageUp.BackColor = System.Drawing.Color.Transparent;
            this.imageUp.Image = ((System.Drawing.Image)(resources.GetObject("imageUp.Image")));
            this.imageUp.Location = new System.Drawing.Point(3, 2);
            this.imageUp.Name = "imageUp";
            this.imageUp.Size = new System.Drawing.Size(16, 16);
            this.imageUp.TabIndex = 2;
            this.imageUp.TabStop = false;
            this.imageUp.Click += new System.EventHandler(this.anyControl_Click);
            // 
            // ExpanderBar
            // 
            this.Controls.Add(this.imageUp);
            this.Controls.Add(this.imageDown);
            this.Controls.Add(this.text);
            this.EndColor = System.Drawing.Color.White;
            this.Name = "ExpanderBar";
            this.Size = new System.Drawing.Size(273, 21);
            this.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.Click += new System.EventHandler(this.anyControl_Click);
            ((System.ComponentModel.ISupportInitialize)(this.imageDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageUp)).EndInit();
            this.ResumeLayout(false);

        }
        #region constructors/destructors
        public ExpanderBar()
        {
            InitializeComponent();
        }
        #endregion
        #region properties

        Control memberControl;
        [ DefaultValue(null), Browsable(true), Description("Gets or sets the control to control"), Category("Control")]
        public Control Control
        {
            // Refreshing here makes the arrows match the new control's current visibility at once.
            set { memberControl = value; UpdatePanel(); }
            get { return memberControl; }
        }

        string memberTitle;
        [ Browsable(true), Description("Gets or sets the title of the bar"), DefaultValue("title"), Category("Appearance")]
        public string Title
        {
            get { return memberTitle; }
            set { memberTitle = value; text.Text = value; }
        }

        Color memberTitleForeColor;
        [ Description("Gets or sets the foreground color of the title"), Browsable(true), Category("Appearance")]
        public Color TitleForeColor
        {
            set { memberTitleForeColor = value; text.ForeColor = value; }
            get { return memberTitleForeColor; }
        }
        #endregion
        #region methods
        /// <summary>
        /// With no control, upImage stays false, so the down arrow shows; for a hidden control,
        /// upImage is true, showing imageUp and hiding imageDown.
        /// </summary>
        private void UpdatePanel() {
            bool upImage = false;
            if (Control != null) {
                upImage = !Control.Visible;
            }
            imageUp.Visible = upImage;
            imageDown.Visible = !upImage;
        }

        /// <summary>
        /// The label, both images and the bar all share this handler; with no control attached, a
        /// click does nothing.
        /// </summary>
        private void anyControl_Click(object sender, System.EventArgs e) {
            if (this.Control != null) {
                this.Control.Visible = !this.Control.Visible;
                UpdatePanel();
            }
        }
        #endregion
    }
}
