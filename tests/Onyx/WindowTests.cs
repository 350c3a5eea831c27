/*
 * Checks Onyx window helpers that depend on real form lifetimes, threads and painting. The
 * persistence test opens two forms built by PersistedForm with the same name and settings file, so
 * the bounds saved when the first closes are applied when the second is shown. The busy dialog
 * test records which thread runs the work and reads the dialog through Invoke. The header test
 * reads a private animation field by reflection while pumping messages. The remaining tests show
 * small forms, drive clicks and focus, and render a GradientPanel into a bitmap to check pixel
 * colours.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Coefficient.Onyx;
using Xunit;

namespace TrayScript.Tests.Onyx
{
    public class WindowTests
    {
        /// <summary>
        /// Each call gives the form the same name and the persister the same folder and file name,
        /// so the second form reads what the first saved. The start bounds of (10, 10, 200, 150)
        /// differ from the bounds set later, so a restore can be told apart from the defaults.
        /// </summary>
        private static Form PersistedForm(out FormPersist persist)
        {
            var form = new Form { Name = "PersistedForm", StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(10, 10, 200, 150) };
            persist = new FormPersist { ProductFolder = "TrayTestsOnyx", SaveFileName = "PersistedForm.xml", AutoLoadSaveApplicationSettings = true, AttachedForm = form };
            return form;
        }

        [Fact]
        public void FormPersistSavesAndRestoresTheBounds()
        {
            // The settings file lives in the application data folder, under ProductFolder and
            // named by SaveFileName. Deleting it first means the first form starts with no saved
            // state.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TrayTestsOnyx", "PersistedForm.xml");
            File.Delete(file);

            using (Form first = PersistedForm(out FormPersist persist))
            {
                first.Show();
                Application.DoEvents();
                // The bounds change after the form is shown, and closing the form writes the file
                // checked next.
                first.SetBounds(120, 130, 320, 240);
                Application.DoEvents();
                first.Close();
            }
            Assert.True(File.Exists(file));

            using (Form second = PersistedForm(out FormPersist persist))
            {
                second.Show();
                Application.DoEvents();
                // Showing the second form restores the size and location the first form closed
                // with.
                Assert.Equal(new Size(320, 240), second.Size);
                Assert.Equal(new Point(120, 130), second.Location);
                second.Close();
            }

            var settings = new FormPersistSettings { Name = "Other" };
            // A settings object holding only a name counts as empty.
            Assert.True(settings.IsEmpty);
            // SnapToScreen is expected to move (1200, -20, 300, 100) to x 980 and y 0 with its
            // size kept. The result ends at x 1280 and no longer starts above 0.
            Assert.Equal(new Rectangle(1280 - 300, 0, 300, 100), settings.SnapToScreen(new Rectangle(1200, -20, 300, 100)));
        }

        [Fact]
        public void BusyDialogRunsTheWorkOnAnotherThreadAndShowsItsStatus()
        {
            int uiThread = Thread.CurrentThread.ManagedThreadId, workThread = uiThread;
            string status = null, title = null;
            // Show returns only after the callback has finished, so the values captured inside it
            // can be asserted afterwards.
            BusyDialog.Show("Tray", "Saving", setStatus =>
            {
                workThread = Thread.CurrentThread.ManagedThreadId;
                setStatus("Half way");
                Form busy = Application.OpenForms.Cast<Form>().Single(form => form.Name == "FormBusy");
                // The callback runs off the UI thread, so the dialog's controls are read through
                // Invoke. By then the status set just above must already show.
                busy.Invoke(new MethodInvoker(() =>
                {
                    status = busy.Controls.Find("status", true).Single().Text;
                    title = busy.Text;
                }));
            });

            Assert.NotEqual(uiThread, workThread);
            Assert.Equal("Half way", status);
            Assert.Equal("Tray", title);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.Name == "FormBusy");

            // A failing callback closes the dialog and its exception reaches the caller.
            Assert.Throws<InvalidOperationException>(() => BusyDialog.Show("Tray", "Saving", setStatus => { throw new InvalidOperationException(); }));
            // After a failure as well, no FormBusy window remains open.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.Name == "FormBusy");
        }

        [Fact]
        public void HeaderShowsAMovingBusyBarWhileBusy()
        {
            using (var form = new Form { Width = 400 })
            {
                var header = new Header { Title = "Work", Description = "Idle", DescriptionBusy = "Working" };
                form.Controls.Add(header);
                ModalDriver.Shown(form);
                Control bar = header.Controls.Find("busy", true).Single();
                Label description = (Label)header.Controls.Find("description", true).Single();
                Assert.False(bar.Visible);
                Assert.Equal(66, header.Height);

                header.IsBusy = true;
                Assert.True(bar.Visible);
                Assert.Equal("Working", description.Text);
                // The bar's private position field shows whether it animates. It only advances
                // while messages are pumped, so the loop calls DoEvents for up to five seconds
                // until the field moves off zero.
                FieldInfo position = bar.GetType().GetField("position", BindingFlags.NonPublic | BindingFlags.Instance);
                var until = DateTime.Now.AddSeconds(5);
                while ((float)position.GetValue(bar) == 0 && DateTime.Now < until)
                    Application.DoEvents();
                Assert.True((float)position.GetValue(bar) > 0);

                // Leaving the busy state hides the bar and puts Description back in place of
                // DescriptionBusy.
                header.IsBusy = false;
                Assert.False(bar.Visible);
                Assert.Equal("Idle", description.Text);
            }
        }

        [Fact]
        public void PanelsKeepTheirScrollPositionAndExpanderTogglesItsControl()
        {
            using (var form = new Form { Size = new Size(300, 300) })
            {
                var panel = new PanelEx { AutoScroll = true, Dock = DockStyle.Fill };
                // The far box lies well below the 300-pixel form, so focusing it would scroll an
                // ordinary AutoScroll panel. PanelEx is expected to keep the vertical scroll
                // position at 0.
                var far = new TextBox { Top = 1000 };
                var near = new TextBox { Top = 0 };
                panel.Controls.Add(near);
                panel.Controls.Add(far);
                var content = new Panel();
                // The expander controls the visibility of content. Clicking its title text hides
                // the content and swaps the down arrow for the up arrow.
                var expander = new ExpanderBar { Title = "More", Control = content, Dock = DockStyle.Top };
                form.Controls.Add(panel);
                form.Controls.Add(expander);
                form.Controls.Add(content);
                ModalDriver.Shown(form);

                far.Focus();
                Application.DoEvents();
                Assert.Equal(0, panel.AutoScrollPosition.Y);

                Assert.True(expander.imageDown.Visible);
                ModalDriver.Raise(expander.text, "OnClick", EventArgs.Empty);
                Assert.False(content.Visible);
                Assert.True(expander.imageUp.Visible);
                form.Close();
            }
        }

        [Fact]
        public void GradientPanelPlacesItsImageByStyle()
        {
            using (var image = new Bitmap(10, 10))
            using (var panel = new GradientPanel { Size = new Size(100, 50), StartColor = Color.White, EndColor = Color.White, BorderStyle = BorderedPanel.BorderedPanelBorderStyle.None })
            {
                using (Graphics graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.Red);
                panel.BackgroundImage = image;

                // Both gradient colours are white and there is no border, so only the image is
                // red. For PositionBottomRight, a 10-pixel image ending 6 pixels in from the
                // 100-by-50 edges starts at (84, 34), and the sample (89, 39) is 5 pixels inside
                // it. For PositionTopLeft the image starts at (6, 6) and the sample is (11, 11).
                // The centre (50, 25) stays white in both cases.
                foreach (var placed in new[] { Tuple.Create(GradientPanel.ImageStyle.PositionBottomRight, new Point(100 - 10 - 6 + 5, 50 - 10 - 6 + 5)), Tuple.Create(GradientPanel.ImageStyle.PositionTopLeft, new Point(6 + 5, 6 + 5)) })
                {
                    panel.BackgroundImageStyle = placed.Item1;
                    using (var shot = new Bitmap(100, 50))
                    {
                        panel.DrawToBitmap(shot, new Rectangle(0, 0, 100, 50));
                        Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(placed.Item2.X, placed.Item2.Y).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), shot.GetPixel(50, 25).ToArgb());
                    }
                }
            }

            // Note is shown in the bar's child control named note, and Title reads back as it was
            // set.
            using (var bar = new InformationSideBar { Title = "Hint", Note = "Read me" })
            {
                Assert.Equal("Read me", bar.Controls.Find("note", true).Single().Text);
                Assert.Equal("Hint", bar.Title);
            }
        }
    }
}
