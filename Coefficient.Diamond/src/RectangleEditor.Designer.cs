namespace Coefficient.Diamond
{
    partial class RectangleEditor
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
            this.label1 = new System.Windows.Forms.Label();
            this.x = new System.Windows.Forms.NumericUpDown();
            this.y = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.h = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.w = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.x)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.y)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.h)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.w)).BeginInit();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "X:";
            //
            // x
            //
            this.x.Location = new System.Drawing.Point(39, 0);
            this.x.Name = "x";
            this.x.Size = new System.Drawing.Size(78, 20);
            this.x.TabIndex = 1;
            this.x.ValueChanged += new System.EventHandler(this.x_ValueChanged);
            //
            // y
            //
            this.y.Location = new System.Drawing.Point(171, 0);
            this.y.Name = "y";
            this.y.Size = new System.Drawing.Size(78, 20);
            this.y.TabIndex = 3;
            this.y.ValueChanged += new System.EventHandler(this.y_ValueChanged);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(148, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Y:";
            //
            // h
            //
            this.h.Location = new System.Drawing.Point(171, 25);
            this.h.Name = "h";
            this.h.Size = new System.Drawing.Size(78, 20);
            this.h.TabIndex = 7;
            this.h.ValueChanged += new System.EventHandler(this.h_ValueChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(124, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Height:";
            //
            // w
            //
            this.w.Location = new System.Drawing.Point(39, 25);
            this.w.Name = "w";
            this.w.Size = new System.Drawing.Size(78, 20);
            this.w.TabIndex = 5;
            this.w.ValueChanged += new System.EventHandler(this.w_ValueChanged);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-1, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Width:";
            //
            // RectangleEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.h);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.w);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.y);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.x);
            this.Controls.Add(this.label1);
            this.Name = "RectangleEditor";
            this.Size = new System.Drawing.Size(249, 45);
            ((System.ComponentModel.ISupportInitialize)(this.x)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.y)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.h)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.w)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown x;
        private System.Windows.Forms.NumericUpDown y;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown h;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown w;
        private System.Windows.Forms.Label label4;
    }
}
