using System;
using System.IO;

namespace ZalmeVik
{
    public class FTPCredentialsData
    {
        public string FTPURL;
        public string UserName;
        public string Password;
        public int Port;
        public string FolderName;
    }

    public class FTPUploadHelper : IDisposable
    {
        //To get the IP Address with port no
        public string GetFTPIPAddressWithPortNo(FTPSettingsData ftpSettingsData)
        {
            return "ftp://" + ftpSettingsData.FTPIP +":"+ftpSettingsData.FTPProtNo.ToString() + "/";
        }

        //To initial FTP data settings
        public FTPSettingsData GetDataByGivenFileName()
        {
            FTPSettingsData ftpSettingsData = new FTPSettingsData();
            // Settings are rebuilt from configuration on every call; nothing is kept between
            // uploads.
            ftpSettingsData = FillFTPSettingsData();
            return ftpSettingsData;
        }

        //To initialize the FTP Settings data
        private FTPSettingsData FillFTPSettingsData()
        {
            FTPSettingsData ftpSettingsData = new FTPSettingsData();
            try
            {
                 // The ?? fallback applies only when the FTPIP key is absent; user and password
                 // have no fallback and become null when their keys are missing.
                 ftpSettingsData.FTPIP = System.Configuration.ConfigurationManager.AppSettings["FTPIP"] ?? "203.0.113.10";
                 ftpSettingsData.FTPProtNo = 2000;
                 ftpSettingsData.FTPUser = System.Configuration.ConfigurationManager.AppSettings["FTPUser"];
                 ftpSettingsData.FTPPWD = System.Configuration.ConfigurationManager.AppSettings["FTPPWD"];
                 ftpSettingsData.BackupFolderName = "Backups";
            }
            catch (Exception ex)
            {

            }
            // If reading configuration throws, fields assigned before the failure keep their
            // values and the rest keep the defaults from FTPSettingsData.
            return ftpSettingsData;
        }

        //To write the log file
        private void LogFileProcess(string text1, string backupFolder, string taskName)
        {
            try
            {
                string logFolder = backupFolder + "\\LOG";
                DirectoryInfo logDirectory = new DirectoryInfo(logFolder);
                if (!logDirectory.Exists)
                    logDirectory.Create();

                // Entries go to backupFolder\LOG\BackSchedulerLog.txt, and the folder and file are
                // created first when missing.
                string logFilePath = logFolder + "\\BackSchedulerLog.txt";
                if (!File.Exists(logFilePath))
                {
                    File.Create(logFilePath).Dispose();
                }

                if (File.Exists(logFilePath))
                {
                    StreamWriter writer = null;
                    // The true argument opens the file for appending, so each call adds a
                    // timestamp, task and text block after earlier entries.
                    writer = new StreamWriter(logFilePath, true);
                    writer.WriteLine(DateTime.Now.ToString());
                    writer.WriteLine("TaskName: " + taskName);
                    writer.WriteLine("Text : " + text1);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch
            {
            }
        }

        //To upload the zip file to FTP
        public void FTPFileUploadProcess(string zipfilePath)
        {
            FTPSettingsData ftpSettingsData = GetDataByGivenFileName();
            string addressIP = GetFTPIPAddressWithPortNo(ftpSettingsData);

            string ftpURL = "";
            // Uses the abbreviated month name followed by the four-digit year in the current
            // culture, so each calendar month gets its own remote folder.
            string folderName = DateTime.Now.ToString("MMMyyyy");
            ftpURL = addressIP + ftpSettingsData.BackupFolderName + "/" + folderName;

            FTPHelper ftpHelper = new FTPHelper();
            
            try
            {
                //To check Directory is exsists or not
                if(!ftpHelper.FTPDirectoryExists(ftpURL, ftpSettingsData))
                {
                    ftpHelper.FTPDirectoryCreation(ftpURL, ftpSettingsData);
                }

                // Only the file name goes into the remote path; the full local path is passed
                // separately as the source.
                string fName = Path.GetFileName(zipfilePath);
                //To upload file 
                ftpHelper.FTPUploadProcess(ftpURL,fName, zipfilePath, ftpSettingsData);
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so callers get no exception when the upload
                // fails.
                LogFileProcess("Uploading to FTP error: " + ex.ToString(), string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Holds no resources and does nothing, but it lets callers wrap the helper in a using
        /// block.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
