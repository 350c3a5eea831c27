/*
 * Checks small helper classes: degree-based trigonometry and percentages, splitting a duration
 * into parts, swapping, event lookup, delayed calls, two text encoders and reading a child
 * process's output. TwoEvents stores one handler under each of two static keys in the component's
 * Events list. GetSingleEventHandler is asked to search that list by name.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class HelpersTests
    {
        /// <summary>
        /// Its key fields are named EventFirst and EventSecond, and the lookup below passes only
        /// the part after "Event".
        /// </summary>
        private class TwoEvents : System.ComponentModel.Component
        {
            private static readonly object EventFirst = new object();
            private static readonly object EventSecond = new object();

            public void Add(EventHandler first, EventHandler second)
            {
                Events.AddHandler(EventFirst, first);
                Events.AddHandler(EventSecond, second);
            }
        }

        [Fact]
        public void MathematicsWorksInDegreesAndPercent()
        {
            // Angles are in degrees: sin 90° = 1, cos 180° = -1 and atan2(1, 1) = 45°. The last
            // argument is the number of decimal places compared.
            Assert.Equal(1.0, 90.0.Sin(), 10);
            Assert.Equal(-1.0, 180.0.Cos(), 10);
            Assert.Equal(45.0, 1.0.Atan2(1.0), 10);
            // 25 of 200 is 12.5, and a total of 0 gives 0 rather than a division error.
            // PercentageOf gives 15% of 200 = 30.
            Assert.Equal(12.5, 25.Percentage(200));
            Assert.Equal(0.0, 25.Percentage(0));
            Assert.Equal(30.0, 200.PercentageOf(15));
            Assert.Equal(2, 2.7.Floor());
            Assert.Equal(3, 2.1.Ceil());
            Assert.Equal(0.5, Mathematics.AngleBetweenPoints(0, 0, 0, 10));
        }

        [Fact]
        public void SplitDurationSpreadsTheRemainder()
        {
            // 100 minus two gaps of 5 leaves 90, split as 30 each. Each position is the previous
            // one plus its duration and the gap: 0, 35, 70.
            var even = Miscellaneous.SplitDuration(100, 5, 3);
            Assert.Equal(new[] { 30, 30, 30 }, even.Duration);
            Assert.Equal(new[] { 0, 35, 70 }, even.Positions);

            // 11 over 3 gives 3 with remainder 2, which goes to the last parts: durations 3, 4, 4
            // and positions 0, 3, 7.
            var uneven = Miscellaneous.SplitDuration(11, 0, 3);
            Assert.Equal(new[] { 3, 4, 4 }, uneven.Duration);
            Assert.Equal(new[] { 0, 3, 7 }, uneven.Positions);
        }

        [Fact]
        public void SmallHelpers()
        {
            int a = 1, b = 2;
            Miscellaneous.Swap(ref a, ref b);
            Assert.Equal(new[] { 2, 1 }, new[] { a, b });
            // The thrown exception is swallowed, so the test carries on.
            Miscellaneous.TryCatchIgnore(() => { throw new InvalidOperationException(); });

            var events = new TwoEvents();
            EventHandler first = delegate { }, second = delegate { };
            events.Add(first, second);
            Assert.Same(first, Miscellaneous.GetSingleEventHandler(events, "First"));
            Assert.Same(second, Miscellaneous.GetSingleEventHandler(events, "Second"));

            bool ran = false;
            // While waiting, the loop pumps Windows messages with DoEvents, for up to five
            // seconds, so a callback delivered through the message loop can run on this thread.
            Miscellaneous.ExecuteAfterTimeout(10, () => ran = true);
            var watch = Stopwatch.StartNew();
            while (!ran && watch.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            Assert.True(ran);
        }

        [Fact]
        public void EncodersWriteNoByteOrderMarkAndAnsi()
        {
            // UTF8NoIdent writes no byte order mark, and the ANSI encoder writes é as the single
            // byte 0xE9.
            Assert.Empty(Encoders.UTF8NoIdent.GetPreamble());
            Assert.Equal(new byte[] { 0xE9 }, Encoders.ANSIEncoder.GetBytes("\u00e9"));
        }

        [Fact]
        public void ExecutableReadsTheProcessOutput()
        {
            // The output stream ends a while before the process does.
            var echo = Executable.Create("/bin/sh", "-c \"echo one; exec >&-; sleep 0.2; echo two >&2; exit 3\"");
            // Standard output is closed, then "two" goes to standard error and the exit code is 3.
            // ReadAll must return both lines, and the exit code must be available afterwards.
            Assert.Equal("one" + Environment.NewLine + "two" + Environment.NewLine, echo.ReadAll());
            Assert.Equal(3, echo.ExitCode);
        }
    }
}
