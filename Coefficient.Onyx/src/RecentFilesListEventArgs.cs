using System;

namespace Coefficient.Onyx
{
    /// <summary>
    /// provides event arguments for the open file event
    /// </summary>
    public class RecentFilesListOpenRecentFileEventArgs : EventArgs
    {
        private string memberRecentFilePath;
        public RecentFilesListOpenRecentFileEventArgs(string recentFilePath)
        {
            // The path is stored as given and is read-only afterwards.
            memberRecentFilePath = recentFilePath;
        }

        /// <summary>
        /// gets the path of the recent file that is to be opened
        /// </summary>
        public string RecentFilePath
        {
            get
            {
                return memberRecentFilePath;
            }
        }
    }
    /// <summary>
    /// provides event arguments for the invalid file event
    /// </summary>
    public class RecentFilesListInvalidRecentFileEventArgs : EventArgs
    {
        private string memberRecentFilePath;
        public RecentFilesListInvalidRecentFileEventArgs( string recentFilePath)
        {
            memberRecentFilePath = recentFilePath;
        }

        /// <summary>
        /// gets the invalid file path
        /// </summary>
        public string RecentFilePath
        {
            get { return memberRecentFilePath; }
        }
    }
}
