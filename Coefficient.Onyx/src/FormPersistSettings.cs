/*
 * Records a form's position, size, window state and name so they can be stored and put back later.
 * FromWindow reads these values from a live form. When the form is minimized or maximized, it also
 * reads the restored (normal) bounds through GetWindowPlacement. ToWindow writes the values back
 * only to a form with the same Name, and only when a size was recorded. Before applying, it moves
 * the rectangle inside the combined bounds of all screens and keeps the adjusted values. So
 * FromWindow must have filled the object, for example before it is saved, before ToWindow can do
 * anything.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Coefficient.Jade;

namespace Coefficient.Onyx
{
    [Serializable]
    public class FormPersistSettings :SerializableObject
    {

        #region Win32 Bullshit


        /// <summary>
        /// Native rectangle given by its four edges, in this order; sequential layout keeps the
        /// field order for marshalling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }


        /// <summary>
        /// Two 32-bit fields, x then y, in this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINTS
        {
            public int x;
            public int y;
        }



        /// <summary>
        /// Passed by reference to the native placement calls; length must be set to the struct size
        /// before each call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public ShowWindowStyles showCmd;
            public POINTS ptMinPosition;
            public POINTS ptNormalPosition;
            public RECT rcNormalPosition;
        }
        [DllImport("USER32.dll", EntryPoint = "GetWindowPlacement")]
        static extern int GetWindowPlacement(
            IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("USER32.dll", EntryPoint = "SetWindowPlacement")]
        static extern int SetWindowPlacement(
            IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);


        /// <summary>
        /// Reads the restored bounds through the form's handle, which WinForms creates if it does
        /// not exist yet, and turns the edges into a Rectangle. Example: left 100, top 50, right
        /// 900, bottom 650 gives (100,50,800,600).
        /// </summary>
        private static Rectangle GetFormRestoredMetics(Form form)
        {
            WINDOWPLACEMENT wp = new WINDOWPLACEMENT();
            wp.length = Marshal.SizeOf(wp);
            GetWindowPlacement(form.Handle, ref wp);
            Rectangle rc = new Rectangle(wp.rcNormalPosition.left,
                wp.rcNormalPosition.top,
                wp.rcNormalPosition.right - wp.rcNormalPosition.left,
                wp.rcNormalPosition.bottom - wp.rcNormalPosition.top);
            return rc;
        }

        /// <summary>
        /// Sets the restored rectangle and show command in one native call. flags and the two point
        /// fields stay zero.
        /// </summary>
        private static void SetFormRestoredMetics(Form form, Rectangle area, FormWindowState state)
        {
            WINDOWPLACEMENT wp = new WINDOWPLACEMENT();
            wp.rcNormalPosition.bottom = area.Bottom;
            wp.rcNormalPosition.top = area.Top;
            wp.rcNormalPosition.right = area.Right;
            wp.rcNormalPosition.left = area.Left;
            // Any state other than these three leaves showCmd at 0.
            switch (state)
            {
                case FormWindowState.Maximized:
                    wp.showCmd = ShowWindowStyles.SW_SHOWMAXIMIZED;
                    break;
                case FormWindowState.Minimized:
                    wp.showCmd = ShowWindowStyles.SW_MINIMIZE;
                    break;
                case FormWindowState.Normal:
                    wp.showCmd = ShowWindowStyles.SW_SHOWNORMAL;
                    break;
            }
            // Set after the other fields and before the call, as the native API requires.
            wp.length = Marshal.SizeOf(wp);
            SetWindowPlacement(form.Handle, ref wp);
        }


        /// <summary>
        /// Show-window command values; entries that share a number are aliases.
        /// </summary>
        private enum ShowWindowStyles:short
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }



        #endregion
        /// <summary>
        /// Current outer size; a zero size marks the object as empty.
        /// </summary>
        public Size Size { get; set; }

        public Point Location { get; set; }

        /// <summary>
        /// Bounds the window returns to from the minimized or maximized state; only filled by
        /// FromWindow in those states.
        /// </summary>
        public Size RestoredSize { get; set; }

        public Point RestoredLocation { get; set; }

        public FormWindowState State { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Moves an area into the bounding box of all screens without changing its size. The right
        /// and bottom checks run after the left and top checks, so they win: an area wider than the
        /// combined screens ends up aligned to the right edge, starting left of it. Example: bounds
        /// (0,0,1920,1080) and area (1800,-20,300,200) give newY 0 and newX 1620.
        /// </summary>
        public Rectangle SnapToScreen(Rectangle area)
        {
            // Starting at 0 keeps the origin inside the bounds, as in FloatingBox.Open.
            int X = 0, Y = 0, Bottom = 0, Right = 0;

            foreach (Screen s in System.Windows.Forms.Screen.AllScreens)
            {
                X = Math.Min(X, s.Bounds.X);
                Y = Math.Min(Y, s.Bounds.Y);
                Right = Math.Max(Right, s.Bounds.Right);
                Bottom = Math.Max(Bottom, s.Bounds.Bottom);
            }

            int newX = area.X, newY = area.Y;

            if (area.X < X)
                newX = X;

            if (area.Y < Y)
                newY = Y;

            if (area.Y + area.Height > Bottom)
                newY = Bottom - area.Height;

            if (area.X + area.Width > Right)
                newX = Right - area.Width;


            return new Rectangle(newX, newY, area.Width, area.Height);
        }


        public void ToWindow(Form window)
        {
            if (window.Name == this.Name && !IsEmpty)
            {
                // A minimized or maximized window is placed through its restored rectangle, so it
                // returns to those bounds when restored.
                if (State == FormWindowState.Maximized || State == FormWindowState.Minimized)
                {
                    Rectangle area = SnapToScreen(new Rectangle(RestoredLocation, RestoredSize));
                    SetFormRestoredMetics(window, area, State);
                    // The adjusted values are stored back, so a later save keeps the on-screen
                    // position.
                    RestoredSize = area.Size;
                    RestoredLocation = area.Location;
                }
                else
                {
                    Rectangle area = SnapToScreen(new Rectangle(Location, Size));
                    Location = area.Location;
                    Size = area.Size;
                    // SetBounds runs before the state is applied, so the bounds are set while the
                    // form is still in its current state.
                    window.SetBounds(area.X, area.Y, area.Width, area.Height, BoundsSpecified.All);
                    window.WindowState = State;
                }
            }

        }

        /// <summary>
        /// allowMinimize false stops a minimized state from being stored: it is replaced by Normal
        /// with the restored bounds.
        /// </summary>
        public void FromWindow(Form window, bool allowMinimize)
        {
            Location = window.Location;
            Size = window.Size;
            State = window.WindowState;
            Name = window.Name;
            if (State == FormWindowState.Minimized || State == FormWindowState.Maximized)
            {
                if (!allowMinimize && State == FormWindowState.Minimized)
                {
                    // you can't allow minimize if you open a window in the 'minimized' state
                    State = FormWindowState.Normal;
                    // and take the restored bounds as the current ones
                    Rectangle rc = GetFormRestoredMetics(window);
                    RestoredLocation = rc.Location;
                    RestoredSize = rc.Size;
                    Size = RestoredSize;
                    Location = RestoredLocation;
                }
                else
                {
                    // Location and Size stay as the window reports them, and the restored bounds
                    // are stored separately for ToWindow.
                    Rectangle rc = GetFormRestoredMetics(window);
                    RestoredLocation = rc.Location;
                    RestoredSize = rc.Size;
                }
            }
        }


        /// <summary>
        /// True only when both width and height are 0, for example before FromWindow has run;
        /// ToWindow then does nothing.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Size.IsEmpty;
            }
        }
    }
}
