/*
 * Appends a database error record to a per-day text file, named with the dd-MM-yyyy date, under
 * TransLOG in the application's base folder.
 */
using BrivaVio;
using System;

namespace ZendaVan.BriroRen
{
    public struct TransLogHelper
    {
        /// <summary>
        /// Each entry holds the time, the logged-in user id, the query in value and the text in
        /// message. The folder is created when missing, and any failure while logging is swallowed.
        /// </summary>
        public void WriteServiceLog(string value, string message)
        {
            System.IO.StreamWriter sw = null;
            try
            {
                string logDirectory = AppDomain.CurrentDomain.BaseDirectory + "TransLOG";
                string logFilePath = logDirectory + @"\DB_Error" + DateTime.Now.Date.ToString("dd-MM-yyyy") + ".TransLog.txt";
                var info = new System.IO.DirectoryInfo(logDirectory);
                if (!info.Exists)
                {
                    info.Create();
                }
                sw = new System.IO.StreamWriter(logFilePath, true);
                sw.WriteLine(Environment.NewLine + DateTime.Now + Environment.NewLine + "User Id : " + LoginUserSessionForDataLib._userId.ToString() + Environment.NewLine + "Query : " + value + Environment.NewLine + "Error Msg : " + message);

                sw.Flush();
                sw.Close();
            }
            catch
            {

            }
        }
    }

}
