/*
 * Checks how the object editor builds and runs a form from the attributes on Person: title,
 * labels, focus, ranges, validators, categories, enabled rules and hidden members. Most tests open
 * the dialog modally and answer it from a ModalDriver callback registered beforehand. The callback
 * sets controls by name and presses ok or cancel, and the assertions after ShowDialog or Edit then
 * read the object. One test drives ObjectEditorControl without a dialog to check the layout and
 * that field changes stay pending until ApplyValues. Two tests reach internal types by reflection
 * to check the footer's cancel setting and disposal.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Coefficient.Diamond;
using Xunit;

namespace TrayScript.Tests.Diamond
{
    public enum Weekday { Monday, Tuesday, Wednesday }

    [Flags]
    public enum Options { None = 0, Alpha = 1, Beta = 2, Gamma = 4 }

    public class NotBob : FieldValidator
    {
        public override string Validate(object propertyField, object selectedObject, object oldValue, object newValue, IList allCollectionItems)
        {
            // A non-null result refuses the value and is the message shown. With Nick starting as
            // "Annie", typing "Bob" gives "Bob was Annie before and may not be used."
            return (string)newValue == "Bob" ? "Bob was " + oldValue + " before and may not be used." : null;
        }
    }

    /// <summary>
    /// {TypeName} becomes the class name, so the window is titled "Edit Person". The footer text
    /// "Save" becomes the ok button's text.
    /// </summary>
    [EditorDialogWindow("Edit {TypeName}")]
    [EditorDialogHeader(HeaderTitle = "Person", HeaderDescription = "Edit the person.")]
    [EditorDialogFooter("Save")]
    [EditorDialogObjectEditor(360)]
    [CategoryOptions("More", true, 1)]
    public class Person
    {
        /// <summary>
        /// Focus gives this field the initial focus, and the accelerator marks 'n' in the label as
        /// "Full &amp;name". LengthRange sets MaxLength to 10 and refuses a single character with
        /// the length message.
        /// </summary>
        [Focus, DisplayText("Full name"), SortOrder(0), LengthRange(2, 10), Accelerator('n')]
        public string Name { get; set; } = "Ann";

        /// <summary>
        /// The range sets the spinner's Maximum to 100.
        /// </summary>
        [SortOrder(1), NumericRange(0, 100)]
        public int Age { get; set; } = 30;

        /// <summary>
        /// On a bool, the display text becomes the checkbox's own text.
        /// </summary>
        [SortOrder(2), DisplayText("Is active")]
        public bool Active { get; set; }

        /// <summary>
        /// An enum gets a ComboBox whose items are the member names, so the test selects the string
        /// "Wednesday".
        /// </summary>
        [SortOrder(3)]
        public Weekday Day { get; set; }

        /// <summary>
        /// The extra-information label is expected in gray italics, between the bottom of the Nick
        /// label and the top of its text box.
        /// </summary>
        [SortOrder(4), FieldValidator(typeof(NotBob))]
        [AdditionalInformation("Shown after the label.", AdditionalInformationLocation.AfterLabel, 0, true, AdditionalInformationColor.Gray)]
        public string Nick { get; set; } = "Annie";

        /// <summary>
        /// Password makes the text box use the system password character. The More category puts
        /// this member and the next three in one group box.
        /// </summary>
        [Category("More"), Password]
        public string Secret { get; set; }

        /// <summary>
        /// A Flags enum gets a CheckedListBox. Checking item 0, Alpha, adds it to the starting
        /// Beta, giving Alpha | Beta.
        /// </summary>
        [Category("More")]
        public Options Flags { get; set; } = Options.Beta;

        /// <summary>
        /// A constant false disables the control outright.
        /// </summary>
        [Category("More"), EditorEnabled(false)]
        public string Locked { get; set; }

        /// <summary>
        /// Enabled comes from NoteEnabled, named by string, and follows Active: the box starts
        /// disabled and is enabled once the Active checkbox is checked.
        /// </summary>
        [Category("More"), EditorEnabled(MethodName = "NoteEnabled")]
        public string Note { get; set; }

        private bool NoteEnabled()
        {
            return Active;
        }

        /// <summary>
        /// Browsable(false) members get no control at all.
        /// </summary>
        [Browsable(false)]
        public string Hidden { get; set; }

        /// <summary>
        /// A property with no setter gets no control either.
        /// </summary>
        public string ReadOnly { get { return "x"; } }
    }

    public class ObjectEditorDialogTests
    {
        [Fact]
        public void OkAppliesTheEditedValues()
        {
            var person = new Person();
            string title = null, okText = null, focused = null;
            ModalDriver.WhenShown("FormObjectEditor", form =>
            {
                title = form.Text;
                okText = ModalDriver.Find<Button>(form, "ok").Text;
                // Focus lands inside a container, so the focused field is that container's own
                // ActiveControl.
                focused = form.ActiveControl is ContainerControl ? ((ContainerControl)form.ActiveControl).ActiveControl.Name : null;
                ModalDriver.Find<TextBox>(form, "Name").Text = "Carla";
                ModalDriver.Find<NumericUpDown>(form, "Age").Value = 41;
                ModalDriver.Find<CheckBox>(form, "Active").Checked = true;
                ModalDriver.Find<ComboBox>(form, "Day").SelectedItem = "Wednesday";
                ModalDriver.Find<CheckedListBox>(form, "Flags").SetItemChecked(0, true);
                Application.DoEvents();
                ModalDriver.Find<Button>(form, "ok").PerformClick();
            });

            // ShowDialog returns OK because the answer pressed ok after every value passed.
            var dialog = new ObjectEditorDialog { SelectedObject = person };
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());

            Assert.Equal("Edit Person", title);
            Assert.Equal("Save", okText);
            Assert.Equal("Name", focused);
            Assert.Equal("Carla", person.Name);
            Assert.Equal(41, person.Age);
            Assert.True(person.Active);
            Assert.Equal(Weekday.Wednesday, person.Day);
            Assert.Equal(Options.Alpha | Options.Beta, person.Flags);
        }

        [Fact]
        public void CancelLeavesTheObjectAsItWas()
        {
            var person = new Person();
            var noteEnabled = new System.Collections.Generic.List<bool>();
            ModalDriver.WhenShown("FormObjectEditor", form =>
            {
                ModalDriver.Find<TextBox>(form, "Name").Text = "Carla";
                noteEnabled.Add(ModalDriver.Find<TextBox>(form, "Note").Enabled);
                ModalDriver.Find<CheckBox>(form, "Active").Checked = true;
                noteEnabled.Add(ModalDriver.Find<TextBox>(form, "Note").Enabled);
                ModalDriver.Find<Button>(form, "cancel").PerformClick();
            });

            // Edit returns false on cancel, and none of the typed values reach the object.
            Assert.False(person.Edit());
            Assert.Equal("Ann", person.Name);
            Assert.False(person.Active);
            // The two readings show Note's enabled state re-evaluated when Active changes.
            Assert.Equal(new[] { false, true }, noteEnabled);
        }

        [Fact]
        public void CancelKeepsTheWindowOpenWhenTheFooterSaysSo()
        {
            // Footer is not public, so it is fetched by its full name and built with its
            // non-public constructor.
            Type footerType = typeof(ObjectEditorDialog).Assembly.GetType("Coefficient.Diamond.Footer");
            using (var form = new Form())
            {
                var footer = (Control)Activator.CreateInstance(footerType, true);
                // With CancelClosesWindow false, pressing cancel must leave the host form open.
                footerType.GetProperty("CancelClosesWindow").SetValue(footer, false);
                form.Controls.Add(footer);
                // The first answer clicks cancel and only then registers a second watcher. That
                // watcher finds the form still visible and ends it with Abort, so an Abort result
                // shows the cancel click did not close the form.
                ModalDriver.WhenShown("Form", shown =>
                {
                    ModalDriver.Find<Button>(shown, "cancel").PerformClick();
                    ModalDriver.WhenShown("Form", again => again.DialogResult = DialogResult.Abort);
                });

                Assert.Equal(DialogResult.Abort, form.ShowDialog());
            }
        }

        [Fact]
        public void TheFinalizerLeavesTheEditorControlsAlone()
        {
            System.Reflection.Assembly diamond = typeof(ObjectEditorDialog).Assembly;
            // The item and the grouping are internal types built by reflection. The label is put
            // on the item, the group box on the grouping, and the item into the grouping's Items
            // list.
            object item = Activator.CreateInstance(diamond.GetType("Coefficient.Diamond.ObjectEditorItem"), true);
            object grouping = Activator.CreateInstance(diamond.GetType("Coefficient.Diamond.ObjectEditorGrouping"), true);
            var label = new Label();
            var box = new GroupBox();
            item.GetType().GetField("LabelControl").SetValue(item, label);
            grouping.GetType().GetField("GroupBoxControl").SetValue(grouping, box);
            ((IList)grouping.GetType().GetField("Items").GetValue(grouping)).Add(item);

            // Dispose(false) is the path a finalizer takes, and it must not touch the controls.
            // The public Dispose afterwards disposes both the item's label and the group box.
            grouping.GetType().GetMethod("Dispose", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grouping, new object[] { false });
            Assert.False(label.IsDisposed);
            Assert.False(box.IsDisposed);

            ((IDisposable)grouping).Dispose();
            Assert.True(label.IsDisposed);
            Assert.True(box.IsDisposed);
        }

        [Fact]
        public void ARefusedValueKeepsTheDialogOpen()
        {
            var person = new Person();
            var messages = new System.Collections.Generic.List<string>();
            // Each message box is recorded by its text and closed, which lets the dialog's ok
            // handling continue.
            Action<Form> answerMessage = box => { messages.Add(ModalDriver.MessageText(box)); box.Close(); };
            ModalDriver.WhenShown("FormObjectEditor", form =>
            {
                var name = ModalDriver.Find<TextBox>(form, "Name");
                var ok = ModalDriver.Find<Button>(form, "ok");
                Assert.Equal(10, name.MaxLength);

                // One character is below the minimum of 2, so ok shows the length message and the
                // dialog stays open.
                name.Text = "A";
                ModalDriver.WhenShown("MessageBoxForm", answerMessage);
                ok.PerformClick();

                name.Text = "Ann";
                // Name now passes, so the refusal comes from NotBob, with Nick's old value "Annie"
                // in its text.
                ModalDriver.Find<TextBox>(form, "Nick").Text = "Bob";
                ModalDriver.WhenShown("MessageBoxForm", answerMessage);
                ok.PerformClick();

                // No message watcher is set here: "Bobby" passes, and ok closes the dialog with
                // OK.
                ModalDriver.Find<TextBox>(form, "Nick").Text = "Bobby";
                ok.PerformClick();
            });

            Assert.Equal(DialogResult.OK, new ObjectEditorDialog { SelectedObject = person }.ShowDialog());
            Assert.Equal(new[] { "The field 'Full name' must be between 2 and 10 characters in length.", "Bob was Annie before and may not be used." }, messages);
            Assert.Equal("Bobby", person.Nick);
        }

        [Fact]
        public void EditorsFollowTheMemberAttributes()
        {
            // The control is used on its own, without the dialog, and is given a width for its
            // layout.
            using (var editor = new ObjectEditorControl { Width = 300 })
            {
                var changes = new System.Collections.Generic.List<ObjectEditorControlFieldChangedEventArgs>();
                editor.FieldChanged += (sender, e) => changes.Add(e);
                var person = new Person();
                editor.SelectedObject = person;

                Assert.Empty(editor.Controls.Find("Hidden", true));
                Assert.Empty(editor.Controls.Find("ReadOnly", true));
                Assert.Equal("Full &name", ModalDriver.Find<Label>(editor, "NameLabel").Text);
                Assert.Equal("Is active", ModalDriver.Find<CheckBox>(editor, "Active").Text);
                Assert.Equal(100, ModalDriver.Find<NumericUpDown>(editor, "Age").Maximum);
                Assert.True(ModalDriver.Find<TextBox>(editor, "Secret").UseSystemPasswordChar);
                Assert.False(ModalDriver.Find<TextBox>(editor, "Locked").Enabled);

                Label information = ModalDriver.Find<Label>(editor, "NickInformation");
                Assert.Equal(Color.Gray, information.ForeColor);
                Assert.True(information.Font.Italic);
                // The information label sits at or below the bottom of the Nick label and at or
                // above the top of its text box.
                Assert.InRange(information.Top, ModalDriver.Find<Label>(editor, "NickLabel").Bottom, ModalDriver.Find<TextBox>(editor, "Nick").Top);

                // Members are laid out by SortOrder, and the "More" category in its group box below.
                var tops = new[] { "Name", "Age", "Active", "Day", "Nick" }.Select(name => ModalDriver.Find<Control>(editor, name).Top).ToArray();
                // Comparing the tops with their sorted copy checks that they already rise in
                // SortOrder sequence.
                Assert.Equal(tops.OrderBy(top => top), tops);
                // Exactly one group box sits directly in the editor, and it holds the More
                // members.
                GroupBox more = editor.Controls.OfType<GroupBox>().Single();
                Assert.Equal("More", more.Text);
                Assert.Same(more, ModalDriver.Find<Control>(editor, "Secret").Parent);

                ModalDriver.Find<TextBox>(editor, "Name").Text = "Dora";
                // Typing raises one FieldChanged with the old and new values but leaves the object
                // unchanged.
                Assert.Equal("Ann", person.Name);
                Assert.Equal("Ann", changes.Single().OldValue);
                Assert.Equal("Dora", changes.Single().NewValue);
                Assert.Same(person, changes.Single().SelectedObject);

                // A null result means every field passed validation. ApplyValues then writes the
                // pending value to the object.
                Assert.Null(editor.ValidateValues(out Control refused));
                editor.ApplyValues();
                Assert.Equal("Dora", person.Name);
            }
        }
    }
}
