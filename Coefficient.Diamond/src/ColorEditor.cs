/*
 * Edits a Color value through a clickable swatch and a label that describes the color as RGBA, as
 * hex and, for a named color, by its name. OnLoad shows the current EditorValue with init raised,
 * so the first display does not write the value back. Clicking the swatch opens a full color
 * dialog seeded with EditorValue. On OK the choice goes through SetColorAndPreview, which
 * refreshes the swatch and label and stores the color in EditorValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Coefficient.Diamond
{
    class ColorEditor : FieldEditor
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.preview = new System.Windows.Forms.Label();
            this.colorPick = new BorderedPanel();
            this.SuspendLayout();
            // 
            // preview
            // 
            this.preview.AutoSize = true;
            this.preview.Location = new System.Drawing.Point(29, 5);
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(44, 13);
            this.preview.TabIndex = 4;
            this.preview.Text = "preview";
            // 
            // colorPick
            // 
            this.colorPick.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.colorPick.BorderStyle = BorderedPanel.BorderedPanelBorderStyle.PixelBorder;
            this.colorPick.Cursor = System.Windows.Forms.Cursors.Hand;
            this.colorPick.Location = new System.Drawing.Point(0, 0);
            this.colorPick.Name = "colorPick";
            this.colorPick.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
            this.colorPick.Size = new System.Drawing.Size(24, 24);
            this.colorPick.TabIndex = 5;
            this.colorPick.Text = "borderedPanel1";
            this.colorPick.Click += new System.EventHandler(this.colorPick_Click);
            // 
            // ColorEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.colorPick);
            this.Controls.Add(this.preview);
            this.Name = "ColorEditor";
            this.Size = new System.Drawing.Size(411, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        private System.ComponentModel.IContainer components = null;

        public ColorEditor()
        {
            InitializeComponent();
        }
        private Label preview;
        private BorderedPanel colorPick;

        /// <summary>
        /// Raised only while OnLoad shows the starting value, so SetColorAndPreview leaves
        /// EditorValue unchanged then.
        /// </summary>
        bool init;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.init = true;

            // EditorValue must hold a Color here, or the unboxing cast throws.
            Color c = (Color)this.EditorValue;
            SetColorAndPreview(c);
            this.init = false;
        }

        /// <summary>
        /// Alpha is ignored and each channel is padded to two digits, so R=255, G=8, B=128 gives
        /// "#FF0880".
        /// </summary>
        private static string ToHtmlHexString(Color color)
        {
            string r, g, b;

            r = color.R.ToString("x").PadLeft(2, '0');
            g = color.G.ToString("x").PadLeft(2, '0');
            b = color.B.ToString("x").PadLeft(2, '0');

            return "#" + (r + g + b).ToUpper();

        }

        public void SetColorAndPreview(Color color)
        {
            KnownColor knownColor = color.ToKnownColor();
            string namePrefix = "";
            // ToKnownColor returns 0 for a color built from plain ARGB values, so only named
            // colors get the name prefix.
            if (knownColor != 0)
                namePrefix = knownColor.ToString() + " - (";

            // The closing parenthesis is added only with a prefix, so Color.Red shows "Red -
            // (RGBA: 255,0,0,255 Hex: #FF0000)".
            preview.Text = string.Format("{5}RGBA: {0},{1},{2},{3} Hex: {4}{6}", color.R, color.G, color.B, color.A, ToHtmlHexString(color), namePrefix, namePrefix.Length > 0 ? ")" : "");

            colorPick.Focus();
            colorPick.BackColor = color;

            if (!init)
                EditorValue = color;
        }

        private void colorPick_Click(object sender, EventArgs e)
        {
            using (ColorDialog cd = new ColorDialog())
            {
                cd.FullOpen = true;
                cd.Color = (Color)this.EditorValue;
                if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SetColorAndPreview(cd.Color);
                }
            }
        }
    }
}
