/*
 * Appends timestamped lines to a monthly text file in the session's sync log folder, creating the
 * folder when it is missing. One overload records an exception's source and message, and the other
 * records plain text. Both swallow every failure, so writing to the log never interrupts a sync.
 */
using System;
using System.IO;
using BrivaVio;

namespace FenlaTra
{
    public static class SyncSchedulerLog
    {
        public static void WriteErrorLog(Exception ex)
        {
            StreamWriter sw = null;
            try
            {
                string path = LoginUserSessionForDataLib._syncLogFilePath;
                // The name is SyncLogFile plus the full month name under the current culture, the
                // four-digit year and .txt, so each calendar month gets its own file.
                string filePath = path + "\\SyncLogFile" + DateTime.Now.ToString("MMMM") + DateTime.Now.Year.ToString() + ".txt";
                DirectoryInfo dInfo = new DirectoryInfo(path);
                if (!dInfo.Exists)
                { dInfo.Create(); }

                // The true argument opens in append mode, so earlier entries for the month are
                // kept.
                sw = new StreamWriter(filePath, true);
                sw.WriteLine(DateTime.Now.ToString() + ":" + ex.Source.ToString().Trim() + ";" + ex.Message.ToString());
                sw.Flush();
                sw.Close();
            }

            catch
            {
            }
        }

        /// <summary>
        /// Same file and folder rules as the exception overload, writing the timestamp and the
        /// message.
        /// </summary>
        public static void WriteErrorLog(string Message)
        {
            StreamWriter sw = null;
            try
            {
                string path = LoginUserSessionForDataLib._syncLogFilePath;
                string filePath = path + "\\SyncLogFile" + DateTime.Now.ToString("MMMM") + DateTime.Now.Year.ToString() + ".txt";
                DirectoryInfo dInfo = new DirectoryInfo(path);
                if (!dInfo.Exists)
                { dInfo.Create(); }

                sw = new StreamWriter(filePath, true);
                sw.WriteLine(DateTime.Now.ToString() + ":" + Message);
                sw.Flush();
                sw.Close();
            }

            catch
            {
            }
        }
    }
}
