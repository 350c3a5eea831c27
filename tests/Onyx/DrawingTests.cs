/*
 * Exercises the Onyx drawing pieces: surfaces that hold lightweight controls, hit-test and forward
 * mouse input to them, and render them onto a Graphics. It also covers the control kinds that draw
 * rectangles, text, gradients and lines, bitmap helper extension methods, a clamped slider, a
 * property grid's selection and a few shown controls. Rendering tests draw into a new transparent
 * bitmap and read back single pixels, so an alpha of 0 means nothing was drawn there.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Coefficient.Onyx;
using Xunit;

namespace TrayScript.Tests.Onyx
{
    /// <summary>
    /// A plain object used as the property grid's selection.
    /// </summary>
    public class Sample
    {
        public string Name { get; set; } = "sample";
    }

    public class DrawingTests
    {
        [Fact]
        public void SurfacesHitTestAndRenderTheirControls()
        {
            using (var surface = new XSurface { Size = new Size(100, 100) })
            using (var bitmap = new Bitmap(100, 100))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var back = new XRectangleControl(new Rectangle(0, 0, 60, 60)) { ForeColor = Color.Red, BackColor = Color.Red };
                var front = new XRectangleControl(new Rectangle(40, 40, 40, 40)) { ForeColor = Color.Blue, BackColor = Color.Blue };
                // glass covers the whole surface but is click-through and unfilled, so it takes no
                // hits and hides nothing.
                var glass = new XRectangleControl(new Rectangle(0, 0, 100, 100)) { ClickThrough = true, Filled = false };
                surface.XControls.Add(back);
                surface.XControls.Add(front);
                surface.XControls.Add(glass);

                // (10,10) lies in back and glass only. (50,50) lies in both back and front, and
                // front, added later, wins. (90,10) lies only in glass, which is skipped, so
                // nothing is hit.
                Assert.Same(back, surface.GetXControlAtPoint(new Point(10, 10)));
                Assert.Same(front, surface.GetXControlAtPoint(new Point(50, 50)));
                Assert.Null(surface.GetXControlAtPoint(new Point(90, 10)));

                // Clicks, double clicks and the wheel reach the enabled control under the pointer.
                var events = new System.Collections.Generic.List<string>();
                // Event coordinates are relative to the control: a surface click at (50,50)
                // reaches front, whose rectangle starts at (40,40), as (10,10).
                front.MouseClick += (sender, e) => events.Add("click " + e.X + "," + e.Y);
                front.MouseDoubleClick += (sender, e) => events.Add("double " + e.X + "," + e.Y);
                back.MouseWheel += (sender, e) => events.Add("wheel " + e.Delta);
                ModalDriver.Raise(surface, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0));
                // The double click at (45,45) arrives in front as (5,5), and the wheel at (10,10)
                // reaches back with its delta of 120.
                ModalDriver.Raise(surface, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 45, 45, 0));
                ModalDriver.Raise(surface, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
                front.Enabled = false;
                // With front disabled, the same click adds no entry to the list.
                ModalDriver.Raise(surface, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0));
                Assert.Equal(new[] { "click 10,10", "double 5,5", "wheel 120" }, events);

                surface.RenderSection(graphics, new Rectangle(0, 0, 100, 100));
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(50, 50).ToArgb());
                // (90,10) is covered only by the unfilled glass, so the pixel stays transparent.
                Assert.Equal(0, bitmap.GetPixel(90, 10).A);
            }

            using (var surface = new QRenderSurface())
            using (var bitmap = new Bitmap(50, 50))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The control spans (10,10) to (30,30), so (20,20) is inside and painted green,
                // while (5,5) is outside and stays transparent.
                var gradient = new QRenderControl { Location = new Point(10, 10), Size = new Size(20, 20), BackColor = Color.Green, ForeColor = Color.Green };
                surface.QRenderControls.Add(gradient);
                surface.RenderSection(graphics, new Rectangle(0, 0, 50, 50));
                Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
                Assert.Equal(0, bitmap.GetPixel(5, 5).A);
            }
        }

        [Fact]
        public void ControlsDrawWhereTheirSettingsSay()
        {
            using (var surface = new XSurface { Size = new Size(100, 100) })
            using (var bitmap = new Bitmap(100, 100))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                surface.XControls.Add(new XRectangleControl(new Rectangle(0, 0, 50, 50)) { Filled = false, ForeColor = Color.Red });
                surface.XControls.Add(new XTextControl { Rectangle = new Rectangle(50, 0, 50, 50), Text = "W", HorizontalAlign = StringAlignment.Far, VerticalAlign = StringAlignment.Near, ForeColor = Color.Blue });
                surface.XControls.Add(new XGradientControl { Rectangle = new Rectangle(0, 50, 50, 50), BackColor = Color.Green });
                var line = new XLineControl(new Point(60, 60), new Point(90, 90));
                // The line's rectangle is the box between its ends grown by 2 on every side: 60 -
                // 2 = 58 for X and Y, and 30 + 4 = 34 for each size.
                Assert.Equal(new Rectangle(58, 58, 34, 34), line.Rectangle);

                surface.RenderSection(graphics, new Rectangle(0, 0, 100, 100));
                // The outline's right and bottom edges lie inside the control.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(49, 25).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(25, 49).ToArgb());
                // Far horizontally and near vertically puts the text at the top right.
                var text = Enumerable.Range(50, 50).SelectMany(x => Enumerable.Range(0, 50).Select(y => new Point(x, y))).Where(p => bitmap.GetPixel(p.X, p.Y).A > 0).ToList();
                // The list just built holds every drawn pixel in the text control's area, x 50 to
                // 99 and y 0 to 49, and must not be empty.
                Assert.NotEmpty(text);
                // Every such pixel falls in the top-right quarter of that area, with x from 75 and
                // y below 25.
                Assert.All(text, p => Assert.True(p.X >= 75 && p.Y < 25));
                // (25,75) lies inside the gradient control, which spans (0,50) to (50,100).
                Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(25, 75).ToArgb());
            }

            using (var surface = new QRenderSurface())
            using (var bitmap = new Bitmap(50, 50))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // With only a BackColor set, the gradient control paints its middle, (20,20), in
                // that colour.
                surface.QRenderControls.Add(new GradientQRenderControl { Location = new Point(10, 10), Size = new Size(20, 20), BackColor = Color.Green });
                surface.RenderSection(graphics, new Rectangle(0, 0, 50, 50));
                Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
            }
        }

        [Fact]
        public void GraphicsHelperFindsEdgesAndReplacesColours()
        {
            using (var bitmap = new Bitmap(20, 20))
            {
                bitmap.SetPixel(3, 4, Color.White);
                bitmap.SetPixel(12, 15, Color.White);
                // The rectangle spans the two white pixels from (3,4) to (12,15), giving width 12
                // - 3 = 9 and height 15 - 4 = 11.
                Assert.Equal(new Rectangle(3, 4, 9, 11), bitmap.EdgeDetect());
                // The bounding size equals the far white pixel's coordinates, 12 by 15.
                Assert.Equal(new Size(12, 15), bitmap.CalculateBitmapBoundingSize());

                // White pixels are replaced with blue, and the one at (3,4) is checked.
                bitmap.ReplaceColor(Color.White, Color.Blue);
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(3, 4).ToArgb());

                // The extracted image takes the rectangle's size, 5 by 6.
                using (Image part = bitmap.ExtractImage(new Rectangle(2, 3, 5, 6)))
                    Assert.Equal(new Size(5, 6), part.Size);
                using (Image half = bitmap.ResizeImage(10, 10))
                    Assert.Equal(new Size(10, 10), half.Size);
            }
        }

        [Fact]
        public void TrackSliderKeepsItsValueInRange()
        {
            using (var slider = new TrackSlider { Minimum = 0, Maximum = 10 })
            {
                int changes = 0;
                slider.ValueChanged += (sender, e) => changes++;
                // 15 is above Maximum, so Value is clamped to 10.
                slider.Value = 15;
                Assert.Equal(10, slider.Value);
                // Raising Minimum past Maximum lifts Maximum to 12 and pulls Value up with it. The
                // two ValueChanged events are the move to 10 and the move to 12.
                slider.Minimum = 12;
                Assert.Equal(12, slider.Maximum);
                Assert.Equal(12, slider.Value);
                Assert.Equal(2, changes);
            }

        }

        [Fact]
        public void PropertyGridExKeepsTheUnwrappedSelection()
        {
            var grid = new PropertyGridEx();
            var sample = new Sample();
            // The sample is selected while the grid is read-only. Both unwrapped properties return
            // the sample itself, and UnwrappedSelectedObject still does after read-only is turned
            // off.
            grid.IsReadOnly = true;
            grid.SelectedObjects = new object[] { sample };
            Assert.Same(sample, grid.UnwrappedSelectedObject);
            Assert.Equal(new object[] { sample }, grid.SelectedObjectsUnwrapped);
            grid.IsReadOnly = false;
            Assert.Same(sample, grid.UnwrappedSelectedObject);

        }

        [Fact]
        public void ButtonsMagnifierAndFloatingBoxShow()
        {
            using (var form = new Form())
            {
                var button = new ImageButton { ImageNormal = new Bitmap(8, 8), Title = "Go" };
                var magnifier = new SimpleScreenMagnifierControl { ZoomFactor = 2, ScreenHotSpot = new Point(100, 100), Size = new Size(40, 40) };
                form.Controls.Add(button);
                form.Controls.Add(magnifier);
                // The form is shown and both controls are repainted, so their drawing code runs
                // before the properties are read back.
                ModalDriver.Shown(form);
                button.Refresh();
                magnifier.Refresh();
                Assert.Equal("Go", button.Title);
                Assert.Equal(2f, magnifier.ZoomFactor);

                var content = new Label { Size = new Size(120, 40), Text = "floating" };
                // The box is opened at a point beyond the asserted bounds and is expected to be
                // moved so that its right and bottom edges stay within 1280 by 1024.
                FloatingBox.Open(content, new Point(2000, 2000));
                Application.DoEvents();
                // FindForm returns the box's own window, which now hosts the label.
                Form box = content.FindForm();
                Assert.True(box.Visible);
                Assert.True(box.Right <= 1280 && box.Bottom <= 1024);
                // Closing the box ends this Mono with a segmentation fault, so it is hidden instead.
                box.Hide();
                form.Close();
            }
        }
    }
}
