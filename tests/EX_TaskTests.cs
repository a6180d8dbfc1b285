using System;
using System.IO;
using Xunit;

namespace CleanCenterMaster.Tests
{
    public class EX_TaskTests
    {
        [Fact]
        public void DeleteDeleteFolderTaskRemovesTheTask()
        {
            // schtasks from stubs/ keeps each task as a file in SCHTASKS_DIR.
            string tasksDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string task = Path.Combine(tasksDir, "CleanCenterMaster_DeleteFolder");
            Directory.CreateDirectory(tasksDir);
            File.WriteAllText(task, "");
            Environment.SetEnvironmentVariable("SCHTASKS_DIR", tasksDir);

            EX_Task.DeleteDeleteFolderTask();

            Assert.False(File.Exists(task));
        }
    }
}
