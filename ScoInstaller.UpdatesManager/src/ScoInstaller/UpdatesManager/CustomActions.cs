/*
 * Custom actions that detect an existing installation and bring its configuration and updates
 * database up to date. CheckIfUpdate sets ISUPDATE and CURRENTVERSION from the files present in
 * INSTALLDIR. InitiliazeUpdateProcess loads SQLite, initializes the Configuration and Devices
 * singletons, and reads which update numbers updates.db already records. It then finds every
 * IUpdate class with an UpdateNumber attribute by reflection and runs the unrecorded ones in
 * ascending order, recording each as soon as it succeeds. HandleInstalationError runs
 * RestoreFromBackup and then CopyLogFile.
 */
using Finisar.SQLite;
using Microsoft.Deployment.WindowsInstaller;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ScoInstaller.UpdatesManager
{
    /// <summary>
    /// Tags an IUpdate class with its sequence number. CheckAvailalbleUpdates uses this number as
    /// the key that orders execution and matches rows in executedupdates.
    /// </summary>
    public sealed class UpdateNumber : Attribute
    {
        readonly int number;

        public UpdateNumber(int number)
        {
            this.number = number;
        }

        public int Number
        {
            get { return number; }
        }
    }

    public class CustomActions
    {
        /// <summary>
        /// Shared by every call in this class. InitiliazeUpdateProcess sets its ChainName from
        /// CHAINNAME and passes it to the updates through UpdateContext.
        /// </summary>
        static readonly ChainNameHelper ChainNameHelper = new ChainNameHelper();
        /// <summary>
        /// Win32 LoadLibrary, which Load uses to bring the extracted library into the process.
        /// SetLastError lets a Win32Exception read the failure code.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibrary(string lpFileName);

        [CustomAction]
        public static ActionResult CheckIfUpdate(Session session)
        {
            string installationDir = session["INSTALLDIR"];
            string configPath = Path.Combine(installationDir, "Config.xml");
            string exeName = string.Format("SelfCheckout.{0}.exe", session["CHAINNAME"]);
            string exePath = Path.Combine(installationDir, exeName);
            // Counts as an update only when Config.xml and the chain's executable both already
            // exist, for example SelfCheckout.abc.exe when CHAINNAME is abc.
            bool isUpdate =  File.Exists(configPath) && File.Exists(exePath);
            session["ISUPDATE"] = isUpdate ? "1" : "0";
            if (isUpdate)
            {
                // The version string is read from the existing executable's version resource.
                session["CURRENTVERSION"] = FileVersionInfo.GetVersionInfo(exePath).FileVersion;
            }
            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult HandleInstalationError(Session session)
        {
            try
            {
                // The finally block makes CopyLogFile run even when RestoreFromBackup throws. In
                // that case the exception still leaves this method.
                session.DoAction("RestoreFromBackup");
            }
            finally
            {
                session.DoAction("CopyLogFile");
            }
            return ActionResult.Success;
        }


        [CustomAction]
        public static ActionResult InitiliazeUpdateProcess(Session session)
        {
            session.Log("Starting updates");
            SQLiteConnection conn = null;
            // load sqlite3.dll reference from resources (Windows; elsewhere the system's SQLite serves)
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    Load("ScoInstaller.UpdatesManager.sqlite3.dll", "sqlite3.dll");
                }
                string installationDir = session["INSTALLDIR"];
                string databasesDir = Path.Combine(installationDir, "Databases");
                string pathToDatabase = Path.Combine(databasesDir, "updates.db");
                // A missing database ends the action with Failure before any update runs.
                if (!File.Exists(pathToDatabase))
                {
                    throw new Exception(pathToDatabase + " not found");
                }
                // Both singletons are initialized from INSTALLDIR before any update runs, because
                // the updates read and save Config.xml through Singleton<Configuration>.
                Singleton<Configuration>.Instance.Init(session["INSTALLDIR"]);
                Singleton<Devices>.Instance.Init(session["INSTALLDIR"]);
                ChainNameHelper.ChainName = session["CHAINNAME"];
                conn = CreateConnection(pathToDatabase);
                conn.Open();
                session.Log("Connected to {0} database", pathToDatabase);
                List<int> executedUpdates = CheckExecutedUpdates(conn);
                SortedDictionary<int, IUpdate> updates = CheckAvailalbleUpdates();
                // rest all available updates from executed updates.
                // at the end only missing updates should be left.
                foreach (int updateNumber in executedUpdates)
                {
                    if (executedUpdates.Contains(updateNumber))
                    {
                        updates.Remove(updateNumber);
                    }
                }
                var context = new UpdateContext(ChainNameHelper);
                // execute left updates
                foreach (var pair in updates)
                {
                    session.Log("Executing update {0}", pair.Key);
                    pair.Value.Execute(context);
                    // An update is recorded only after Execute returns. If it throws, the loop
                    // stops, later updates do not run, and that update is tried again on the next
                    // run; updates run before it stay recorded.
                    MarkUpdateExecuted(pair.Key, conn);
                    session.Log("Update {0} executed sucessfully", pair.Key);
                }
            }
            catch (Exception ex)
            {
                session.Log("Error during executing update: {0}", ex.Message);
                session.Log(ex.StackTrace);
                return ActionResult.Failure;
            }
            finally
            {
                if (conn != null)
                {
                    // Disposing in finally closes the database on both the success and the failure
                    // path.
                    conn.Dispose();
                }
            }
            session.Log("Update completed sucessfully");
            return ActionResult.Success;
        }

        private static SQLiteConnection CreateConnection(string path)
        {
            // New=False asks the provider to open the existing file rather than create a new
            // database.
            var connectionString = string.Format("Data Source={0};Version=3;New=False;Compress=True;", path);
            return new SQLiteConnection(connectionString);
        }

        private static void MarkUpdateExecuted(int number, SQLiteConnection connection)
        { 
            using(var command = connection.CreateCommand())
            {
                // Stores the number with the current time converted to UTC and formatted as text.
                command.CommandText = string.Format("insert into executedupdates(updateNumber, updateDate) values ({0}, '{1}')", number, DateTime.Now.ToUniversalTime());
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Collects every updateNumber row in executedupdates. Duplicate rows are kept, and
        /// removing an already removed key later has no effect.
        /// </summary>
        private static List<int> CheckExecutedUpdates(SQLiteConnection connection)
        {
            var executedUpdates = new List<int>();
            var command = connection.CreateCommand();
            command.CommandText = "select updateNumber from executedupdates";
            command.CommandType = CommandType.Text;
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                executedUpdates.Add(reader.GetInt32(0));
            }
            reader.Close();
            return executedUpdates;
        }

        /// <summary>
        /// Scans the assembly's types and keeps those that implement IUpdate and carry
        /// UpdateNumber, creating each through its public parameterless constructor. Implementers
        /// without the attribute are skipped. A type without that constructor makes GetConstructor
        /// return null, which throws at Invoke. Two classes with the same number make Add throw.
        /// </summary>
        private static SortedDictionary<int, IUpdate> CheckAvailalbleUpdates()
        {
            var updatesDict = new SortedDictionary<int, IUpdate>();
            var listOfTypes = Assembly.Load("ScoInstaller.UpdatesManager").GetTypes();
            foreach(var type in listOfTypes)
            {
                bool inheritIUpdate = false;
                var interfaces = type.GetInterfaces();
                foreach(var i in interfaces)
                {
                    if(i == typeof(IUpdate))
                    {
                        inheritIUpdate = true;
                        break;
                    }
                }
                if(inheritIUpdate)
                {
                    var attrs = type.GetCustomAttributes(typeof(UpdateNumber), false);
                    if(attrs.Length > 0)
                    {
                        updatesDict.Add((attrs[0] as UpdateNumber).Number, 
                            (IUpdate)type.GetConstructor(Type.EmptyTypes).Invoke(null));
                    }
                }
            }
            return updatesDict;
        }

        /// <summary>
        /// Copies an embedded resource to the temp folder under fileName, then loads it with
        /// LoadLibrary. A missing resource or a failed load throws.
        /// </summary>
        public static void Load(string embeddedResource, string fileName)
        {
            byte[] libraryBytes = null;
            var assembly = Assembly.GetExecutingAssembly();
            using (var resFilestream = assembly.GetManifestResourceStream(embeddedResource))
            {
                if (resFilestream == null)
                {
                    throw new Exception(embeddedResource + " is not found in Embedded Resources.");
                }
                libraryBytes = new byte[resFilestream.Length];
                resFilestream.Read(libraryBytes, 0, libraryBytes.Length);
            }

            var baseDirectory = Path.GetTempPath();
            var pathToFile = Path.Combine(baseDirectory, fileName);
            // Overwrites any existing file of that name in the temp folder.
            File.WriteAllBytes(pathToFile, libraryBytes);

            if (LoadLibrary(pathToFile) == IntPtr.Zero)
            {
                // The Win32Exception is created right after the failed call, so it picks up the
                // last Win32 error and becomes the inner exception.
                Win32Exception winEx = new Win32Exception();
                throw new DllNotFoundException("Unable to load library: " + fileName, winEx);
            }
        }
    }
}
