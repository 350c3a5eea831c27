/*
 * End-to-end tests of the tray program. One test starts TrayScript.exe under mono as a separate
 * process with its settings folder redirected. The other runs Main in-process through
 * TrayProgram.Run and drives the tray menu. Both wait for files the program writes, using
 * WaitForFile to poll while pumping messages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Coefficient.Jade;
using TrayScript;
using Xunit;

namespace TrayScript.Tests.TrayScript
{
    public class TrayTests
    {
        /// <summary>
        /// Polls every 50 ms for up to 20 seconds, calling DoEvents so in-process forms and timers
        /// keep running. The extra 200 ms after the file appears lets the writer finish before the
        /// read. Returns the trimmed text, or null if the file never appeared.
        /// </summary>
        internal static string WaitForFile(string path)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (!File.Exists(path) && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Thread.Sleep(200);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        [Fact]
        public void TrayScriptExeStartsAndSavesThatTheFirstRunIsOver()
        {
            // TrayScript.exe is expected beside the test assembly.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrayScript.exe");
            using (var folder = new TempFolder())
            {
                var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
                // Pointing XDG_CONFIG_HOME at the temp folder moves the program's settings there,
                // which is why Scripts.xml is expected under TrayScript inside it.
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = folder.Path;
                string scripts = Path.Combine(folder.Path, "TrayScript", "Scripts.xml");
                using (Process process = Process.Start(start))
                {
                    try
                    {
                        // The file appearing while the process is still running shows that a first
                        // start saved its state and stayed up.
                        Assert.NotNull(WaitForFile(scripts));
                        Assert.False(process.HasExited);
                    }
                    finally
                    {
                        // Kill runs in finally so that a failed assertion does not leave the
                        // process running.
                        process.Kill();
                    }
                }
                Assert.False(Serialize.DeserializeFromXmlFile<ScriptsFile>(scripts).FirstRun);
            }
        }

        [Fact]
        public void TheTrayMenuListsCategoriesAndRunsAScriptWithItsTokens()
        {
            using (var folder = new TempFolder())
            {
                string output = folder.File("out.txt");
                var scripts = new ScriptsFile { FirstRun = false };
                scripts.Tokens.Add(new Token { Name = "Place", Value = "garden" });
                var tools = new Category { Name = "Tools", Icon = IconType.Bell };
                // {{year}} and {{machine}} are not in Tokens, so they are built in. {{place}}
                // still matches the token named Place, as the expected output "garden" shows.
                tools.ScriptItems.Add(new ScriptItem { Name = "Write", Script = "echo {{year}} {{machine}} {{place}} > " + output });
                scripts.Categories.Add(tools);
                // A category with no scripts is still listed, as names shows.
                scripts.Categories.Add(new Category { Name = "Empty" });
                TrayProgram.WriteScripts(scripts);

                string[] names = null, again = null;
                bool separatorShown = false, trayIcon = false, menuShown = false;
                TrayProgram.Run(startup =>
                {
                    var notify = TrayProgram.Field<NotifyIcon>(startup, "notify");
                    trayIcon = notify.Visible;
                    var menu = TrayProgram.Field<ContextMenuStrip>(startup, "contextMenu");
                    // A click on the tray icon opens the menu.
                    TrayProgram.Call(notify, "OnClick", EventArgs.Empty);
                    menuShown = menu.Visible;
                    names = menu.Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                    separatorShown = TrayProgram.Field<ToolStripSeparator>(startup, "separator").Available;
                    var toolsItem = (ToolStripMenuItem)menu.Items[0];
                    Assert.Equal(new System.Drawing.Size(16, 16), toolsItem.Image.Size);
                    menu.Close();
                    // Reopening the menu must give the same list; again is compared with names
                    // after Run.
                    menu.Show(new System.Drawing.Point(10, 10));
                    again = menu.Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                    ((ToolStripMenuItem)menu.Items[0]).DropDownItems[0].PerformClick();
                    menu.Close();
                });

                // Categories come first, in file order; the items after them are not checked.
                Assert.Equal(new[] { "Tools", "Empty" }, names.Take(2));
                Assert.Equal(names, again);
                Assert.True(menuShown);
                Assert.True(separatorShown);
                Assert.True(trayIcon);
                // Year and machine name are taken from the test's own clock and environment.
                Assert.Equal(DateTime.Now.Year + " " + Environment.MachineName + " garden", WaitForFile(output));
            }
        }
    }
}
