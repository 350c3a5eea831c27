namespace TrayScript
{
    partial class ScriptTextEditor
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptTextEditor));
            this.scriptText = new System.Windows.Forms.TextBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.runScript = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.systemTokens = new System.Windows.Forms.ToolStripDropDownButton();
            this.dateDashedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateUnderscoredToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeDashedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeUnderscoredToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.usernameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.machineNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userTokens = new System.Windows.Forms.ToolStripDropDownButton();
            this.templates = new System.Windows.Forms.ToolStripDropDownButton();
            this.winRARBackupToExternalDriveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertPickedFile = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.traceRouteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iPConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listVariablesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // scriptText
            // 
            this.scriptText.AcceptsReturn = true;
            this.scriptText.AcceptsTab = true;
            this.scriptText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scriptText.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptText.Location = new System.Drawing.Point(0, 28);
            this.scriptText.MaxLength = 32767000;
            this.scriptText.Multiline = true;
            this.scriptText.Name = "scriptText";
            this.scriptText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.scriptText.Size = new System.Drawing.Size(595, 285);
            this.scriptText.TabIndex = 0;
            this.scriptText.WordWrap = false;
            this.scriptText.TextChanged += new System.EventHandler(this.scriptText_TextChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runScript,
            this.toolStripSeparator1,
            this.systemTokens,
            this.userTokens,
            this.templates,
            this.insertPickedFile});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(595, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // runScript
            // 
            this.runScript.Image = ((System.Drawing.Image)(resources.GetObject("runScript.Image")));
            this.runScript.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.runScript.Name = "runScript";
            this.runScript.Size = new System.Drawing.Size(81, 22);
            this.runScript.Text = "Run Script";
            this.runScript.Click += new System.EventHandler(this.runScript_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // systemTokens
            // 
            this.systemTokens.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateDashedToolStripMenuItem,
            this.dateUnderscoredToolStripMenuItem,
            this.timeDashedToolStripMenuItem,
            this.timeUnderscoredToolStripMenuItem,
            this.toolStripMenuItem1,
            this.usernameToolStripMenuItem,
            this.machineNameToolStripMenuItem});
            this.systemTokens.Image = ((System.Drawing.Image)(resources.GetObject("systemTokens.Image")));
            this.systemTokens.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.systemTokens.Name = "systemTokens";
            this.systemTokens.Size = new System.Drawing.Size(115, 22);
            this.systemTokens.Text = "System Tokens";
            // 
            // dateDashedToolStripMenuItem
            // 
            this.dateDashedToolStripMenuItem.Name = "dateDashedToolStripMenuItem";
            this.dateDashedToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.dateDashedToolStripMenuItem.Tag = "{{year}}-{{month}}-{{day}}";
            this.dateDashedToolStripMenuItem.Text = "Date Dashed";
            this.dateDashedToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // dateUnderscoredToolStripMenuItem
            // 
            this.dateUnderscoredToolStripMenuItem.Name = "dateUnderscoredToolStripMenuItem";
            this.dateUnderscoredToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.dateUnderscoredToolStripMenuItem.Tag = "{{year}}_{{month}}_{{day}}";
            this.dateUnderscoredToolStripMenuItem.Text = "Date Underscored";
            this.dateUnderscoredToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // timeDashedToolStripMenuItem
            // 
            this.timeDashedToolStripMenuItem.Name = "timeDashedToolStripMenuItem";
            this.timeDashedToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.timeDashedToolStripMenuItem.Tag = "{{hour}}-{{minute}}";
            this.timeDashedToolStripMenuItem.Text = "Time Dashed";
            this.timeDashedToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // timeUnderscoredToolStripMenuItem
            // 
            this.timeUnderscoredToolStripMenuItem.Name = "timeUnderscoredToolStripMenuItem";
            this.timeUnderscoredToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.timeUnderscoredToolStripMenuItem.Tag = "{{hour}}_{{minute}}";
            this.timeUnderscoredToolStripMenuItem.Text = "Time Underscored";
            this.timeUnderscoredToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(168, 6);
            // 
            // usernameToolStripMenuItem
            // 
            this.usernameToolStripMenuItem.Name = "usernameToolStripMenuItem";
            this.usernameToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.usernameToolStripMenuItem.Tag = "{{username}}";
            this.usernameToolStripMenuItem.Text = "Username";
            this.usernameToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // machineNameToolStripMenuItem
            // 
            this.machineNameToolStripMenuItem.Name = "machineNameToolStripMenuItem";
            this.machineNameToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.machineNameToolStripMenuItem.Tag = "{{machine}}";
            this.machineNameToolStripMenuItem.Text = "Machine Name";
            this.machineNameToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // userTokens
            // 
            this.userTokens.Image = ((System.Drawing.Image)(resources.GetObject("userTokens.Image")));
            this.userTokens.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.userTokens.Name = "userTokens";
            this.userTokens.Size = new System.Drawing.Size(100, 22);
            this.userTokens.Text = "User Tokens";
            // 
            // templates
            // 
            this.templates.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.winRARBackupToExternalDriveToolStripMenuItem,
            this.traceRouteToolStripMenuItem,
            this.iPConfigToolStripMenuItem,
            this.listVariablesToolStripMenuItem});
            this.templates.Image = ((System.Drawing.Image)(resources.GetObject("templates.Image")));
            this.templates.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.templates.Name = "templates";
            this.templates.Size = new System.Drawing.Size(91, 22);
            this.templates.Text = "Templates";
            // 
            // winRARBackupToExternalDriveToolStripMenuItem
            // 
            this.winRARBackupToExternalDriveToolStripMenuItem.Name = "winRARBackupToExternalDriveToolStripMenuItem";
            this.winRARBackupToExternalDriveToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.winRARBackupToExternalDriveToolStripMenuItem.Tag = "{{winrar}} a \"Z:\\Backup\\MyBackup_{{year}}-{{month}}-{{day}}.rar\" \"C:\\MyFolderToBackup" +
                "\"";
            this.winRARBackupToExternalDriveToolStripMenuItem.Text = "WinRAR Backup To External Drive";
            this.winRARBackupToExternalDriveToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // insertPickedFile
            // 
            this.insertPickedFile.Image = ((System.Drawing.Image)(resources.GetObject("insertPickedFile.Image")));
            this.insertPickedFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.insertPickedFile.Name = "insertPickedFile";
            this.insertPickedFile.Size = new System.Drawing.Size(115, 22);
            this.insertPickedFile.Text = "Insert Picked File";
            this.insertPickedFile.Click += new System.EventHandler(this.insertPickedFile_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "Select file...";
            // 
            // traceRouteToolStripMenuItem
            // 
            this.traceRouteToolStripMenuItem.Name = "traceRouteToolStripMenuItem";
            this.traceRouteToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.traceRouteToolStripMenuItem.Tag = "tracert google.com";
            this.traceRouteToolStripMenuItem.Text = "Trace Route";
            this.traceRouteToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // iPConfigToolStripMenuItem
            // 
            this.iPConfigToolStripMenuItem.Name = "iPConfigToolStripMenuItem";
            this.iPConfigToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.iPConfigToolStripMenuItem.Tag = "ipconfig /all";
            this.iPConfigToolStripMenuItem.Text = "IP Config";
            this.iPConfigToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // listVariablesToolStripMenuItem
            // 
            this.listVariablesToolStripMenuItem.Name = "listVariablesToolStripMenuItem";
            this.listVariablesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.listVariablesToolStripMenuItem.Tag = "set";
            this.listVariablesToolStripMenuItem.Text = "List Variables";
            this.listVariablesToolStripMenuItem.Click += new System.EventHandler(this.insertTag_Click);
            // 
            // ScriptTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.scriptText);
            this.Name = "ScriptTextEditor";
            this.Size = new System.Drawing.Size(595, 313);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox scriptText;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton runScript;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton systemTokens;
        private System.Windows.Forms.ToolStripMenuItem dateDashedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dateUnderscoredToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeDashedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeUnderscoredToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripDropDownButton templates;
        private System.Windows.Forms.ToolStripMenuItem winRARBackupToExternalDriveToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton insertPickedFile;
        private System.Windows.Forms.ToolStripDropDownButton userTokens;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem usernameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem machineNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traceRouteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iPConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listVariablesToolStripMenuItem;

    }
}
