using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Coefficient.Jade
{
    /// <summary>
    /// The present state of the keyboard's keys and the mouse buttons.
    /// </summary>
    public static class Keyboard
    {
        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(Keys key);

        public static MouseButtons MouseButtonsDown
        {
            get { return Control.MouseButtons; }
        }

        /// <summary>
        /// Mouse buttons and modifier keys are read from Windows Forms; any other key from user32.
        /// </summary>
        public static bool IsKeyPressed(Keys key)
        {
            switch (key)
            {
                case Keys.LButton: return (MouseButtonsDown & MouseButtons.Left) != 0;
                case Keys.RButton: return (MouseButtonsDown & MouseButtons.Right) != 0;
                case Keys.MButton: return (MouseButtonsDown & MouseButtons.Middle) != 0;
                case Keys.XButton1: return (MouseButtonsDown & MouseButtons.XButton1) != 0;
                case Keys.XButton2: return (MouseButtonsDown & MouseButtons.XButton2) != 0;
                case Keys.ShiftKey: case Keys.Shift: return (Control.ModifierKeys & Keys.Shift) != 0;
                case Keys.ControlKey: case Keys.Control: return (Control.ModifierKeys & Keys.Control) != 0;
                case Keys.Menu: case Keys.Alt: return (Control.ModifierKeys & Keys.Alt) != 0;
            }

            return (GetAsyncKeyState(key) & 0x8000) != 0;
        }
    }
}
