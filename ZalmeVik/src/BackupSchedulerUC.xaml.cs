/*
 * Lets a user pick a backup folder and one to three daily times, then registers one Windows Task
 * Scheduler task per time and records each task in the dbo.ZalmeVik table, whose rows are read
 * back as XML into the grid. Each scheduled task reruns this executable with "--backup", the task
 * name and the connection string. PerformBackup takes a task name, looks up that task's folder,
 * exports the database to a BACPAC file, zips it, deletes the raw export, uploads the zip through
 * FTPUploadHelper, writes a status row and then sends a record to a web service. All SQL goes
 * through GetDBResult, and backup progress is appended to a log in a LOG subfolder of the backup
 * folder. The connection string is read once in the constructor and shared by every method.
 */
using ZalmeVik;
using Ionic.Zip;
using Microsoft.SqlServer.Dac;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.Linq;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;

namespace ZalmeVik
{
    /// <summary>
    /// Interaction logic for BackupSchedulerUC.xaml
    /// </summary>
    public partial class BackupSchedulerUC : Window
    {
        #region "Declarations"
        List<CMDData> datalist = new List<CMDData>();
        /// <summary>
        /// Binding source of the spBackUp panel; the chosen count, the hour and minute values and
        /// the folder path reach the methods below through this object.
        /// </summary>
        private SchedulerData _data;
        List<string> serverlist = new List<string>();
        /// <summary>
        /// Observable so that Clear and Add in GetBackupScheduleData update the grid without
        /// rebinding it.
        /// </summary>
        ObservableCollection<TaskDetailsData> bodySource = new ObservableCollection<TaskDetailsData>();
        /// <summary>
        /// Captured once at construction, so a later change to the session's connection string is
        /// not seen by this window.
        /// </summary>
        private string _cs;
        #endregion

        #region "Method: Events"
        public BackupSchedulerUC()
        {
            InitializeComponent();
            // Read before the Loaded handler can run, because that handler queries the database
            // with it.
            _cs = GetConnString();
            _data = new SchedulerData();
            spBackUp.DataContext = _data;
            _data.Path = @"C:\LANDEVEL\BackUp\";
            _data.PortNo = 587;
            // The items "1" to "3" are the exact strings that the selection, timer and validation
            // methods compare TakeBackUpDaily against.
            List<string> numlist = NumberList();
            cbTakeBackUp.ItemsSource = numlist;
            dgBody.ItemsSource = bodySource;
            // The schedule list is fetched when the window has loaded rather than inside the
            // constructor.
            this.Loaded += BackupSchedulerUC_Loaded;
        }
        /// <summary>
        /// On Current Control Loaded
        /// </summary>
        private void BackupSchedulerUC_Loaded(object sender, RoutedEventArgs e)
        {
            GetBackupScheduleData();
        }
        /// <summary>
        /// Get Back up Schedule data
        /// </summary>
        void GetBackupScheduleData()
        {
            // Cleared first so that a reload after scheduling or removing replaces the list
            // instead of appending to it.
            bodySource.Clear();
            // FOR XML RAW('Data'), ROOT('SchedulerData') makes SQL Server return a single XML
            // document in which each table row is a Data element and each non-null column is an
            // attribute; GetDBResult joins the text back together if it arrives in several rows.
            string query = "select * from dbo.ZalmeVik for xml raw('Data'), Root('SchedulerData')";
            string xmlResult = GetDBResult(_cs, query);
            // An empty string, whether from no data or from an error that GetDBResult swallowed,
            // leaves the grid empty.
            if (!string.IsNullOrEmpty(xmlResult))
            {
                XElement xml = XElement.Parse(xmlResult);
                foreach (XElement XmlTableItem in xml.Elements())
                {
                    TaskDetailsData dataItem = new TaskDetailsData();
                    // Each attribute is checked on its own because FOR XML leaves out NULL
                    // columns; a missing one leaves that property at its default.
                    if (XmlTableItem.Attribute("FolderPath") != null)
                    {
                        dataItem.FolderPath = XmlTableItem.Attribute("FolderPath").Value;
                    }
                    if (XmlTableItem.Attribute("TaskName") != null)
                    {
                        dataItem.TaskName = XmlTableItem.Attribute("TaskName").Value;
                    }
                    if (XmlTableItem.Attribute("ScheduleTime") != null)
                    {
                        // The ScheduleTime column feeds the Time property shown in the grid.
                        dataItem.Time = XmlTableItem.Attribute("ScheduleTime").Value;
                    }
                    bodySource.Add(dataItem);
                }
            }
        }
        /// <summary>
        /// Body Numbering Method
        /// </summary>
        private void dgBody_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the third row gets the header "3"; the header is set
            // again each time a row is loaded.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// List: Make sample data for take back up
        /// </summary>
        public List<string> NumberList()
        {
            List<string> list = new List<string>();
            list.Add("1");
            list.Add("2");
            list.Add("3");
            return list;
        }
        #endregion

        #region "Method: UI Events"
        private void textbox_GotFocus(object sender, RoutedEventArgs e)
        {
            TexBoxGotFocusEvent(sender);
        }
        /// <summary>
        /// Common Method: TexBox_GotFocus
        /// </summary>
        private void TexBoxGotFocusEvent(object sender)
        {
            // Shared by several text boxes; a sender that is not a TextBox is ignored.
            TextBox t = sender as TextBox;
            if (t != null)
            {
                // Selecting everything on focus makes the first typed digit replace the current
                // value, such as a 0.
                t.SelectAll();
            }
        }
        /// <summary>
        /// Back up Path: Folder Browser
        /// </summary>
        private void btBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog ofd = new System.Windows.Forms.FolderBrowserDialog();
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled dialog leaves the previous path unchanged.
                _data.Path = ofd.SelectedPath;
            }
        }
        /// <summary>
        /// Take Back Up: Selection Changed
        /// </summary>
        private void cbTakeBackUp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the count from _data rather than from the event args, so it depends on the
            // binding having updated TakeBackUpDaily first. Time boxes beyond the chosen count are
            // locked and their values zeroed, so TimerAddedToBody and TimerValidation see no
            // leftover times.
            if (_data.TakeBackUpDaily == "1")
            {
                tboxHour1.IsReadOnly = false;
                tboxMinute1.IsReadOnly = false;
                tboxHour2.IsReadOnly = true;
                tboxMinute2.IsReadOnly = true;
                tboxHour3.IsReadOnly = true;
                tboxMinute3.IsReadOnly = true;
                _data.Hours2 = 0;
                _data.Minutes2 = 0;
                _data.Hours3 = 0;
                _data.Minutes3 = 0;
            }
            else if (_data.TakeBackUpDaily == "2")
            {
                // With a count of two, the first two times stay editable and the third time is
                // reset to 0:0.
                tboxHour1.IsReadOnly = false;
                tboxMinute1.IsReadOnly = false;
                tboxHour2.IsReadOnly = false;
                tboxMinute2.IsReadOnly = false;
                _data.Hours3 = 0;
                _data.Minutes3 = 0;
            }
            else if (_data.TakeBackUpDaily == "3")
            {
                // With a count of three, all six boxes are editable and no values are reset.
                tboxHour1.IsReadOnly = false;
                tboxMinute1.IsReadOnly = false;
                tboxHour2.IsReadOnly = false;
                tboxMinute2.IsReadOnly = false;
                tboxHour3.IsReadOnly = false;
                tboxMinute3.IsReadOnly = false;
            }
            else
            {
                // Any other value, including null, locks the boxes shown here and resets all three
                // times to zero.
                tboxHour1.IsReadOnly = true;
                tboxMinute1.IsReadOnly = true;
                tboxHour2.IsReadOnly = true;
                tboxMinute2.IsReadOnly = true;
                _data.Hours1 = 0;
                _data.Minutes1 = 0;
                _data.Hours2 = 0;
                _data.Minutes2 = 0;
                _data.Hours3 = 0;
                _data.Minutes3 = 0;
            }
        }
        /// <summary>
        /// Textbox: For valid Number
        /// </summary>
        private void textbox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TexBoxPreviewTextInputEvent(e);
        }
        /// <summary>
        /// Common Method: Accept Numbers Only
        /// </summary>
        private void TexBoxPreviewTextInputEvent(TextCompositionEventArgs e)
        {
            // Only the last character of the composed text is tested; marking the event handled
            // drops a non-digit such as "a" before it reaches the box.
            if (!Char.IsDigit(e.Text, e.Text.Length - 1))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Based on Back up Time add in Datalist
        /// </summary>
        public string TimerAddedToBody(List<TimerData> timerList)
        {
            // Appends one TimerData per chosen time to the caller's list, changing that list, and
            // then formats it. For any count other than "1" to "3", nothing is added and the
            // result is an empty string.
            if (_data.TakeBackUpDaily == "1")
            {
                TimerData data = new TimerData();
                data.Hours = _data.Hours1;
                data.Minutes = _data.Minutes1;
                timerList.Add(data);
            }
            else if (_data.TakeBackUpDaily == "2")
            {
                TimerData data = new TimerData();
                data.Hours = _data.Hours1;
                data.Minutes = _data.Minutes1;
                timerList.Add(data);
                TimerData data1 = new TimerData();
                data1.Hours = _data.Hours2;
                data1.Minutes = _data.Minutes2;
                timerList.Add(data1);
            }
            else if (_data.TakeBackUpDaily == "3")
            {
                TimerData data = new TimerData();
                data.Hours = _data.Hours1;
                data.Minutes = _data.Minutes1;
                timerList.Add(data);
                TimerData data1 = new TimerData();
                data1.Hours = _data.Hours2;
                data1.Minutes = _data.Minutes2;
                timerList.Add(data1);
                TimerData data2 = new TimerData();
                data2.Hours = _data.Hours3;
                data2.Minutes = _data.Minutes3;
                timerList.Add(data2);
            }
            // For example, a count of 2 with 9:30 and 18:05 yields "9:30, 18:5".
            return PrepareTimerString(timerList);
        }
        /// <summary>
        /// Store Time into string
        /// </summary>
        /// <param name="dataList"></param>
        /// <returns></returns>
        public string PrepareTimerString(List<TimerData> dataList)
        {
            string TimerStr = string.Empty;
            for (int i = 0; i < dataList.Count; i++)
            {
                // ", " follows every entry except the last; an empty list returns an empty string.
                if ((dataList.Count - 1) == i)
                {
                    // Hours and minutes are written without padding, so 18:05 becomes "18:5";
                    // btSchedule_Click parses this form back with TimeSpan.Parse.
                    TimerStr += dataList[i].Hours.ToString() + ":" + dataList[i].Minutes.ToString();
                }
                else
                {
                    TimerStr += dataList[i].Hours.ToString() + ":" + dataList[i].Minutes.ToString() + ", ";
                }
            }
            return TimerStr;
        }
        /// <summary>
        /// Valid Filds
        /// </summary>
        public bool TimerValidation()
        {
            // A time counts as entered only when its hour is above zero; minutes are not checked.
            // Each failing path shows exactly one message and then falls through to return false.
            if (!string.IsNullOrEmpty(_data.TakeBackUpDaily))
            {
                if (_data.TakeBackUpDaily == "1")
                {
                    if (_data.Hours1 > 0)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Please enter Time1.");
                    }
                }
                else if (_data.TakeBackUpDaily == "2")
                {
                    if (_data.Hours1 > 0 && _data.Hours2 > 0)
                    {
                        return true;
                    }
                    else if (_data.Hours1 <= 0 && _data.Hours2 <= 0)
                    {
                        MessageBox.Show("Please enter Time1 and Time2.");
                    }
                    else if (_data.Hours1 <= 0)
                    {
                        MessageBox.Show("Please enter Time1.");
                    }
                    else if (_data.Hours2 <= 0)
                    {
                        MessageBox.Show("Please enter Time2.");
                    }
                }
                else if (_data.TakeBackUpDaily == "3")
                {
                    if (_data.Hours1 > 0 && _data.Hours2 > 0 && _data.Hours3 > 0)
                    {
                        return true;
                    }
                    else if (_data.Hours1 <= 0 && _data.Hours2 <= 0 && _data.Hours3 <= 0)
                    {
                        MessageBox.Show("Please enter Time1, Time2 and Time3.");
                    }
                    else if (_data.Hours1 <= 0)
                    {
                        MessageBox.Show("Please enter Time1.");
                    }
                    else if (_data.Hours2 <= 0)
                    {
                        MessageBox.Show("Please enter Time2.");
                    }
                    else if (_data.Hours3 <= 0)
                    {
                        MessageBox.Show("Please enter Time3.");
                    }
                }
            }
            else if (string.IsNullOrEmpty(_data.TakeBackUpDaily))
            {
                MessageBox.Show("Please select Daily BackUps.");
            }
            // Reached only after a message has been shown.
            return false;
        }
        #endregion

        #region "Method: Common"
        private void cbClear_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        private void btSchedule_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                 // TimerValidation already shows its own message, so a failed check simply ends
                 // the click.
                 if (TimerValidation())
                {
                        //Sql Connection string
                        System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(_cs);
                        // The server and database names are parsed from the stored connection
                        // string; the database name becomes part of every task name.
                        string Server = connBuilder.DataSource;
                        string Database = connBuilder.InitialCatalog;
                        // One specific server name is excluded from scheduling; the comparison is
                        // exact and case-sensitive.
                        if (!Server.Equals("clouddb.example"))
                        {
                            // A fresh list keeps earlier clicks from adding to it. The string is
                            // built with ", " and split on ',', so "9:30, 18:5" becomes "9:30" and
                            // " 18:5", which are trimmed below.
                            string timeStr = TimerAddedToBody(new List<TimerData>());
                            string[] timeArr = timeStr.Split(',');
                            if (timeArr != null && timeArr.Count() > 0)
                            {
                                foreach (string eachTime in timeArr)
                                {

                                    string timestr = eachTime.Trim();
                                    // TimeSpan.Parse("18:5") gives 18 hours and 5 minutes; added
                                    // to today's midnight, this becomes the trigger's first start
                                    // time.
                                    DateTime runTime = DateTime.Today.Add(TimeSpan.Parse(timestr));
                                    var exeLoc = System.Reflection.Assembly.GetExecutingAssembly().Location;
                                    // Each time gets its own TaskService, which connects to the
                                    // local Task Scheduler and is disposed at the end of the
                                    // block.
                                    using (TaskService TS = new TaskService())
                                    {
                                        TaskDefinition TD = TS.NewTask();
                                        // The name looks like "<database>_1805_DB_Backup_Task";
                                        // the Replace calls remove ':', spaces, '-' and '/'. The
                                        // same database and the same HHmm always give the same
                                        // name.
                                        string taskName = string.Format("{0}_{1:HHmm}_DB_Backup_Task", Database, runTime).Replace(":", "").Replace(" ", "").Replace("-", "").Replace("/", "");
                                        TD.RegistrationInfo.Description = " Database Backup Task";
                                        // DaysInterval 1 repeats the run every day at the start
                                        // time.
                                        DailyTrigger DT = new DailyTrigger { StartBoundary = runTime, DaysInterval = 1 };
                                        TD.Triggers.Add(DT);
                                        // The action reruns this executable from its own folder,
                                        // passing "--backup", the task name and the quoted
                                        // connection string, so the scheduled process gets
                                        // everything it needs from its command line.
                                        TD.Actions.Add(new ExecAction(exeLoc, "--backup " + taskName + " \"" + _cs + "\"", Path.GetDirectoryName(exeLoc)));
                                        // InteractiveToken runs the task only while the user is
                                        // logged on, and under that user's session.
                                        TD.Principal.LogonType = TaskLogonType.InteractiveToken;
                                        // These settings let the backup start and keep running on
                                        // battery power, and AllowDemandStart allows it to be run
                                        // by hand.
                                        TD.Settings.StopIfGoingOnBatteries = false;
                                        TD.Settings.DisallowStartIfOnBatteries = false;
                                        TD.Settings.AllowDemandStart = true;
                                        // The task is registered before its database row is
                                        // written, so if the insert fails the task still exists
                                        // without a row in the grid.
                                        TS.RootFolder.RegisterTaskDefinition(taskName, TD);
                                        System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
                                        sbQuery.AppendLine(" Insert into dbo.ZalmeVik(TaskName,ScheduleTime,FolderPath) values(@TaskName,@ScheduleTime,@FolderPath)");
                                        // A first status row is added only when the status table
                                        // is empty.
                                        sbQuery.AppendLine(@"if not exists(select top(1) TaskName from ZalmeVikstatus)
begin
Insert into dbo.ZalmeVikStatus (TaskName,ScheduleTime,BackupDate,BackupStatus) values
(@TaskName,@ScheduleTime,@BackupDate,'Done')" + "\r\nend");
                                        // Both statements run in one batch with the same
                                        // parameters; @FolderPath is used only by the first and
                                        // @BackupDate only by the second. The returned text is not
                                        // used.
                                        string bckReportResult = GetDBResult(_cs, sbQuery.ToString(),
                                            new System.Data.SqlClient.SqlParameter("@TaskName", taskName),
                                            new System.Data.SqlClient.SqlParameter("@ScheduleTime", timestr),
                                            new System.Data.SqlClient.SqlParameter("@FolderPath", _data.Path ?? string.Empty),
                                            new System.Data.SqlClient.SqlParameter("@BackupDate", DateTime.Now.ToString("yyyy-MM-dd")));

                                    }
                                }
                            }
                            // The grid is refreshed once, after every time has been registered.
                            GetBackupScheduleData();
                            MessageBox.Show("Backup Scheduled Successfully!");
                        }
                        else
                        {
                            MessageBox.Show("you cannot schedule cloud database.");
                        }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a TimeSpan.Parse or Task Scheduler error, is shown in
                // full; tasks registered before the failure remain.
                MessageBox.Show(ex.ToString());
            }

        }
        /// <summary>
        /// Get Db Result
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="script"></param>
        /// <returns></returns>
        public string GetDBResult(string connectionString, string script)
        {
            // Passes an empty parameter array to the overload that takes parameters.
            return GetDBResult(connectionString, script, new System.Data.SqlClient.SqlParameter[0]);
        }
        /// <summary>
        /// Get Db Result with query parameters
        /// </summary>
        private string GetDBResult(string connectionString, string script, params System.Data.SqlClient.SqlParameter[] parameters)
        {
            // Returns an empty string for a null or empty connection string or after any
            // exception, so callers cannot tell an error apart from an empty result.
            string DbResult = string.Empty;
            if (!string.IsNullOrEmpty(connectionString))
            {
                try
                {
                    System.Data.SqlClient.SqlConnection Dbconn = new System.Data.SqlClient.SqlConnection(connectionString);
                    // Open is called before the using block, so a failed Open throws before the
                    // block; the catch below handles it.
                    Dbconn.Open();
                    using (Dbconn)
                    {
                        System.Data.SqlClient.SqlCommand Command = new System.Data.SqlClient.SqlCommand(script, Dbconn);
                        if (parameters != null && parameters.Length > 0)
                        {
                            Command.Parameters.AddRange(parameters);
                        }
                        using (var xmlCacheReader = Command.ExecuteReader())
                        {
                            while (xmlCacheReader.Read())
                            {
                                // Joins column 0 of every row, which puts split FOR XML output
                                // back together; INSERT and DELETE batches return no rows and give
                                // an empty string.
                                DbResult += xmlCacheReader[0]?.ToString();
                            }
                        }
                    }
                    Dbconn.Close();
                }
                catch (Exception ex)
                {
                }
            }
            return DbResult;
        }
        public string GetConnString()
        {
            // Reads the static session value that the constructor stores in _cs.
            return BSLoginSession.ConnectionString;
        }

        /// <summary>
        /// Start Back up
        /// </summary>
        public void PerformBackup(string taskName)
        {
            // Any failure before the client-database step is logged in the application's base
            // directory under the task name "Backup Catch", because the backup folder may not be
            // known yet.
            try
            {
                //Sql Connection string
                System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(_cs);
                string Server = connBuilder.DataSource;
                string Database = connBuilder.InitialCatalog;
                if (!Server.Equals("clouddb.example"))
                {
                    //Get Back up location and Timing
                    string scheduletime = string.Empty;
                    string backupFolder = string.Empty; ;
                    // Looks up the folder and schedule time for the named task; a null task name
                    // is sent as an empty string.
                    string taskData = "select top(1) * from dbo.ZalmeVik where TaskName = @TaskName for xml raw('Data'), Root('SchedulerData')";
                    string resultStr = GetDBResult(_cs, taskData, new System.Data.SqlClient.SqlParameter("@TaskName", taskName ?? string.Empty));
                    // If no row is found, backupFolder and scheduletime stay empty.
                    if (!string.IsNullOrEmpty(resultStr))
                    {
                        XElement xml = XElement.Parse(resultStr);
                        foreach (XElement XmlTableItem in xml.Elements())
                        {
                            if (XmlTableItem.Attribute("FolderPath") != null)
                            {
                                backupFolder = XmlTableItem.Attribute("FolderPath").Value;
                            }
                            if (XmlTableItem.Attribute("ScheduleTime") != null)
                            {
                                scheduletime = XmlTableItem.Attribute("ScheduleTime").Value;
                            }
                        }
                    }
                    //Start BackUp process
                    string fileName = string.Format("{0}_{1:yyyyMMdd_HHmm}.bacpac", Database, DateTime.Now);
                    // The file name has the form <database>_<yyyyMMdd>_<HHmm>.bacpac, using the
                    // current time, so runs in different minutes do not overwrite each other.
                    var exportPath = Path.Combine(backupFolder, fileName);
                    // Creates the backup folder when it is missing, so the export has somewhere to
                    // write.
                    if (!Directory.Exists(Path.GetDirectoryName(exportPath))) Directory.CreateDirectory(Path.GetDirectoryName(exportPath));
                    using (var conn = new System.Data.SqlClient.SqlConnection(_cs))
                    {
                        conn.Open();
                         DacServices service = new DacServices(_cs);
                        // ExportBacpac writes the schema and data of the catalog named in the
                        // connection string to exportPath, and returns when the export is done.
                        service.ExportBacpac(exportPath, Database);
                    }
                    //Log File
                    string text1 = "BACPAC Backup Completed Successfully: " + exportPath;
                    // Each stage is logged before and after, so the log shows which step a failed
                    // run stopped at.
                    LogFileProcess(text1, backupFolder, taskName);
                    //Converting To Zip
                    string newZipLocation1 = backupFolder + @"\" + Path.GetFileNameWithoutExtension(fileName) + ".zip";
                    // The zip sits beside the export and has the same base name with a .zip
                    // extension.
                    LogFileProcess("Converting to Zip File: " + newZipLocation1, backupFolder, taskName);
                    using (ZipFile zip = new ZipFile())
                    {
                        // An empty directory name puts the BACPAC at the root of the archive.
                        zip.AddFile(exportPath, "");
                        zip.Save(newZipLocation1);
                        LogFileProcess("Converted to Zip File: " + newZipLocation1, backupFolder, taskName);
                    }
                    //Delete old file
                    if (System.IO.File.Exists(exportPath))
                    {
                        // The raw export is deleted only after the zip has been saved; if Save
                        // throws, the export stays and the outer catch logs the error.
                        System.IO.File.Delete(exportPath);
                    }
                    //FTP Upload
                    using (FTPUploadHelper FtpObj = new FTPUploadHelper())
                    {
                        LogFileProcess("Uploading to FTP: " + newZipLocation1, backupFolder, taskName);
                        new FTPUploadHelper().FTPFileUploadProcess(newZipLocation1);
                        LogFileProcess("File Uploaded To FTP: " + newZipLocation1, backupFolder, taskName);
                    }

                    //Backup Report
                    string bckReportQuery = "Insert into dbo.ZalmeVikStatus (TaskName,ScheduleTime,BackupDate,BackupStatus)values(@TaskName,@ScheduleTime,@BackupDate,'Done')";
                    // The status row is written after the upload and uses the schedule time found
                    // in the lookup above.
                    string bckReportResult = GetDBResult(_cs, bckReportQuery,
                        new System.Data.SqlClient.SqlParameter("@TaskName", taskName ?? string.Empty),
                        new System.Data.SqlClient.SqlParameter("@ScheduleTime", scheduletime),
                        new System.Data.SqlClient.SqlParameter("@BackupDate", DateTime.Now.ToString("yyyy-MM-dd")));

                  // insert to client db
                    try
                    {
                        // Runs the web-service step on the thread pool and blocks until it
                        // finishes; its errors are logged separately and do not mark the backup as
                        // failed.
                        System.Threading.Tasks.Task.Run(() => InsertDataToClientDB(newZipLocation1, backupFolder, taskName)).GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        LogFileProcess("before clientdb insert ex  " + newZipLocation1+" "+ex.Message, backupFolder, taskName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged to the application's base directory because backupFolder may be empty or
                // may be the cause of the failure.
                LogFileProcess("Backup Failed: " + ex.Message, AppDomain.CurrentDomain.BaseDirectory, "Backup Catch");
            }
        }
        public async System.Threading.Tasks.Task<string> InsertDataToClientDB(string zipPath,string backupFolder, string taskName)
        {
            // The time is formatted as HH:mm:ss and the date as yyyy-MM-dd, both from the local
            // clock.
            string time = $"{DateTime.Now:HH:mm:ss}";
            string dateAsString = DateTime.Now.ToString("yyyy-MM-dd");
            System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(_cs);
            // Single quotes in the catalog name are doubled because it is placed inside a SQL
            // string literal; for example a'b becomes a''b.
            string databasename = connBuilder.InitialCatalog.Replace("'", "''");
              string query = @"Insert into dbo.RecentBackupDatabases (CompanyName,BackupDate,BackupTime) 
values('" + databasename + "','" + dateAsString + "','" + time + "') ";
            // Logs the zip path together with the full query text.
            LogFileProcess("Insert into cliendDB: " + zipPath + query, backupFolder, taskName);
            // Returns the service's response text, or an empty string on failure.
            return await GetClientAuthorizationDBResult(query, zipPath, backupFolder, taskName);
        }
        public async System.Threading.Tasks.Task<string> GetClientAuthorizationDBResult(string query,string zipPath, string backupFolder, string taskName)

        {
            string result = string.Empty;
            try
            {
                result = await System.Threading.Tasks.Task.Run(async () =>
                {
                    {
                        // The whole query is escaped as a single query-string value; for example,
                        // spaces become %20.
                        string encodedQuery = Uri.EscapeDataString(query);

                        System.Net.Http.HttpClientHandler handler = new System.Net.Http.HttpClientHandler();
                        using (HttpClient httpClient = new HttpClient(handler))
                        {
                            // A response that is not a success yields an empty string; an
                            // exception is caught below, logged, and leaves result empty.
                            HttpResponseMessage response = await httpClient.GetAsync("https://webservices.example/getClientAuthdbresult?query=" + encodedQuery);
                            if (response.IsSuccessStatusCode)
                            {
                                return await response.Content.ReadAsStringAsync();
                            }
                            return "";
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                LogFileProcess("cliendDB Insert error: " + zipPath + ex.Message, backupFolder, taskName);
            }
            return result;
        }
        /// <summary>
        /// Back up log file process: Function
        /// </summary>
        private void LogFileProcess(string text1, string backupFolder, string taskName)
        {
            // Every call appends three lines to the log: a timestamp, the task name and the text.
            // Any error while logging is swallowed, so logging never stops a backup.
            try
            {
                string logsPath = backupFolder + "\\LOG";
                DirectoryInfo folderInfo = new DirectoryInfo(logsPath);
                if (!folderInfo.Exists) folderInfo.Create();
                string time = DateTime.Now.Hour.ToString() + "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString();
                string logFileName = logsPath + @"\BackSchedulerLog.txt";
                if (!File.Exists(logFileName))
                {
                    // Dispose releases the new file's handle before the StreamWriter opens it.
                    File.Create(logFileName).Dispose();
                }
                if (File.Exists(logFileName))
                {
                    StreamWriter sw = null;
                    // Opened in append mode, so earlier log entries are kept.
                    sw = new StreamWriter(logFileName, true);
                    sw.WriteLine(DateTime.Now.ToString());
                    sw.WriteLine("TaskName: " + taskName);
                    sw.WriteLine("Text : " + text1);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch { }
        }
        #endregion

        #region Remove Scheduler
        private void btnRemoveSchedule_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Each row's button has that row's TaskDetailsData as its DataContext.
                System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                if (btn != null && btn.DataContext != null)
                {
                    TaskDetailsData data = btn.DataContext as TaskDetailsData;
                    if (data != null)
                    {
                        if (!string.IsNullOrEmpty(data.TaskName))
                        {
                            using (TaskService ts = new TaskService())
                            {
                                // A bare task name is looked up in the root folder, where
                                // btSchedule_Click registers tasks.
                                Task task = ts.GetTask(data.TaskName);
                                if (task != null)
                                {
                                    // The database row is deleted only when the scheduler task
                                    // exists; if the task is already gone, the row stays and "No
                                    // Backup Schedule Found!" is shown.
                                    ts.RootFolder.DeleteTask(data.TaskName, true);
                                    string sqlQuery = "delete from dbo.ZalmeVik where TaskName=@TaskName";
                                    string bckReportResult = GetDBResult(_cs, sqlQuery, new System.Data.SqlClient.SqlParameter("@TaskName", data.TaskName));
                                    MessageBox.Show("Backup Schedule Stopped Successfully!");
                                    // Reloads the grid so the removed task disappears from it.
                                    GetBackupScheduleData();
                                }
                                else
                                {
                                    MessageBox.Show("No Backup Schedule Found!");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows any Task Scheduler or other error in full.
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion
    }
}
