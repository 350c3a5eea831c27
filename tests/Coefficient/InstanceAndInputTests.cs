/*
 * Covers single-instance startup, keyboard and mouse state, and restoring a form. A fresh GUID in
 * the instance name keeps every run the first instance. The argument test hands the form the
 * Base64 text a second instance would send, without starting another process.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class InstanceAndInputTests
    {
        private class ArgumentsForm : SingleInstanceForm
        {
            public string[] Received;

            public override void NewCommandLineArguments(string[] args)
            {
                Received = args;
            }
        }

        [Fact]
        public void ASecondInstancesArgumentsReachTheFirst()
        {
            // A name no other run uses makes this process the first instance.
            var instance = new SingleInstance("TrayTests" + Guid.NewGuid().ToString("N"));
            Assert.True(instance.IsFirstInstance);

            using (var form = new ArgumentsForm())
            {
                // The second instance sends its arguments as this Base64 text.
                form.InternalHandleCommand(Serialize.SerializeToBinaryBase64(new[] { "/run", "backup" }));
                Assert.Equal(new[] { "/run", "backup" }, form.Received);
            }

            // The message structure has the native layout: pointer sized data and pointer.
            Type copyData = typeof(SingleInstance).GetNestedType("COPYDATASTRUCT", System.Reflection.BindingFlags.NonPublic);
            // Two pointer-sized slots come before lpData, so in a 64-bit process it sits at 16
            // bytes and the structure is 24 bytes.
            Assert.Equal(3 * IntPtr.Size, Marshal.SizeOf(copyData));
            Assert.Equal(2 * IntPtr.Size, (int)Marshal.OffsetOf(copyData, "lpData"));
        }

        [Fact]
        public void KeyboardReportsNoButtonsOrModifiersHeld()
        {
            // Expects the test to run with no key or mouse button held down.
            Assert.Equal(MouseButtons.None, Keyboard.MouseButtonsDown);
            Assert.False(Keyboard.IsKeyPressed(Keys.LButton));
            Assert.False(Keyboard.IsKeyPressed(Keys.RButton));
            Assert.False(Keyboard.IsKeyPressed(Keys.ShiftKey));
            Assert.False(Keyboard.IsKeyPressed(Keys.Control));
        }

        [Fact]
        public void RestoreLeavesAWindowThatIsNotMinimized()
        {
            using (var form = new Form { WindowState = FormWindowState.Maximized })
            {
                // Restore leaves a maximised window as it is.
                form.Restore();
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
            }
        }
    }
}
