using System.IO;
using Microsoft.Win32;
using Xunit;

namespace CleanCenterMaster.Tests
{
    // Both tests use the one saved-paths key, so they stay in this class and never run at once.
    public class DeleteFolderWorkerTests
    {
        private const string SavedPathsRegKey = @"SOFTWARE\PELRAVEL\CleanCenterMaster";

        private static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(path, "Sub"));
            File.WriteAllText(Path.Combine(path, "file.txt"), "");
            File.WriteAllText(Path.Combine(path, "Sub", "file.txt"), "");
            return path;
        }

        [Fact]
        public void RunDeletesSavedFoldersKeepsDCv2AndClearsSavedPaths()
        {
            string[] folders = { NewFolder(), NewFolder(), NewFolder(), NewFolder(), NewFolder(), NewFolder() };
            string programDataMC = NewFolder();
            string dcv2 = Path.Combine(programDataMC, "DCv2");
            Directory.CreateDirectory(Path.Combine(dcv2, "App"));
            File.WriteAllText(Path.Combine(dcv2, "user.config"), "");
            File.WriteAllText(Path.Combine(dcv2, "App", "user.config"), "");
            File.WriteAllText(Path.Combine(dcv2, "keep.txt"), "");

            DeleteFolderWorker.SavePaths(folders[0], folders[1], folders[2], folders[3], folders[4], folders[5], programDataMC);
            DeleteFolderWorker.Run();

            Assert.All(folders, folder => Assert.False(Directory.Exists(folder)));
            Assert.Equal(new[] { dcv2 }, Directory.GetFileSystemEntries(programDataMC));
            Assert.Equal(new[] { Path.Combine(dcv2, "keep.txt") }, Directory.GetFiles(dcv2, "*", SearchOption.AllDirectories));
            Assert.Null(Registry.LocalMachine.OpenSubKey(SavedPathsRegKey));
            Directory.Delete(programDataMC, recursive: true);
        }

        [Fact]
        public void RunSkipsEmptyAndMissingPathsAndClearsSavedPaths()
        {
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string workPathNB = NewFolder();

            // The nulls saved before WorkPath_NB must not keep it from being saved.
            DeleteFolderWorker.SavePaths(null, missing, null, null, null, workPathNB, null);
            DeleteFolderWorker.Run();

            Assert.False(Directory.Exists(workPathNB));
            Assert.Null(Registry.LocalMachine.OpenSubKey(SavedPathsRegKey));
        }
    }
}
