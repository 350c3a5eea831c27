/*
 * A bordered panel that hosts a read-only, borderless RichTextBox inset 2 pixels on each side,
 * used as a colored, line-based log. Write appends one "entity: text" line with separate colors
 * for the label and the message, then scrolls to it. WriteError and WriteSuccess are fixed-color
 * shortcuts for Write. SetWholeText replaces the entire contents.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Coefficient.Onyx.Controls
{
    public class RichTextLog : BorderedPanel
    {
        private RichTextBox log;

        private System.ComponentModel.IContainer components = null;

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
            this.log = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();

            log.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            log.BackColor = Color.White; log.BorderStyle = System.Windows.Forms.BorderStyle.None;
            log.DetectUrls = false;
            log.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            log.HideSelection = false;
            log.Location = new Point(2, 2);
            log.Name = "log";
            log.ReadOnly = true; log.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            log.ShowSelectionMargin = true;
            log.Size = new Size(478, 392);
            log.TabIndex = 0; log.Text = "";

            this.BorderStyle = BorderedPanel.BorderedPanelBorderStyle.PixelBorder;
            this.Controls.Add(this.log);
            this.Name = "RichTextLog";
            this.Size = new System.Drawing.Size(482, 396);

            this.ResumeLayout(false);
        }

        public RichTextLog()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// gets or sets whether or not to enable word wrapping
        /// </summary>
        [Browsable(true), Category("Appearance"), Description("Whether or not word wrap is enabled")]
        [DisplayName("WordWrap")]
        [DefaultValue(true)]
        public bool WordWrap
        {
            get
            {
                return log.WordWrap;
            }
            set
            {
                log.WordWrap = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// sets the whole of the logs text
        /// </summary>
        /// <param name="text"></param>
        public void SetWholeText(string text)
        {
            // Assigning Text replaces all earlier lines and their colors in one step.
            log.Text = text;
        }
        /// <summary>
        /// appends to the log
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="entityColor"></param>
        /// <param name="text"></param>
        /// <param name="textColor"></param>
        public void Write(string entity, Color entityColor, string text, Color textColor)
        {
            // Clearing the selection length first means the later SelectionColor calls style only
            // the text appended at the caret. With a selection still active, they would also
            // recolor that selected text.
            log.SelectionLength = 0;
            log.SelectionStart = log.TextLength; log.SelectionLength = 0;
            // Each SelectionColor is set just before its AppendText, so the label and the message
            // get their own colors. For example, WriteError("disk full") appends "Error: disk
            // full" plus CRLF, all in red.
            log.SelectionColor = entityColor; log.AppendText(entity + ": ");
            log.SelectionColor = textColor; log.AppendText(text + "\r\n");
            // Moving the caret to the new end before ScrollToCaret keeps the newest line in view.
            log.SelectionStart = log.TextLength; log.ScrollToCaret();
        }
        /// <summary>
        /// appends an error message to the log
        /// </summary>
        /// <param name="errorText"></param>
        public void WriteError(string errorText)
        {
            Write("Error", Color.Red, errorText, Color.Red);
        }
        /// <summary>
        /// appends a success message to the log
        /// </summary>
        /// <param name="successText"></param>
        public void WriteSuccess(string successText)
        {
            Write("Success", Color.DarkGreen, successText, Color.DarkGreen);
        }
        #endregion
    }
}
