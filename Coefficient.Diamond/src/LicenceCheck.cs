/*
 * Ends the process unless an assembly in the current application domain has a manifest module name
 * in the fixed list; otherwise it shows a message box and the process exits with code 1.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Coefficient.Diamond
{
    internal static class LicenceCheck
    {
        private static List<string> ValidApps = new List<string>
        {
            "Coefficient.Diamond.TestProject.exe",
            "PixelArtWhiteboard.exe",
            "TrayTimers.exe",
            "iCalShiftGenerator.exe"
        };

        internal static void Check()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            
            var assemblies = currentDomain.GetAssemblies();

            foreach (var item in assemblies)
            {
                // Matches the module file name, extension included, case-sensitively; the first
                // match ends the check.
                if (ValidApps.Contains(item.ManifestModule.Name))
                {
                    //A licensed application is loaded.
                    return;
                }
            }

            MessageBox.Show("You are not licensed to use this assembly, please see purchasing/licensing options at http://www.vendor.example/", "Invalid Licence", 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);

            Environment.Exit(1);

        }
    }
}
