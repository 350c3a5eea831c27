/*
 * Static helpers for a Windows Forms program. They divide a span of clicks into evenly spaced
 * parts, open URLs, files and mailto links through the shell, and look for another running process
 * by its main module's trademark string and bring its window forward. They also dispose and null
 * drawing and control resources, read an event handler by reflection, swap values, run delegates
 * while catching exceptions, and run an action once after a delay. The helpers keep no shared
 * state: the delayed action travels in the timer's Tag until timer_Tick reads it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;



namespace Coefficient.Jade
{
	public static class Miscellaneous
	{
        [DllImport("user32.dll")]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);

        /// <summary>
        /// Splits a stretch of clicks into count parts with spacing clicks between them, and
        /// returns each part's start and length. Example: stretch 20, spacing 2, count 3 gives
        /// clicksLeft 16, duration 5 and remainder 1, so the starts are 0, 7, 15 and the lengths
        /// are 5, 6, 5, which ends exactly at 20.
        /// </summary>
        public static SplitDurationData SplitDuration(int stretch, int spacing, int count)
        {
            SplitDurationData result = new SplitDurationData();

            result.Duration = new int[count];
            result.Positions = new int[count];

            // Counts the gaps between parts, one fewer than count, so the inclusive loop below
            // runs count times.
            float clicksTaken = count - 1;
            float clicksLeft = stretch - clicksTaken * spacing;
            int remainder = (int)clicksLeft % count;
            // Whole clicks per part; the remainder spreads the clicks left over, one to a part.
            float duration = (int)clicksLeft / count;
            float position = 0;
            float valDur = duration;

            for (int c = 0; c <= clicksTaken; c++)
            {
                result.Duration[c] = (int)valDur;
                result.Positions[c] = (int)position;
                position += valDur + spacing;

                // valDur is set here for the next part, so the first part always gets the base
                // length and the extra clicks go to parts 1 through remainder.
                if (remainder > 0)
                {
                    valDur = duration + 1;
                    remainder--;
                }
                else
                {
                    valDur = duration;
                }
            }

            return result;
        }

        /// <summary>
        /// SplitDuration fills both arrays with count entries in part order: Positions holds each
        /// part's starting click and Duration its length.
        /// </summary>
        public class SplitDurationData
        {
            public int[] Positions;
            public int[] Duration;
            public SplitDurationData() { }
        }

		#region File Handling
		/// <summary>
        /// Goto Website
        /// </summary>
        public static void GotoWebsite(string website)
        {
            Miscellaneous.ShellExecute(website);
        }

        /// <summary>
        /// With shell execute on, the path can be a URL, a document or a program, and the shell
        /// chooses what opens it. Arguments are set only when Available accepts them. The method
        /// does not wait for the started process.
        /// </summary>
        public static void ShellExecute(string path, string args = null)
        {
            Process process = new Process();
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = path;
            if (args.Available())
                process.StartInfo.Arguments = args;
            process.Start();
        }

        public static void MailTo(string to)
        {
            // Only the recipient follows the scheme, and it is not escaped.
            GotoWebsite(Uri.UriSchemeMailto + ":" + to);
        }

        public static void MailTo(string to, string subject, string body)
        {
            Miscellaneous.MailTo(to, null, null, subject, body, null);
        }

        /// <summary>
        /// Builds a mailto link from the recipient and whichever fields are present, always in the
        /// order subject, body, CC, BCC, attachment, joined by &amp;, then starts it. Example:
        /// recipient x with subject "Hi there" gives mailto:x?subject=Hi%20there.
        /// </summary>
        public static void MailTo(string to, string cc, string bcc, string subject, string body, string attachmentPath)
        {
            Process mailer = new Process();
            StringBuilder link = new StringBuilder();
            link.Append(Uri.UriSchemeMailto + ":");
            // The recipient keeps its @; the field values are escaped whole, & and ? included, so
            // each stays one value of the query text.
            link.Append(Uri.EscapeUriString(to));

            // The ? is added only when at least one field is present, so a bare recipient gives a
            // link with no trailing question mark.
            if (cc.Available() || bcc.Available() || subject.Available() || body.Available() || attachmentPath.Available())
            {
                link.Append("?");

                List<string> data = new List<string>();

                if (subject.Available())
                    data.Add("subject=" + Uri.EscapeDataString(subject));
                if (body.Available())
                    data.Add("body=" + Uri.EscapeDataString(body));
                if (cc.Available())
                    data.Add("CC=" + Uri.EscapeDataString(cc));
                if (bcc.Available())
                    data.Add("BCC=" + Uri.EscapeDataString(bcc));
                if (attachmentPath.Available())
                    data.Add("attachment=" + Uri.EscapeDataString(attachmentPath));

                link.Append(string.Join("&", data.ToArray()));
            }

            mailer.StartInfo = new ProcessStartInfo(link.ToString());
            mailer.Start();
        }
        #endregion

		#region Misc
		/// <summary>
		/// Scans the running processes for one whose first module has LegalTrademarks equal to
		/// uniqueIdentifier and a main window. On the first match it activates that window and
		/// returns true; otherwise it returns false.
		/// </summary>
		public static bool SingleInstanceViaTrademarksEntry(string uniqueIdentifier)
        {
            Process currentProcess = Process.GetCurrentProcess();

            foreach (Process p in Process.GetProcesses())
            {
                // Reading another process's modules can throw, for example when access is denied
                // or the process has exited; such processes are skipped by the catch below.
                try
                {
                    // Process match - check for the identifier inside the main module's trademarks version property.
                    if (p != currentProcess && p.Modules.Count > 0 && p.Modules[0].FileVersionInfo.LegalTrademarks == uniqueIdentifier)
                    {
                        IntPtr mainWindowHandle = p.MainWindowHandle;

                        // A matching process with no main window is passed over, and the scan goes
                        // on.
                        if (mainWindowHandle != IntPtr.Zero)
                        {
                            // Activate the running application
                            Miscellaneous.SetActiveWindow(mainWindowHandle);

                            // Success
                            return true;
                        }
                    }
                }
                catch (Exception)
                { /* Ignore - Failure */ }
            }

            // Failure
            return false;
        }

        #region CleanDispose
        /// <summary>
        /// Each overload disposes the resource and sets the caller's variable to null through ref,
        /// so a repeat call does nothing and a null variable is left alone. A ref argument must
        /// match the parameter type exactly, so each type needs its own overload.
        /// </summary>
        public static void CleanDispose(ref StreamReader resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref FileStream resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref Image resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref Bitmap resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref StringFormat resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref Font resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref Brush resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref Pen resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref Control resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }

        public static void CleanDispose(ref SolidBrush resource)
        {
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
        }
        #endregion

        /// <summary>
        /// Finds an event's handler the way components store it: the key sits in a non-public
        /// static field named "Event" plus eventName (Click looks for EventClick), and the list
        /// comes from the non-public Events property.
        /// </summary>
        public static Delegate GetSingleEventHandler(object obj, string eventName)
        {
            FieldInfo eventField = obj.GetType().GetField("Event" + eventName, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            // The field is static, so GetValue ignores the object passed in.
            object eventKey = eventField.GetValue(obj);

            PropertyInfo propInfo = obj.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
            EventHandlerList eventHandlerList = (EventHandlerList)propInfo.GetValue(obj, null);
            // The list's indexer finds the entry with the requested key; an event with no handler
            // gives null.
            return eventHandlerList[eventKey];
        }

        /// <summary>
        /// Because ref needs an exact type match, the caller's variables must be declared as object
        /// to use this overload.
        /// </summary>
        public static void Swap(ref object obj1, ref object obj2)
        {
            object dummy = obj1;
            obj1 = obj2;
            obj2 = dummy;
        }

        public static void Swap(ref int value1, ref int value2)
        {
            int dummy = value1;
            value1 = value2;
            value2 = dummy;
        }

        /// <summary>
        /// Runs the block and shows any exception through MessageBoxes.Alert, so the caller always
        /// gets a normal return.
        /// </summary>
        public static void ErrorCheck(CodeBlock code)
        {
            try
            {
                code.Invoke();
            }
            catch (Exception error)
            {
                MessageBoxes.Alert(error);
            }
        }

        /// <summary>
        /// Like ErrorCheck, but any exception is discarded without being shown.
        /// </summary>
        public static void TryCatchIgnore(TryCatchHandler action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception)
            {
                // Ignore
            }
        }
        #endregion

        #region Timer Related
        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop of the thread that started
        /// it, so the action runs on that thread about millisecs later. Interval must be at least
        /// 1, or setting it throws.
        /// </summary>
        public static void ExecuteAfterTimeout(int millisecs, Action action)
        {
            System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
            aTimer.Interval = millisecs;
            aTimer.Tick += new EventHandler(timer_Tick);
            // The single shared Tick handler serves every delayed call, so it learns which action
            // to run from the Tag.
            aTimer.Tag = action;
            aTimer.Start();
        }

        private static void timer_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer thisTimer = (System.Windows.Forms.Timer)sender;
            // Stop and Dispose come before the action, so an action that shows a dialog or throws
            // runs only once.
            thisTimer.Stop();
            thisTimer.Dispose();
            (thisTimer.Tag as Action).Invoke();
        }
        #endregion
    }

}
