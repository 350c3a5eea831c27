/*
 * Field editor for a Font value that shows the chosen font in a label and opens a FontDialog from
 * a button. OnLoad captures the label's own font as the fallback and fills the preview from
 * EditorValue without writing back. Later choices made through the dialog go through
 * SetFontAndPreview, which both refreshes the preview and stores the font as EditorValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Coefficient.Diamond
{
    class FontEditor : FieldEditor
    {
        #region | Class Members |

        Button openFont;
        Label preview;

        /// <summary>
        /// Raised only while OnLoad runs, so that SetFontAndPreview shows the loaded value without
        /// assigning it back to EditorValue.
        /// </summary>
        bool init;
        /// <summary>
        /// The label's font before any preview change; used for the empty case and as the preview
        /// size.
        /// </summary>
        Font defaultFont;
		
        #endregion

        #region | Clean-up Code |

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontEditor));
            this.openFont = new System.Windows.Forms.Button();
            this.preview = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // openFont
            // 
            this.openFont.Image = ((System.Drawing.Image)(resources.GetObject("openFont.Image")));
            this.openFont.Location = new System.Drawing.Point(0, 0);
            this.openFont.Name = "openFont";
            this.openFont.Size = new System.Drawing.Size(26, 24);
            this.openFont.TabIndex = 3;
            this.openFont.UseVisualStyleBackColor = true;
            this.openFont.Click += new System.EventHandler(this.openFont_Click);
            // 
            // preview
            // 
            this.preview.AutoSize = true;
            this.preview.Location = new System.Drawing.Point(30, 6);
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(44, 13);
            this.preview.TabIndex = 4;
            this.preview.Text = "preview";
            // 
            // FontEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.preview);
            this.Controls.Add(this.openFont);
            this.Name = "FontEditor";
            this.Size = new System.Drawing.Size(411, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        System.ComponentModel.IContainer components;

        #endregion

        #region | Constructors |
        
        /// <summary>
        /// Create a new font editor object
        /// </summary>
        public FontEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region | Initialisation Code |

        /// <summary>
        /// Perform initialisation once the control has loaded
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
        	base.OnLoad(e);

        	init = true;

        	// Read before SetFontAndPreview changes the label's font, otherwise the fallback would
        	// be the previewed font.
        	defaultFont = this.preview.Font;

        	Font current = EditorValue as Font;

        	SetFontAndPreview(current);

        	init = false;
        }

        /// <summary>
        /// Pass fonts into this method to update and set them as the value to use
        /// </summary>
        /// <param name="font">Font to use</param>
        public void SetFontAndPreview(Font font)
        {
            // Relies on defaultFont, so it expects OnLoad to have run. A null font shows the
            // fallback text and, outside loading, still sets EditorValue to null.
            if (font == null)
            {
                preview.Font = defaultFont;
                preview.Text = "(Not selected)";
            }
            else
            {
                // Only the face is previewed, at the label's default size; the real size and style
                // appear in the text instead.
                preview.Font = new System.Drawing.Font(font.Name, defaultFont.Size );

                String style = "";
                List<String> items = new List<string>();
                if (font.Bold)
                    items.Add("Bold");
                if (font.Italic)
                    items.Add("Italic");
                if (font.Underline)
                    items.Add("Underline");

                if (items.Count > 0)
                    style = String.Join(", ", items.ToArray());

                if (style.Length > 0)
                    style = "(" + style + ")";


                // For example a bold italic 12 point Arial gives "Arial, 12pt (Bold, Italic)", and
                // with no style the text ends in a space.
                preview.Text = String.Format("{0}, {1}pt {2}", font.Name, font.SizeInPoints, style);
            }

		if(!init) 
		{
			this.EditorValue = font;
		}
        }

        #endregion

        #region | Open Button |
        
        /// <summary>
        /// Launch the open file dialog, and capture the results back
        /// </summary>
        /// <param name="sender">Ignored</param>
        /// <param name="e">Ignored</param>
        private void openFont_Click(object sender, EventArgs e)
        {
            using (FontDialog fd = new FontDialog())
            {
                // Seeds the dialog with the current value; any exception from showing it or
                // applying its font is shown as a warning instead of propagating.
                fd.Font = EditorValue as Font;
                try
                {
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        SetFontAndPreview(fd.Font);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #endregion
    }
}
