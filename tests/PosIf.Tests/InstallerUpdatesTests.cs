/*
 * Runs the installer's custom actions against a scratch install directory. Each test gets a fresh
 * folder with a minimal Config.xml, a Devices.xml and an updates.db holding an empty
 * executedupdates table. It also gets a Session carrying INSTALLDIR and CHAINNAME. The tests cover
 * detecting an installed program, running pending updates once, two chain updates, a missing
 * database, and backup and restore. Query reads the database directly to see which update numbers
 * are recorded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Deployment.WindowsInstaller;
using Mono.Data.Sqlite;
using ScoInstaller.UpdatesManager;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using ScoInstaller.UpdatesManager.Updates;
using Xunit;

namespace PosIf.Tests
{
    // One class, so the tests run one after another: the updates share one Config.xml singleton and chain name.
    public class InstallerUpdatesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test works in its own folder, which
        /// Dispose removes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sco-install-" + Guid.NewGuid().ToString("N"));
        private readonly Session session = Session.FromHandle((IntPtr)1, false);

        public InstallerUpdatesTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "Databases"));
            File.WriteAllText(Path.Combine(dir, "Config.xml"), "<Configuration><Lights><AppStateLightPatternMappings /></Lights></Configuration>");
            File.WriteAllText(Path.Combine(dir, "Devices.xml"), "<Devices />");
            // Opening the connection in Query creates updates.db, so this call also makes the
            // database file.
            Query("create table executedupdates(updateNumber integer, updateDate text)");
            session["INSTALLDIR"] = dir;
            session["CHAINNAME"] = "vanilla";
        }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Opens a new connection on each call and returns the first column of the first row.
        /// SQLite integers come back as long, which is why the expected values are written as 100L.
        /// </summary>
        private object Query(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(dir, "Databases", "updates.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return command.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void ChecksIfAnInstalledProgramIsUpdated()
        {
            // With no SelfCheckout.vanilla.exe in the folder ("vanilla" being the CHAINNAME set in
            // the constructor), ISUPDATE is "0".
            Assert.Equal(ActionResult.Success, CustomActions.CheckIfUpdate(session));
            Assert.Equal("0", session["ISUPDATE"]);

            string program = typeof(CustomActions).Assembly.Location;
            // Any assembly copied under that name counts as installed, and its file version
            // becomes CURRENTVERSION.
            File.Copy(program, Path.Combine(dir, "SelfCheckout.vanilla.exe"));
            Assert.Equal(ActionResult.Success, CustomActions.CheckIfUpdate(session));
            Assert.Equal("1", session["ISUPDATE"]);
            Assert.Equal(FileVersionInfo.GetVersionInfo(program).FileVersion, session["CURRENTVERSION"]);
        }

        [Fact]
        public void RunsEachPendingUpdateOnce()
        {
            // Marks update 17 as already run, so the process must skip it.
            Query("insert into executedupdates values (17, 'earlier')");
            Assert.Equal(ActionResult.Success, CustomActions.InitiliazeUpdateProcess(session));
            // Expects 100 distinct numbers with the highest at 104, counting the 17 inserted by
            // hand.
            Assert.Equal(100L, Query("select count(distinct updateNumber) from executedupdates"));
            Assert.Equal(104L, Query("select max(updateNumber) from executedupdates"));
            string migrated = File.ReadAllText(Path.Combine(dir, "Config.xml"));
            Assert.Contains("<Name>HardAlarm</Name>", migrated); // 102's light patterns
            Assert.DoesNotContain("SecurityScaleCustomerOwnBagTooHeavy", migrated); // 17 counts as done

            // A second run finds nothing pending: it adds no rows and leaves Config.xml exactly as
            // it was.
            Assert.Equal(ActionResult.Success, CustomActions.InitiliazeUpdateProcess(session));
            Assert.Equal(100L, Query("select count(*) from executedupdates"));
            Assert.Equal(migrated, File.ReadAllText(Path.Combine(dir, "Config.xml")));
        }

        /// <summary>
        /// Gives an UpdateContext a fixed lower-case chain name.
        /// </summary>
        private class Chain : ChainNameProvider
        {
            private readonly string name;
            public Chain(string name) { this.name = name; }
            protected override string GetLowerCaseChainName() { return name; }
        }

        [Fact]
        public void ChainUpdatesGiveEachLanguageAndMessageItsOwnRecording()
        {
            // The installer takes its chain name once per process, so each chain's update runs here by itself.
            File.WriteAllText(Path.Combine(dir, "Config.xml"), "<Root><AuditoryInformation /></Root>");
            // Points the shared configuration at this test's folder before the updates edit it.
            Singleton<Configuration>.Instance.Init(dir);
            new Update0007().Execute(new UpdateContext(new Chain("evletro")));
            new Update0066().Execute(new UpdateContext(new Chain("solvonor")));

            // Each Item is flattened to "type language path", so both updates' entries can be
            // checked as plain strings.
            var paths = XDocument.Load(Path.Combine(dir, "Config.xml")).Descendants("Item")
                .Select(item => item.Element("InformationType").Value + " " + item.Element("Language").Value + " " + item.Element("Path").Value);
            Assert.Contains(@"PaymentRejected de-DE Assets\VoiceMessages\de-DE\PaymentRejected.wav", paths);
            Assert.Contains(@"FollowPinPadCommands en-US Assets\VoiceMessages\en-US\FollowPinPadCommands.wav", paths);
        }

        [Fact]
        public void FailsWithoutUpdatesDatabase()
        {
            // Removing the database that the constructor made must turn the run into Failure.
            File.Delete(Path.Combine(dir, "Databases", "updates.db"));
            Assert.Equal(ActionResult.Failure, CustomActions.InitiliazeUpdateProcess(session));
        }

        [Fact]
        public void BacksUpAndRestoresConfiguration()
        {
            string config = Path.Combine(dir, "Config.xml"), original = File.ReadAllText(config);
            // The backup also covers updates.db: the row added after the backup is gone once it is
            // restored. RemoveBackup then deletes the backup folder under the install directory.
            Assert.Equal(ActionResult.Success, BackupCustomActions.CreateBackup(session));
            File.WriteAllText(config, "<Configuration />");
            Query("insert into executedupdates values (1, 'now')");
            Assert.Equal(ActionResult.Success, BackupCustomActions.RestoreFromBackup(session));
            Assert.Equal(original, File.ReadAllText(config));
            Assert.Equal(0L, Query("select count(*) from executedupdates"));
            Assert.Equal(ActionResult.Success, BackupCustomActions.RemoveBackup(session));
            Assert.False(Directory.Exists(Path.Combine(dir, "backup")));
        }
    }
}
