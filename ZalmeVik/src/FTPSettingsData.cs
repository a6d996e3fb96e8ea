/*
 * Holds the FTP connection settings (host, port, user, password and remote backup folder) as
 * settable properties with defaults. FTPUploadHelper fills them from configuration and reads them
 * to build upload URLs.
 */
namespace ZalmeVik
{
    public class FTPSettingsData
    {
        private string ftpIP = "203.0.113.10";
        public string FTPIP
        {
            get { return ftpIP; }
            set { ftpIP = value; }
        }

        private int ftpProtNo = 2000;
        public int FTPProtNo
        {
            get { return ftpProtNo; }
            set { ftpProtNo = value; }
        }

        /// <summary>
        /// User name and password start as empty strings, not null, until assigned.
        /// </summary>
        private string ftpUser = string.Empty;
        public string FTPUser
        {
            get { return ftpUser; }
            set { ftpUser = value; }
        }

        private string ftpPWD = string.Empty;
        public string FTPPWD
        {
            get { return ftpPWD; }
            set { ftpPWD = value; }
        }

        /// <summary>
        /// Names the remote parent folder under which monthly upload folders are created.
        /// </summary>
        private string backupFolderName = "Backups";
        public string BackupFolderName
        {
            get { return backupFolderName; }
            set { backupFolderName = value; }
        }
    }
}
