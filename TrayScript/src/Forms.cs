/*
 * Keeps one shared instance each of the configuration and tokens windows and routes the help,
 * about and update-check actions. Each Show method reuses its window while that window is still
 * open and not disposed, and otherwise builds a new one. The handler attached on close disposes
 * the window and clears its field, so the next call starts fresh.
 */
using System;
using System.IO;
using System.Windows.Forms;

using NullCity.Support;

namespace TrayScript
{
    public static class Forms
    {
        /// <summary>
        /// Read through StartupForm; nothing in these methods assigns it.
        /// </summary>
        internal static Startup memberStartupForm;
        public static Startup StartupForm
        {
            get { return memberStartupForm; }
        }

        private static FormConfigure configuration;
        public static void ShowConfigurationForm()
        {
            // A window that is still open is shown, raised and focused again instead of opening a
            // second copy.
            if (configuration != null && !configuration.IsDisposed)
            {
                configuration.Show();
                configuration.BringToFront();
                configuration.Activate();
                return;
            }

            configuration = new FormConfigure();
            configuration.Show();
            // The handler clears the shared field, so once the window is closed the next call
            // takes the creation path again.
            configuration.FormClosed += (object sender, FormClosedEventArgs e) =>
            {
                configuration.Dispose();
                configuration = null;
            };
        }

        private static FormTokens tokens;
        public static void ShowTokensForm()
        {
            if (tokens != null && !tokens.IsDisposed)
            {
                tokens.Show();
                tokens.BringToFront();
                tokens.Activate();
                return;
            }

            tokens = new FormTokens();
            tokens.Show();
            tokens.FormClosed += (object sender, FormClosedEventArgs e) =>
            {
                tokens.Dispose();
                tokens = null;
            };
        }

        public static void ShowHelp()
        {
            // The help page is found relative to the application's startup folder, not the current
            // directory.
            string helpPath = Path.Combine(Application.StartupPath, "Help\\Index.htm");
            System.Diagnostics.Process.Start(helpPath);
        }

        public static void ShowAbout()
        {
            NullCityApplication.ShowAboutDialog();
        }

        public static void CheckForUpdate()
        {
            NullCityApplication.CheckForUpdates(false);
        }
    }
}
