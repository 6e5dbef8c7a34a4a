/*
 * Cleans up dated log files by keeping the newest days as they are, zipping older ones into an
 * "archives" subfolder and deleting the oldest. Files in the log folder and zips already in the
 * archive are grouped by the date in their names. Each date group is then handled in turn, newest
 * first. Its position in that order decides whether its files are left alone, archived or deleted.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelfCheckout.Bootstrapper.Helpers
{
    static class LogsHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LogsHelper));

        public static void CleanupLogs(string logDir, string logName, int archiveThreshold, int deleteThreshold)
        {
            // A threshold of zero turns that stage off, so passing zero for both thresholds makes
            // the call do nothing.
            var keep = deleteThreshold != 0;
            var zip = archiveThreshold != 0;

            if (!keep && !zip)
            {
                return;
            }

            var archivesDir = Path.Combine(logDir, "archives");
            Directory.CreateDirectory(archivesDir);

            // Deletion never starts before the 31st date. For example, archiveThreshold 7 with
            // deleteThreshold 10 keeps dates 1–7, zips 8–30 and deletes from 31 on.
            deleteThreshold = Math.Max(deleteThreshold, 30);

            Logger.Debug("Cleaning: " + logName);

            var logs = Directory.GetFiles(logDir, logName + ".*").ToList();
            logs.AddRange(Directory.GetFiles(archivesDir, logName + "*.zip"));

            // The descending comparer makes iteration yield the newest date first, so the counter
            // below counts dates back from today's logs.
            var fileMap = new SortedDictionary<DateTime, List<string>>(new CompareByDateDesc());

            // The name must end in a yyyy-MM-dd date, optionally followed by a numeric suffix of
            // up to three digits or a zip extension. Anything else is skipped.
            var regex = new Regex(logName + ".(?<date>[0-9]{4}-[0-9]{2}-[0-9]{2})((?<ext>.[0-9]{1,3})|.zip)?$");

            foreach (var log in logs)
            {
                try
                {
                    var match = regex.Match(log);
                    if (!match.Success || !match.Groups["date"].Success)
                        continue;

                    // A name that fits the pattern but has an impossible date throws here. The
                    // empty catch then skips that file.
                    var date = DateTime.ParseExact(match.Groups["date"].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    if (fileMap.ContainsKey(date))
                        fileMap[date].Add(log);
                    else
                        fileMap[date] = new List<string> { log };
                }
                catch (Exception)
                {
                }
            }

            var cnt = 0;
            foreach (var kvp in fileMap)
            {
                try
                {
                    // The counter advances once per distinct date, not once per file.
                    ++cnt;

                    if (cnt <= archiveThreshold)
                        continue;

                    if (cnt > archiveThreshold && cnt <= deleteThreshold && zip)
                    {
                        foreach (var oldLog in kvp.Value)
                        {
                            if (!oldLog.EndsWith(".zip"))
                            {
                                // Every file of the same date goes into one archive named after
                                // that date. Update mode creates the archive or adds to an
                                // existing one.
                                using (var zipFile = ZipFile.Open(Path.Combine(archivesDir, logName + "." + kvp.Key.ToString("yyyy-MM-dd")+".zip"), ZipArchiveMode.Update))
                                {
                                    var entryName = oldLog.Substring(logDir.Length + 1);
                                    Logger.Debug("Archiving file: " + oldLog);
                                    zipFile.CreateEntryFromFile(oldLog, entryName);
                                }
                                // The original is deleted only after the archive has been
                                // disposed, so the entry is written before its source disappears.
                                File.Delete(oldLog);
                            }
                        }
                    }
                    else if (cnt > deleteThreshold && keep)
                    {
                        foreach (var oldLog in kvp.Value)
                        {
                            Logger.Debug("Deleting file: " + oldLog);
                            File.Delete(oldLog);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure stops the rest of this date's files, but later dates are still
                    // processed.
                    Logger.Warn("Error deleting or archiving log: {0}", ex);
                }
            }
        }

        class CompareByDateDesc : IComparer<DateTime>
        {
            public int Compare(DateTime x, DateTime y)
            {
                return -x.CompareTo(y);
            }
        }

    }
}
