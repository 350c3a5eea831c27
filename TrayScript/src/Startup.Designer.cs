namespace TrayScript
{
    partial class Startup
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Startup));
            this.notify = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.separator = new System.Windows.Forms.ToolStripSeparator();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupConfigurationFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutTrayScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryImages = new System.Windows.Forms.ImageList(this.components);
            this.scrollRun = new System.Windows.Forms.PictureBox();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollRun)).BeginInit();
            this.SuspendLayout();
            // 
            // notify
            // 
            this.notify.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notify.BalloonTipText = "Click here to add new scripts to the tray icon.";
            this.notify.BalloonTipTitle = "Welcome to TrayScript";
            this.notify.ContextMenuStrip = this.contextMenu;
            this.notify.Icon = ((System.Drawing.Icon)(resources.GetObject("notify.Icon")));
            this.notify.Visible = true;
            this.notify.BalloonTipClicked += new System.EventHandler(this.notify_BalloonTipClicked);
            this.notify.Click += new System.EventHandler(this.notify_Click);
            this.notify.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notify_MouseDoubleClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.separator,
            this.configureToolStripMenuItem,
            this.aboutTrayScriptToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(176, 76);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // separator
            // 
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(172, 6);
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.backupConfigurationFilesToolStripMenuItem,
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.configureToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("configureToolStripMenuItem.Image")));
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.configureToolStripMenuItem.Text = "&Options";
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("configurationToolStripMenuItem.Image")));
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.configurationToolStripMenuItem.Text = "&Configuration...";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // backupConfigurationFilesToolStripMenuItem
            // 
            this.backupConfigurationFilesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("backupConfigurationFilesToolStripMenuItem.Image")));
            this.backupConfigurationFilesToolStripMenuItem.Name = "backupConfigurationFilesToolStripMenuItem";
            this.backupConfigurationFilesToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.backupConfigurationFilesToolStripMenuItem.Text = "&Backup Configuration Files...";
            this.backupConfigurationFilesToolStripMenuItem.Click += new System.EventHandler(this.backupConfigurationFilesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(222, 6);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.helpToolStripMenuItem.Text = "Help...";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // aboutTrayScriptToolStripMenuItem
            // 
            this.aboutTrayScriptToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutTrayScriptToolStripMenuItem.Image")));
            this.aboutTrayScriptToolStripMenuItem.Name = "aboutTrayScriptToolStripMenuItem";
            this.aboutTrayScriptToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.aboutTrayScriptToolStripMenuItem.Text = "&About Tray Script...";
            this.aboutTrayScriptToolStripMenuItem.Click += new System.EventHandler(this.aboutTrayScriptToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // categoryImages
            // 
            this.categoryImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("categoryImages.ImageStream")));
            this.categoryImages.TransparentColor = System.Drawing.Color.Transparent;
            this.categoryImages.Images.SetKeyName(0, "None.png");
            this.categoryImages.Images.SetKeyName(1, "AddressBook.png");
            this.categoryImages.Images.SetKeyName(2, "Alarm.png");
            this.categoryImages.Images.SetKeyName(3, "Application.png");
            this.categoryImages.Images.SetKeyName(4, "ArmyKnife.png");
            this.categoryImages.Images.SetKeyName(5, "Banana.png");
            this.categoryImages.Images.SetKeyName(6, "Battery.png");
            this.categoryImages.Images.SetKeyName(7, "Bell.png");
            this.categoryImages.Images.SetKeyName(8, "Bolt.png");
            this.categoryImages.Images.SetKeyName(9, "Book.png");
            this.categoryImages.Images.SetKeyName(10, "Briefcase.png");
            this.categoryImages.Images.SetKeyName(11, "Bug.png");
            this.categoryImages.Images.SetKeyName(12, "BulletGlassBlue.png");
            this.categoryImages.Images.SetKeyName(13, "BulletGlassGreen.png");
            this.categoryImages.Images.SetKeyName(14, "BulletGlassGrey.png");
            this.categoryImages.Images.SetKeyName(15, "BulletGlassRed.png");
            this.categoryImages.Images.SetKeyName(16, "BulletGlassYellow.png");
            this.categoryImages.Images.SetKeyName(17, "BulletSquareBlue.png");
            this.categoryImages.Images.SetKeyName(18, "BulletSquareGreen.png");
            this.categoryImages.Images.SetKeyName(19, "BulletSquareGrey.png");
            this.categoryImages.Images.SetKeyName(20, "BulletSquareRed.png");
            this.categoryImages.Images.SetKeyName(21, "BulletSquareYellow.png");
            this.categoryImages.Images.SetKeyName(22, "BulletTriangle.png");
            this.categoryImages.Images.SetKeyName(23, "Calculator.png");
            this.categoryImages.Images.SetKeyName(24, "Calendar.png");
            this.categoryImages.Images.SetKeyName(25, "Castle.png");
            this.categoryImages.Images.SetKeyName(26, "CD.png");
            this.categoryImages.Images.SetKeyName(27, "ChartLine.png");
            this.categoryImages.Images.SetKeyName(28, "ChestOpen.png");
            this.categoryImages.Images.SetKeyName(29, "Clipboard.png");
            this.categoryImages.Images.SetKeyName(30, "Clock.png");
            this.categoryImages.Images.SetKeyName(31, "Code.png");
            this.categoryImages.Images.SetKeyName(32, "Coin.png");
            this.categoryImages.Images.SetKeyName(33, "Component.png");
            this.categoryImages.Images.SetKeyName(34, "Compress.png");
            this.categoryImages.Images.SetKeyName(35, "CompressGreen.png");
            this.categoryImages.Images.SetKeyName(36, "Cone.png");
            this.categoryImages.Images.SetKeyName(37, "Console.png");
            this.categoryImages.Images.SetKeyName(38, "ConsoleInformation.png");
            this.categoryImages.Images.SetKeyName(39, "ConsoleNetwork.png");
            this.categoryImages.Images.SetKeyName(40, "ControlPanel.png");
            this.categoryImages.Images.SetKeyName(41, "CPU.png");
            this.categoryImages.Images.SetKeyName(42, "Cube.png");
            this.categoryImages.Images.SetKeyName(43, "Data.png");
            this.categoryImages.Images.SetKeyName(44, "DataCopy.png");
            this.categoryImages.Images.SetKeyName(45, "DataInto.png");
            this.categoryImages.Images.SetKeyName(46, "DataOut.png");
            this.categoryImages.Images.SetKeyName(47, "Delete.png");
            this.categoryImages.Images.SetKeyName(48, "Die.png");
            this.categoryImages.Images.SetKeyName(49, "Dish.png");
            this.categoryImages.Images.SetKeyName(50, "Environment.png");
            this.categoryImages.Images.SetKeyName(51, "FolderNetwork.png");
            this.categoryImages.Images.SetKeyName(52, "FolderNew.png");
            this.categoryImages.Images.SetKeyName(53, "Gears.png");
            this.categoryImages.Images.SetKeyName(54, "Gold.png");
            this.categoryImages.Images.SetKeyName(55, "Hammer.png");
            this.categoryImages.Images.SetKeyName(56, "Hammer2.png");
            this.categoryImages.Images.SetKeyName(57, "HandheldDevice.png");
            this.categoryImages.Images.SetKeyName(58, "HardDrive.png");
            this.categoryImages.Images.SetKeyName(59, "HardDriveNetwork.png");
            this.categoryImages.Images.SetKeyName(60, "Heart.png");
            this.categoryImages.Images.SetKeyName(61, "Injection.png");
            this.categoryImages.Images.SetKeyName(62, "IntoBox.png");
            this.categoryImages.Images.SetKeyName(63, "Joystick.png");
            this.categoryImages.Images.SetKeyName(64, "LightOff.png");
            this.categoryImages.Images.SetKeyName(65, "LightOn.png");
            this.categoryImages.Images.SetKeyName(66, "Mail.png");
            this.categoryImages.Images.SetKeyName(67, "Music.png");
            this.categoryImages.Images.SetKeyName(68, "News.png");
            this.categoryImages.Images.SetKeyName(69, "Paint.png");
            this.categoryImages.Images.SetKeyName(70, "Pin.png");
            this.categoryImages.Images.SetKeyName(71, "PotionBlue.png");
            this.categoryImages.Images.SetKeyName(72, "PotionGreen.png");
            this.categoryImages.Images.SetKeyName(73, "PotionRed.png");
            this.categoryImages.Images.SetKeyName(74, "PotionYellow.png");
            this.categoryImages.Images.SetKeyName(75, "Printer.png");
            this.categoryImages.Images.SetKeyName(76, "Radio.png");
            this.categoryImages.Images.SetKeyName(77, "Repair.png");
            this.categoryImages.Images.SetKeyName(78, "SafeInto.png");
            this.categoryImages.Images.SetKeyName(79, "SafeOut.png");
            this.categoryImages.Images.SetKeyName(80, "Server.png");
            this.categoryImages.Images.SetKeyName(81, "ServerDocument.png");
            this.categoryImages.Images.SetKeyName(82, "Shield.png");
            this.categoryImages.Images.SetKeyName(83, "SignWarning.png");
            this.categoryImages.Images.SetKeyName(84, "Speaker.png");
            this.categoryImages.Images.SetKeyName(85, "Star.png");
            this.categoryImages.Images.SetKeyName(86, "VideoCamera.png");
            this.categoryImages.Images.SetKeyName(87, "VideoTape.png");
            this.categoryImages.Images.SetKeyName(88, "Web.png");
            this.categoryImages.Images.SetKeyName(89, "WhiteBox.png");
            this.categoryImages.Images.SetKeyName(90, "Wrench.png");
            this.categoryImages.Images.SetKeyName(91, "YinYang.png");
            // 
            // scrollRun
            // 
            this.scrollRun.Image = ((System.Drawing.Image)(resources.GetObject("scrollRun.Image")));
            this.scrollRun.Location = new System.Drawing.Point(0, 0);
            this.scrollRun.Name = "scrollRun";
            this.scrollRun.Size = new System.Drawing.Size(16, 16);
            this.scrollRun.TabIndex = 1;
            this.scrollRun.TabStop = false;
            // 
            // Startup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(28, 29);
            this.ControlBox = false;
            this.Controls.Add(this.scrollRun);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(-100000, -100000);
            this.Name = "Startup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Startup";
            this.Load += new System.EventHandler(this.Startup_Load);
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scrollRun)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notify;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripSeparator separator;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupConfigurationFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        internal System.Windows.Forms.ImageList categoryImages;
        private System.Windows.Forms.ToolStripMenuItem aboutTrayScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        internal System.Windows.Forms.PictureBox scrollRun;
    }
}
