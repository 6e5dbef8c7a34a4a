using Microsoft.Deployment.WindowsInstaller;
using System;
using System.Collections.Generic;
using System.IO;

namespace ScoInstaller.UpdatesManager
{
    public class BackupCustomActions
    {
        private static List<string> backupFiles = new List<string>
        {
            "Config.xml",
            "Devices.xml",
            Path.Combine("Databases", "updates.db")
        };

        const string backupDirName = "backup";

        /// <summary>
        /// Creates the parent folder of filePath, along with any missing ancestors, because
        /// File.Copy does not create folders.
        /// </summary>
        static void CreateDirIfNeeded(string filePath)
        {
            string dirName = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }
        }

        [CustomAction]
        public static ActionResult CreateBackup(Session session)
        {
            try
            {
                string backupDir = Path.Combine(session["INSTALLDIR"], backupDirName);
                foreach (var file in backupFiles)
                {
                    string target = Path.Combine(backupDir, file);
                    string source = Path.Combine(session["INSTALLDIR"], file);

                    CreateDirIfNeeded(target);
                    // Overwrites an earlier backup. A missing source file throws and ends the
                    // loop, so files copied before it stay copied and the action returns Failure.
                    File.Copy(source, target, true);
                }
                session.Log("Configuration and databases copied to {0}", backupDir);
            }
            catch (Exception ex)
            {
                session.Log("Creating backup failed: {0}\n{1}", ex.Message, ex.StackTrace);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult RestoreFromBackup(Session session)
        {
            try
            {
                string backupDir = Path.Combine(session["INSTALLDIR"], backupDirName);
                foreach (var file in backupFiles)
                {
                    string source = Path.Combine(backupDir, file);
                    string target = Path.Combine(session["INSTALLDIR"], file);
                    // Writes straight to the installed locations, so no folders are created. A
                    // missing backup file throws and the action returns Failure, but files
                    // restored before it stay restored.
                    File.Copy(source, target, true);
                }
                session.Log("Configuration and databases restored from backup");
            }
            catch (Exception ex)
            {
                session.Log("Failed to restore configuration and databses from backup: {0}\n{1}", ex.Message, ex.StackTrace);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult RemoveBackup(Session session)
        {
            try
            {
                // remove all files, as well underlying directories if any
                string backupDir = Path.Combine(session["INSTALLDIR"], backupDirName);
                foreach (var file in backupFiles)
                {
                    string fileToDelete = Path.Combine(backupDir, file);

                    if (File.Exists(fileToDelete))
                    {
                        File.Delete(fileToDelete);
                    }
                }

                if (Directory.Exists(backupDir))
                {
                    // The recursive delete also removes the Databases subfolder and anything else
                    // left in the backup folder.
                    Directory.Delete(backupDir, true);
                }
                session.Log("Backup directory removed: {0}", backupDir);
            }
            catch (Exception ex)
            {
                // The failure is only logged, and the method still returns Success below.
                session.Log("Failed to remove backup: {0}\n{1}", ex.Message, ex.StackTrace);
            }
            return ActionResult.Success;
        }

    }
}
