/*
 * Checks the Paths helpers against real files in a TempFolder. The helpers cover file-state
 * checks, creating and removing a folder under the user's application data, renaming, temporary
 * files, and deleting files and folders. They also cover cleaning file names and working out
 * relative paths. Several cases repeat an operation on something already gone, to fix what is
 * returned then.
 */
using System;
using System.IO;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class PathsTests
    {
        [Fact]
        public void CheckFileReportsEachCondition()
        {
            using (var folder = new TempFolder())
            {
                File.WriteAllText(folder.File("full.txt"), "x");
                File.WriteAllText(folder.File("empty.txt"), "");
                File.WriteAllText(folder.File("locked.txt"), "x");
                // A read-only file is reported by CheckFile as ReadOnly, yet it still counts as
                // readable, while an empty file does not.
                new FileInfo(folder.File("locked.txt")).IsReadOnly = true;

                Assert.Equal(CheckFileResult.OK, Paths.CheckFile(folder.File("full.txt")));
                Assert.Equal(CheckFileResult.NotExists, Paths.CheckFile(folder.File("none.txt")));
                Assert.Equal(CheckFileResult.Empty, Paths.CheckFile(folder.File("empty.txt")));
                Assert.Equal(CheckFileResult.ReadOnly, Paths.CheckFile(folder.File("locked.txt")));

                Assert.True(Paths.CheckFileCanRead(folder.File("full.txt")));
                Assert.True(Paths.CheckFileCanRead(folder.File("locked.txt")));
                Assert.False(Paths.CheckFileCanRead(folder.File("empty.txt")));
                Assert.Equal("File does not exist.", CheckFileResult.NotExists.CheckFileResultToString());
            }
        }

        [Fact]
        public void AppDataFoldersAreMadeUnderTheUsersApplicationData()
        {
            string product = "TrayTests" + Guid.NewGuid().ToString("N");
            // Creates Logs under the product folder in ApplicationData and returns its path.
            // DeleteDirectory then removes the whole product folder.
            string logs = Paths.EnsureAppDataPath(product, "Logs");
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), product);

            Assert.Equal(Path.Combine(root, "Logs"), logs);
            Assert.True(Directory.Exists(logs));
            Assert.True(Paths.DeleteDirectory(root));
            Assert.False(Directory.Exists(root));
        }

        [Fact]
        public void FilesAreRenamedCopiedAndDeleted()
        {
            using (var folder = new TempFolder())
            {
                Directory.CreateDirectory(folder.File("sub"));
                File.WriteAllText(folder.File("sub/a.txt"), "a");
                new FileInfo(folder.File("sub/a.txt")).IsReadOnly = true;

                // RenameFile takes a new name, not a path, and works on a read-only file. Renaming
                // a file that is no longer there returns false.
                Assert.True(Paths.RenameFile(folder.File("sub/a.txt"), "b.txt"));
                Assert.True(File.Exists(folder.File("sub/b.txt")));
                Assert.False(Paths.RenameFile(folder.File("sub/a.txt"), "c.txt"));

                FileInfo temporary = Paths.WriteTemporaryFile("text", ".bat");
                Assert.Equal(".bat", temporary.Extension);
                Assert.Equal("text", File.ReadAllText(temporary.FullName));
                // Deleting twice does not throw, so DeleteFile accepts a file that is already
                // gone.
                Paths.DeleteFile(temporary.FullName);
                Paths.DeleteFile(temporary.FullName);
                Assert.False(File.Exists(temporary.FullName));

                Assert.True(Paths.DeleteDirectory(folder.File("sub")));
                Assert.False(Directory.Exists(folder.File("sub")));
                // DeleteDirectory also returns true for a folder that does not exist.
                Assert.True(Paths.DeleteDirectory(folder.File("sub")));
            }
        }

        [Fact]
        public void NamesAndRelativePaths()
        {
            // Slash, colon and question mark are removed, and with true the period goes too.
            Assert.Equal("ab.txt", Paths.StripInvalidFileNameCharacters("a/b:?.txt", false));
            Assert.Equal("abtxt", Paths.StripInvalidFileNameCharacters("a/b:?.txt", true));

            char s = Path.DirectorySeparatorChar;
            string primary = s + "data" + s + "one" + s + "two";
            // The primary path is a folder, so a file in a sibling folder is one step up, and a
            // file inside it starts with "." and a separator.
            Assert.Equal(".." + s + "three" + s + "f.txt", Paths.CalculateRelativePath(primary, s + "data" + s + "one" + s + "three" + s + "f.txt"));
            Assert.Equal("." + s + "f.txt", Paths.CalculateRelativePath(primary, primary + s + "f.txt"));
            // The prefix matches regardless of case, and the leading separator is dropped from
            // what remains.
            Assert.Equal("B", Paths.RemoveStartingDirectory(@"C:\A\B", @"c:\a"));
        }
    }
}
