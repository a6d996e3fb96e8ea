/*
 * Appends a timestamped "LEVEL:message" line to Logging.Log.txt in the application base directory
 * when the message's level is within the configured level. Any failure is swallowed and its
 * message written to the debug output.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace FusilWcfService.DataBaseHelpers
{
    public class ServerLogging
    {
        private static void BackupLogs()
        {
        }

        public static void WriteToLog(LoggerEnum enumValue, string Message, string value)
        {
            try
            {
                // Levels compare by enum value. A setting of INFO (1) admits ERROR (0) and INFO
                // but not DEBUG (2), and DISABLED (-1) admits nothing. A null or unparseable
                // setting throws into the catch, so nothing is logged.
                bool requestedLoggingLevel = ((LoggerEnum)Enum.Parse(typeof(LoggerEnum), enumValue.ToString(), true)
                                                <= (LoggerEnum)Enum.Parse(typeof(LoggerEnum), value.ToString(), true));

                if (requestedLoggingLevel)
                {
                    using (StreamWriter w = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/Logging.Log.txt"))
                    {
                        w.WriteLine(DateTime.Now + "\t" + enumValue.ToString() + ":" + Message);
                    }
                }
               
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

    }
}
