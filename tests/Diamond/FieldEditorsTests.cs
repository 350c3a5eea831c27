/*
 * Opens the object editor dialog on Drawing, whose properties each call for a different field
 * editor. A ModalDriver answer sets every editor and then presses OK. The answer reaches the
 * editors through their public setters, spinners by name, a simulated file drop and text boxes.
 * The assertions then check that each value reached the object. ShoutEditor is a custom editor
 * that records the field and object the dialog handed it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Coefficient.Diamond;
using Xunit;

namespace TrayScript.Tests.Diamond
{
    public class ShoutEditor : FieldEditor
    {
        public TextBox Box = new TextBox { Name = "shout" };
        public object SeenField, SeenObject;

        public ShoutEditor()
        {
            Controls.Add(Box);
            // Every text change stores the upper-cased text as the field's value, so typing "loud"
            // writes "LOUD" to Motto.
            Box.TextChanged += (sender, e) => EditorValue = Box.Text.ToUpperInvariant();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SeenField = EditorPropertyField;
            SeenObject = EditorObject;
            // Filling the box from EditorValue fires TextChanged, so the starting value is stored
            // upper-cased as well.
            Box.Text = (string)EditorValue;
        }
    }

    public class Drawing
    {
        public Color Colour { get; set; } = Color.Red;
        public Font Typeface { get; set; } = new Font(FontFamily.GenericSansSerif, 9f);
        public Image Picture { get; set; }
        public Point Where { get; set; } = new Point(1, 2);
        public Rectangle Bounds { get; set; } = new Rectangle(1, 2, 3, 4);
        /// <summary>
        /// These attributes give each string an editor holding a text box named "path", which the
        /// test finds by that name.
        /// </summary>
        [FileDialog] public string File { get; set; } = "";
        [FolderDialog] public string Folder { get; set; } = "";
        /// <summary>
        /// This names ShoutEditor as the property's editor. The dialog's control for it is found
        /// under the name Motto.
        /// </summary>
        [FieldEditor(typeof(ShoutEditor))] public string Motto { get; set; } = "quiet";
    }

    public class FieldEditorsTests
    {
        private static void Call(Control editor, string method, params object[] arguments)
        {
            editor.GetType().GetMethod(method).Invoke(editor, arguments);
        }

        /// <summary>
        /// Raises a control's DragDrop as the shell does when files are dropped on it.
        /// </summary>
        private static void DropFiles(Control target, params string[] files)
        {
            var data = new DataObject(DataFormats.FileDrop, files);
            // OnDragDrop is protected on Control, so it is reached by reflection with a FileDrop
            // data object that holds the paths.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        }

        [Fact]
        public void EachEditorWritesItsValueBack()
        {
            using (var folder = new TempFolder())
            {
                string picturePath = folder.File("picture.png");
                // A 5 by 7 PNG is written so that the size of the image the Picture editor loads
                // can be checked exactly.
                using (var bitmap = new Bitmap(5, 7))
                    bitmap.Save(picturePath, ImageFormat.Png);

                var drawing = new Drawing();
                ShoutEditor shout = null;
                ModalDriver.WhenShown("FormObjectEditor", form =>
                {
                    Call(ModalDriver.Find<Control>(form, "Colour"), "SetColorAndPreview", Color.Blue);
                    Call(ModalDriver.Find<Control>(form, "Typeface"), "SetFontAndPreview", new Font(FontFamily.GenericMonospace, 12f));
                    Call(ModalDriver.Find<Control>(form, "Picture"), "SetImageFile", picturePath);
                    // Only the y spinner changes, so x keeps its starting 1 and Where becomes (1,
                    // 9).
                    ModalDriver.Find<NumericUpDown>(ModalDriver.Find<Control>(form, "Where"), "y").Value = 9;
                    ModalDriver.Find<NumericUpDown>(ModalDriver.Find<Control>(form, "Bounds"), "w").Value = 30;
                    DropFiles(ModalDriver.Find<TextBox>(ModalDriver.Find<Control>(form, "File"), "path"), picturePath);
                    ModalDriver.Find<TextBox>(ModalDriver.Find<Control>(form, "Folder"), "path").Text = folder.Path;
                    shout = ModalDriver.Find<ShoutEditor>(form, "Motto");
                    shout.Box.Text = "loud";
                    ModalDriver.Find<Button>(form, "ok").PerformClick();
                });

                // Edit returns true because the answer ends the dialog with OK.
                Assert.True(drawing.Edit());

                Assert.Equal(Color.Blue, drawing.Colour);
                Assert.Equal(12f, drawing.Typeface.Size);
                Assert.Equal(new Size(5, 7), drawing.Picture.Size);
                Assert.Equal(new Point(1, 9), drawing.Where);
                Assert.Equal(new Rectangle(1, 2, 30, 4), drawing.Bounds);
                Assert.Equal(picturePath, drawing.File);
                Assert.Equal(folder.Path, drawing.Folder);
                Assert.Equal("LOUD", drawing.Motto);
                Assert.Same(drawing, shout.SeenObject);
                // The editor saw the Drawing itself as its object and the Motto PropertyInfo as
                // its field.
                Assert.Equal("Motto", ((PropertyInfo)shout.SeenField).Name);
            }
        }
    }
}
