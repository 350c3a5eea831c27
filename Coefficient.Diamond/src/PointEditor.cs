/*
 * Edits a System.Drawing.Point with one numeric box for X and one for Y. OnLoad copies EditorValue
 * into the boxes. Each box's change handler unboxes the point, changes one coordinate and assigns
 * the copy back through EditorValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
	internal class PointEditor : FieldEditor
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.x = new System.Windows.Forms.NumericUpDown();
			this.y = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.x)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.y)).BeginInit();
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
			// PointEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.y);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.x);
			this.Controls.Add(this.label1);
			this.Name = "PointEditor";
			this.Size = new System.Drawing.Size(249, 20);
			((System.ComponentModel.ISupportInitialize)(this.x)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.y)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		System.Windows.Forms.Label label1;
		System.Windows.Forms.NumericUpDown x;
		System.Windows.Forms.NumericUpDown y;
		System.Windows.Forms.Label label2;
		private System.ComponentModel.IContainer components;
		#endregion
		public PointEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This is true while OnLoad fills the boxes, so the ValueChanged events raised by that
		/// setup don't write the value back.
		/// </summary>
		bool init;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			init = true;
			// The range is widened before Value is set, because a NumericUpDown rejects values
			// outside its range and its default range is 0 to 100.
			x.Maximum = y.Maximum = int.MaxValue;
			x.Minimum = y.Minimum = int.MinValue;
			Point point = (Point)EditorValue;
			x.Value = point.X;
			y.Value = point.Y;
			init = false;
		}

		void x_ValueChanged(object sender, EventArgs e)
		{
			if (init)
				return;
			Point point = (Point)EditorValue;
			point.X = (int)x.Value;
			EditorValue = point;
		}

		void y_ValueChanged(object sender, EventArgs e)
		{
			if (init)
				return;
			Point point = (Point)EditorValue;
			point.Y = (int)y.Value;
			EditorValue = point;
		}
	}
}
