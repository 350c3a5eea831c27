namespace Coefficient.Diamond
{
    partial class Footer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.separator = new Coefficient.Diamond.HorizontalSeparator();
            this.ok = new System.Windows.Forms.Button();
            this.help = new System.Windows.Forms.Button();
            this.apply = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.gradient = new Coefficient.Diamond.GradientPanel();
            this.gradient.SuspendLayout();
            this.SuspendLayout();
            //
            // separator
            //
            this.separator.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.separator.Dock = System.Windows.Forms.DockStyle.Top;
            this.separator.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.separator.Location = new System.Drawing.Point(0, 0);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(966, 2);
            this.separator.TabIndex = 0;
            this.separator.Text = "horizontalSeparator1";
            //
            // ok
            //
            this.ok.Location = new System.Drawing.Point(4, 4);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(76, 25);
            this.ok.TabIndex = 0;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            //
            // help
            //
            this.help.Location = new System.Drawing.Point(244, 4);
            this.help.Name = "help";
            this.help.Size = new System.Drawing.Size(77, 25);
            this.help.TabIndex = 3;
            this.help.Text = "Help";
            this.help.UseVisualStyleBackColor = true;
            this.help.Click += new System.EventHandler(this.help_Click);
            //
            // apply
            //
            this.apply.Location = new System.Drawing.Point(164, 4);
            this.apply.Name = "apply";
            this.apply.Size = new System.Drawing.Size(76, 25);
            this.apply.TabIndex = 2;
            this.apply.Text = "Apply";
            this.apply.UseVisualStyleBackColor = true;
            this.apply.Click += new System.EventHandler(this.apply_Click);
            //
            // cancel
            //
            this.cancel.Location = new System.Drawing.Point(84, 4);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(76, 25);
            this.cancel.TabIndex = 1;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            //
            // gradient
            //
            this.gradient.Anchor = System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.gradient.Angle = 90F;
            this.gradient.BackgroundImagePadding = new System.Drawing.Point(6, 6);
            this.gradient.BackgroundImageStyle = Coefficient.Diamond.GradientPanel.ImageStyle.PositionMiddleCenter;
            this.gradient.BorderStyle = Coefficient.Diamond.BorderedPanel.BorderedPanelBorderStyle.None;
            this.gradient.Controls.Add(this.ok);
            this.gradient.Controls.Add(this.cancel);
            this.gradient.Controls.Add(this.help);
            this.gradient.Controls.Add(this.apply);
            this.gradient.EndColor = System.Drawing.SystemColors.ControlLight;
            this.gradient.Location = new System.Drawing.Point(0, 1);
            this.gradient.Name = "gradient";
            this.gradient.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
            this.gradient.Size = new System.Drawing.Size(966, 33);
            this.gradient.StartColor = System.Drawing.Color.White;
            this.gradient.TabIndex = 4;
            //
            // Footer
            //
            this.Controls.Add(this.gradient);
            this.Controls.Add(this.separator);
            this.Name = "Footer";
            this.PixelBorderColor = System.Drawing.SystemColors.Control;
            this.Size = new System.Drawing.Size(966, 34);
            this.StartColor = System.Drawing.SystemColors.Control;
            this.gradient.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private HorizontalSeparator separator;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button help;
        private System.Windows.Forms.Button apply;
        private System.Windows.Forms.Button cancel;
        public GradientPanel gradient;
    }
}
