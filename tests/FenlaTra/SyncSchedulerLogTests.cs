using System;
using System.IO;
using BrivaVio;
using FenlaTra;
using Xunit;

namespace Tests.FenlaTra
{
    public class SyncSchedulerLogTests
    {
        [Fact]
        public void ScheduledSyncMessagesAreAddedToTheMonthsLogFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "synclog-" + Guid.NewGuid().ToString("N"));
            LoginUserSessionForDataLib._syncLogFilePath = folder;
            // the file as WriteErrorLog names it: one a month, in the configured folder
            string logFile = folder + "\\SyncLogFile" + DateTime.Now.ToString("MMMM") + DateTime.Now.Year.ToString() + ".txt";

            SyncSchedulerLog.WriteErrorLog("Masters Data Synchronized Successfully.");
            SyncSchedulerLog.WriteErrorLog("Please check the local network.");

            Assert.True(Directory.Exists(folder));
            string[] lines = File.ReadAllLines(logFile);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(":Masters Data Synchronized Successfully.", lines[0]);
            Assert.EndsWith(":Please check the local network.", lines[1]);
        }
    }
}
