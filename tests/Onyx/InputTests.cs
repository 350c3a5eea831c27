/*
 * Drives the Onyx input controls without real user input. Key, mouse and toolstrip events go
 * straight to the controls' protected handlers through ModalDriver.Raise, and modal dialogs are
 * answered from ModalDriver.WhenShown callbacks. Each test builds its controls and hooks a counter
 * or list onto their change events. It then checks both the resulting property values and how many
 * times each event fired. The picker test shows its host form first, because the popup and the
 * folder dialog need created handles and a message loop, which Application.DoEvents pumps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Coefficient.Onyx;
using Xunit;

namespace TrayScript.Tests.Onyx
{
    public class InputTests
    {
        [Fact]
        public void ShortcutBoxCapturesAKeyCombination()
        {
            using (var box = new ShortcutBox())
            {
                int changes = 0;
                // Counts ShortcutChanged so the test can tell that both the capture and the clear
                // below raise it.
                box.ShortcutChanged += (sender, e) => changes++;

                // A key pressed with Control and Shift held is taken whole as the shortcut,
                // modifier flags included.
                ModalDriver.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.S));
                Assert.Equal(Keys.Control | Keys.Shift | Keys.S, box.Shortcut);
                // The key itself is only a modifier (ShiftKey), so there is no complete
                // combination. The test expects the shortcut to fall back to Keys.None, and this
                // clear counts as the second change.
                ModalDriver.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.ShiftKey));
                Assert.Equal(Keys.None, box.Shortcut);
                Assert.Equal(2, changes);

                // The human string lists Control, then Shift, then the key, however the flags were
                // combined, and Oemplus is spelt Plus. Parsing maps the same names back, and a
                // bare digit such as 1 becomes Keys.D1.
                Assert.Equal("Control + Shift + S", ShortcutBox.KeysToHumanString(Keys.S | Keys.Shift | Keys.Control));
                Assert.Equal("Alt + Plus", ShortcutBox.KeysToHumanString(Keys.Alt | Keys.Oemplus));
                Assert.Equal(Keys.Alt | Keys.Oemplus, ShortcutBox.HumanStringToKeys("Alt + Plus"));
                Assert.Equal(Keys.Control | Keys.D1, ShortcutBox.HumanStringToKeys("Control + 1"));
            }
        }

        [Fact]
        public void PickersHoldTheChosenValues()
        {
            using (var form = new Form())
            {
                var images = new ImageList();
                // Two images make indexes 0 and 1 valid for both the icon picker and the combo
                // box, which share this list.
                images.Images.Add(new Bitmap(16, 16));
                images.Images.Add(new Bitmap(16, 16));
                var icons = new IconPicker { ImageList = images };
                var colour = new ColorPicker();
                var files = new FileSelector();
                var folders = new FolderSelector();
                var combo = new ImageComboBox { ImageList = images };
                form.Controls.AddRange(new Control[] { icons, colour, files, folders, combo });
                ModalDriver.Shown(form);

                int colourChanges = 0;
                colour.ColorChanged += (sender, e) => colourChanges++;
                // Assigning the colour the picker already holds must not raise ColorChanged again,
                // so two assignments of Teal count as one change.
                colour.Color = Color.Teal;
                colour.Color = Color.Teal;
                Assert.Equal(1, colourChanges);

                icons.ShowPopup();
                // DoEvents lets the popup finish showing so it appears in Application.OpenForms,
                // and Single also checks that only one popup is open.
                Application.DoEvents();
                Form popup = Application.OpenForms.OfType<IconPopup>().Single();
                var strip = (ToolStrip)popup.Controls.Find("icons", true).Single();
                // One row of icons inside the five-pixel inset above and below.
                Assert.Equal(5 * 2 + 24, popup.Height);
                // Clicking the second icon in the strip selects index 1, and the picker takes that
                // image. Only the image type is compared, not the instance.
                ModalDriver.Raise(strip, "OnItemClicked", new ToolStripItemClickedEventArgs(strip.Items[1]));
                Application.DoEvents();
                Assert.Equal(1, icons.SelectedIconIndex);
                Assert.Same(images.Images[1].GetType(), icons.Image.GetType());
                // An index past the two images leaves the picker with no image rather than
                // throwing.
                icons.SelectedIconIndex = 5;
                Assert.Null(icons.Image);

                // Without images there is nothing to pick and no popup.
                var empty = new IconPicker();
                form.Controls.Add(empty);
                empty.ShowPopup();
                Assert.Empty(Application.OpenForms.OfType<IconPopup>());

                int selections = 0;
                files.FileSelected += (sender, e) => selections++;
                // SelectedFile is mirrored into the text box. Across this assignment and the typed
                // text below, FileSelected is counted exactly once.
                files.SelectedFile = "/tmp/a.txt";
                Assert.Equal("/tmp/a.txt", files.TextControl.Text);
                // Text typed into a box that is not read only is the new selection.
                files.ReadOnly = false;
                files.TextControl.Text = "/tmp/b.txt";
                Assert.Equal("/tmp/b.txt", files.SelectedFile);
                Assert.Equal(1, selections);
                folders.SelectedPath = "/tmp";
                Assert.Equal("/tmp", folders.TextControl.Text);
                folders.Description = "Where the scripts are";
                string description = null;
                // Browsing opens a modal DialogForm whose single label shows Description. The
                // callback reads that label and closes the dialog so PerformClick can return.
                using (ModalDriver.WhenShown("DialogForm", dialog => { description = dialog.Controls.OfType<Label>().Single().Text; dialog.Close(); }))
                    ModalDriver.Find<Button>(folders, "selectFolder").PerformClick();
                Assert.Equal("Where the scripts are", description);

                // Items are matched by the identity of their Locator object, so a fresh object
                // matches nothing and LocateItem returns null.
                object locator = new object();
                combo.Items.Add(new ImageComboBoxItem("plain", 0));
                combo.Items.Add(new ImageComboBoxItem("found", 1) { Locator = locator });
                Assert.Equal("found", combo.LocateItem(locator).Text);
                Assert.Null(combo.LocateItem(new object()));
                // SelectViaLocateItem selects the index of the matching item, 1 here.
                combo.SelectViaLocateItem(locator);
                Assert.Equal(1, combo.SelectedIndex);
                form.Close();
            }
        }

        [Fact]
        public void TextBoxesRecallHistoryAndReportEnter()
        {
            var history = new HistoryTextBox();
            var entered = new List<string>();
            // Each Enter ('\r') keypress reports the current text through MessageEntered and adds
            // it to the box's history.
            history.MessageEntered += (sender, e) => entered.Add(e.Text);

            history.Text = "first";
            ModalDriver.Raise(history, "OnKeyPress", new KeyPressEventArgs('\r'));
            history.Text = "second";
            ModalDriver.Raise(history, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(new[] { "first", "second" }, entered);

            // Up walks the history newest first, giving second and then first. PageDown leaves the
            // history and empties the box.
            ModalDriver.Raise(history, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal("second", history.Text);
            ModalDriver.Raise(history, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal("first", history.Text);
            ModalDriver.Raise(history, "OnKeyDown", new KeyEventArgs(Keys.PageDown));
            Assert.Equal("", history.Text);

            var action = new ActionTextBox();
            int completes = 0;
            action.Complete += (sender, e) => completes++;
            // Only Enter raises Complete; an ordinary character such as 'a' does not.
            ModalDriver.Raise(action, "OnKeyPress", new KeyPressEventArgs('a'));
            ModalDriver.Raise(action, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(1, completes);

            using (var log = new global::Coefficient.Onyx.Controls.RichTextLog())
            {
                log.Write("Build", Color.Blue, "done", Color.Black);
                log.WriteError("broken");
                RichTextBox box = log.Controls.OfType<RichTextBox>().Single();
                // Write joins its two parts with a colon and WriteError prefixes "Error:", each on
                // its own line. Line breaks are normalised to \n before comparing, since the box
                // may hold them as \r or \r\n.
                Assert.Equal("Build: done\nError: broken\n", box.Text.Replace("\r\n", "\n").Replace("\r", "\n"));
            }
        }
    }
}
