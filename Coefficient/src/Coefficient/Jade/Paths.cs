using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security;
using System.Runtime.InteropServices;

namespace Coefficient.Jade
{
    /// <summary>
    /// A string based enumerating utility, which stores data in strings instead of file objects.
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// A string delegate handler for a file system action.
        /// </summary>
        public delegate void FileSystemDelegate(string path);

        internal static LookupTable<char> invalidCharsLookup;
        internal static char[] invalidChars;
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint GetWindowsDirectory(System.Text.StringBuilder lpBuffer, uint uSize);





        static Paths()
        {
            // This is a fixed subset of characters; Path.GetInvalidFileNameChars is not used, so
            // control characters pass through.
            invalidChars = @"\/|?""*<>:".ToCharArray();
            invalidCharsLookup = new LookupTable<char>(invalidChars);
        }

        /// <summary>
        /// Strips invalid file name characters from the specified string. Invalid characters
        /// are \/|?"*&lt;&gt;: and optionally .
        /// </summary>
        public static string StripInvalidFileNameCharacters(string path, bool removeDots)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in path)
            {
                // The lookup is a hash check per character instead of scanning the invalid array.
                if (!invalidCharsLookup[c])
                {
                    if (!removeDots || c != '.')
                        sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes a unique file path for a temporary file given the specified extension and text.
        /// Make sure the path extension isn't malformed or this will fail.
        /// </summary>
        public static FileInfo WriteTemporaryFile(string text, string extension)
        {
            // GetTempFileName creates an empty file, so moving it to the new extension keeps the
            // name unique, though not atomically.
            string tempPath = Path.GetTempFileName();
            string newPath = Path.ChangeExtension(tempPath, extension);
            // File.Move throws if a file with the new extension already exists.
            File.Move(tempPath, newPath);
            FileInfo info = new FileInfo(newPath);

            // The UTF8NoIdent encoder is used for the text.
            File.WriteAllText(info.FullName, text, Encoders.UTF8NoIdent);
            return info;
        }
        /// <summary>
        /// Writes a unique file path for a temporary file given the specified extension and data.
        /// Make sure the path extension isn't malformed or this will fail.
        /// </summary>
        public static FileInfo WriteTemporaryFile(byte[] data, string extension)
        {
            string tempPath = Path.GetTempFileName();
            string newPath = Path.ChangeExtension(tempPath, extension);
            File.Move(tempPath, newPath);
            FileInfo info = new FileInfo(newPath);
            File.WriteAllBytes(info.FullName, data);
            return info;
        }

        /// <summary>
        /// Destroys a directory and all its subfiles and items. Exceptions are not thrown, success is returned as a boolean.
        /// </summary>
        public static bool DeleteDirectory(string path)
        {
            // A missing directory counts as already deleted and returns true.
            if (!Directory.Exists(path))
                return true;

            bool success = true;
            // Children are removed bottom-up, since RecurseDirectory calls the directory delegate
            // only after recursing into that directory.
            RecurseDirectory(path, delegate(string directory)
            {
                DirectoryInfo info = new DirectoryInfo(directory);
                try
                {
                    // Normal attributes are set first to clear read-only, which would otherwise
                    // block the delete.
                    info.Attributes = System.IO.FileAttributes.Normal;
                    info.Delete();
                }
                catch (Exception)
                {
                    success = false;
                }
            },
            delegate(string file)
            {
                FileInfo info = new FileInfo(file);
                try
                {
                    info.IsReadOnly = false;
                    info.Delete();
                }
                catch (Exception)
                {
                    success = false;
                }

            });

            var target = new DirectoryInfo(path);
            try
            {
                target.Attributes = System.IO.FileAttributes.Normal;
                target.Delete();
            }
            catch (Exception)
            {
                // Any single failure makes the result false, but the rest of the deletion still
                // goes ahead.
                success = false;
            }


            return success;
        }


        /// <summary>
        /// A simple delegated recurse of all files a path covers.
        /// </summary>
        public static void RecurseDirectory(string path, string fileSearchPattern, FileSystemDelegate fileDelegate)
        {
            // This overload passes no directory delegate, so only files are reported, though every
            // subdirectory is still searched.
            RecurseDirectory(path, "*", fileSearchPattern, null, fileDelegate);
        }
        
        /// <summary>
        /// A simple delegated recurse of all subdirectories and files a path covers.
        /// </summary>
        public static void RecurseDirectory(string path, FileSystemDelegate directoryDelegate, FileSystemDelegate fileDelegate)
        {
            RecurseDirectory(path, "*", "*", directoryDelegate, fileDelegate);
        }
        /// <summary>
        /// A simple delegated recurse of all subdirectories and files a path covers.
        /// </summary>
        public static void RecurseDirectory(string path, string directorySearchPattern, string fileSearchPattern, FileSystemDelegate directoryDelegate, FileSystemDelegate fileDelegate)
        {
            // Unlike DeleteDirectory, this method throws for a missing path.
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException("Directory was not found, path does not exist.");

            string[] directories = Directory.GetDirectories(path, directorySearchPattern, SearchOption.TopDirectoryOnly);
            foreach (string dir in directories)
            {
                // The subtree is walked before its directory delegate runs, so a directory's
                // contents are handled before the directory itself.
                RecurseDirectory(dir, directorySearchPattern, fileSearchPattern, directoryDelegate, fileDelegate);
                    
                    if (directoryDelegate != null)
                    directoryDelegate(dir);
            }
            if (fileDelegate != null)
            {
                // Files in a directory are listed after its subdirectories have been fully
                // processed.
                string[] files = Directory.GetFiles(path, fileSearchPattern, SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    fileDelegate(file);
                }
            }
        }





        /// <summary>
        /// Attempts to rename a file, returns success if handled.
        /// </summary>
        public static bool RenameFile(string path, string newName)
        {
            try
            {
                // newName is combined with the source directory, so the file stays in the same
                // folder; an absolute newName would replace the directory.
                File.Move(path, Path.Combine(Path.GetDirectoryName(path), newName));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes a beginning string from the specified path. This is used to strip root paths from file names
        /// in desired applications. This does not strip backslashes.
        /// </summary>
        /// <param name="path">The path to remove a root start from.</param>
        /// <param name="startingDirectory">The subdirectory that should be removed from the path.</param>
        public static string RemoveStartingDirectory(string path, string startingDirectory)
        {
            if (path == null || path.Length == 0 || startingDirectory == null || startingDirectory.Length == 0)
                return path;

            // The prefix match ignores case but not separators; for example "C:\A\B" with "C:\A"
            // gives "B".
            if (path.ToLower().StartsWith(startingDirectory.ToLower()))
            {
                path = path.Remove(0, startingDirectory.Length);
                // Only backslashes are trimmed, and a prefix like "C:\Ab" matching "C:\A" also
                // gets stripped.
                return path.TrimStart(new char[] { '\\' });
            }
            return path;
        }

        /// <summary>
        /// Maps a relative basated path at the root of the application path.
        /// </summary>
        public static string Map( this string path)
        {
            // An absolute path argument makes Path.Combine return that path unchanged.
            return Path.Combine(Application.StartupPath, path);
        }

        /// <summary>
        /// Returns a result for checking the specified files conditions against a general set of failure conditions.
        /// </summary>
        public static CheckFileResult CheckFile(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            if (!fi.Exists)
                return CheckFileResult.NotExists;

            if (fi.Length == 0)
                return CheckFileResult.Empty;
            FileStream fs = null;

            try
            {
                // The stream is opened only to test access and is closed in the finally block.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch (SecurityException)
            {
                return CheckFileResult.MissingPrivileges;
            }
            catch (Exception)
            {
                return CheckFileResult.GeneralFailure;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }

            // Read-only is reported after the empty and open checks, so a read-only file that is
            // empty or cannot be opened is not reported as loadable.
            if (fi.IsReadOnly)
                return CheckFileResult.ReadOnly;

            return CheckFileResult.OK;
        }

        /// <summary>
        /// Checks to see if the specified file can be read, this includes checking the following conditions
        /// for general failure when loading files.
        /// The file exists, its not readonly, it has a length, and it can be opened up for read access
        /// with the current security privileges. 
        /// </summary>
        public static bool CheckFileCanRead(string filename)
        {
            CheckFileResult result = CheckFile(filename);
            //If we are OK, we can go on, if we are ReadOnly, we can open the file, its just readonly
            //but thats okay for reading, so readonly files are still considered loadable.
            return (result == CheckFileResult.OK || result == CheckFileResult.ReadOnly);
        }

        /// <summary>
        /// Deletes the specified file, the directory is not checked to be present after deleting the fiile.
        /// </summary>
        /// <param name="filename"></param>
        public static void DeleteFile(string filename)
        {
            try
            {
                File.Delete(filename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calculates a relative path given a primay directory (eg the reference point to move from)
        /// and the file to get a relative path to.
        /// </summary>
        /// <param name="primaryPath">The relative path basis to move from.</param>
        /// <param name="absoluteFile">The full existing file path to make a relative file path from.</param>
        /// <returns>A fully relative path given this specific primary path.</returns>
        public static string CalculateRelativePath(string primaryPath, string absoluteFile)
        {
            // Only Path.DirectorySeparatorChar is split on, so paths using forward slashes compare
            // as single segments.
            String[] absoluteDirectories = primaryPath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);

            String[] relativeDirectories = absoluteFile.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);


            //Get the shortest of the two paths
            int length = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;

            //Use to determine where in the loop we exited
            int lastCommonRoot = -1;

            

            //Find common root
            for (int x = 0; x < length; x++)
            {
                // Segments are compared case-insensitively, to match Windows paths.
                if (absoluteDirectories[x].ToLower().Equals(relativeDirectories[x].ToLower()))
                {
                    //Keep track of the last compared folder
                    lastCommonRoot = x;
                }
                else
                {
                    //If we fail on the first node, just return the absoluteFile path as the relative path
                    if (x == 0)
                    
                        return absoluteFile;
                    
                    //Break if we have found a different folder
                    break;
                }
            }

            //Build up the relative path
            StringBuilder relativePath = new StringBuilder();

            //Add on the ..
            for (int x = lastCommonRoot + 1; x < absoluteDirectories.Length; x++)
            {
                if (x > lastCommonRoot + 1) relativePath.Append(Path.DirectorySeparatorChar);
                relativePath.Append("..");
            }

            //Add on folders
            if (relativePath.Length == 0)
                relativePath.Append(".");
            for (int x = lastCommonRoot + 1; x < relativeDirectories.Length; x++)
            {
                relativePath.Append(Path.DirectorySeparatorChar);
                relativePath.Append(relativeDirectories[x]);
            }

            return relativePath.ToString();
        }
        /// <summary>
        /// Gets the type of check result for this file existance checker routine.
        /// </summary>
        public static string CheckFileResultToString(this CheckFileResult result) {
            switch (result)
            {
                case CheckFileResult.OK:
                    return "File can be accessed.";
                case CheckFileResult.NotExists:
                    return "File does not exist.";
                case CheckFileResult.ReadOnly:
                    return "File is marked as read-only.";
                case CheckFileResult.Empty:
                    return "File is empty and has no data.";
                case CheckFileResult.MissingPrivileges:
                    return "File requires privileges not granted to the current user.";
                case CheckFileResult.GeneralFailure:
                    return "File could not be opened, it may be locked or may have been moved.";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Ensures the C# settings application data path exists.
        /// </summary>
        public static string EnsureAppDataPath(string productFolder)
        {
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string appBasePath = Path.Combine(appdata, productFolder);
            if (!Directory.Exists(appBasePath))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(appBasePath);
            }
            return appBasePath;
        }

        /// <summary>
        /// Ensures the C# settings application data directory exists, and appends the subdirectory path as well.
        /// </summary>
        /// <param name="appendPath">A subdirectory inside the applications AppData directory.</param>
        /// <returns></returns>
        public static string EnsureAppDataPath(string productFolder, string appendPath)
        {
            // The base product folder is created first, then the subfolder; a failure creating the
            // subfolder is swallowed.
            string path = Path.Combine(EnsureAppDataPath(productFolder), appendPath);
            CreateDirectoryIfNotExists(path);
            return path;
        }


        /// <summary>
        /// Gets the path to the Windows directory.
        /// </summary>
        /// <returns></returns>
        public static string GetWindowsDirectory()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);

            // The return value is the number of characters copied, or the required size when the
            // buffer is too small, which would make ToString throw.
            uint uiRet = GetWindowsDirectory(sb, 255);
            return sb.ToString(0, (int)uiRet);
        }

        public static bool CreateDirectoryIfNotExists(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
                // Any failure returns false instead of throwing.
                return false;
            }
            return true;
        }
    }

}
