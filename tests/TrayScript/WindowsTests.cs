/*
 * Tests of TrayScript's windows, run inside the live program through TrayProgram.Run: the
 * configuration and token editors, saved window positions, the About box, the update check against
 * a local HTTP listener, and the backup and help actions. Modal dialogs are answered by
 * ModalDriver.WhenShown callbacks registered around the call that opens them. Every test first
 * writes the same fixture to Scripts.xml.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Coefficient.Diamond;
using Coefficient.Jade;
using Coefficient.Onyx;
using TrayScript;
using Xunit;

namespace TrayScript.Tests.TrayScript
{
    /// <summary>
    /// The configuration and token windows are never shown or loaded here: loading their collection
    /// editors runs the licence check, which ends the process. Their own handlers are called instead.
    /// </summary>
    public class WindowsTests
    {
        /// <summary>
        /// Fixture of one category, Tools, with scripts List and Clean, plus one token, Drive; the
        /// assertions below expect these names.
        /// </summary>
        private static ScriptsFile Scripts()
        {
            var scripts = new ScriptsFile { FirstRun = false };
            var tools = new Category { Name = "Tools", Icon = IconType.Bell };
            tools.ScriptItems.Add(new ScriptItem { Name = "List", Script = "ls" });
            tools.ScriptItems.Add(new ScriptItem { Name = "Clean", Script = "rm -f x" });
            scripts.Categories.Add(tools);
            scripts.Tokens.Add(new Token { Name = "Drive", Value = "/mnt/usb" });
            return scripts;
        }

        /// <summary>
        /// Reading list.Handle creates the list's handle, so its items behave as in a shown list.
        /// The second assertion checks that the editor itself still has no handle, meaning it was
        /// never loaded.
        /// </summary>
        private static ListView ListOf(ObjectCollectionEditorControl editor)
        {
            var list = (ListView)editor.Controls.Find("objectList", true).Single();
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            Assert.False(editor.IsHandleCreated);
            return list;
        }

        /// <summary>
        /// Calls a private designer event handler with a null sender and empty arguments.
        /// </summary>
        private static void Handle(Form form, string handler)
        {
            TrayProgram.Call(form, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void ConfigurationEditsCategoriesAndScriptsAndOkSaves()
        {
            TrayProgram.WriteScripts(Scripts());
            ScriptsFile saved = null;
            int[] icons = null;
            string[] scriptNames = null, categoryNames = null;

            TrayProgram.Run(startup =>
            {
                using (var configure = new FormConfigure())
                {
                    var categories = TrayProgram.Field<ObjectCollectionEditorControl>(configure, "categories");
                    var scripts = TrayProgram.Field<ObjectCollectionEditorControl>(configure, "scriptItems");
                    // The Load handler is called directly instead of showing the form.
                    Handle(configure, "FormConfigure_Load");
                    ListView categoryList = ListOf(categories);

                    // Selecting the first category and then pumping messages lets the selection
                    // fill the script list with that category's scripts, List and Clean.
                    categoryList.Items[0].Selected = true;
                    Application.DoEvents();
                    scriptNames = ListOf(scripts).Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();

                    // AddItem opens the object editor modally. The callback fills it in and clicks
                    // ok, which lets AddItem return with the new item in the list.
                    using (ModalDriver.WhenShown("FormObjectEditor", form =>
                    {
                        ModalDriver.Find<TextBox>(form, "Name").Text = "Games";
                        var iconBox = ModalDriver.Find<ImageComboBox>(form, "imageBox");
                        // The icon is chosen by its text. The expected ImageIndex afterwards is
                        // (int)IconType.Joystick, so list image indexes follow the enum values.
                        iconBox.SelectedItem = iconBox.Items.Cast<ImageComboBoxItem>().Single(item => item.Text == "Joystick");
                        ModalDriver.Find<Button>(form, "ok").PerformClick();
                    }))
                        categories.AddItem();

                    icons = categoryList.Items.Cast<ListViewItem>().Select(item => item.ImageIndex).ToArray();
                    categoryNames = categoryList.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                    // The category list draws its icons from the Startup form's own categoryImages
                    // list.
                    Assert.Same(TrayProgram.Field<ImageList>(startup, "categoryImages"), categoryList.SmallImageList);
                    // The OK handler writes Scripts.xml, which is read back after the form is
                    // disposed.
                    Handle(configure, "footer1_OkClicked");
                }
                saved = Serialize.DeserializeFromXmlFile<ScriptsFile>(Path.Combine(TrayProgram.Folder, "Scripts.xml"));
            });

            Assert.Equal(new[] { "List", "Clean" }, scriptNames);
            Assert.Equal(new[] { "Tools", "Games" }, categoryNames);
            Assert.Equal(new[] { (int)IconType.Bell, (int)IconType.Joystick }, icons);
            Assert.Equal(new[] { "Tools", "Games" }, saved.Categories.Select(category => category.Name));
            Assert.Equal(IconType.Joystick, saved.Categories[1].Icon);
        }

        [Fact]
        public void TokensWindowListsAndEditsTokensAndOkSaves()
        {
            TrayProgram.WriteScripts(Scripts());
            ScriptsFile saved = null;
            string[] column = null;
            string information = null;

            TrayProgram.Run(startup =>
            {
                using (var tokensForm = new FormTokens())
                {
                    var tokens = TrayProgram.Field<ObjectCollectionEditorControl>(tokensForm, "tokens");
                    Handle(tokensForm, "FormTokens_Load");
                    ListView list = ListOf(tokens);

                    using (ModalDriver.WhenShown("FormObjectEditor", form =>
                    {
                        // The help label is captured so the test can check that it explains the
                        // {{Token}} syntax.
                        information = ModalDriver.Find<Label>(form, "NameInformation").Text;
                        ModalDriver.Find<TextBox>(form, "Name").Text = "Home";
                        ModalDriver.Find<TextBox>(form, "Value").Text = "/home/me";
                        ModalDriver.Find<Button>(form, "ok").PerformClick();
                    }))
                        tokens.AddItem();

                    // The token list shows each name wrapped in {{ }}, the form scripts use.
                    column = list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                    Handle(tokensForm, "footer1_OkClicked");
                }
                saved = Serialize.DeserializeFromXmlFile<ScriptsFile>(Path.Combine(TrayProgram.Folder, "Scripts.xml"));
            });

            // Drive, from the fixture file, comes first, followed by the newly added Home.
            Assert.Equal(new[] { "{{Drive}}", "{{Home}}" }, column);
            Assert.StartsWith("Any script with {{Token}}", information);
            Assert.Equal("/home/me", saved.Tokens.Single(token => token.Name == "Home").Value);
        }

        [Fact]
        public void WindowPositionsAreSavedAndRestored()
        {
            TrayProgram.WriteScripts(Scripts());
            TrayProgram.Run(startup =>
            {
                foreach (Form form in new Form[] { new FormConfigure(), new FormTokens() })
                    using (form)
                    {
                        var persist = TrayProgram.Field<FormPersist>(form, "formPersist");
                        // SetBounds followed by FromWindow copies the bounds into the persister,
                        // and SaveToApplicationSettings writes them to SaveFileName in the data
                        // folder.
                        form.SetBounds(33, 44, 720, 400);
                        persist.FromWindow();
                        Assert.True(persist.SaveToApplicationSettings());
                        Assert.True(File.Exists(Path.Combine(TrayProgram.Folder, persist.SaveFileName)));
                    }

                // A new FormConfigure must load the bounds the loop saved, 33, 44, 720 by 400, and
                // apply them with ToWindow.
                using (var again = new FormConfigure())
                {
                    Assert.True(TrayProgram.Field<FormPersist>(again, "formPersist").LoadFromApplicationSettings());
                    TrayProgram.Field<FormPersist>(again, "formPersist").ToWindow();
                    Assert.Equal(new System.Drawing.Rectangle(33, 44, 720, 400), again.Bounds);
                }
            });
            // Each form has its own position file, so the two saves do not overwrite each other.
            Assert.True(File.Exists(Path.Combine(TrayProgram.Folder, "ConfigurationForm.xml")));
            Assert.True(File.Exists(Path.Combine(TrayProgram.Folder, "TokensForm.xml")));
        }

        [Fact]
        public void AboutShowsTheProgramAndItsInformation()
        {
            TrayProgram.WriteScripts(Scripts());
            string title = null, information = null;
            bool icon = false;
            TrayProgram.Run(startup =>
            {
                using (ModalDriver.WhenShown("AboutDialog", about =>
                {
                    title = about.Controls.Find("title", true).Single().Text;
                    information = about.Controls.Find("information", true).Single().Text;
                    icon = ((PictureBox)about.Controls.Find("icon", true).Single()).Image != null;
                    ModalDriver.Find<Button>(about, "ok").PerformClick();
                }))
                    TrayProgram.MenuItem(startup, "aboutTrayScriptToolStripMenuItem").PerformClick();
            });

            // Title is a name without spaces followed by a four-part version such as 1.2.3.4.
            Assert.Matches(@"^\S+ \d+\.\d+\.\d+\.\d+$", title);
            Assert.Contains("TrayScript puts your batch scripts in the system tray", information);
            Assert.True(icon);
        }

        /// <summary>
        /// The rows cover a date that is not newer, a future date, a body that is not a date, and
        /// null, where nothing listens and the request fails.
        /// </summary>
        [Theory]
        [InlineData("2011-06-08", "You have the newest version")]
        [InlineData("2030-01-02", "A newer version of")]
        [InlineData("not a date", "The check for updates failed")]
        [InlineData(null, "The check for updates failed")]
        public void CheckForUpdateTellsTheUser(string newest, string expected)
        {
            TrayProgram.WriteScripts(Scripts());
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:8766/");
            string asked = null, message = null;
            // Serves exactly one request, recording its path and answering with the raw text of
            // newest.
            var serving = new Thread(() =>
            {
                var context = server.GetContext();
                asked = context.Request.Url.AbsolutePath;
                byte[] body = Encoding.ASCII.GetBytes(newest);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            // With null, neither the listener nor the thread starts, so GetBytes is never reached
            // with a null string.
            if (newest != null)
            {
                server.Start();
                serving.Start();
            }

            try
            {
                TrayProgram.Run(startup =>
                {
                    // CheckForUpdate is called directly, and the callback reads the resulting
                    // message box and closes it so the call can return.
                    using (ModalDriver.WhenShown("MessageBoxForm", box => { message = ModalDriver.MessageText(box); box.Close(); }))
                        Forms.CheckForUpdate();
                });
            }
            finally
            {
                if (newest != null)
                    serving.Join(5000);
                server.Close();
            }

            Assert.StartsWith(expected, message);
            if (newest != null)
                Assert.Equal("/TrayScript", asked);
            if (expected.StartsWith("A newer"))
                Assert.Contains("2 January 2030", message);
        }

        [Fact]
        public void BackupAndHelpHandTheFolderAndPageToTheShell()
        {
            // The desktop shell cannot open a folder or a page under this Mono: Process.Start throws.
            TrayProgram.WriteScripts(Scripts());
            Exception backup = null, help = null;
            TrayProgram.Run(startup =>
            {
                // Record unwraps the TargetInvocationException that the reflected Call adds, so
                // both actions are compared by their own exception type.
                backup = Record(() => TrayProgram.Call(startup, "backupConfigurationFilesToolStripMenuItem_Click", null, EventArgs.Empty));
                help = Record(() => Forms.ShowHelp());
            });

            Assert.IsType<System.ComponentModel.Win32Exception>(backup);
            Assert.IsType<System.ComponentModel.Win32Exception>(help);
            // The backup action points at the data folder, which must exist.
            Assert.True(Directory.Exists(TrayProgram.Folder));
            string page = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "Index.htm"));
            // The shipped help page documents the built-in {{machine}} token.
            Assert.Contains("{{machine}}", page);
        }

        /// <summary>
        /// Returns null when the action completes. A reflection wrapper is replaced by its inner
        /// exception, and any other exception is returned as is.
        /// </summary>
        private static Exception Record(Action action)
        {
            try
            {
                action();
                return null;
            }
            catch (System.Reflection.TargetInvocationException error)
            {
                return error.InnerException;
            }
            catch (Exception error)
            {
                return error;
            }
        }
    }
}
