using System.Diagnostics;

namespace CleanCenterMaster
{
    internal static class EX_Task
    {
        private const string DeleteFolderTaskName = "CleanCenterMaster_DeleteFolder";

        public static void DeleteDeleteFolderTask()
        {
            // The task may be gone already, so a failed delete is ignored.
            try
            {
                var startInfo = new ProcessStartInfo("schtasks", $"/Delete /TN \"{DeleteFolderTaskName}\" /F")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                using (Process process = Process.Start(startInfo))
                    process.WaitForExit();
            }
            catch { }
        }
    }
}
