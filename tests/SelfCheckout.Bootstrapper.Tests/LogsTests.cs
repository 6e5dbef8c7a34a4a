/*
 * Runs LogsHelper.CleanupLogs on a fresh temporary logs folder that holds the current log and 40
 * dated ones, then checks which files stay, which are zipped one per day, and which are deleted.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SelfCheckout.Bootstrapper.Helpers;
using Xunit;

namespace SelfCheckout.Bootstrapper.Tests
{
    public class LogsTests
    {
        [Fact]
        public void OldLogsAreArchivedThenDeleted()
        {
            string logs = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "logs")).FullName;
            for (int day = 1; day <= 40; day++)
            {
                // Day n is dated n days before today, so the outcome does not depend on the day
                // the test runs.
                File.WriteAllText(Path.Combine(logs, "SelfCheckout.log." + DateTime.Today.AddDays(-day).ToString("yyyy-MM-dd")), "day " + day);
            }
            File.WriteAllText(Path.Combine(logs, "SelfCheckout.log"), "today");

            LogsHelper.CleanupLogs(logs, "SelfCheckout.log", 7, 10);

            // The 7 newest days stay; days 8 to 30 (deletion waits at least 30 days) are zipped; older ones go.
            Assert.Equal(8, Directory.GetFiles(logs).Length);
            Assert.True(File.Exists(Path.Combine(logs, "SelfCheckout.log." + DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd"))));
            string[] archives = Directory.GetFiles(Path.Combine(logs, "archives"));
            // 23 archives means one each for days 8 through 30.
            Assert.Equal(23, archives.Length);
            string day8 = Path.Combine(logs, "archives", "SelfCheckout.log." + DateTime.Today.AddDays(-8).ToString("yyyy-MM-dd") + ".zip");
            using (ZipArchive zip = ZipFile.OpenRead(day8))
            {
                // Each archive holds a single entry named exactly as the log file it was made
                // from.
                Assert.Equal("SelfCheckout.log." + DateTime.Today.AddDays(-8).ToString("yyyy-MM-dd"), zip.Entries.Single().FullName);
            }
        }
    }
}
