/*
 * Drives TrayScript's object editors from start to finish. Each test stores a ScriptsFile with one
 * user token, runs the program through TrayProgram.Run, and edits a Category or ScriptItem inside
 * the startup callback. Edit shows a modal FormObjectEditor, so the form is filled in from a
 * ModalDriver.WhenShown callback. That callback must close the form through ok or cancel for Edit
 * to return. Values read inside the callbacks are kept in locals and asserted only after Run
 * returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Coefficient.Diamond;
using Coefficient.Onyx;
using TrayScript;
using Xunit;

namespace TrayScript.Tests.TrayScript
{
    public class EditorTests
    {
        /// <summary>
        /// FirstRun is false, and the single token Drive=/mnt/usb is the only user token the script
        /// editor can offer.
        /// </summary>
        private static ScriptsFile Scripts()
        {
            var scripts = new ScriptsFile { FirstRun = false };
            scripts.Tokens.Add(new Token { Name = "Drive", Value = "/mnt/usb" });
            return scripts;
        }

        [Fact]
        public void EditCategoryPicksAnIconAndOkWritesBack()
        {
            TrayProgram.WriteScripts(Scripts());
            var category = new Category();
            int items = 0, imageIndex = -1, maxLength = 0;
            string title = null, focused = null;
            bool? saved = null, cancelled = null;

            TrayProgram.Run(startup =>
            {
                // The first edit records the window title, the name box's MaxLength and which
                // control has focus. It then renames the category, picks the Bell icon and
                // confirms with ok.
                using (ModalDriver.WhenShown("FormObjectEditor", form =>
                {
                    title = form.Text;
                    var name = ModalDriver.Find<TextBox>(form, "Name");
                    maxLength = name.MaxLength;
                    focused = ((ContainerControl)form.ActiveControl).ActiveControl.Name;
                    name.Text = "Backups";
                    var icons = ModalDriver.Find<ImageComboBox>(form, "imageBox");
                    items = icons.Items.Count;
                    // The icon list holds one item per IconType name, and each item's ImageIndex
                    // equals its enum value, so Bell sits at (int)IconType.Bell.
                    var bell = icons.Items.Cast<ImageComboBoxItem>().Single(item => item.Text == "Bell");
                    imageIndex = bell.ImageIndex;
                    icons.SelectedItem = bell;
                    ModalDriver.Find<Button>(form, "ok").PerformClick();
                }))
                    saved = category.Edit();

                // Cancelling discards the name Other, so Edit returns false and the category keeps
                // Backups and Bell.
                using (ModalDriver.WhenShown("FormObjectEditor", form =>
                {
                    ModalDriver.Find<TextBox>(form, "Name").Text = "Other";
                    ModalDriver.Find<Button>(form, "cancel").PerformClick();
                }))
                    cancelled = category.Edit();
            });

            Assert.Equal("Edit Category", title);
            Assert.Equal(200, maxLength);
            Assert.Equal("Name", focused);
            Assert.Equal(Enum.GetNames(typeof(IconType)).Length, items);
            Assert.Equal((int)IconType.Bell, imageIndex);
            Assert.True(saved);
            Assert.False(cancelled);
            Assert.Equal("Backups", category.Name);
            Assert.Equal(IconType.Bell, category.Icon);
        }

        [Fact]
        public void EditScriptInsertsTokensAndRunsTheScript()
        {
            using (var folder = new TempFolder())
            {
                TrayProgram.WriteScripts(Scripts());
                string output = folder.File("run.txt");
                var script = new ScriptItem();
                string userTokens = null;

                TrayProgram.Run(startup =>
                {
                    using (ModalDriver.WhenShown("FormObjectEditor", form =>
                    {
                        ModalDriver.Find<TextBox>(form, "Name").Text = "Copy";
                        ModalDriver.Find<CheckBox>(form, "LeaveConsoleWindowOpen").Checked = true;
                        ModalDriver.Find<CheckBox>(form, "SupressConsoleWindow").Checked = true;
                        var editor = ModalDriver.Find<FieldEditor>(form, "Script");
                        var text = ModalDriver.Find<TextBox>(editor, "scriptText");
                        var strip = ModalDriver.Find<ToolStrip>(editor, "toolStrip");
                        // System tokens and user tokens come from separate drop-downs. The user
                        // drop-down lists the stored token names, here just Drive.
                        var system = (ToolStripDropDownItem)strip.Items["systemTokens"];
                        var user = (ToolStripDropDownItem)strip.Items["userTokens"];
                        userTokens = string.Join(",", user.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));

                        // The caret is moved to the end before each token click so the token is
                        // placed there. The text builds up as echo, {{username}}, a space,
                        // {{Drive}}, and then the redirect.
                        text.Text = "echo ";
                        text.SelectionStart = text.TextLength;
                        system.DropDownItems["usernameToolStripMenuItem"].PerformClick();
                        text.AppendText(" ");
                        text.SelectionStart = text.TextLength;
                        user.DropDownItems[0].PerformClick();
                        text.AppendText(" > " + output);

                        // Run tests the script as it stands, through ScriptItem.Execute.
                        ((ToolStripItem)strip.Items["runScript"]).PerformClick();
                        ModalDriver.Find<Button>(form, "ok").PerformClick();
                    }))
                        Assert.True(script.Edit());
                });

                Assert.Equal("Drive", userTokens);
                Assert.Equal("Copy", script.Name);
                Assert.True(script.LeaveConsoleWindowOpen);
                Assert.True(script.SupressConsoleWindow);
                // ReportEachLine stays false because its box was never checked.
                Assert.False(script.ReportEachLine);
                Assert.Equal("echo {{username}} {{Drive}} > " + output, script.Script);
                // {{username}} expands to the user name and {{Drive}} to /mnt/usb, so the run
                // writes those two words into the output file.
                Assert.Equal(Environment.UserName + " /mnt/usb", TrayTests.WaitForFile(output));
            }
        }
    }
}
