using System;
using System.Windows;

namespace CleanCenterMaster
{
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args.Length > 0 && string.Equals(e.Args[0], "/DeleteFolder", StringComparison.OrdinalIgnoreCase))
            {
                DeleteFolderWorker.Run();
                EX_Task.DeleteDeleteFolderTask();
                // Shuts down before base.OnStartup, so no window opens.
                Shutdown(0);
                return;
            }
            base.OnStartup(e);
        }
    }
}
