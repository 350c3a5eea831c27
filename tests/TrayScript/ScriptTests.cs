/*
 * Tests how ScriptItem expands placeholders and starts scripts. Parse stores a ScriptsFile with
 * the given tokens and expands a script inside TrayProgram.Run. The Execute tests either place a
 * shell script named cmd.exe first on PATH or leave PATH with no interpreter at all. They restore
 * PATH in finally so later tests see the real one. Results written by the fake interpreter, or
 * shown in a message box, are awaited by polling with a time limit.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using TrayScript;
using Xunit;

namespace TrayScript.Tests.TrayScript
{
    public class ScriptTests
    {
        /// <summary>
        /// Stores a scripts file holding only the given tokens, then expands the script inside
        /// TrayProgram.Run and hands back the expanded text.
        /// </summary>
        private static string Parse(string script, params Token[] tokens)
        {
            var scripts = new ScriptsFile { FirstRun = false };
            scripts.Tokens.AddRange(tokens);
            string parsed = null;
            TrayProgram.WriteScripts(scripts);
            TrayProgram.Run(startup => parsed = new ScriptItem { Script = script }.GetParsedScript());
            return parsed;
        }

        [Fact]
        public void BuiltInPlaceholdersComeFirstAndTokensMatchTheirOwnOrLowerCase()
        {
            DateTime now = DateTime.Now;
            string parsed = Parse("{{year}}|{{YEAR}}|{{machine}}|{{username}}|{{Path}}|{{path}}|{{PATH}}|{{First}}|{{Empty}}",
                new Token { Name = "Path", Value = "/data" },
                new Token { Name = "First", Value = "{{Second}}" },
                new Token { Name = "Second", Value = "2nd" },
                new Token { Name = "year", Value = "never" },
                new Token { Name = "", Value = "unnamed" },
                new Token { Name = "Empty", Value = "" });

            // {{year}} gives the current year rather than the year token's value never, while
            // {{YEAR}} and {{PATH}} stay as written. {{Path}} and {{path}} both give /data.
            // {{First}} gives {{Second}}, which is expanded again to 2nd. {{Empty}} gives nothing,
            // and the unnamed token changes nothing. A null script expands to an empty string.
            Assert.Equal(now.Year + "|{{YEAR}}|" + Environment.MachineName + "|" + Environment.UserName + "|/data|/data|{{PATH}}|2nd|", parsed);
            Assert.Equal("", Parse(null));
        }

        /// <summary>
        /// Each row gives ReportEachLine, LeaveConsoleWindowOpen, SupressConsoleWindow and the
        /// expected cmd arguments, where {0} is replaced by the batch path. /Q appears only when
        /// lines are not echoed, and "/K " takes the place of /C only when the window stays open.
        /// The last row expects a suppressed window to end with /C even though leave-open is set.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, "/Q /C\"{0}\"")]
        [InlineData(true, false, false, "/C\"{0}\"")]
        [InlineData(false, true, false, "/Q /K \"{0}\"")]
        [InlineData(true, true, true, "/C\"{0}\"")]
        public void ExecuteStartsCmdWithTheScriptsOptions(bool echo, bool leaveOpen, bool hidden, string expected)
        {
            using (var folder = new TempFolder())
            {
                // A cmd.exe that records how it was called stands first on PATH for this test.
                string record = folder.File("arguments.txt");
                // The fake interpreter writes one argument per line to a .part file and takes the
                // last argument, minus any leading /C, as the batch path. It copies that batch
                // beside the record and only then renames the .part file, so the record appears
                // complete.
                File.WriteAllText(folder.File("cmd.exe"), "#!/bin/sh\nprintf '%s\\n' \"$@\" > " + record + ".part\nfor a in \"$@\"; do f=${a#/C}; done\ncp \"$f\" " + record + ".bat\nmv " + record + ".part " + record + "\n");
                System.Diagnostics.Process.Start("chmod", "+x " + folder.File("cmd.exe")).WaitForExit();
                string path = Environment.GetEnvironmentVariable("PATH");
                // A colon separates the PATH entries and the fake is a #!/bin/sh script, so this
                // test expects a Unix-like host.
                Environment.SetEnvironmentVariable("PATH", folder.Path + ":" + path);
                try
                {
                    TrayProgram.WriteScripts(new ScriptsFile { FirstRun = false });
                    TrayProgram.Run(startup => new ScriptItem { Script = "echo hi", ReportEachLine = echo, LeaveConsoleWindowOpen = leaveOpen, SupressConsoleWindow = hidden }.Execute());
                    string[] arguments = TrayTests.WaitForFile(record).Split('\n');
                    // The last recorded argument is the batch path, once any /C prefix and quotes
                    // are removed.
                    string batch = arguments.Last().Replace("/C", "").Trim('"');
                    // For the first row the fake records /Q and /C<path> on separate lines. Joined
                    // with a space, that equals the expected /Q /C<path> once its quotes are
                    // dropped.
                    Assert.Equal(expected.Replace("{0}", batch).Replace("\"", ""), string.Join(" ", arguments));
                    Assert.EndsWith(".bat", batch);
                    Assert.Equal("echo hi", File.ReadAllText(record + ".bat"));
                    // Execute is expected to delete the batch file after the interpreter exits, so
                    // the test polls for up to ten seconds.
                    var until = DateTime.Now.AddSeconds(10);
                    while (File.Exists(batch) && DateTime.Now < until)
                        Thread.Sleep(50);
                    Assert.False(File.Exists(batch));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                }
            }
        }

        [Fact]
        public void AnInterpreterThatCannotStartIsReportedAndTheBatchFileRemoved()
        {
            using (var folder = new TempFolder())
            {
                // No cmd.exe on PATH for this test.
                string[] batches = Directory.GetFiles(Path.GetTempPath(), "*.bat");
                string path = Environment.GetEnvironmentVariable("PATH"), message = null;
                Environment.SetEnvironmentVariable("PATH", folder.Path);
                try
                {
                    // The error box is closed by setting DialogResult on the box's own thread
                    // through Invoke.
                    using (ModalDriver.WhenShown("MessageBoxForm", box => { message = ModalDriver.MessageText(box); box.Invoke(new System.Windows.Forms.MethodInvoker(() => box.DialogResult = System.Windows.Forms.DialogResult.OK)); }))
                    {
                        TrayProgram.WriteScripts(new ScriptsFile { FirstRun = false });
                        TrayProgram.Run(startup => new ScriptItem { Script = "echo hi" }.Execute());
                        var until = DateTime.Now.AddSeconds(10);
                        // Messages are pumped until the error text has been captured and no new
                        // batch file remains, or until ten seconds pass.
                        while ((message == null || Directory.GetFiles(Path.GetTempPath(), "*.bat").Except(batches).Any()) && DateTime.Now < until)
                            System.Windows.Forms.Application.DoEvents();
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                }

                Assert.Equal("Unable to start the command interpreter (cmd.exe) to run the script.", message);
                Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "*.bat").Except(batches));
            }
        }
    }
}
