using System;
using System.Windows.Forms;
using System.Drawing;

namespace Coefficient.Jade
{
   partial class RequestInput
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

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.note = new System.Windows.Forms.Label();
         this.valueBox = new System.Windows.Forms.TextBox();
         this.validatorText = new System.Windows.Forms.Label();
         this.informationText = new System.Windows.Forms.Label();
         this.cancel = new System.Windows.Forms.Button();
         this.ok = new System.Windows.Forms.Button();
         this.headerPanel = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.sep2 = new System.Windows.Forms.Panel();
         this.sep1 = new System.Windows.Forms.Panel();
         this.headerPanel.SuspendLayout();
         this.panel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // note
         // 
         this.note.AutoSize = true;
         this.note.Location = new System.Drawing.Point(8, 40);
         this.note.Name = "note";
         this.note.Size = new System.Drawing.Size(73, 13);
         this.note.TabIndex = 1;
         this.note.Text = "Enter a value:";
         // 
         // valueBox
         // 
         this.valueBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.valueBox.Location = new System.Drawing.Point(33, 61);
         this.valueBox.Name = "valueBox";
         this.valueBox.Size = new System.Drawing.Size(382, 20);
         this.valueBox.TabIndex = 0;
         // 
         // validatorText
         // 
         this.validatorText.AutoSize = true;
         this.validatorText.ForeColor = System.Drawing.Color.Red;
         this.validatorText.Location = new System.Drawing.Point(30, 86);
         this.validatorText.Name = "validatorText";
         this.validatorText.Size = new System.Drawing.Size(78, 13);
         this.validatorText.TabIndex = 3;
         this.validatorText.Text = "[Validator Text]";
         this.validatorText.Visible = false;
         // 
         // informationText
         // 
         this.informationText.AutoSize = true;
         this.informationText.BackColor = System.Drawing.Color.Transparent;
         this.informationText.Location = new System.Drawing.Point(4, 4);
         this.informationText.Name = "informationText";
         this.informationText.Size = new System.Drawing.Size(89, 13);
         this.informationText.TabIndex = 0;
         this.informationText.Text = "[Information Text]";
         // 
         // cancel
         // 
         this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.cancel.Location = new System.Drawing.Point(340, 100);
         this.cancel.Name = "cancel";
         this.cancel.Size = new System.Drawing.Size(75, 23);
         this.cancel.TabIndex = 2;
         this.cancel.Text = "Cancel";
         this.cancel.UseVisualStyleBackColor = true;
         this.cancel.Click += new System.EventHandler(this.cancel_Click);
         // 
         // ok
         // 
         this.ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ok.Location = new System.Drawing.Point(259, 100);
         this.ok.Name = "ok";
         this.ok.Size = new System.Drawing.Size(75, 23);
         this.ok.TabIndex = 1;
         this.ok.Text = "OK";
         this.ok.UseVisualStyleBackColor = true;
         this.ok.Click += new System.EventHandler(this.footer_OkClicked);
         // 
         // headerPanel
         // 
         this.headerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.headerPanel.BackColor = System.Drawing.Color.Silver;
         this.headerPanel.Controls.Add(this.panel2);
         this.headerPanel.Location = new System.Drawing.Point(9, 9);
         this.headerPanel.Name = "headerPanel";
         this.headerPanel.Size = new System.Drawing.Size(406, 24);
         this.headerPanel.TabIndex = 8;
         // 
         // panel2
         // 
         this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panel2.BackColor = System.Drawing.SystemColors.Info;
         this.panel2.Controls.Add(this.informationText);
         this.panel2.Location = new System.Drawing.Point(1, 1);
         this.panel2.Name = "panel2";
         this.panel2.Size = new System.Drawing.Size(404, 22);
         this.panel2.TabIndex = 0;
         // 
         // sep2
         // 
         this.sep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.sep2.BackColor = System.Drawing.SystemColors.ControlDark;
         this.sep2.Location = new System.Drawing.Point(-2, 90);
         this.sep2.Name = "sep2";
         this.sep2.Size = new System.Drawing.Size(430, 1);
         this.sep2.TabIndex = 9;
         // 
         // sep1
         // 
         this.sep1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.sep1.BackColor = System.Drawing.SystemColors.ControlLightLight;
         this.sep1.Location = new System.Drawing.Point(-3, 91);
         this.sep1.Name = "sep1";
         this.sep1.Size = new System.Drawing.Size(430, 1);
         this.sep1.TabIndex = 10;
         // 
         // RequestInput
         // 
         this.AcceptButton = this.ok;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.cancel;
         this.ClientSize = new System.Drawing.Size(424, 132);
         this.Controls.Add(this.sep1);
         this.Controls.Add(this.sep2);
         this.Controls.Add(this.headerPanel);
         this.Controls.Add(this.ok);
         this.Controls.Add(this.cancel);
         this.Controls.Add(this.validatorText);
         this.Controls.Add(this.valueBox);
         this.Controls.Add(this.note);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "RequestSingleLineInput";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Enter Value";
         this.Load += new System.EventHandler(this.RequestSingleLineInput_Load);
         this.headerPanel.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      #region control declarations

      private System.Windows.Forms.Label note;
      private System.Windows.Forms.TextBox valueBox;
      
      private System.Windows.Forms.Label validatorText;
      private System.Windows.Forms.Label informationText;
      private System.Windows.Forms.Button cancel;
      private System.Windows.Forms.Button ok;
      private System.Windows.Forms.Panel headerPanel;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Panel sep2;
      private System.Windows.Forms.Panel sep1;

      #endregion
   }
}
