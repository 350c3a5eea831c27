// Stands in for the maker's support library NullCity.Support (not in the repo): the about dialog
// and the check for updates, with only the members that TrayScript uses.
using System;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace NullCity.Support
{
    public static class NullCityApplication
    {
        /// <summary>
        /// The appSettings key of the program's config file that holds the update server's address.
        /// </summary>
        public const string UpdateServerSetting = "UpdateServer";

        public static string ApplicationWebAddressAbsolute { get; set; }
        public static DateTime ReleaseDate { get; set; }
        public static string SiteUpdateIdentifier { get; set; }
        public static Image AboutIcon { get; set; }
        public static Assembly AboutRTFAssembly { get; set; }
        public static string AboutRTFNamespace { get; set; }

        internal static AssemblyName Program
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName(); }
        }

        public static void ShowAboutDialog()
        {
            using (var about = new AboutDialog())
            {
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Asks the update server for the newest release date of SiteUpdateIdentifier and tells the
        /// user whether it is newer than ReleaseDate. A silent check tells only of a newer release.
        /// </summary>
        public static void CheckForUpdates(bool silent)
        {
            DateTime newest;
            try
            {
                using (var client = new WebClient())
                {
                    string server = ConfigurationManager.AppSettings[UpdateServerSetting];
                    string answer = client.DownloadString(new Uri(new Uri(server), SiteUpdateIdentifier));
                    newest = DateTime.ParseExact(answer.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
            }
            catch (Exception error)
            {
                if (!silent)
                {
                    MessageBox.Show("The check for updates failed: " + error.Message, Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            if (newest > ReleaseDate)
            {
                MessageBox.Show("A newer version of " + Program.Name + " was released on " + newest.ToString("d MMMM yyyy", CultureInfo.InvariantCulture)
                    + ". You can download it from " + ApplicationWebAddressAbsolute, Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!silent)
            {
                MessageBox.Show("You have the newest version of " + Program.Name + ".", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
