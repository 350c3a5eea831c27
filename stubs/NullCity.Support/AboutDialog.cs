// Stands in for the maker's support library NullCity.Support (not in the repo): the about window.
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace NullCity.Support
{
    /// <summary>
    /// Shows the program's icon, name, version, release date, web address and the embedded RTF text.
    /// </summary>
    internal class AboutDialog : Form
    {
        public AboutDialog()
        {
            Text = "About " + NullCityApplication.Program.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(460, 340);

            var icon = new PictureBox { Name = "icon", Image = NullCityApplication.AboutIcon, Bounds = new Rectangle(12, 12, 48, 48), SizeMode = PictureBoxSizeMode.Zoom };
            var title = new Label { Name = "title", Bounds = new Rectangle(72, 12, 376, 20), Font = new Font(Font, FontStyle.Bold),
                Text = NullCityApplication.Program.Name + " " + NullCityApplication.Program.Version };
            var released = new Label { Name = "released", Bounds = new Rectangle(72, 34, 376, 18),
                Text = "Released " + NullCityApplication.ReleaseDate.ToString("d MMMM yyyy", CultureInfo.InvariantCulture) };
            var address = new LinkLabel { Name = "address", Bounds = new Rectangle(72, 54, 376, 18), Text = NullCityApplication.ApplicationWebAddressAbsolute };
            var information = new RichTextBox { Name = "information", Bounds = new Rectangle(12, 80, 436, 212), ReadOnly = true };
            using (Stream rtf = NullCityApplication.AboutRTFAssembly.GetManifestResourceStream(NullCityApplication.AboutRTFNamespace))
            using (var reader = new StreamReader(rtf))
            {
                information.Rtf = reader.ReadToEnd();
            }
            var ok = new Button { Name = "ok", Text = "OK", Bounds = new Rectangle(373, 304, 75, 24), DialogResult = DialogResult.OK };

            Controls.AddRange(new Control[] { icon, title, released, address, information, ok });
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
