/*
 * Exercises the collection editor control and SerializableList against Row and PlainRow, whose
 * attributes set the list columns, cell formatting, sort type, list image and settings file. Each
 * test builds an editor and hands it a collection through SelectedCollection. It then works on the
 * inner list view that ListOf returns, which has a handle while the editor does not. Modal edit
 * dialogs are answered through ModalDriver callbacks registered before the call that opens them,
 * because that call only returns once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Coefficient.Diamond;
using Xunit;

namespace TrayScript.Tests.Diamond
{
    /// <summary>
    /// Wraps each cell value in square brackets, so the Name column shows "[b]" for "b". A null
    /// value gives "[]", since string concatenation treats null as empty.
    /// </summary>
    public class Bracketed : ColumnFormatter
    {
        public override string Format(object value)
        {
            return "[" + value + "]";
        }
    }

    /// <summary>
    /// The tests depend on these settings: the list gets one small image, and column widths are
    /// stored as rows.xml in the TrayTestsDiamond folder under application data.
    /// </summary>
    [CollectionOptions("TrayScript.Tests.Row.png", ProductFolder = "TrayTestsDiamond", XmlFile = "rows.xml")]
    public class Row
    {
        /// <summary>
        /// The formatter attribute makes a fresh row show "[new]" in this column rather than "new".
        /// </summary>
        [CollectionColumn(100, 0, "Name"), ColumnFormatter(typeof(Bracketed))]
        public string Name { get; set; } = "new";

        /// <summary>
        /// Integer sorting orders this column by value, so descending gives 100, 40, 5. Compared as
        /// text, descending would give 5, 40, 100.
        /// </summary>
        [CollectionColumn(60, 1, "Count", SortDataType.Integer)]
        public int Count { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// It carries no image path, so it checks that the list still gets one image.
    /// </summary>
    [CollectionOptions(ProductFolder = "TrayTestsDiamond", XmlFile = "plain.xml")]
    public class PlainRow
    {
        [CollectionColumn(100, 0, "Name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// The control is never shown or loaded: loading it runs the licence check, which ends the
    /// process. Its own methods are driven directly.
    /// </summary>
    public class CollectionEditorTests
    {
        /// <summary>
        /// The three rows are in neither name nor count order, so each sort visibly reorders them
        /// and each move has something to change.
        /// </summary>
        private static List<Row> Rows()
        {
            return new List<Row> { new Row { Name = "b", Count = 5 }, new Row { Name = "a", Count = 100 }, new Row { Name = "c", Count = 40 } };
        }

        /// <summary>
        /// The editor's list view, with a handle of its own so that it keeps a selection and sorts;
        /// the editor itself gets no handle and never loads.
        /// </summary>
        private static ListView ListOf(ObjectCollectionEditorControl editor)
        {
            // Find searches all descendants, and Single fails the test unless exactly one control
            // has that name.
            var list = (ListView)editor.Controls.Find("objectList", true).Single();
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            Assert.False(editor.IsHandleCreated);
            return list;
        }

        private static string[] Column(ListView list, int index)
        {
            // Subitem 0 holds the item's own text, so index 0 reads the first column and index 1
            // the second.
            return list.Items.Cast<ListViewItem>().Select(item => item.SubItems[index].Text).ToArray();
        }

        [Fact]
        public void ItemsAreAddedEditedMovedAndDeleted()
        {
            var rows = Rows();
            var updates = new List<ObjectUpdatedType>();
            // AddNoEdit adds a default row without opening the edit dialog. With AskBeforeDeleting
            // off, DeleteItems runs without a confirmation box.
            using (var editor = new ObjectCollectionEditorControl { AskBeforeDeleting = false, AddMode = ObjectCollectionEditorControlAddMode.AddNoEdit })
            {
                // Every ObjectUpdated type is recorded, so the final assertion can check which
                // operations raised one.
                editor.ObjectUpdated += (sender, e) => updates.Add(e.Type);
                editor.SelectedCollection = rows;
                ListView list = ListOf(editor);

                Assert.Equal(new[] { "Name", "Count" }, list.Columns.Cast<ColumnHeader>().Select(column => column.Text));
                Assert.Equal(new[] { "[b]", "[a]", "[c]" }, Column(list, 0));
                Assert.Equal(new[] { "5", "100", "40" }, Column(list, 1));
                // Row names an image path, and the list ends up with exactly one small image.
                Assert.Single(list.SmallImageList.Images);

                editor.AddItem();
                // AddItem appends to the caller's own list, and the new list item shows the
                // default Name through the bracket formatter.
                Assert.Equal(4, rows.Count);
                Assert.Equal("[new]", list.Items[3].Text);

                list.SelectedItems.Clear();
                list.Items[0].Selected = true;
                // The answer is registered before EditItem, because EditItem opens the modal
                // dialog and only returns once it closes.
                using (ModalDriver.WhenShown("FormObjectEditor", form =>
                {
                    ModalDriver.Find<TextBox>(form, "Name").Text = "bee";
                    ModalDriver.Find<Button>(form, "ok").PerformClick();
                }))
                    editor.EditItem();
                // OK writes the edited text into the row, and the list item is refreshed to the
                // formatted "[bee]".
                Assert.Equal("bee", rows[0].Name);
                Assert.Equal("[bee]", list.Items[0].Text);

                // Only "bee" is selected, at index 0, so MoveDown swaps it with "a" in the
                // underlying list.
                editor.MoveDown();
                Assert.Equal(new[] { "a", "bee", "c", "new" }, rows.Select(row => row.Name));

                // "bee" is still the selection, now at index 1, so it is the row removed from both
                // the list and the list view.
                editor.DeleteItems();
                Assert.Equal(new[] { "a", "c", "new" }, rows.Select(row => row.Name));
                Assert.Equal(3, list.Items.Count);

                // A selected block at the top stays as it is.
                list.Items[0].Selected = true;
                list.Items[1].Selected = true;
                editor.MoveUp();
                Assert.Equal(new[] { "a", "c", "new" }, rows.Select(row => row.Name));

                // Three Loaded entries come before Added and Edited. Nothing follows for the moves
                // or the delete.
                Assert.Equal(new[] { ObjectUpdatedType.Loaded, ObjectUpdatedType.Loaded, ObjectUpdatedType.Loaded, ObjectUpdatedType.Added, ObjectUpdatedType.Edited }, updates.ToArray());
            }
        }

        [Fact]
        public void AddingCanBeEditedFirstOrCancelled()
        {
            var rows = Rows();
            using (var editor = new ObjectCollectionEditorControl())
            {
                editor.SelectedCollection = rows;

                // The default add mode opens the edit dialog first. Cancelling it adds nothing, so
                // the count stays at three.
                ModalDriver.WhenShown("FormObjectEditor", form => ModalDriver.Find<Button>(form, "cancel").PerformClick());
                editor.AddItem();
                Assert.Equal(3, rows.Count);

                // Confirming the dialog appends the row with the name typed into it.
                ModalDriver.WhenShown("FormObjectEditor", form =>
                {
                    ModalDriver.Find<TextBox>(form, "Name").Text = "d";
                    ModalDriver.Find<Button>(form, "ok").PerformClick();
                });
                editor.AddItem();
                Assert.Equal("d", rows[3].Name);

                // With the add button hidden, AddItem does nothing and four rows remain.
                editor.ShowAddButton = false;
                editor.AddItem();
                Assert.Equal(4, rows.Count);
                // Assigning a non-generic ArrayList is rejected with InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => editor.SelectedCollection = new System.Collections.ArrayList());
            }
        }

        [Fact]
        public void ATypeWithoutAnImagePathGetsABlankListImage()
        {
            using (var editor = new ObjectCollectionEditorControl())
            {
                editor.SelectedCollection = new List<PlainRow> { new PlainRow { Name = "p" } };
                // PlainRow has no image path, yet the list still holds a single image, as it does
                // for Row.
                Assert.Single(ListOf(editor).SmallImageList.Images);
            }
        }

        [Fact]
        public void ColumnsSortByTheirDataType()
        {
            using (var editor = new ObjectCollectionEditorControl())
            {
                editor.SelectedCollection = Rows();
                ListView list = ListOf(editor);
                // SortByColumn is looked up on the list's runtime type by its int and SortOrder
                // parameters and called by reflection.
                var sortByColumn = list.GetType().GetMethod("SortByColumn", new[] { typeof(int), typeof(SortOrder) });

                // Column 1 is the Integer column, so descending gives 100, 40, 5 by value.
                sortByColumn.Invoke(list, new object[] { 1, SortOrder.Descending });
                Assert.Equal(new[] { "100", "40", "5" }, Column(list, 1));

                // Column 0 sorts its shown text, and the brackets leave the order a, b, c
                // unchanged.
                sortByColumn.Invoke(list, new object[] { 0, SortOrder.Ascending });
                Assert.Equal(new[] { "[a]", "[b]", "[c]" }, Column(list, 0));

                // Cells that are no number come first in either order.
                list.Items.Add(new ListViewItem(new[] { "[d]", "" }));
                // These two items go straight into the list view, not into the collection. Skip(2)
                // steps over them before the numeric order of the rest is checked.
                list.Items.Add(new ListViewItem(new[] { "[e]", "-" }));
                sortByColumn.Invoke(list, new object[] { 1, SortOrder.Ascending });
                Assert.Equal(new[] { "5", "40", "100" }, Column(list, 1).Skip(2));
                sortByColumn.Invoke(list, new object[] { 1, SortOrder.Descending });
                Assert.Equal(new[] { "100", "40", "5" }, Column(list, 1).Skip(2));
            }
        }

        [Fact]
        public void ColumnLayoutIsLoadedFromTheProductFile()
        {
            // The path joins the application data folder with the ProductFolder and XmlFile from
            // Row's CollectionOptions. Deleting it first means any width read later must come from
            // this test's save.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TrayTestsDiamond", "rows.xml");
            File.Delete(file);
            using (var editor = new ObjectCollectionEditorControl())
            {
                editor.SelectedCollection = Rows();
                // Before the control has loaded, nothing is saved.
                editor.SaveSettings();
                Assert.False(File.Exists(file));

                ListView list = ListOf(editor);
                // The width is changed on the list itself and saved through the list's own method,
                // since SaveSettings on the unloaded editor writes nothing.
                list.Columns[1].Width = 123;
                list.GetType().GetMethod("SaveToApplicationSettings", new[] { typeof(string), typeof(string) }).Invoke(list, new object[] { "TrayTestsDiamond", "rows.xml" });
            }

            using (var editor = new ObjectCollectionEditorControl())
            {
                // A fresh editor given the same row type reads the stored layout back, so column 1
                // comes up 123 wide.
                editor.SelectedCollection = Rows();
                Assert.Equal(123, ListOf(editor).Columns[1].Width);
            }
        }
    
        [Fact]
        public void SerializableListRoundTripsThroughXml()
        {
            var list = new SerializableList<Row> { new Row { Name = "x", Count = 1 }, new Row { Name = "y", Count = 2 } };
            // The list is written to an XML string and read back as a new SerializableList of Row.
            var loaded = SerializableList<Row>.LoadFromXmlString<SerializableList<Row>>(list.SerializeToXmlString());

            Assert.Equal(new[] { "x", "y" }, loaded.Select(row => row.Name));
            Assert.Equal(2, loaded[1].Count);
            // Malformed XML yields null rather than an exception.
            Assert.Null(SerializableList<Row>.LoadFromXmlString<SerializableList<Row>>("<broken"));
        }
    }
}
