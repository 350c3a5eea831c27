/*
 * Holds one user script together with its console options, and runs it as a Windows batch file.
 * The attributes on the class and its properties drive the generated editor dialog and list
 * columns. Execute first calls GetParsedScript, which fills in the date, time, user and machine
 * placeholders and then each user token. It writes the result to a temporary .bat file and hands
 * that file to cmd.exe. A background thread starts the interpreter and waits for it to exit, then
 * deletes the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Coefficient.Jade;
using Coefficient.Diamond;

namespace TrayScript
{
    [Serializable]
    [CollectionOptions("TrayScript.Images.Script16.png")]
    [EditorDialogHeader(HeaderTitle = "Edit Script", HeaderDescription = "Use the controls below to edit the script details and menu appearance. The script is essentially a DOS batch file, and therefore all standard console commands can be used.", HeaderImageNamespacePath = "TrayScript.Images.Script48.png")]
    [EditorDialogObjectEditor(700)]
    [EditorDialogWindow("Edit Script")]
    [EditorDialogIcon("TrayScript.MainIcon.ico")]
    [EditorDialogFooter("Save")]
    [SortOptions(SortFieldsAlphabetically = false, SortCategoriesAlphabetically = false)]
    public class ScriptItem
    {
        /// <summary>
        /// A new script starts named "Untitled"; the script text itself starts null.
        /// </summary>
        private string memberName = "Untitled";
        private bool memberLeaveConsoleWindowOpen;
        private bool memberReportEachLine;
        private bool memberSupressConsoleWindow;
        private string memberScript;

        [DisplayText("Script Name")]
        [CollectionColumn(190, 0, "Script Name")]
        [SortOrder(0)]
        [LengthRange(0, 200)]
        [Focus]
        public string Name
        {
            get
            {
                return memberName;
            }
            set
            {
                memberName = value;
            }
        }

        [DisplayText("Leave console window open when script ends")]
        [SortOrder(2)]
        public bool LeaveConsoleWindowOpen
        {
            get
            {
                return memberLeaveConsoleWindowOpen;
            }
            set
            {
                memberLeaveConsoleWindowOpen = value;
            }
        }

        [DisplayText("Echo each line of the script to the console window")]
        [SortOrder(3)]
        public bool ReportEachLine
        {
            get
            {
                return memberReportEachLine;
            }
            set
            {
                memberReportEachLine = value;
            }
        }

        [DisplayText("Supress console window")]
        [SortOrder(4)]
        public bool SupressConsoleWindow
        {
            get
            {
                return memberSupressConsoleWindow;
            }
            set
            {
                memberSupressConsoleWindow = value;
            }
        }

        [DisplayText("Script")]
        [CollectionColumn(330, 1, "Script")]
        [SortOrder(10)]
        [FieldEditor(typeof(ScriptTextEditor))]
        [ColumnFormatter(typeof(ScriptFormatter))]
        public string Script
        {
            get
            {
                return memberScript;
            }
            set
            {
                memberScript = value;
            }
        }

        /// <summary>
        /// The clock is read once, so every date and time placeholder in one run refers to the same
        /// moment. A null script is treated as empty text, and a string with no placeholders comes
        /// back unchanged.
        /// </summary>
        public string GetParsedScript()
        {
            DateTime now = DateTime.Now;
            // Built-in placeholders are replaced before user tokens, so a user token named year
            // never affects {{year}}.
            string result = (memberScript ?? "")
                .Replace("{{year}}", now.ToString("yyyy"))
                .Replace("{{month}}", now.ToString("MM"))
                .Replace("{{day}}", now.ToString("dd"))
                .Replace("{{hour}}", now.ToString("HH"))
                .Replace("{{minute}}", now.ToString("mm"))
                .Replace("{{second}}", now.ToString("ss"))
                .Replace("{{username}}", Environment.UserName)
                .Replace("{{machine}}", Environment.MachineName);

            // Tokens are applied in list order, so a token value that contains {{Other}} is
            // expanded if the Other token comes later. Each name is tried as written and in lower
            // case. A token named Path fills {{Path}} and {{path}} but not {{PATH}}.
            foreach (Token tokenItem in Program.ScriptsFile.Tokens)
            {
                if (tokenItem.Name.Available())
                {
                    result = result.Replace("{{" + tokenItem.Name + "}}", tokenItem.Value);
                    result = result.Replace("{{" + tokenItem.Name.ToLower() + "}}", tokenItem.Value);
                }
            }

            return result;
        }

        public void Execute()
        {
            bool echo = this.memberReportEachLine;
            bool leaveOpen = this.memberLeaveConsoleWindowOpen;
            bool hidden = this.memberSupressConsoleWindow;
            // A hidden window cannot be closed by the user. With /K, cmd.exe would keep running
            // unseen, the waiting thread would never finish, and the temp file would never be
            // deleted.
            if (hidden) { leaveOpen = false; }
            string script = GetParsedScript();

            // The .bat extension makes cmd.exe treat the temporary file as a batch script.
            string tempFile = Path.ChangeExtension(Path.GetTempFileName(), ".bat");
            try
            {
                File.WriteAllText(tempFile, script);
            }
            catch
            {
                MessageBoxes.AlertExclamation("Unable to Write Script", "Unable to write temporary script file to disk. Please make sure you have enough disk space and that the temporary files folder is accessible.");
                return;
            }

            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cmd.exe");
            // /Q turns off command echoing and /K keeps the window open after the script ends,
            // while /C closes it. For example, echo off with leave-open gives /Q /K followed by
            // the quoted file path.
            process.StartInfo.Arguments = (!echo ? "/Q " : "") + (leaveOpen ? "/K " : "/C");
            process.StartInfo.Arguments += "\"" + tempFile + "\"";

            if (hidden)
            {
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            }

            // Waiting on a separate thread keeps the tray responsive while the script runs, and
            // the .bat file is removed only after cmd.exe exits. If Start throws, the user is told
            // and the file is removed as well.
            System.Threading.Thread runningThread = new System.Threading.Thread((object proc) =>
            {
                try
                {
                    (proc as Process).Start();
                    (proc as Process).WaitForExit();
                }
                catch (Exception)
                {
                    MessageBoxes.AlertExclamation("Unable to Run Script", "Unable to start the command interpreter (cmd.exe) to run the script.");
                }
                finally
                {
                    Paths.DeleteFile(tempFile);
                    (proc as Process).Dispose();
                }
            });
            // The Process object is passed in as the thread's start argument, and the thread
            // disposes it in the finally block.
            runningThread.Start(process);
        }

        private class ScriptFormatter : ColumnFormatter
        {
            public override string Format(object value)
            {
                // The script column shows a null script as empty text and cuts longer scripts down
                // to at most 200 characters.
                return (value ?? "").ToString().Shorten(200, "...", true, true);
            }
        }
    }
}
