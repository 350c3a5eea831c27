/*
 * Exercises the Onyx list and navigation controls: ListBoxEx drawing, hit testing and selection,
 * VerticalTabControl page bookkeeping, RecentFilesList menus, and several small helpers.
 * CountingRenderer sits between ListBoxEx and the base renderer and records the flags each drawn
 * item received. That lets the tests see which items were painted and whether they were drawn as
 * selected. Forms are shown through ModalDriver.Shown, then refreshed or pumped with
 * Application.DoEvents before any layout or paint result is read. Mouse, drag and menu input is
 * fed straight to the controls' handlers.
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
    /// <summary>
    /// Records, per item text, the flags of the latest draw and then lets the base renderer paint
    /// as usual. A redraw of the same item overwrites its earlier entry.
    /// </summary>
    public class CountingRenderer : ListBoxExRenderer
    {
        /// <summary>
        /// Keyed by item text, so items sharing a text would share one entry.
        /// </summary>
        public Dictionary<string, ListBoxExItemFlags> Drawn = new Dictionary<string, ListBoxExItemFlags>();

        public override void DrawItem(Graphics graphics, ListBoxEx listBox, ListBoxExItem item, Rectangle bounds, Size clientSize, ListBoxExItemFlags flags)
        {
            Drawn[item.Text] = flags;
            base.DrawItem(graphics, listBox, item, bounds, clientSize, flags);
        }
    }

    public class ListTests
    {
        [Fact]
        public void ListBoxExDrawsHitTestsAndSelectsItems()
        {
            using (var form = new Form { ClientSize = new Size(200, 120) })
            {
                var renderer = new CountingRenderer();
                var list = new ListBoxEx { Dock = DockStyle.Fill };
                // Thirty items cannot all fit a list filling a 120-pixel-high client area, so the
                // test expects the last item never to reach the renderer.
                for (int i = 0; i < 30; i++)
                    list.Items.Add(new ListBoxExItem("item " + i, renderer));
                form.Controls.Add(list);
                ModalDriver.Shown(form);
                // Refresh paints at once, so Drawn is filled before it is read.
                list.Refresh();

                Assert.Contains("item 0", renderer.Drawn.Keys);
                Assert.DoesNotContain("item 29", renderer.Drawn.Keys);
                Rectangle third = list.GetItemBounds(2);
                Assert.False(third.IsEmpty);
                // A point five pixels in and halfway down the third item's bounds must hit-test to
                // index 2.
                Point inThird = new Point(5, third.Top + third.Height / 2);
                Assert.Equal(2, list.GetItemIndexAtPoint(inThird));

                // A full left press and release on that point selects the item, and the refresh
                // that follows redraws item 2 with the Selected flag.
                ModalDriver.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, inThird.X, inThird.Y, 0));
                ModalDriver.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, inThird.X, inThird.Y, 0));
                Assert.Equal(2, list.SelectedIndex);
                list.Refresh();
                Assert.True(renderer.Drawn["item 2"].HasFlag(ListBoxExItemFlags.Selected));
                // Valid indexes run from 0 to 29, so setting 30 throws.
                Assert.Throws<IndexOutOfRangeException>(() => list.SelectedIndex = 30);

                // Emptying the list, first one item and then all of them, drops the selection back
                // to -1.
                list.Items.RemoveAt(29);
                list.Items.Clear();
                Assert.Equal(-1, list.SelectedIndex);
                form.Close();
            }
        }

        [Fact]
        public void VerticalTabControlAddsActivatesAndRemovesPages()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            {
                var tabs = new VerticalTabControl { Dock = DockStyle.Fill };
                form.Controls.Add(tabs);
                ModalDriver.Shown(form);

                var first = new VerticalTabPage { Text = "First" };
                var second = new VerticalTabPage { Text = "Second" };
                var box = new TextBox();
                second.Controls.Add(box);
                // Pages placed on the control, as the designer does, join its Pages.
                tabs.Pages.Add(first);
                // DoEvents lets the control handle the added child before Pages is read. The
                // expected order is the order in which the pages were added.
                tabs.Controls.Add(second);
                Application.DoEvents();
                Assert.Equal(new[] { first, second }, tabs.Pages.ToArray());

                // A page counts as shown only while it is a child of the tab control and visible,
                // so a hidden or detached page fails the check.
                Func<Control, bool> showing = page => page.Parent == tabs && page.Visible;
                Assert.Same(first, tabs.ActiveVerticalTabPage);
                Assert.True(showing(first));
                Assert.False(showing(second));
                // The active page sits to the right of the tab strip and within the client width.
                Assert.True(first.Left > 0);
                Assert.True(first.Right <= tabs.ClientSize.Width);

                // Activating the second page hides the first, sets PageIndex to 1 and moves focus
                // into the page's text box. The assertion message reports focus and handle state
                // if this fails.
                tabs.ActivatePage(second);
                Application.DoEvents();
                Assert.Equal(1, tabs.PageIndex);
                Assert.True(showing(second));
                Assert.False(showing(first));
                Assert.True(box.Focused || box.ContainsFocus || form.ActiveControl == box, "canfocus=" + box.CanFocus + " created=" + box.IsHandleCreated);

                // A page inserted before the selected one leaves the same page selected and shown.
                var inserted = new VerticalTabPage { Text = "Inserted" };
                // Inserting at 0 shifts the active page from index 1 to 2, yet the same page stays
                // active and visible.
                tabs.Pages.Insert(0, inserted);
                Assert.Same(second, tabs.ActiveVerticalTabPage);
                Assert.True(showing(second));
                Assert.False(showing(inserted));
                tabs.Pages.Remove(inserted);

                // Removing the page ahead of the active one keeps the active page, which is now
                // the only page left.
                tabs.Pages.Remove(first);
                Assert.Same(second, tabs.ActiveVerticalTabPage);
                Assert.True(showing(second));
                Assert.False(showing(first));

                // With no page selected, a click on the first tab opens the page that remains.
                tabs.PageIndex = -1;
                Application.DoEvents();
                Control strip = tabs.Controls.Cast<Control>().Single(control => control.GetType().Name == "VerticalTabControlTabs");
                // The cursor is placed over the same point the events carry, and a move comes
                // before the press. This way the strip sees the mouse over the first tab when the
                // button goes down.
                Cursor.Position = strip.PointToScreen(new Point(20, 20));
                var press = new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0);
                ModalDriver.Raise(strip, "OnMouseMove", press);
                ModalDriver.Raise(strip, "OnMouseDown", press);
                Assert.Same(second, tabs.ActiveVerticalTabPage);

                // Removing the last page leaves nothing to show, so ActiveVerticalTabPage becomes
                // null.
                tabs.Pages.Remove(second);
                Assert.Null(tabs.ActiveVerticalTabPage);
                form.Close();
            }
        }

        [Fact]
        public void RecentFilesListOpensValidFilesAndOffersToRemoveMissingOnes()
        {
            using (var folder = new TempFolder())
            {
                string present = folder.File("present.txt"), missing = folder.File("missing.txt");
                File.WriteAllText(present, "x");
                var menu = new ToolStripMenuItem("Recent");
                // With AutoHandleInvalidItems set, clicking an entry whose file does not exist
                // asks the user before removing it, instead of opening it.
                var recent = new RecentFilesList { ToolStripMenuItem = menu, AutoHandleInvalidItems = true };
                var opened = new List<string>();
                var invalid = new List<string>();
                recent.OpenRecentFile += (sender, e) => opened.Add(e.RecentFilePath);
                recent.InvalidRecentFile += (sender, e) => invalid.Add(e.RecentFilePath);

                recent.AddRecentItem(present);
                recent.AddRecentItem(missing);
                // The newest entry comes first, so missing, added last, heads both the list and
                // the menu.
                Assert.Equal(new[] { missing, present }, recent.ToArray());
                Assert.Equal(2, menu.DropDownItems.Count);

                string question = null;
                // The MessageBoxForm callback reads the question and answers Yes. The question
                // names the missing path, InvalidRecentFile fires for it, and the entry leaves the
                // list.
                using (ModalDriver.WhenShown("MessageBoxForm", box => { question = ModalDriver.MessageText(box); ModalDriver.Answer(box, DialogResult.Yes); }))
                    menu.DropDownItems[0].PerformClick();
                Assert.Contains(missing, question);
                Assert.Equal(new[] { missing }, invalid);
                Assert.Equal(new[] { present }, recent.ToArray());

                // The present file is now the only entry, and clicking it raises OpenRecentFile
                // with its path.
                menu.DropDownItems[0].PerformClick();
                Assert.Equal(new[] { present }, opened);

                // With a capacity of one, adding missing pushes the older present entry out.
                recent.Capacity = 1;
                recent.AddRecentItem(missing);
                Assert.Equal(new[] { missing }, recent.ToArray());

                // ClearAll empties both the list and its menu.
                recent.ClearAll();
                Assert.Empty(menu.DropDownItems);
            }
        }

        [Fact]
        public void SmallHelpersHoldTheirItems()
        {
            var dropped = new List<string>();
            var target = new TextBox();
            // Creating the utility turns on AllowDrop for the target. A drop carrying FileDrop
            // data hands the file names to the callback in order, and Dispose turns AllowDrop off
            // again.
            var utility = new ExplorerDragDropUtility((sender, files) => dropped.AddRange(files), target);
            Assert.True(target.AllowDrop);
            ModalDriver.Raise(target, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { "/tmp/a", "/tmp/b" }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.Equal(new[] { "/tmp/a", "/tmp/b" }, dropped);
            utility.Dispose();
            Assert.False(target.AllowDrop);

            var images = new ImageDictionary<string> { { "a", new Bitmap(2, 2) } };
            // Disposing the dictionary disposes its bitmaps, and reading Width from a disposed
            // Bitmap throws ArgumentException.
            images.Dispose();
            Assert.Throws<ArgumentException>(() => images["a"].Width);

            var item = new SimpleComboItem<int>("Five", 5);
            Assert.Equal("Five", item.ToString());

            var details = new ColumnHeaderDetailsCollection(new ListView());
            var column = new ColumnHeaderDetails { SortType = SortDataType.Integer };
            details.Add(column);
            // Removing a new ColumnHeaderDetails that was never added leaves the added column in
            // place.
            details.Remove(new ColumnHeaderDetails());
            Assert.Equal(new[] { column }, details.ToArray());
        }
    }
}
