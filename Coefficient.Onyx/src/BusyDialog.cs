using System;
namespace Coefficient.Onyx
{
    public static class BusyDialog
    {
        /// <summary>
        /// Blocks until the callback finishes, and throws what the callback threw. The callback gets
        /// a delegate for posting status text.
        /// </summary>
        public static void Show(string applicationName,string operationName,Action<Action<string>> threadedCallback)
        {
            using (FormBusy busyDialog = new FormBusy(applicationName,operationName,threadedCallback))
            {
                busyDialog.ShowDialog();
                if (busyDialog.Error != null)
                    busyDialog.Error.Throw();
            }
        }
    }
}
