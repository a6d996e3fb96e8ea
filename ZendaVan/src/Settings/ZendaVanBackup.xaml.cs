/*
 * A WPF user control that backs up the logged-in database, either as a .bak through a
 * stored-procedure call or as a .bacpac export through DacServices. The constructor fills the
 * folder and file-name boxes, and the two radio buttons rebuild the file name. The OK button
 * validates both boxes and then branches on the chosen format. When the control was opened from
 * startup, the finished file is zipped, the original is deleted and the zip goes to the upload
 * helper; a status row is then written locally and sent as a GET query over HTTPS. A separate
 * button asks the stored procedure to create a database named from the path box.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZalmeVik;
using Ionic.Zip;
using Microsoft.SqlServer.Dac;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace ZendaVan.Settings
{
    /// <summary>
    /// Interaction logic for Backup.xaml
    /// </summary>
    public partial class Backup : UserControl
    {
        /// <summary>
        /// Set by sfd_FileOk to the folder part of a chosen file, or else by btnOk_Click from the
        /// path box. It is used only for the folder-exists check; the file itself is always placed
        /// under txtBackupPath.
        /// </summary>
        public string backupPath = string.Empty;

        private ModeHelper tvh;
        private DataConnHelper dch;
        private GarlaRex.MSGHelper msh;
        string filepathwithext;

        /// <summary>
        /// Fixed by the constructor's caller. When true, both backup branches go on to zip and
        /// upload the file.
        /// </summary>
        private bool _fromStartup = false;

        public Backup(bool fromStartup)
        {
            // Must run before the helpers below, because SetFileName and
            // SetBackupFolderPathLocation read the radio buttons and write the text boxes.
            InitializeComponent();
            _fromStartup = fromStartup;
            this.tvh = new ModeHelper();
            this.dch = new DataConnHelper();
            this.msh = new GarlaRex.MSGHelper();
            SetBackupFolderPathLocation();
            SetFileName();
        }
        /// <summary>
        /// Builds the name from the connection's Initial Catalog plus day-month-year and
        /// (hour.minute.second), with no zero padding. For example, catalog Sales on day 5 of month
        /// 3 at 9:07:03 gives Sales5-3-Y(9.7.3).bak, where Y is the year. An empty catalog leaves
        /// the box untouched.
        /// </summary>
        private void SetFileName()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.ConnectionString = LoginUserSession._connectionString;
            string dbName = builder.InitialCatalog;
            if (!string.IsNullOrEmpty(dbName))
            {
                // If neither radio button is checked, filepathwithext keeps its previous value
                // (null on the first call), and that value is still written to the box.
                if (rbbackpack.IsChecked == true)
                    filepathwithext = "" + dbName + "" + System.DateTime.Now.Date.Day + "-" + DateTime.Now.Date.Month
                + "-" + DateTime.Now.Date.Year + "" + "(" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "."
                + DateTime.Now.Second + ").bacpac";
                else if (rbbak.IsChecked == true)
                    filepathwithext = "" + dbName + "" + System.DateTime.Now.Date.Day + "-" + DateTime.Now.Date.Month
                + "-" + DateTime.Now.Date.Year + "" + "(" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "."
                + DateTime.Now.Second + ").bak";
                txtFileName.Text = filepathwithext;
            }
        }
        /// <summary>
        /// Uses the stored backup location when there is one; any exception while preparing it is
        /// swallowed, which leaves the path box unchanged. Otherwise it falls back to a fixed
        /// folder, and errors there are not caught, so they surface from the constructor.
        /// </summary>
        private void SetBackupFolderPathLocation()
        {
            CommonHelper _commonHelper = new CommonHelper();
            string strfilePath = _commonHelper.GetBackupLocation();
            if (!string.IsNullOrEmpty(strfilePath))
            {
                try
                {
                    // The trailing separator matters later: GetDirectoryName of "C:\B\" returns
                    // "C:\B", the folder itself, whereas without the separator it would return the
                    // parent.
                    if (!strfilePath.EndsWith("\\"))
                        strfilePath = strfilePath + "\\";
                    DirectoryInfo dirInfo1 = new DirectoryInfo(strfilePath);
                    if (!dirInfo1.Exists)
                        dirInfo1.Create();
                    txtBackupPath.Text = strfilePath;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                string strfilePath1 = @"C:\LANDEVEL\BackUp\";
                if (!strfilePath1.EndsWith(@"\"))
                    strfilePath1 = strfilePath1 + @"\";
                DirectoryInfo dirInfo1 = new DirectoryInfo(strfilePath1);
                if (!dirInfo1.Exists)
                    dirInfo1.Create();
                txtBackupPath.Text = strfilePath1;
            }
        }

        /// <summary>
        /// The selected path is copied even when the dialog is cancelled. SelectedPath is empty by
        /// default, so Validation then reports the empty box. No trailing separator is added here,
        /// so btnOk_Click derives the parent folder for its existence check.
        /// </summary>
        public void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();

            dlg.ShowDialog();

            txtBackupPath.Text = dlg.SelectedPath;
        }
        void sfd_FileOk(object sender, CancelEventArgs e)
        {
            Microsoft.Win32.FileDialog fd = sender as Microsoft.Win32.FileDialog;
            this.txtBackupPath.Text = fd.FileName;
            if (!string.IsNullOrEmpty(fd.FileName) && !string.IsNullOrEmpty(fd.SafeFileName))
            {
                // Removes the file part from the full name. For example, "C:\B\x.bak" with
                // SafeFileName "x.bak" leaves "C:\B\".
                backupPath = fd.FileName.Remove(fd.FileName.Length - fd.SafeFileName.Length);
            }
        }
        /// <summary>
        /// The path box is checked before the file name, so only the first missing value is
        /// reported.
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
                    string bkupfileloc1 = this.txtBackupPath.Text;
                    DirectoryInfo dirInfo1 = new DirectoryInfo(bkupfileloc1);
                    // Creating the folder here means the later dirInfo.Exists check normally
                    // passes when backupPath comes from the same box.
                    if (!dirInfo1.Exists) dirInfo1.Create();

                    if (rbbackpack.IsChecked == true)
                    {
                        BackpacProcess();
                    }
                    else
                    {
                        
                        if (!string.IsNullOrEmpty(this.txtBackupPath.Text))
                        {

                            //  get the directory
                            if (String.IsNullOrEmpty(this.backupPath))
                            {
                                string path = System.IO.Path.GetDirectoryName(this.txtBackupPath.Text);
                                this.backupPath = path;
                            }
                            DirectoryInfo dirInfo = new DirectoryInfo(this.backupPath);
                            if (dirInfo.Exists)
                            {
                                // When this check fails, the click ends silently with no message.
                                if (this.tvh.GetDataBaseValidation())
                                {
                                    string bkupfileloc = System.IO.Path.Combine(this.txtBackupPath.Text, this.txtFileName.Text);

                                    // Produces <BackupData><Backup UserId="…"
                                    // BackupAddress="folder\file"/></BackupData> for the generic
                                    // stored procedure.
                                    XElement inputXML = new XElement("BackupData",
                                            new XElement("Backup",
                                                new XAttribute("UserId", LoginUserSession._userId),
                                                new XAttribute("BackupAddress", bkupfileloc)));

                                    string result = this.dch.GetResultFromDataBase(SPName.usp_FIGenericSPExecution.ToString(), inputXML, TransType.Backup.ToString());
                                    // Three outcomes. A result containing the success phrase shows
                                    // a message, writes user-log entry 2 and shuts the application
                                    // down. Any other non-empty text is shown as an error. An
                                    // empty result counts as success: only this path runs the
                                    // optional upload, and it clears the path box.
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        if (result.Contains("BACKUP DATABASE successfully"))
                                        {
                                            this.msh.MessageBox(MessageType.Info, "BACKUP DATABASE successfully.");

                                            LogHelper Log = new LogHelper();
                                            Log.WriteUserLog(2);

                                            // Application.Current is null when the control is
                                            // hosted without a WPF Application, so the shutdown is
                                            // skipped then.
                                            if (Application.Current != null)
                                                Application.Current.Shutdown();
                                        }
                                        else
                                        {
                                            this.msh.MessageBox(MessageType.Error, result + ". \n" +
                                                                "Please check the Operating System or SQL Server User Rights. \n" +
                                                                " Access is denied.");


                                        }
                                    }
                                    else
                                    {
                                        if (_fromStartup) 
                                            BackupUploadProcess(this.txtBackupPath.Text, this.txtFileName.Text, bkupfileloc);
                                        msh.MessageBox(MessageType.Info, "BACKUP DATABASE successfully.");
                                        this.txtBackupPath.Text = string.Empty;
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Info, "Path Does Not Exists.");
                                this.txtBackupPath.Focus();
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Info, "Please select Path.");
                            this.txtBackupPath.Focus();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either branch, including the bacpac export, end here as an error
                // message.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Does nothing, with no message, when the connection string is empty. Exceptions propagate
        /// to btnOk_Click.
        /// </summary>
        private void BackpacProcess()
        {
            if (!String.IsNullOrEmpty(LoginUserSession._connectionString))
            {
                string targetServername = System.IO.Path.Combine(this.txtBackupPath.Text, this.txtFileName.Text);

                //  create folder if not exist
                if (!Directory.Exists(Path.GetDirectoryName(targetServername)))
                {
                    Directory.CreateDirectory
                        (Path.GetDirectoryName(targetServername));
                }

                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.ConnectionString = LoginUserSession._connectionString;
                string dbName = builder.InitialCatalog;
                using (SqlConnection SQLcon = new SqlConnection(LoginUserSession._connectionString))
                {
                    SQLcon.Open();
                    // DacServices takes the connection string itself; the opened SqlConnection is
                    // not passed in, and the using block closes it after the export.
                    DacServices ss = new DacServices(LoginUserSession._connectionString);
                    ss.ExportBacpac(targetServername, dbName);
                }

                // BackupUploadProcess is async void and is not awaited, so the completion message
                // can appear before the upload and status inserts finish.
                if (_fromStartup) BackupUploadProcess(this.txtBackupPath.Text, this.txtFileName.Text, targetServername);

                msh.MessageBox(MessageType.Info, "BACPAC Backup Completed Successfully");
            }
        }
        /// <summary>
        /// The caller cannot await or catch from this method, so every failure is caught inside and
        /// shown as a message.
        /// </summary>
        public async void BackupUploadProcess(string backupFolder, string fileName, string filePath)
        {
            try
            {
                
                // A separator is added regardless of how the folder ends. For example, folder
                // "C:\B\" and file "Sales5-3-Y(9.7.3).bak" give "C:\B\\Sales5-3-Y(9.7.3).zip".
                string zipPath = backupFolder + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".zip";

                using (ZipFile zip = new ZipFile())
                {
                    // An empty directory name in the archive places the file at the archive root.
                    zip.AddFile(filePath, "");
                    zip.Save(zipPath);
                }

                // The original is deleted only after the zip is saved; if saving throws, the
                // backup file remains.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using (FTPUploadHelper fTPUpload = new FTPUploadHelper())
                {
                    FTPUploadHelper fTP = new FTPUploadHelper();
                    fTP.FTPFileUploadProcess(zipPath);
                }

                // The time is in 24-hour HH:mm:ss form and the date in yyyy-MM-dd form, each read
                // from a separate DateTime.Now call.
                string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
                string statusQuery = @"Insert into dbo.ZalmeVikStatus (TaskName,ScheduleTime,BackupDate,BackupStatus)" +
                    "values('Manual Backup Taken','" + time + "','" + System.DateTime.Now.ToString("yyyy-MM-dd") + "','Done')";
                GetDataBaseResultHelper getDBResult = new GetDataBaseResultHelper();
                getDBResult.GetResultFromDB(statusQuery);
                // The inner try reports a failure of the remote insert on its own, after the local
                // status row has already been written.
                try
                {
                    await InsertDataToClientDB();
                }
                catch (Exception ex)
                {
                    msh.MessageBox(MessageType.Info, ex.Message);
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Info, ex.Message);
            }
        }

        /// <summary>
        /// Records the database name, date and time in the remote RecentBackupDatabases table. The
        /// result of the request is discarded.
        /// </summary>
        public async Task InsertDataToClientDB()
        {
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
            string dateAsString = DateTime.Now.ToString("yyyy-MM-dd");
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(LoginUserSession._connectionString);
            // Doubling single quotes keeps the name inside the SQL literal; for example, A'B
            // becomes A''B.
            string databasename = builder.InitialCatalog.Replace("'", "''");
            string query = @"Insert into dbo.RecentBackupDatabases (CompanyName,BackupDate,BackupTime) 
values('" + databasename + "','" + dateAsString + "','" + time + "') ";

            await GetClientAuthorizationDBResult(query);
        }

        /// <summary>
        /// The query text is URL-escaped and sent as a GET parameter, and Task.Run moves the
        /// request off the calling thread. A non-success status returns "". An exception shows a
        /// message and also returns "".
        /// </summary>
        public async Task<string> GetClientAuthorizationDBResult(string query)
        {
            string result = string.Empty;
            try
            {
                result = await Task.Run(async () =>
                {
                    string encodedQuery = Uri.EscapeDataString(query);
                    HttpClientHandler handler = new HttpClientHandler();
                    using (HttpClient httpClient = new HttpClient(handler))
                    {
                        // Make the GET request and handle the response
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
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Info, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// The path box text serves as the new database name, and an empty box does nothing. An
        /// empty result from the procedure means success; any text is shown as an error.
        /// </summary>
        private void btnCreateNew_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtBackupPath.Text))
            {
                string newDatabaseName = this.txtBackupPath.Text;
                XElement inputXML = new XElement("CreateDBData",
                            new XElement("CreateDB",
                                new XAttribute("UserId", LoginUserSession._userId),
                                new XAttribute("NewDBName", newDatabaseName)
                                ));
                string result = this.dch.GetResultFromDataBase(SPName.usp_FIGenericSPExecution.ToString(), inputXML, TransType.CreateDB.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    this.msh.MessageBox(MessageType.Error, result);
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, newDatabaseName + " DATABASE Created successfully.");
                }
            }
        }

        /// <summary>
        /// Rebuilding the name keeps the extension in step with the chosen format and also
        /// refreshes the timestamp.
        /// </summary>
        private void rbbak_Click(object sender, RoutedEventArgs e)
        {
            SetFileName();
        }
        private void rbbackpack_Click(object sender, RoutedEventArgs e)
        {
            SetFileName();
        }
    }
}
