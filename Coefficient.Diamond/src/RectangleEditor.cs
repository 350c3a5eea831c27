/*
 * Edits a Rectangle held in the base editor's EditorValue through four numeric boxes for X, Y,
 * width and height. OnLoad fills the boxes, and each box's change handler writes one component
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    internal partial class RectangleEditor : FieldEditor
    {
        public RectangleEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only while OnLoad fills the boxes, so the ValueChanged handlers do not write a
        /// half-loaded rectangle back.
        /// </summary>
        bool init;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            init = true;

            // The ranges are widened before any value is assigned, because NumericUpDown rejects a
            // value outside its range and defaults to 0–100. For example, X = -5 would otherwise
            // throw.
            x.Maximum = y.Maximum = w.Maximum = h.Maximum = int.MaxValue;
            x.Minimum = y.Minimum = w.Minimum = h.Minimum = int.MinValue;

            // The unboxing cast requires EditorValue to hold a Rectangle. Null or another type
            // throws here.
            Rectangle r = (Rectangle)EditorValue;
            this.x.Value = r.X;
            this.y.Value = r.Y;
            this.w.Value = r.Width;
            this.h.Value = r.Height;
            this.init = false;
        }

        private void x_ValueChanged(object sender, EventArgs e)
        {
            if (init)
                return;

            // Rectangle is a struct, so changing r alters only a copy. Assigning it back is what
            // updates EditorValue. For example, {10,20,30,40} with X set to 15 becomes
            // {15,20,30,40}.
            Rectangle r = (Rectangle)EditorValue;
            r.X = (int)x.Value;
            this.EditorValue = r;
        }

        private void y_ValueChanged(object sender, EventArgs e)
        {
            if (init)
                return;

            Rectangle r = (Rectangle)EditorValue;
            r.Y = (int)y.Value;
            this.EditorValue = r;
        }

        private void w_ValueChanged(object sender, EventArgs e)
        {
            if (init)
                return;

            Rectangle r = (Rectangle)EditorValue;
            r.Width = (int)w.Value;
            this.EditorValue = r;
        }

        private void h_ValueChanged(object sender, EventArgs e)
        {
            if (init)
                return;

            Rectangle r = (Rectangle)EditorValue;
            r.Height = (int)h.Value;
            this.EditorValue = r;
        }
    }
}
