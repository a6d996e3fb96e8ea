using System;
using System.IO;

namespace FenlaTra.Helpers
{
    /// <summary>
    /// Writes the progress of each sync step to a per-day log under SyncFiles next to the
    /// executable: one tab-separated line of time, step name and status a call.
    /// </summary>
    public class SyncErrorLogHelper
    {
        /// <summary>
        /// id 1, 2 and 3 mark the step as Started, Ended and Failed. Any failure while logging is
        /// swallowed, so logging never breaks a sync.
        /// </summary>
        public void SyncErrorLog(string Message, int id)
        {
            try
            {
                string syncFilesPath = AppDomain.CurrentDomain.BaseDirectory + "SyncFiles";
                string logPath = syncFilesPath + "\\SyncLogFile" + DateTime.Now.ToString("dd") + DateTime.Now.ToString("MM") + DateTime.Now.Year.ToString() + ".txt";
                DirectoryInfo d = new DirectoryInfo(syncFilesPath);
                if (!d.Exists)
                    d.Create();

                using (StreamWriter sw = File.AppendText(logPath))
                {
                    sw.WriteLine(String.Format("{0:HH:mm:ss}", DateTime.Now) + "\t" + Message + " " + GetStatus(id));
                }
            }
            catch
            {
            }
        }

        private string GetStatus(int id)
        {
            switch (id)
            {
                case 1: return "Started";
                case 2: return "Ended";
                case 3: return "Failed";
            }
            return string.Empty;
        }
    }
}
