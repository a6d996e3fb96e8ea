/*
 * Backup settings panel that writes a backup of the database named in the session connection
 * string into a folder the user picks. A .bacpac export runs locally through DacFx. A .bak backup
 * is requested through a stored-procedure call built from XML. When the panel was opened with the
 * startup flag, the finished file is zipped and uploaded, a status row is written, and a record is
 * sent to a remote web service. The constructor fills the folder and file name boxes, the radio
 * buttons rebuild the name, and the OK button validates the input and picks the backup path.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Helpers;
using TalleTor.Constants;
using GarlaRex;
using System.Data.SqlClient;
using Microsoft.SqlServer.Dac;
using TalleTor.LandevelEnums;
using System.Net.Http;
using Ionic.Zip;

namespace GarlaRex.Settings
{
    public partial class Backup : UserControl
    {
        /// <summary>
        /// Helpers kept for the control's lifetime: tvh gates the .bak path through
        /// GetDataBaseValidation, dch runs the stored procedure, and msh shows every message box.
        /// </summary>
        ModeHelper        tvh = new ModeHelper();
        DataConnHelper    dch = new DataConnHelper();
        MSGHelper         msh = new MSGHelper();
        /// <summary>
        /// Folder for .bak backups. sfd_FileOk sets it, or the first .bak OK click sets it. Once it
        /// is non-empty it is reused on later clicks and is never recomputed from the text box.
        /// </summary>
        public string backupPath = string.Empty;
        string filepathwithext;
        /// <summary>
        /// Chosen once at construction. When true, each successful backup goes on to
        /// BackupUploadProcess.
        /// </summary>
        private bool _fromStartup;
        public Backup(bool fromStartup)
        {
            // InitializeComponent must run first, because the two calls after it read and write
            // XAML controls. SetFileName depends on the radio buttons' initial checked state.
            this.InitializeComponent();
            _fromStartup = fromStartup;
            this.SetBackupFolderPathLocation();
            this.SetFileName();
        }
        /// <summary>
        /// Builds the default file name from the database name, the current date and time, and an
        /// extension that depends on the checked radio button. Parts are not zero-padded: for
        /// database "Shop" on day 5 of month 3 at 9:07:03 the name reads
        /// Shop5-3-&lt;year&gt;(9.7.3).bak.
        /// </summary>
        private void SetFileName()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

            builder.ConnectionString = LoginUserSession._connectionString;
            string dbname = builder.InitialCatalog;
            // With no Initial Catalog in the connection string, or with neither radio button
            // checked, the file name box keeps its current text.
            if (!string.IsNullOrEmpty(dbname))
            {
                if (rbbackpack.IsChecked == true)
                {
                    filepathwithext = dbname + DateTime.Now.Date.Day.ToString() + "-" +
                        DateTime.Now.Date.Month.ToString() + "-" +
                        DateTime.Now.Date.Year.ToString() + "(" +
                        DateTime.Now.Hour.ToString() + "." +
                        DateTime.Now.Minute.ToString() + "." +
                        DateTime.Now.Second.ToString() + ")" + ".bacpac";

                    txtFileName.Text = filepathwithext;
                }
                else if (rbbak.IsChecked == true)
                {
                    filepathwithext = dbname + DateTime.Now.Date.Day.ToString() + "-" +
                        DateTime.Now.Date.Month.ToString() + "-" +
                        DateTime.Now.Date.Year.ToString() + "(" +
                        DateTime.Now.Hour.ToString() + "." +
                        DateTime.Now.Minute.ToString() + "." +
                        DateTime.Now.Second.ToString() + ")" + ".bak";

                    txtFileName.Text = filepathwithext;
                }
            }
        }
        /// <summary>
        /// Fills the folder box from the configured backup location, or from a fixed default folder
        /// when none is configured, and creates the folder if it is missing.
        /// </summary>
        private void SetBackupFolderPathLocation()
        {
            CommonHelper helper = new CommonHelper();
            string path = helper.GetBackupLocation();

            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    // The trailing backslash matters because the .bak path later joins the folder
                    // text and the file name by plain concatenation.
                    if (!path.EndsWith("\\"))
                        path = path + "\\";

                    DirectoryInfo sdirectory = new DirectoryInfo(path);
                    if (!sdirectory.Exists)
                        sdirectory.Create();
                    txtBackupPath.Text = path;
                }
                catch (Exception) { }
            }
            else
            {
                // This branch has no try/catch, so a failure to create the default folder throws
                // out of the constructor.
                path = @"C:\LANDEVEL\BackUp\";

                if (!path.EndsWith("\\"))
                    path = path + "\\";

                DirectoryInfo sdirectory = new DirectoryInfo(path);
                if (!sdirectory.Exists)
                    sdirectory.Create();
                txtBackupPath.Text = path;
            }
        }
        
        public void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string selectedPath = folderBrowserDialog1.SelectedPath;
                // The trailing backslash is added for the same concatenation reason as in
                // SetBackupFolderPathLocation. A cancelled dialog leaves the box unchanged.
                if (!string.IsNullOrEmpty(selectedPath) && !selectedPath.EndsWith("\\"))
                    selectedPath = selectedPath + "\\";
                txtBackupPath.Text = selectedPath;
            }
        }
        private void sfd_FileOk(object sender, CancelEventArgs e)
        {
            Microsoft.Win32.FileDialog fd = sender as Microsoft.Win32.FileDialog;
            txtBackupPath.Text = fd.FileName;
            if (!string.IsNullOrEmpty(fd.FileName) && !string.IsNullOrEmpty(fd.SafeFileName))
            {
                // Cuts the bare file name off the full path to leave the folder. For example,
                // "D:\B\x.bak" minus "x.bak" gives "D:\B\".
                backupPath = fd.FileName.Remove(fd.FileName.Length - fd.SafeFileName.Length);
            }
        }
        /// <summary>
        /// Returns true only when both the folder and the file name are filled in. The folder is
        /// checked first, so only one message appears at a time.
        /// </summary>
        private bool Validation()
        {
            if (!string.IsNullOrEmpty(txtBackupPath.Text))
            {
                if (!string.IsNullOrEmpty(txtFileName.Text))
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please enter filename.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please Select Folder.");
            }
            return false;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Validation())
                {
                    // The folder is created here for both backup types, before the type is chosen.
                    string folderToBackup = txtBackupPath.Text;
                    DirectoryInfo sdirectory = new DirectoryInfo(folderToBackup);
                    if (!sdirectory.Exists)
                        sdirectory.Create();

                    if (rbbackpack.IsChecked == true)
                    {
                        BackpacProcess();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(txtBackupPath.Text))
                        {
                            if (string.IsNullOrEmpty(backupPath))
                            {
                                // The folder text ends in a backslash, so GetDirectoryName returns
                                // the folder itself: "D:\B\" gives "D:\B".
                                string path = Path.GetDirectoryName(txtBackupPath.Text);
                                backupPath = path;
                            }
                            DirectoryInfo gb = new DirectoryInfo(backupPath);
                            if (gb.Exists)
                            {
                                // When this check returns false, nothing happens and no message is
                                // shown.
                                if (tvh.GetDataBaseValidation())
                                {
                                    // Full path of the .bak file, formed by concatenation, which
                                    // relies on the trailing backslash of the folder text.
                                    string path = txtBackupPath.Text + txtFileName.Text;

                                    XElement xelem = new XElement("BackupData",
                                        new XElement("Backup",
                                        new XAttribute("UserId", LoginUserSession._userId),
                                        new XAttribute("BackupAddress", path)));
                                    // Sends the user id and the target path as XML to the stored
                                    // procedure with the Back transaction type. The returned
                                    // string decides the outcome.
                                    string hstr = dch.GetResultFromDataBase(SPName.FIUSP_KLOGIN.ToString(), xelem, TransType.Back.ToString());
                                    if (!string.IsNullOrEmpty(hstr))
                                    {
                                        // A non-empty result that contains this phrase counts as
                                        // success. It writes user log entry 2 and then shuts the
                                        // whole application down, so the upload branch below is
                                        // never reached in that case.
                                        if (hstr.Contains("BACKUP DATABASE successfully"))
                                        {
                                            msh.MessageBox(MessageType.Info, "BACKUP DATABASE successfully.");
                                            TalleTor.Helpers.LogHelper log = new TalleTor.Helpers.LogHelper();
                                            log.WriteUserLog(2);
                                            if (Application.Current != null) Application.Current.Shutdown();
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Error, hstr + ". \nPlease check the Operating System or SQL Server User Rights. \n Access is denied.");
                                        }
                                    }
                                    else
                                    {
                                        // An empty result is treated as success.
                                        // BackupUploadProcess runs up to its first await before
                                        // returning, so the zip, the upload and the status row
                                        // finish before this message appears.
                                        if(_fromStartup)
                                             BackupUploadProcess(txtBackupPath.Text,txtFileName.Text, path);
                                        msh.MessageBox( MessageType.Info, "BACKUP DATABASE successfully.");
                                        txtBackupPath.Text = string.Empty;
                                    }
                                } //tvh
                            }
                            else
                            {
                                msh.MessageBox( MessageType.Info, "Path Does Not Exists.");
                                txtBackupPath.Focus();
                            }
                        }
                        else
                        {
                            msh.MessageBox( MessageType.Info, "Please select Path.");
                            txtBackupPath.Focus();
                        }
                    }
                }
            }
            catch (Exception ex) { msh.MessageBox(MessageType.Error, ex.Message); }
        }

        /// <summary>
        /// Exports the database as a .bacpac file to the folder and file name shown. With an empty
        /// connection string the method does nothing and shows no message.
        /// </summary>
        private void BackpacProcess()
        {
            if (!string.IsNullOrEmpty(LoginUserSession._connectionString))
            {
                string filePath = Path.Combine(txtBackupPath.Text, txtFileName.Text);

                if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                }

                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.ConnectionString = LoginUserSession._connectionString;
                string dbname = builder.InitialCatalog;



                // The opened connection is not handed to DacServices, which connects on its own
                // using the same string. Opening it first makes an unreachable server or a bad
                // login throw before the export starts. That exception reaches the catch in
                // btnOk_Click.
                using (SqlConnection conn = new SqlConnection(LoginUserSession._connectionString))
                {
                    conn.Open();

                    DacServices service = new DacServices(LoginUserSession._connectionString);

                    // The Initial Catalog from the connection string names the database to export.
                    service.ExportBacpac(filePath, dbname);
                }

                if (_fromStartup)
                    BackupUploadProcess(txtBackupPath.Text, txtFileName.Text, filePath);
                msh.MessageBox(MessageType.Info, "BACPAC Backup Completed Successfully");
            }
        }

        /// <summary>
        /// Runs after a successful backup opened from startup. It zips the backup file, deletes the
        /// unzipped file, uploads the zip, records a "Done" status row, and then posts a record to
        /// the remote service. Any exception at any step stops the remaining steps and is shown as
        /// an Info message. Because the method is async void, callers cannot await it.
        /// </summary>
        public async void BackupUploadProcess(string backupFolder,string fileName, string filePath)
        {
            try
            {
                // The zip sits in the backup folder and takes the backup file's name with a .zip
                // extension.
                string zipPath = backupFolder + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".zip";

                using (ZipFile zip = new ZipFile())
                {
                    // The empty folder name puts the file at the root of the archive.
                    zip.AddFile(filePath, "");
                    zip.Save(zipPath);
                }

                // The original backup is deleted only after the zip has been saved, so only the
                // zip remains on disk.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using (ZalmeVik.FTPUploadHelper ftp = new ZalmeVik.FTPUploadHelper())
                {
                    ZalmeVik.FTPUploadHelper ftp1 = new ZalmeVik.FTPUploadHelper();
                    ftp1.FTPFileUploadProcess(zipPath);
                }

                string time = string.Format("{0:HH:mm:ss}", DateTime.Now);

                // Time uses the 24-hour HH:mm:ss format and the date uses yyyy-MM-dd, both taken
                // from local time.
                string statusQuery = "Insert into dbo.ZalmeVikStatus (TaskName,ScheduleTime,BackupDate,BackupStatus)values('Manual Backup Taken','" + time + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','Done')";
                TalleTor.Helpers.GetDataBaseResultHelper statushelper = new TalleTor.Helpers.GetDataBaseResultHelper();
                statushelper.GetResultFromDB(statusQuery);

                try
                {
                    // A failure of the remote insert is caught separately, so it is reported
                    // without hiding the earlier steps, which have already completed.
                    await InsertDataToClientDB();
                }
                catch (Exception exp)
                {
                    Exception ex = exp;
                    msh.MessageBox( MessageType.Info, ex.Message);
                }
            }
            catch (Exception exp)
            {
                Exception ex = exp;
                msh.MessageBox( MessageType.Info, ex.Message);
            }
        }

        /// <summary>
        /// Sends a row of database name, date and time to the remote service's
        /// RecentBackupDatabases table.
        /// </summary>
        public async Task InsertDataToClientDB()
        {
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
            string dateAsString = DateTime.Now.ToString("yyyy-MM-dd");

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(LoginUserSession._connectionString);
            string databasename = builder.InitialCatalog; //Client DB Name here.
            // Doubles any single quotes so the name fits inside the SQL string literal, so O'Brien
            // becomes O''Brien. A null catalog becomes an empty name.
            string safeDatabaseName = (databasename ?? string.Empty).Replace("'", "''");

            string query = @"Insert into dbo.RecentBackupDatabases (CompanyName,BackupDate,BackupTime) 
values('" + safeDatabaseName + "','" + dateAsString + "','" + time + "') ";

            await GetClientAuthorizationDBResult(query);
        }
        /// <summary>
        /// Sends the query text, URL-encoded, as a GET parameter and returns the response body on
        /// success. It returns an empty string for a non-success status, or when an exception
        /// occurs after its message is shown.
        /// </summary>
        public async Task<string> GetClientAuthorizationDBResult(string query)
        {
            string result = string.Empty;

            try
            {
                // The request runs on a thread-pool task. The catch and the return run after the
                // await completes.
                result = await Task.Run(async () =>
                {
                    string encodedQuery = Uri.EscapeDataString(query);

                    HttpClientHandler handler = new HttpClientHandler();

                    using (HttpClient httpClient = new HttpClient(handler))
                    {
                        HttpResponseMessage response = await httpClient.GetAsync("https://backupservices.example/getClientAuthdbresult?query=" + encodedQuery);

                        if (response.IsSuccessStatusCode)
                        {
                            return await response.Content.ReadAsStringAsync();
                        }
                        else
                        {
                            return "";
                        }
                    }
                });
            }
            catch (Exception exp)
            {
                Exception ex = exp;
                msh.MessageBox( MessageType.Info, ex.Message);
            }


            return result;
        }

        /// <summary>
        /// Treats the folder box text as the name of a new database and requests it through the
        /// same stored procedure with the Create type. A non-empty result is shown as an error, and
        /// an empty result as success. When the box is empty, nothing happens.
        /// </summary>
        private void btnCreateNew_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtBackupPath.Text))
            {
                string newDBName = txtBackupPath.Text;
                XElement xelem = new XElement("CreateDBData",
                    new XElement("CreateDB",
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NewDBName", newDBName)));
                string hstr = dch.GetResultFromDataBase(SPName.FIUSP_KLOGIN.ToString(), xelem, TransType.Create.ToString());
                if (!string.IsNullOrEmpty(hstr))
                {
                    msh.MessageBox( MessageType.Error, hstr);
                }
                else
                {
                    msh.MessageBox( MessageType.Info, newDBName + " DATABASE Created successfully.");
                }
            }
        }

        /// <summary>
        /// Switching the type rebuilds the name, which refreshes both the extension and the
        /// timestamp.
        /// </summary>
        private void rbbak_Click(object sender, RoutedEventArgs e)
        {
            this.SetFileName();
        }

        private void rbbackpack_Click(object sender, RoutedEventArgs e)
        {
            this.SetFileName();
        }
    }
}
