/*
 * Test helpers that prepare TrayScript's data folder, reach private fields and methods by
 * reflection, and drive the real program. WriteScripts sets up Scripts.xml before Run. Run then
 * polls for the Startup form on a timer, runs the body once, and clicks Exit so that Main returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Coefficient.Jade;
using TrayScript;

namespace TrayScript.Tests.TrayScript
{
    /// <summary>
    /// Runs TrayScript's own Main in the test process and hands the started program to a test body;
    /// the body runs once the tray's hidden Startup form has loaded, and Exit then ends Main.
    /// </summary>
    public static class TrayProgram
    {
        /// <summary>
        /// Covers static and instance, public and non-public members, so Field and Call can reach
        /// private designer fields and event handlers.
        /// </summary>
        public const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static string Folder
        {
            // Scripts.xml and the saved window-position files live here, and tests read them back
            // after Run.
            get { return Paths.EnsureAppDataPath("TrayScript"); }
        }

        /// <summary>
        /// Writes the Scripts.xml that Main loads; null removes it.
        /// </summary>
        public static void WriteScripts(ScriptsFile scripts)
        {
            string path = Path.Combine(Folder, "Scripts.xml");
            // Deleting first means a null argument leaves no file behind. File.Delete does not
            // throw when the file is absent.
            File.Delete(path);
            if (scripts != null)
                scripts.Save(path);
        }

        public static T Field<T>(object owner, string name)
        {
            // Passing a Type reads a static field: the field is looked up on that type and null is
            // used as the target.
            Type type = owner as Type ?? owner.GetType();
            return (T)type.GetField(name, Members).GetValue(owner is Type ? null : owner);
        }

        public static object Call(object owner, string method, params object[] arguments)
        {
            return owner.GetType().GetMethod(method, Members).Invoke(owner, arguments);
        }

        public static ToolStripMenuItem MenuItem(Startup startup, string name)
        {
            return Field<ToolStripMenuItem>(startup, name);
        }

        public static void Run(Action<Startup> body)
        {
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Startup startup = Forms.StartupForm;
                // Ticks that come before the Startup form exists or has been created are skipped,
                // and the timer keeps polling every 50 ms.
                if (startup == null || !startup.Created)
                    return;
                // Stopping before the body runs keeps later ticks from running it again while it
                // pumps messages.
                timer.Stop();
                try
                {
                    body(startup);
                }
                catch (Exception error)
                {
                    // The failure is kept rather than thrown so that Exit is still clicked below
                    // and Main can return.
                    failure = error;
                }
                MenuItem(startup, "exitToolStripMenuItem").PerformClick();
            };
            timer.Start();

            // Main runs on this thread and blocks until Exit ends it. The timer's ticks arrive
            // through Main's message loop.
            typeof(Forms).Assembly.GetType("TrayScript.Program").GetMethod("Main", Members).Invoke(null, null);
            timer.Dispose();
            // The body's exception becomes the inner exception, so its own stack trace is kept.
            if (failure != null)
                throw new TargetInvocationException(failure);
        }
    }
}
