namespace Coefficient.Diamond
{
    partial class ImageEditor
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
            if (dragDrop != null)
            {
                dragDrop.Dispose();
                dragDrop = null;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageEditor));
            this.label2 = new System.Windows.Forms.Label();
            this.openImage = new System.Windows.Forms.Button();
            this.imagePath = new System.Windows.Forms.TextBox();
            this.border = new BorderedPanel();
            this.dragDropLabel = new System.Windows.Forms.Label();
            this.picture = new System.Windows.Forms.PictureBox();
            this.border.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Preview:";
            // 
            // openImage
            // 
            this.openImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.openImage.Image = ((System.Drawing.Image)(resources.GetObject("openImage.Image")));
            this.openImage.Location = new System.Drawing.Point(389, 0);
            this.openImage.Name = "openImage";
            this.openImage.Size = new System.Drawing.Size(25, 23);
            this.openImage.TabIndex = 2;
            this.openImage.UseVisualStyleBackColor = true;
            this.openImage.Click += new System.EventHandler(this.openImage_Click);
            // 
            // imagePath
            // 
            this.imagePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imagePath.Location = new System.Drawing.Point(1, 1);
            this.imagePath.Name = "imagePath";
            this.imagePath.Size = new System.Drawing.Size(382, 20);
            this.imagePath.TabIndex = 1;
            this.imagePath.TextChanged += new System.EventHandler(this.imagePath_TextChanged);
            // 
            // border
            // 
            this.border.BorderStyle = Coefficient.Diamond.BorderedPanel.BorderedPanelBorderStyle.PixelBorder;
            this.border.Controls.Add(this.dragDropLabel);
            this.border.Controls.Add(this.picture);
            this.border.Location = new System.Drawing.Point(53, 25);
            this.border.Name = "border";
            this.border.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
            this.border.Size = new System.Drawing.Size(102, 102);
            this.border.TabIndex = 4;
            this.border.Text = "border";
            // 
            // dragDropLabel
            // 
            this.dragDropLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dragDropLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dragDropLabel.ForeColor = System.Drawing.Color.Gray;
            this.dragDropLabel.Location = new System.Drawing.Point(4, 4);
            this.dragDropLabel.Name = "dragDropLabel";
            this.dragDropLabel.Size = new System.Drawing.Size(94, 94);
            this.dragDropLabel.TabIndex = 1;
            this.dragDropLabel.Text = "Drag and drop image files here";
            this.dragDropLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dragDropLabel.Click += new System.EventHandler(this.dragDropLabel_Click);
            this.dragDropLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dragDropLabel_MouseDown);
            // 
            // picture
            // 
            this.picture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picture.Location = new System.Drawing.Point(1, 1);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(100, 100);
            this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picture.TabIndex = 0;
            this.picture.TabStop = false;
            this.picture.Click += new System.EventHandler(this.picture_Click);
            this.picture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picture_MouseDown);
            // 
            // ImageEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.border);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.openImage);
            this.Controls.Add(this.imagePath);
            this.Name = "ImageEditor";
            this.Size = new System.Drawing.Size(413, 68);
            this.border.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox imagePath;
        private System.Windows.Forms.Button openImage;
        private System.Windows.Forms.Label label2;
        private BorderedPanel border;
        private System.Windows.Forms.Label dragDropLabel;
        private System.Windows.Forms.PictureBox picture;
    }
}
