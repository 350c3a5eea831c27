/*
 * Two-pixel-wide vertical divider drawn as a ForeColor line beside a BackColor line, giving an
 * etched look with the default system colors.
 */
namespace Coefficient.Onyx
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	[
	Designer(typeof(VerticalSeparatorDesigner))
	]
	public class VerticalSeparator : Control
	{
		public VerticalSeparator()
		{
			InitializeComponent();

			// Opaque with an empty OnPaintBackground means no background is erased; OnPaint covers
			// both columns itself.
			SetStyle(
				ControlStyles.UserPaint
					| ControlStyles.Opaque
					| ControlStyles.ResizeRedraw
					| ControlStyles.AllPaintingInWmPaint,
				true);

			SetStyle(ControlStyles.Selectable, false);

			BackColor = SystemColors.ControlLightLight;
			ForeColor = SystemColors.ControlDark;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int height = ClientSize.Height;

			using (Pen backPen = new Pen(BackColor))
			using (Pen forePen = new Pen(ForeColor))
			{
				e.Graphics.DrawLine(forePen, 0, 0, 0, height);
				e.Graphics.DrawLine(backPen, 1, 0, 1, height);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Any resize forces the width back to 2, matching the two lines OnPaint draws.
			Width = 2;
		}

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
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
