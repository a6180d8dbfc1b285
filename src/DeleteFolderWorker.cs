using System;
using System.IO;
using Microsoft.Win32;

namespace CleanCenterMaster
{
    internal static class DeleteFolderWorker
    {
        private static readonly string LogDir =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PELRAVEL\PELRAVEL Center");
        private static readonly string LogPath = Path.Combine(LogDir, "CCM_Clean.log");
        private static void WriteLog(string msg)
        {
            try { File.AppendAllText(LogPath, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {msg}{Environment.NewLine}"); }
            catch { }
        }

        private static readonly string SavedPathsRegKey = @"SOFTWARE\PELRAVEL\CleanCenterMaster";

        public static void Run()
        {
            WriteLog("--- Delete Folder Worker Start ---");

            // All paths are read before any deletion, and the key is only removed after the last
            // delete.
            string workPathOne = ReadSavedPath("WorkPath_ONE");
            string workPathMC = ReadSavedPath("WorkPath_MC");
            string appDataMC = ReadSavedPath("AppDataMC");
            string kairosDuet = ReadSavedPath("KairosDuet");
            string duet = ReadSavedPath("Duet");
            string workPathNB = ReadSavedPath("WorkPath_NB");
            string programDataMC = ReadSavedPath("ProgramDataMC");

            DeleteFolder(workPathOne);
            DeleteFolder(workPathMC);
            DeleteFolder(appDataMC);
            DeleteFolder(kairosDuet);
            DeleteFolder(duet);
            DeleteFolder(workPathNB);
            DeleteFolder(programDataMC, keepDCv2: true);

            // The saved paths are cleared whatever the deletes achieved, so a later run finds only
            // empty values and does nothing.
            ClearSavedPaths();
            WriteLog("--- Delete FolderWorker End ---");
        }

        public static void SavePaths(string workPathOne, string workPathMC, string appDataMC,
                                     string kairosDuet, string duet, string workPathNB, string programDataMC)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SavedPathsRegKey, writable: true))
                {
                    if (key == null) return;
                    // Null is stored as an empty string because SetValue rejects null values.
                    key.SetValue("WorkPath_ONE", workPathOne ?? "");
                    key.SetValue("WorkPath_MC", workPathMC ?? "");
                    key.SetValue("AppDataMC", appDataMC ?? "");
                    key.SetValue("KairosDuet", kairosDuet ?? "");
                    key.SetValue("Duet", duet ?? "");
                    key.SetValue("WorkPath_NB", workPathNB ?? "");
                    key.SetValue("ProgramDataMC", programDataMC ?? "");
                }
            }
            catch { }
        }

        private static string ReadSavedPath(string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SavedPathsRegKey))
                    return key?.GetValue(valueName)?.ToString() ?? "";
            }
            catch { return ""; }
        }

        private static void ClearSavedPaths()
        {
            try { Registry.LocalMachine.DeleteSubKeyTree(SavedPathsRegKey, throwOnMissingSubKey: false); }
            catch { }
        }

        private static void DeleteFolder(string path, bool keepDCv2 = false)
        {
            // An empty value means the path was missing or unreadable, and it is skipped.
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                return;

            WriteLog($"DeleteFolder: {path} (keepDCv2={keepDCv2})");
            try
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    // The log file is skipped so a folder that contains it can still be cleaned
                    // while logging goes on. That folder's own delete then fails quietly, because
                    // it is not empty.
                    if (file.Equals(LogPath, StringComparison.OrdinalIgnoreCase)) continue;
                    try { File.Delete(file); } catch { }
                }

                foreach (string dir in Directory.GetDirectories(path))
                {
                    if (keepDCv2 && Path.GetFileName(dir).Equals("DCv2", StringComparison.OrdinalIgnoreCase))
                    {
                        // Inside DCv2 only files named user.config are removed, at any depth. All
                        // other content is kept.
                        foreach (string userConfig in Directory.GetFiles(dir, "user.config", SearchOption.AllDirectories))
                        {
                            try { File.Delete(userConfig); } catch { }
                        }
                    }
                    else
                    {
                        try { Directory.Delete(dir, recursive: true); } catch { }
                    }
                }

                // With keepDCv2 the root still holds DCv2, so it is never deleted.
                if (!keepDCv2)
                {
                    // A non-recursive delete removes the folder only if everything inside it was
                    // removed. Otherwise the error is ignored and the folder stays.
                    try { Directory.Delete(path); } catch { }
                }
            }
            catch (Exception ex) { WriteLog($"DeleteFolder EXCEPTION: {ex.Message}"); }
        }
    }
}
