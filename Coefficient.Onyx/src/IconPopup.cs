/*
 * Shows a borderless, topmost popup that lists an ImageList's images as buttons in a flow-layout
 * ToolStrip. A click stores the button's index as SelectedItemIndex, sets DialogResult to OK and
 * closes the popup. Losing activation sets Cancel and closes it, so SelectedItemIndex stays -1
 * unless an icon was clicked. The constructor sizes the form from the number of icon rows.
 */
using System;
using System.Windows.Forms;
using Coefficient.Onyx;
using Coefficient.Jade;
using System.Drawing;

namespace Coefficient.Onyx
{
    public class IconPopup : Form
    {
        private System.ComponentModel.IContainer components;
        private GradientPanel gradient;
        private System.Windows.Forms.ToolStrip icons;
        private System.Windows.Forms.Panel backPanel;
        private int memberSelectedItemIndex = -1;

        public IconPopup(ImageList images, Point screenLocation)
        {
            InitializeComponent();
            // Buttons are added in image order, so a button's position in the strip equals its
            // image index.
            for(int i=0;i<images.Images.Count;i++)
            {
                ToolStripButton button = new ToolStripButton();
                button.Text = String.Empty;
                button.Image = images.Images[i];
                icons.Items.Add(button);
            }
            // Assumes 12 icons per row and 24 pixels per row, inside the panel's inset on each
            // side. For 30 icons, 3 rows give a height of backPanel.Top * 2 + 72.
            int rows= (int)Math.Ceiling(images.Images.Count/12.0);
            // With no border, Width matches the designer's client width.
            this.Width = 287;
            this.Height = backPanel.Top * 2 + (rows * 24);
            this.Location = screenLocation;
        }
        [System.ComponentModel.Browsable(false)]
        public int SelectedItemIndex
        {
            get
            {
                return memberSelectedItemIndex;
            }
        }
        private void icons_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Because buttons follow the image order, this position is the index of the chosen
            // image.
            int index = icons.Items.IndexOf(e.ClickedItem);
            memberSelectedItemIndex = index;
            DialogResult = DialogResult.OK;
            // Close is called as well, so the popup also closes when shown without ShowDialog.
            Close();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Only closes once the window exists; Cancel is set unless a click already closed the
            // popup.
            if (this.IsHandleCreated)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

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
            this.gradient = new GradientPanel();
            this.backPanel = new System.Windows.Forms.Panel();
            this.icons = new System.Windows.Forms.ToolStrip();
            this.gradient.SuspendLayout();
            this.backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradient
            // 
            this.gradient.Angle = 0F;
            this.gradient.BorderStyle = BorderedPanel.BorderedPanelBorderStyle.PixelBorder;
            this.gradient.Controls.Add(this.backPanel);
            this.gradient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradient.EndColor = System.Drawing.SystemColors.Control;
            this.gradient.Location = new System.Drawing.Point(0, 0);
            this.gradient.Name = "gradient";
            this.gradient.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
            this.gradient.Size = new System.Drawing.Size(287, 366);
            this.gradient.StartColor = System.Drawing.Color.White;
            this.gradient.TabIndex = 0;
            // 
            // backPanel
            // 
            this.backPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.backPanel.BackColor = System.Drawing.Color.Transparent;
            this.backPanel.Controls.Add(this.icons);
            this.backPanel.Location = new System.Drawing.Point(5, 5);
            this.backPanel.Name = "backPanel";
            this.backPanel.Size = new System.Drawing.Size(277, 356);
            this.backPanel.TabIndex = 1;
            // 
            // icons
            // 
            this.icons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.icons.AutoSize = false;
            this.icons.BackColor = System.Drawing.Color.Transparent;
            this.icons.CanOverflow = false;
            this.icons.Dock = System.Windows.Forms.DockStyle.None;
            this.icons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.icons.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.icons.Location = new System.Drawing.Point(0, 0);
            this.icons.Name = "icons";
            this.icons.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.icons.Size = new System.Drawing.Size(277, 360);
            this.icons.TabIndex = 0;
            this.icons.Text = "toolStrip1";
            this.icons.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.icons_ItemClicked);
            // 
            // IconPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 366);
            this.Controls.Add(this.gradient);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "IconPopup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.gradient.ResumeLayout(false);
            this.backPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
