/*
 * A button that shows a swatch of the chosen color next to its name, and opens a color dialog when
 * clicked. Clicking calls PickColor, which sets Color on OK. The Color setter redraws through
 * UpdateColor and raises ColorChanged only when the value actually differs. The 16×16 bitmap
 * belongs to the control: UpdateColor repaints it in place, and it is disposed with the control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Coefficient.Onyx
{
    [System.ComponentModel.DefaultEvent("ColorChanged")]
    public class ColorPicker : Button
    {
        private Bitmap image = new Bitmap(16, 16);
        private IContainer components;

        public ColorPicker()
        {
            InitializeComponent();

            base.Image = image;
            // The field starts as Black, so assigning White here counts as a change and runs
            // UpdateColor, giving the button its swatch and label at construction.
            Color = Color.White;
        }

        /// <summary>
        /// Occurs when the selected color has changed.
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// Raises the ColorChanged event.
        /// </summary>
        protected virtual void OnColorChanged()
        {
            // Kick the event if the user has wired it.
            if (ColorChanged != null)
                ColorChanged(this, EventArgs.Empty);
        }

        private Color memberColor = Color.Black;
        /// <summary>
        /// Gets or sets the color currently selected in the picker.
        /// </summary>
        [Description("The color to appear in the picker.")]
        [DefaultValue(typeof(Color), "White")]
        [Category("Appearance")]
        public Color Color
        {
            get { return memberColor; }
            set
            {
                if (memberColor != value)
                {
                    memberColor = value;
                    UpdateColor();
                    OnColorChanged();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Image Image { get { return null; } set { } }

        public void PickColor()
        {
            ColorDialog dialog = new ColorDialog();
            dialog.FullOpen = true;
            // Seeding the dialog with the current color means that Cancel, or OK with the same
            // color, leaves Color and its event untouched.
            dialog.Color = this.Color;

            if (dialog.ShowDialog() == DialogResult.OK)
                Color = dialog.Color;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            PickColor();
        }

        public void UpdateColor()
        {
            if (this.Enabled)
            {
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(memberColor);

                base.Image = image;
                this.TextAlign = ContentAlignment.MiddleLeft;
                // The leading spaces pad the label away from the swatch, and any braces at either
                // end of the color's string form are trimmed off.
                this.Text = String.Format("   {0} (Select Color)", memberColor.ToString().Trim(new char[] { '{', '}' }));
                Refresh();
            }
            else
            {
                // When the control is disabled, the swatch is removed and a centered placeholder
                // label is shown instead; this branch does not call Refresh.
                base.Image = null;
                this.Text = "[Color Picker]";
                this.TextAlign = ContentAlignment.MiddleCenter;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            UpdateColor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The bitmap is disposed on the disposing path; components is never assigned.
                image.Dispose();
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorPicker
            // 
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ResumeLayout(false);

        }
    }
}
