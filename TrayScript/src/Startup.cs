using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

/* Also provides a hidden anchor point,
 * as well as housing NotifyIcon's ContextMenu,
 * since context menus must have a window.
 */
namespace TrayScript
{
    public partial class Startup : Form
    {
        #region Construction
        public Startup()
        {
            InitializeComponent();

            // Make sure we have AppData\TrayScript directory.
            Coefficient.Jade.Paths.EnsureAppDataPath("TrayScript");
        }

        private void Startup_Load(object sender, EventArgs e)
        {
            Hide();

            // Display a hint on how to start the program.
            if (Program.ScriptsFile.FirstRun)
            {
                notify.ShowBalloonTip(200000);
                // Saved at once so the hint appears on the first start only.
                Program.ScriptsFile.FirstRun = false;
                Program.ScriptsFile.Save();
            }
        }
        #endregion

        #region Menu Handling
        private void backupConfigurationFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Open the directory that contains all the user configuration settings.
            string directory = Coefficient.Jade.Paths.EnsureAppDataPath("TrayScript");
            Process.Start(directory);
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.ShowConfigurationForm();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The icon leaves the tray while the display is still open (Mono's finalizer otherwise
            // removes it after the display has closed, and the program fails on its way out).
            notify.Visible = false;
            Close();
        }

        private void notify_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // ShowContextMenu is non-public, so it is called by name through reflection to let a
            // left click open the menu a right click opens; where NotifyIcon has none (Mono), the
            // menu is shown at the pointer instead.
            if (ShowMenuAtPointer()) return;
            typeof(NotifyIcon).InvokeMember(
              "ShowContextMenu",
              System.Reflection.BindingFlags.InvokeMethod |
              System.Reflection.BindingFlags.Instance |
              System.Reflection.BindingFlags.NonPublic, null, notify, null);
        }

        private void notify_Click(object sender, EventArgs e)
        {
            if (ShowMenuAtPointer()) return;
            typeof(NotifyIcon).InvokeMember(
                "ShowContextMenu",
                System.Reflection.BindingFlags.InvokeMethod |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic, null, notify, null);
        }

        /// <summary>
        /// Shows the menu at the pointer where NotifyIcon has no ShowContextMenu; false where it has.
        /// </summary>
        private bool ShowMenuAtPointer()
        {
            if (typeof(NotifyIcon).GetMethod("ShowContextMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
                return false;
            contextMenu.Show(Cursor.Position);
            return true;
        }

        /// <summary>
        /// Matches the balloon text, which invites a click to add scripts.
        /// </summary>
        private void notify_BalloonTipClicked(object sender, EventArgs e)
        {
            Forms.ShowConfigurationForm();
        }

        private void aboutTrayScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.ShowAbout();
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Forms.ShowHelp();
        }

        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Remove all elements above the separator.  There should only be category menus up there.
            foreach (ToolStripItem item in contextMenu.Items.Cast<ToolStripItem>().ToArray())
            {
                // Items from the separator down are the fixed entries; only category menus from a
                // previous opening sit above it.
                if (item == separator) break;
                contextMenu.Items.Remove(item);

                // Image has been cloned.  Can safely dispose.
                if (item.Image != null) item.Image.Dispose();
                // The removed category menu and its drop-down are not used again.
                item.Dispose();
            }
            // Hidden when there are no categories, so the menu never starts with a bare separator.
            separator.Visible = Program.ScriptsFile.Categories.Count > 0;

            int i = 0;
            foreach (Category category in Program.ScriptsFile.Categories)
            {
                // category.Icon indexes categoryImages, so it must lie in 0 to 91.
                ToolStripMenuItem categoryMenuItem = new ToolStripMenuItem(category.Name, Forms.StartupForm.categoryImages.Images[(int)category.Icon]);
                contextMenu.Items.Insert(i, categoryMenuItem);

                foreach (ScriptItem scriptItem in category.ScriptItems)
                {
                    ToolStripMenuItem scriptMenuItem = new ToolStripMenuItem(scriptItem.Name, Forms.StartupForm.scrollRun.Image);
                    // Copies the loop variable; under C# 4 a foreach variable is shared by all
                    // iterations, so every handler would otherwise run the last script.
                    ScriptItem thisItem = scriptItem; EventHandler handler = delegate { thisItem.Execute(); };
                    scriptMenuItem.Click += handler;
                    categoryMenuItem.DropDownItems.Add(scriptMenuItem);
                }
                ++i;
            }
        }
        #endregion
    }
}
