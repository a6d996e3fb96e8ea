/*
 * Appends timestamped error lines to a monthly text file in the folder held by
 * LoginUserSessionForDataLib._syncLogFilePath. One overload logs an exception's Source and
 * Message, the other a plain message. Each call creates the folder if needed, appends one line and
 * swallows any failure, so logging can never stop the caller.
 */
using System;
using System.Windows;
using System.IO;
using BrivaVio;

namespace RalbeFen
{
    public static class SyncSchedulerLog
    {
        public static void WriteErrorLog(Exception ex)
        {
            StreamWriter tw = null;
            try
            {
                string path = LoginUserSessionForDataLib._syncLogFilePath;
                // The file name is the full month name from the current culture followed by the
                // four-digit year, so all entries from one calendar month go into the same file.
                string SyncLogFilePath = path + "\\SyncLogFile" + System.DateTime.Now.ToString("MMMM") + System.DateTime.Now.Year.ToString() + ".txt";
                DirectoryInfo d = new DirectoryInfo(path);
                if (!d.Exists)
                {
                    d.Create();
                }

                // Opening with append set to true adds to an existing monthly file and creates it
                // if it is missing.
                tw = new StreamWriter(SyncLogFilePath, true);

                // Line format is "timestamp:Source;Message", with the Source text trimmed.
                tw.WriteLine(System.DateTime.Now.ToString() + ":" + ex.Source.ToString().Trim() + ";" + ex.Message.ToString());
                tw.Flush();
                tw.Close();
            }
            catch
            {
            }
        }

        public static void WriteErrorLog(string Message)
        {
            StreamWriter tw = null;
            try
            {
                string path = LoginUserSessionForDataLib._syncLogFilePath;
                string SyncLogFilePath = path + "\\SyncLogFile" + System.DateTime.Now.ToString("MMMM") + System.DateTime.Now.Year.ToString() + ".txt";

                DirectoryInfo d = new DirectoryInfo(path);
                if (!d.Exists)
                {
                    d.Create();
                }

                tw = new StreamWriter(SyncLogFilePath, true);

                tw.WriteLine(System.DateTime.Now.ToString() + ":" + Message);
                tw.Flush();
                tw.Close();
            }
            catch
            {
            }
        }

    }
}
