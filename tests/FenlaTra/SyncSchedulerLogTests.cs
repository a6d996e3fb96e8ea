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
            string saved = LoginUserSessionForDataLib._syncLogFilePath;
            try
            {
                LoginUserSessionForDataLib._syncLogFilePath = folder;
                SyncSchedulerLog.WriteErrorLog("Masters Data Synchronized Successfully.");
                SyncSchedulerLog.WriteErrorLog("Please check the local network.");

                // one file in the configured folder holds both
                string[] lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(folder)));
                Assert.Equal(2, lines.Length);
                Assert.EndsWith(":Masters Data Synchronized Successfully.", lines[0]);
                Assert.EndsWith(":Please check the local network.", lines[1]);
            }
            finally
            {
                LoginUserSessionForDataLib._syncLogFilePath = saved;
            }
        }
    }
}
