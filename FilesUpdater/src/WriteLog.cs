/*
 * Appends a timestamped error message to a per-day text file in a LOG folder under the application
 * base directory, creating the folder when needed.
 */
using System;
using System.IO;

namespace FilesUpdater
{
    public struct WriteLog
    {
        public void WriteServiceLog(string message)
        {
            StreamWriter writer = null;
            // Any failure is swallowed, so logging never throws to the caller.
            try
            {
                string folderPath = AppDomain.CurrentDomain.BaseDirectory + @"LOG";
                string logFilePath = folderPath + @"\FileUpdater_Error" + DateTime.Now.Date.ToString("dd-MM-yyyy") + @".Log" + ".txt";
                DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                // Append mode lets same-day calls accumulate in one file.
                writer = new StreamWriter(logFilePath, true);
                writer.WriteLine(Environment.NewLine + DateTime.Now + Environment.NewLine + "Error Msg : " + message);
                writer.Flush();
                writer.Close();
            }
            catch { }
        }
    }
}
