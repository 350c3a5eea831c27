using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
namespace Coefficient.Jade
{
    /// <summary>
    /// Single instance application management, used to share MUTEX across diffrent types of applications or extensions.
    /// </summary>
    public class SingleInstance
    {

        /// <summary>
        /// Window messages identifier for the copy struct.
        /// </summary>
        private const int WM_COPYDATA = 74;

        /// <summary>
        /// Struct for windows copy data.
        /// </summary>
        private struct COPYDATASTRUCT
        {
            /// <summary>
            /// dwData and lpData are pointer sized, so the layout matches the native structure in a
            /// 32-bit and a 64-bit process.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;

            public COPYDATASTRUCT(IntPtr dwData, int cbData, IntPtr lpData)
            {
                this.cbData = cbData;
                this.lpData = lpData;
                this.dwData = dwData;
            }
        }

        /// <summary>
        /// Enumerator function to find main window.
        /// </summary>
        private delegate int EnumWindowsProc(IntPtr hWnd, int lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetProp(IntPtr hWnd, string lpString);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetProp(IntPtr hWnd, string lpString, IntPtr hData);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, IntPtr lParam);

        /// <summary>
        /// The handle of the original application window.
        /// </summary>
        private IntPtr handledWindow;

        /// <summary>
        /// The application identifier to the current application.
        /// </summary>
        private string applicationID;

        private Mutex mutex;
        private bool mutexOwned;

        /// <summary>
        /// The singleinstance interface implementation for our main form.
        /// </summary>
        private ISingleInstance mainForm = null;

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public SingleInstance(string applicationID)
        {
            // The delegate is kept in a field so it stays alive while native EnumWindows calls
            // back into it.
            windowEnumerator = new EnumWindowsProc(EnumerateWindowsProcs);
            this.applicationID = applicationID;
            // The first process to create this named mutex owns it, and later launches with the
            // same applicationID see mutexOwned false.
            mutex = new Mutex(true, this.applicationID + "_APPLICATION_MUTEX", out mutexOwned);
            // When the mutex is already held but no tagged window can be found, this process takes
            // on the first-instance role.
            if (!mutexOwned)
            {
                //Can we find the original? May not be visiable but accessable via tray...
                if (!FindWindow())
                {
                    //We become the new first instance!
                    mutexOwned = true;
                }
            }
            // Releasing the mutex on process exit lets the next launch become the first instance.
            AppDomain.CurrentDomain.ProcessExit += OnExit;
        }

        /// <summary>
        /// Gets whether or not this single instance is the first instance of this application.
        /// </summary>
        public bool IsFirstInstance
        {
            get { return mutexOwned; }
        }


        /// <summary>
        /// Callback from the windows enumeration function, used to find other waiting windows.
        /// </summary>
        private EnumWindowsProc windowEnumerator;

        /// <summary>
        /// Returning 1 keeps EnumWindows going and 0 stops it, so an exception also ends the
        /// search.
        /// </summary>
        private int EnumerateWindowsProcs(IntPtr handle, int lParam)
        {
            try
            {
                if (IsThisApplication(handle))
                {
                    handledWindow = handle;
                }
                else
                {
                    //keep looking
                    return 1;
                }
            }
            catch
            { }

            //finish the enumeration, we found it, or got an exception..
            return 0;
        }

        /// <summary>
        /// Checks a given handle to check if it has this applications recognition tag.
        /// </summary>
        private bool IsThisApplication(IntPtr handle)
        {
            // The property value 1000000 must match the one SetProp writes in SetMainForm, or the
            // running window is never recognised.
            return (((int)GetProp(handle, applicationID + "_APPLICATION")) == 1000000);
        }

        /// <summary>
        /// Attempts to find the original process window for this application.
        /// </summary>
        private bool FindWindow()
        {
            // The handle found first is cached, so later calls skip the enumeration.
            if (handledWindow == IntPtr.Zero)
            {
                EnumWindows(windowEnumerator, 0);
                return (handledWindow != IntPtr.Zero);
            }
            return true;
        }

        /// <summary>
        /// Sends the specified copy data structure to another process window.
        /// </summary>
        private bool SendCDSToWindow(COPYDATASTRUCT CD)
        {
            try
            {
                // The structure is copied to unmanaged memory because WM_COPYDATA expects a
                // pointer to it in lParam.
                IntPtr pCD = Marshal.AllocHGlobal(Marshal.SizeOf(CD));
                Marshal.StructureToPtr(CD, pCD, false);
                // SendMessage blocks until the target window has handled the message, so the
                // memory can be freed straight afterwards.
                SendMessage(handledWindow, WM_COPYDATA, (int)handledWindow, pCD);
                Marshal.FreeHGlobal(pCD);
                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Sends a message or command string to a different process window.
        /// </summary>
        private bool SendMessageToWindow(string command)
        {
            if (handledWindow == IntPtr.Zero)
                return false;

            // An empty or null command sends a structure with no data, which the receiver decodes
            // as an empty string.
            if (command == null || command.Length == 0)
            {
                COPYDATASTRUCT CD = new COPYDATASTRUCT(IntPtr.Zero, 0, IntPtr.Zero);
                try
                {
                    return SendCDSToWindow(CD);
                }
                catch { }
            }
            else
            {
                try
                {
                    // Encoding.Default is the system ANSI code page; the receiver decodes with the
                    // same encoding, so both ends must agree.
                    byte[] commandBytes = Encoding.Default.GetBytes(command); // Sets up a byte array
                    int commandLength = commandBytes.Length;
                    /* 
                     * Sends a COPYDATASET to the current handled WINDOW with the given items in the structure.
                     * We use the same handler thread that created the form! So handling it is alrdy running on the UI thread!
                     */
                    IntPtr pMessageStructure = Marshal.AllocHGlobal(commandLength);
                    /* This is the data we want to send! */
                    Marshal.Copy(commandBytes, 0, pMessageStructure, commandLength);
                    /* The number of bytes in the string */
                    COPYDATASTRUCT CD = new COPYDATASTRUCT(IntPtr.Zero, commandLength, pMessageStructure);
                    commandBytes = null;
                    bool returnVal = false;
                    try
                    {

                        returnVal = SendCDSToWindow(CD);
                    }
                    catch
                    {
                        return false;
                    }
                    finally
                    {
                        // The data buffer is freed whether or not the send succeeded.
                        Marshal.FreeHGlobal(pMessageStructure);
                    }
                    return returnVal;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a command object to the other process window.
        /// </summary>
        private bool SendMessageToWindow(object command)
        {
            try
            {
                // An object command travels as a Base64 string, so the receiving form has to
                // deserialize it itself.
                string str = Serialize.SerializeToBinaryBase64(command);
                return SendMessageToWindow(str);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Call to notify the process we just closed.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            try
            {
                //Set our mutext and object to null so theres no accidental freeing?
                if (mutex != null)
                {
                    // ReleaseMutex throws when this thread does not own the mutex, for example in
                    // a later instance; the catch below swallows that.
                    mutex.ReleaseMutex();
                    mutex.Dispose();
                    mutex = null;
                }
            }
            catch
            {
                //it already got released!? :S
            }
        }

        /// <summary>
        /// Notifies the single instance process window that we are creating a new window, causing the application to show.
        /// </summary>
        public bool NotifyPreviousWindow()
        {
            // A single NUL character is sent as a non-empty command, which tells the first
            // instance to show itself.
            return SendMessageToWindow("\0");
        }

        /// <summary>
        /// Notifies the single instance process we have started with some command text that is handled on the first process.
        /// </summary>
        public bool NotifyPreviousWindow(string strText)
        {
            return SendMessageToWindow(strText);
        }

        /// <summary>
        /// Notifies the single instance process we have started with some command object that is handled on the first process.
        /// </summary>
        public bool NotifyPreviousWindow(object oCmd)
        {
            return SendMessageToWindow(oCmd);
        }


        /// <summary>
        /// A method that tries to set the main form of the application.
        /// </summary>
        public void SetMainForm(ISingleInstance form)
        {
            mainForm = form;
            try
            {
                // The hook and the property must both be set for later launches to find and
                // message this window.
                form.MainFormWndProc += MainForm_WndProc;
                // This tag is what IsThisApplication looks for during window enumeration.
                SetProp(form.Handle, applicationID + "_APPLICATION", new IntPtr(1000000));
            }
            catch
            {
                mainForm = null;
            }
        }

        /// <summary>
        /// Internal window procedure hook for the main window form 
        /// </summary>
        private void MainForm_WndProc(System.Windows.Forms.Message m, ref bool cancel)
        {
            switch (m.Msg)
            {
                case WM_COPYDATA:
                    byte[] commandBytes = null;
                    try
                    {
                        // lParam points to the sender's structure, and lpData points to memory
                        // that stays valid only during this call.
                        COPYDATASTRUCT data = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                        commandBytes = new byte[data.cbData];
                        IntPtr iptr = data.lpData;
                        // An empty command carries no data pointer, and is handled as "".
                        if (data.cbData > 0)
                            Marshal.Copy(iptr, commandBytes, 0, data.cbData);

                        string strCmd = Encoding.Default.GetString(commandBytes);

                        // Setting cancel to true stops the message from being passed on once the
                        // command has been handled.
                        mainForm.InternalHandleCommand(strCmd);
                        cancel = true;
                        /* We are able to handle it, don't propagate windows message. */
                    }
                    catch
                    {
                        // When decoding or handling fails, the message goes on to default
                        // processing.
                        cancel = false;
                    }
                    finally
                    {
                        commandBytes = null;
                    }

                    break;
                default:
                    cancel = false;
                    break;
            }
        }
    }

}
