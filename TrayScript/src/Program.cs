/*
 * Program entry point. It sets up WinForms rendering and the application's about and update
 * details, then loads the saved scripts file. Next it creates the startup form and runs the
 * message loop on it. The scripts file is loaded before the form exists, so Program.ScriptsFile is
 * ready when the form is built.
 */
using Coefficient.Jade;
using NullCity.Support;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace TrayScript
{
    internal static class Program
    {
        #region Properties

        /// <summary>
        /// Read-only outside this class; assigned once in Main.
        /// </summary>
        public static ScriptsFile ScriptsFile
        {
            get { return memberScriptsFile; }
        }
        static ScriptsFile memberScriptsFile;

        public static Icon ApplicationIcon
        {
            get
            {
                // applicationIcon is never assigned, so each call reads the
                // embedded icon again.
                if (applicationIcon != null)
                    return applicationIcon;

                return typeof(Program).Assembly.GetEmbeddedIcon("TrayScript.MainIcon.ico");
            }
        }
        static Icon applicationIcon;

        #endregion

        #region Main Method

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes before the form is built.
            Application.SetCompatibleTextRenderingDefault(false);

            NullCityApplication.ApplicationWebAddressAbsolute = "http://www.apps.example/Posts/Show/TrayScript";
            NullCityApplication.ReleaseDate = new DateTime(2011, 6, 8);
            NullCityApplication.SiteUpdateIdentifier = "TrayScript";
            NullCityApplication.AboutIcon = Properties.Resources.AboutIcon;
            NullCityApplication.AboutRTFAssembly = typeof(Program).Assembly;
            NullCityApplication.AboutRTFNamespace = "TrayScript.AboutInformation.rtf";

            memberScriptsFile = ScriptsFile.Load();

            // Stored in Forms so Forms.StartupForm returns it; CategoryListEditor reads that
            // form's category image list, so editors only work after this line.
            Forms.memberStartupForm = new Startup();

            Application.Run(Forms.StartupForm);
        }

        #endregion
    }
}
