/*
 * Collects new-company settings into a bound SetUpData object, lets the user pick a local SQL
 * Server instance, and builds the company database from a script file kept beside the executable.
 * A Create click runs a chain of checks: system code, company name, matching passwords for the
 * Server type, and a DLL version check when a release location is set. DataBaseCreationProcess
 * then creates the database, runs the seed inserts, rewrites the config connection string,
 * optionally replaces DLLs and offers authorization. The constructor fills the local server list,
 * the seed menu script and the build date once, and the browse and insert steps read them later.
 */
using Microsoft.Win32;
using DorriRio.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using ControlFactory;
using ZalmeVik;
using License;
using System.Reflection;

namespace DorriRio
{
    public partial class CreateDBSetupUC : UserControl
    {
        string serverName = string.Empty;
        string databaseName = string.Empty;
        string menuScript = string.Empty;
        private MainWindow _mainwindow;
        private SetUpData _data;
        /// <summary>
        /// Local SQL Server instances of major version 10 or higher, found once at construction;
        /// the browse dialog lists them and the manual server-name check matches against them.
        /// </summary>
        List<string> serversList;
        List<string> DBList = new List<string>();
        List<string> DBModeList = new List<string>();
        LicenseGenerator lg;
        AuthorizationHelper ah;
        List<EnumData> isZRAList;
        /// <summary>
        /// Assembly description reformatted as yyyy-MM-dd, or empty when there is no single
        /// description attribute; it goes into the LConfig and ReleaseInfo rows and the
        /// other-releases script.
        /// </summary>
        string lCurrentDate = string.Empty;
        /// <summary>
        /// Event handlers are attached only at the end, so the earlier assignments (DB type, ZRA
        /// default, ItemsSource) do not run the type-switch or name-filter logic.
        /// </summary>
        public CreateDBSetupUC(MainWindow mainwindow, Boolean isEncrypt)
        {
            InitializeComponent();
            _mainwindow = mainwindow;
            _data = new SetUpData();
            lg = new LicenseGenerator();
            ah = new AuthorizationHelper(mainwindow);
            DefaultValuesInsertion DI = new DefaultValuesInsertion();
            isZRAList = new List<EnumData>();
            // Kept only to be handed to the authorization window after a successful creation.
            isEncryption = isEncrypt;

            _data.SystemCode = lg.GetSystemCode();
            _data.Path = @"D:\SQL\";
            wpSetup.DataContext = _data;
            Version releaseversion = Assembly.GetExecutingAssembly().GetName().Version;
            _data.CurrentVersion = releaseversion.Major.ToString();
            _data.CurrentMinorVersion = releaseversion.Minor.ToString();

            //To Find Release Date
            Assembly assembly = this.GetType().Assembly;
            Object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            // The description must parse as a date under the current culture, since
            // Convert.ToDateTime throws from the constructor otherwise.
            if (attributes.Length == 1)
            {
                lCurrentDate = ((AssemblyDescriptionAttribute)attributes[0]).Description;
                DateTime tempDt = Convert.ToDateTime(lCurrentDate);
                lCurrentDate = tempDt.ToString("yyyy-MM-dd");
            }

            // Enumeration runs synchronously on the UI thread while the control is built, so
            // construction waits for the network query to finish.
            serversList = GetAvailableLocalSQLServersList();
            txtCompanyName.Focus();
            menuScript = GetMenuScriptfromfile();
            DBList = GetDBTypeList();
            DBModeList = GetDBModeList();

            comboDBType.ItemsSource = DBList;
            comboDBMode.ItemsSource = DBModeList;
            isZRAList = GetZRATypeList();
            comboDBZRA.ItemsSource = isZRAList;
            // Defaults to the lowest-valued ZRAType entry; ClearingValues and
            // ClearingValuesAfterDataBaseCreation restore the same entry.
            comboDBZRA.SelectedItem = isZRAList[0];
            _data.DBType = DataBaseType.Server.ToString();
            comboDBType.SelectionChanged += new SelectionChangedEventHandler(comboDBType_SelectionChanged);
            txtDatabaseName.TextChanged += new TextChangedEventHandler(txtDatabaseName_TextChanged);
            this.Loaded += new RoutedEventHandler(SetupWindow_Loaded);
        }

        /// <summary>
        /// Every edit re-filters the text, so the stored database name never holds anything but
        /// letters and digits.
        /// </summary>
        private void txtDatabaseName_TextChanged(object sender, TextChangedEventArgs e)
        {
            AssignDBwithoutSpecialCharcters(txtDatabaseName.Text);
        }

        /// <summary>
        /// Keeps only characters for which Char.IsLetterOrDigit is true, including non-Latin
        /// letters; for example "Acme &amp; Sons, Ltd." becomes "AcmeSonsLtd" and "  " becomes an
        /// empty name. The caret is moved to the end of the filtered name so typing continues after
        /// it. Exceptions are ignored.
        /// </summary>
        public void AssignDBwithoutSpecialCharcters(string company)
        {
            try
            {
                string autodbnamevalue = string.Empty;
                foreach (var MyChar in company)
                {
                    if (Char.IsLetterOrDigit(MyChar))
                    {
                        autodbnamevalue = autodbnamevalue + MyChar.ToString();
                    }
                }
                _data.DataBaseName = autodbnamevalue;
                txtDatabaseName.CaretIndex = _data.DataBaseName.Length;
            }
            catch
            {
            }
        }

        private void SetupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtCompanyName.Focus();
        }

        /// <summary>
        /// The "Offline" and "Online" strings must match the values comboDBType_SelectionChanged
        /// assigns to comboDBMode.
        /// </summary>
        private List<string> GetDBModeList()
        {
            List<string> DBModeList = new List<string>();
            DBModeList.Add("Online");
            DBModeList.Add("Offline");
            return DBModeList;

        }

        /// <summary>
        /// Builds one EnumData per ZRAType value in the ascending value order Enum.GetValues
        /// returns; Id is the integer value and Name the Description attribute text or the member
        /// name.
        /// </summary>
        private List<EnumData> GetZRATypeList()
        {
            List<EnumData> ZRATypeList = new List<EnumData>();
            foreach (DorriRio.Helper.ZRAType type in Enum.GetValues(typeof(DorriRio.Helper.ZRAType)))
            {
                int x = Convert.ToInt32(type);
                EnumData e = new EnumData();
                e.Name = GetEnumDescription(type);
                e.Id = x;
                ZRATypeList.Add(e);

            }
            return ZRATypeList;

        }

        /// <summary>
        /// GetField returns null for a value that is not a single named member, and then the plain
        /// ToString text is returned; a member without a DescriptionAttribute also falls back to
        /// its name.
        /// </summary>
        private string GetEnumDescription(Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi != null)
            {
                System.ComponentModel.DescriptionAttribute[] attributes =
                    (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                if (attributes != null && attributes.Length > 0)
                    return attributes[0].Description;
            }
            return value.ToString();
        }

        /// <summary>
        /// Reads the choice from _data.DBType, not from the event args. Client and Replication
        /// force the mode to Offline and lock it, and hide the ZRA, password and accounting-year
        /// inputs; Server unlocks and shows them. Hidden keeps the panels' layout space, unlike
        /// Collapsed.
        /// </summary>
        private void comboDBType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_data.DBType.Equals(DataBaseType.Client.ToString()) || _data.DBType.Equals(DataBaseType.Replication.ToString()))
            {
                comboDBMode.SelectedValue = "Offline";
                comboDBZRA.Visibility = System.Windows.Visibility.Hidden;
                comboDBMode.IsEnabled = false;
                spAdministratorPassword.Visibility = System.Windows.Visibility.Hidden;
                spConfirmPassword.Visibility = System.Windows.Visibility.Hidden;
                spConfirmPassword.Visibility = System.Windows.Visibility.Hidden;
                spAccountingYearFromDate.Visibility = System.Windows.Visibility.Hidden;
                spAccountingYearToDate.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                comboDBMode.SelectedValue = "Online";
                comboDBMode.IsEnabled = true;
                comboDBZRA.Visibility = System.Windows.Visibility.Visible;
                spAdministratorPassword.Visibility = System.Windows.Visibility.Visible;
                spConfirmPassword.Visibility = System.Windows.Visibility.Visible;
                spConfirmPassword.Visibility = System.Windows.Visibility.Visible;
                spAccountingYearFromDate.Visibility = System.Windows.Visibility.Visible;
                spAccountingYearToDate.Visibility = System.Windows.Visibility.Visible;
            }

        }

        /// <summary>
        /// Copying into the database-name box raises its TextChanged, so the name is filtered at
        /// once; an empty company name leaves the database name untouched.
        /// </summary>
        private void txtCompanyName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCompanyName.Text))
            {
                txtDatabaseName.Text = txtCompanyName.Text;
            }
        }

        /// <summary>
        /// The entries are the enum names themselves, which other methods compare against with
        /// DataBaseType.X.ToString().
        /// </summary>
        public List<string> GetDBTypeList()
        {
            List<string> DBlist = new List<string>();
            DBlist.Add(DataBaseType.Server.ToString());
            DBlist.Add(DataBaseType.Client.ToString());
            DBlist.Add(DataBaseType.Replication.ToString());
            return DBlist;
        }

        private bool isEncryption = false;

        /// <summary>
        /// Appended at the end of the non-Server insert batch in InsertDefaultMenuValuesScript.
        /// </summary>
        private string querytoEmptyCompanyDetailsTable = string.Empty;

        /// <summary>
        /// A confirmed selection makes the server box read-only, which is what makes the direct
        /// CREATE DATABASE overload skip its manual-name check. Cancel shows a prompt, and an empty
        /// list shows "Server not Found." without opening the dialog.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (serversList.Count > 0)
            {
                AvailableServersUC avsUC = new AvailableServersUC(serversList);
                CustomWindow cw = new CustomWindow(avsUC, "Ok", "Cancel", "");
                cw.Height = 300;
                cw.Width = 525;
                cw.ShowDialog();
                if (cw.OKClicked)
                {
                    if (avsUC.listBox.SelectedItem != null)
                    {
                        _data.ServerName = avsUC.listBox.SelectedItem.ToString();
                        txtServerName.IsReadOnly = true;
                    }
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Please select one of the available server(s).");
                    cus.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Server not Found.");
                cus.ShowDialog();
            }
        }

        /// <summary>
        /// Keeps only rows whose ServerName equals this machine's name (ordinal, case-sensitive)
        /// and whose version's first dotted part parses to 10 or more. For example "11.0.2100.60"
        /// gives 11 and is kept, "9.00.1399" gives 9 and is dropped, and an unparsable version
        /// gives 0 and is dropped. A named instance becomes "MACHINE\INSTANCE".
        /// </summary>
        private List<string> GetAvailableLocalSQLServersList()
        {
            List<string> serversList = new List<string>();
            string machineName = System.Environment.MachineName;
            DataTable servers = SqlDataSourceEnumerator.Instance.GetDataSources();
            for (int i = 0; i < servers.Rows.Count; i++)
            {
                if (machineName == servers.Rows[i]["ServerName"].ToString())
                {
                    string yearver = servers.Rows[i]["Version"].ToString();
                    string[] yarNumber = yearver.Split('.');
                    string yearno = yarNumber[0];
                    int excludeYearsLessThan2012 = 0;
                    int.TryParse(yearno, out excludeYearsLessThan2012);
                    if (excludeYearsLessThan2012 >= 10)
                    {
                        if (!string.IsNullOrEmpty(servers.Rows[i]["InstanceName"].ToString()))
                        {
                            serversList.Add(servers.Rows[i]["ServerName"].ToString() + "\\" + servers.Rows[i]["InstanceName"].ToString());
                        }
                        else
                        {
                            serversList.Add(servers.Rows[i]["ServerName"].ToString());
                        }
                    }
                }
            }

            return serversList;
        }

        /// <summary>
        /// Any exception escaping the creation chain ends up here and is shown as its message.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateNewDataBaseButtonClickProcess();
            }
            catch (Exception ex)
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, ex.Message);
                cus.ShowDialog();
            }
        }

        /// <summary>
        /// Checks run in a fixed order, system code first and then company name, and only then does
        /// the DB type choose the branch; each failure shows one message and stops.
        /// </summary>
        private void CreateNewDataBaseButtonClickProcess()
        {
            if (!string.IsNullOrEmpty(_data.SystemCode))
            {
                if (!string.IsNullOrEmpty(_data.CompanyName))
                {
                    if (_data.DBType.Equals(DataBaseType.Server.ToString()))
                    {
                        ServerCreation();
                    }
                    else
                    {
                        ClientCreation();
                    }

                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "CompanyName should not be empty.");
                    cus.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "System Code should not be empty.");
                cus.ShowDialog();
            }

        }

        /// <summary>
        /// Both fields must be non-empty and equal under ordinal, case-sensitive comparison before
        /// creation proceeds; Client and Replication skip this check.
        /// </summary>
        private void ServerCreation()
        {
            if (!string.IsNullOrEmpty(_data.AdminPassword) && !string.IsNullOrEmpty(_data.ConfirmPassword))
            {
                if (_data.AdminPassword.Equals(_data.ConfirmPassword))
                {
                    ReleaseLocationCheckandDataBaseCreation();
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Administrator password and Confirm Password should be Equal.");
                    cus.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Administrator Password and Confirm Password should not be Empty.");
                cus.ShowDialog();
            }
        }

        private void ClientCreation()
        {
            ReleaseLocationCheckandDataBaseCreation();
        }

        /// <summary>
        /// With a blank release location the DLL version check is skipped; otherwise creation runs
        /// only when SetupHelper reports the DLL versions valid.
        /// </summary>
        private void ReleaseLocationCheckandDataBaseCreation()
        {
            if (string.IsNullOrEmpty(_data.ReleaseLocation))
                DataBaseCreationProcess();
            else
                if (!string.IsNullOrEmpty(_data.ReleaseLocation))
            {
                if (new SetupHelper().ValidateApplicationDllsVersion(_data))
                {
                    DataBaseCreationProcess();
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Dlls version mismatch. Please contact landevel.");
                    cus.ShowDialog();
                }
            }

        }

        /// <summary>
        /// The server name is required first, then a blank path falls back to the default folder
        /// and PathVerification runs before the database-name check. Once the script succeeds, the
        /// steps after the seed insert run whether or not that insert succeeded. These steps are
        /// the config rewrite, DLL replacement when a release location is set, report procedures
        /// and rows for the Server type only, and the authorization prompt.
        /// </summary>
        private void DataBaseCreationProcess()
        {
            if (!string.IsNullOrEmpty(_data.ServerName))
            {
                if (string.IsNullOrEmpty(_data.Path))
                {
                    _data.Path = @"D:\SQL\";
                }
                PathVerification();
                if (!string.IsNullOrEmpty(_data.DataBaseName))
                {
                    if (CreateNewDatabase())
                    {
                        bool result = InsertDefaultMenuValuesScript();
                        if (!result)
                        {
                            CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Database created Successfully but inserting values failed.");
                            cus.ShowDialog();
                        }
                        else
                        {
                            CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Database created successfully.");
                            cus.ShowDialog();
                        }
                        // The config file is pointed at the new database before any DLLs are
                        // replaced or reports inserted.
                        string connectionstring = new DBOperations().GetConnectionString(_data.ServerName, _data.DataBaseName);
                        new SetupHelper().ReplaceDataConnectionInConfigFile(connectionstring);
                        if (!string.IsNullOrEmpty(_data.ReleaseLocation))
                        {
                            new SetupHelper().DllsReplacing(_data);
                        }
                        if (_data.DBType.Equals(DataBaseType.Server.ToString()))
                        {
                            new UserReportsInsertHelp().UserReportsProceduresInsertion(connectionstring);
                            new UserReportsInsertHelp().UserReportsInsertion(connectionstring);
                        }
                        // Yes opens the authorization window with the encryption flag from the
                        // constructor; No swaps the main grid to the releases screen, as the Home
                        // button does.
                        string msg = "You must Authorized your Company, Do you want to Authorize your Company?";
                        CustomMessageBox cusm = new CustomMessageBox(MessageType.Message, msg, "Yes", "No");
                        cusm.ShowDialog();
                        if (cusm.OKClicked)
                        {
                            ah.AuthWindow(isEncryption);
                        }
                        else
                        {
                            _mainwindow.mainGrid.Children.Clear();
                            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                        }
                    }
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Database Name should not be empty.");
                    cus.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Server Name should not be empty.");
                cus.ShowDialog();
            }
        }

        /// <summary>
        /// DirectoryInfo.Create also creates missing parent folders. The trailing backslash is
        /// added so the path can replace the template folder in the script, e.g. "E:\Data" becomes
        /// "E:\Data\".
        /// </summary>
        private void PathVerification()
        {
            DirectoryInfo Dn = new DirectoryInfo(_data.Path);
            if (!Dn.Exists)
                Dn.Create();
            if (!_data.Path.EndsWith(@"\"))
                _data.Path = _data.Path + @"\";
        }

        /// <summary>
        /// Replaces every textual occurrence of the template database name with the chosen name,
        /// and the template folder with the chosen path, doubling apostrophes for SQL literals,
        /// e.g. "E:\O'Hara\" becomes "E:\O''Hara\". The text is then split on lines holding only
        /// GO, which is a client-side batch separator, not T-SQL. Each non-blank batch runs in
        /// order on a server-level connection. The method returns true only after every batch has
        /// run.
        /// </summary>
        private bool CreateNewDatabase()
        {
            bool result = false;
            try
            {
                string script_File = AppDomain.CurrentDomain.BaseDirectory + "LandevelData.sql";
                if (File.Exists(script_File))
                {
                    FileInfo dd = new FileInfo(script_File);
                    string sc_script = dd.OpenText().ReadToEnd();
                    string sc1 = sc_script.Replace("LandevelData", _data.DataBaseName);
                    string sc2 = sc1.Replace(@"D:\SQL\", _data.Path.Replace("'", "''"));
                    IEnumerable<string> commandStrings = Regex.Split(sc2, @"^\s*GO\s*$",
                                           RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    SqlConnection con = new SqlConnection(new DBOperations().GetConnectionString(_data.ServerName));
                    con.Open();
                    foreach (string commandString in commandStrings)
                    {
                        if (commandString.Trim() != "")
                        {
                            new SqlCommand(commandString, con).ExecuteNonQuery();
                        }
                    }
                    con.Close();
                    result = true;
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "LandevelData.sql file does not exists.");
                    cus.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // A connection failure is recognised by its message text and sends focus to the
                // server box; any other error is blamed on the database name and focuses that box.
                if (ex.Message.Contains("A network-related or instance-specific error occurred while establishing a connection to SQL Server"))
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Incorrect SQL Instance.");
                    cus.ShowDialog();
                    txtServerName.Focus();
                    txtServerName.SelectAll();
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, ex.Message);
                    cus.ShowDialog();
                    txtDatabaseName.Focus();
                    txtDatabaseName.SelectAll();

                }
            }
            return result;
        }

        /// <summary>
        /// Exact, case-sensitive match against the enumerated list, so a typed name must be spelled
        /// as the enumerator reports it.
        /// </summary>
        private bool ManuallyEnteredServerNameIsValid(string serverName)
        {
            if (serversList.Contains(serverName))
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Sends every seed insert as a single command on a connection to the new database. The
        /// Server type runs the menu script, LConfig, ReleaseInfo, CompanyDetails and the
        /// other-releases script in that order. The other types omit the menu script and
        /// CompanyDetails and append querytoEmptyCompanyDetailsTable. The menu script must contain
        /// no GO lines, because SqlCommand does not split batches.
        /// </summary>
        private bool InsertDefaultMenuValuesScript()
        {
            bool result = false;
            try
            {
                SqlConnection con = new SqlConnection(new DBOperations().GetConnectionString(_data.ServerName, _data.DataBaseName));
                con.Open();
                using (con)
                {
                    string query_Menu_Script = string.Empty;
                    // The insert has no column list, so the values must follow the LConfig column
                    // order: build date, version twice, two empty strings, system code, server
                    // time, DB type and DB mode.
                    string query_toInsertLconfigvalues = @" Insert into dbo.LConfig Values " + Environment.NewLine +
                                                  " ('" + lCurrentDate + "','" + _data.CurrentVersion + "','" + _data.CurrentVersion + "', '', '', @SetupSystemCode,GETDATE(),@SetupDBType,@SetupDBMode)";

                    // Date and time come from the client clock as separate strings, while LConfig
                    // uses the server's GETDATE().
                    string releaseInformationCurrentDate = DateTime.Now.ToString("yyyy-MM-dd");
                    string releaseInformationServerDate = string.Format("{0:HH:mm:ss}", DateTime.Now);
                    string releaseInformationTRNInsertion = @" Insert into dbo.ReleaseInfo Values " + Environment.NewLine +
                                                  " ('" + _data.CurrentVersion + "','" + lCurrentDate + "','" + releaseInformationCurrentDate + "','" + releaseInformationServerDate + "','" + 0 + "')";


                    string SystemCodeEncryptedValue = new TripleDESCryptorHelper().Encrypt(_data.SystemCode, true);
                    //Insert Other releases Scripts
                    string OtherReleasesScript = new OtherReleasesScriptHelper().GetScript(Convert.ToInt32(_data.CurrentVersion), lCurrentDate);

                    SqlCommand cmd;
                    int r;
                    if (_data.DBType.Equals(DataBaseType.Server.ToString()))
                    {
                        string query_toInsertCompanyValues = @" Insert into dbo.CompanyDetails Values " + Environment.NewLine +
                                              " (@SetupCompanyName,@SetupFromDate,@SetupToDate, '','','','','','','','','','','','','','','','','',@SetupIsZRA,ISNULL((Select top(1) MstId from dbo.Mst Where TypeId=1187 and GroupId=0),0),'',0,@SetupReleaseLocation,'','',0)";

                        query_Menu_Script = menuScript + Environment.NewLine + Environment.NewLine + query_toInsertLconfigvalues + Environment.NewLine + Environment.NewLine + releaseInformationTRNInsertion + Environment.NewLine + Environment.NewLine + query_toInsertCompanyValues + Environment.NewLine + Environment.NewLine + OtherReleasesScript;
                    }
                    else
                    {
                        query_Menu_Script = query_toInsertLconfigvalues + Environment.NewLine + Environment.NewLine + releaseInformationTRNInsertion + Environment.NewLine + Environment.NewLine + OtherReleasesScript + Environment.NewLine + Environment.NewLine + querytoEmptyCompanyDetailsTable;
                    }

                    cmd = new SqlCommand(query_Menu_Script, con);
                    // The ?? fallbacks bind an empty string instead of null, since AddWithValue
                    // with a null value sends no value and the command would fail; a missing ZRA
                    // selection also binds as an empty string.
                    cmd.Parameters.AddWithValue("@SetupSystemCode", _data.SystemCode ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupDBType", _data.DBType ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupDBMode", _data.DBMode ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupCompanyName", _data.CompanyName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupFromDate", _data.AccountingYearFromDateAsyyyyMMdd ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupToDate", _data.AccountingYearToDateAsyyyyMMdd ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupIsZRA", _data.IsZRA?.Id.ToString() ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SetupReleaseLocation", _data.ReleaseLocation ?? string.Empty);
                    r = cmd.ExecuteNonQuery();
                }
                con.Close();
                result = true;
            }
            catch (Exception ex)
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, ex.Message);
                cus.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string when the file is missing or cannot be read; the Server batch
        /// then begins with the LConfig insert.
        /// </summary>
        public string GetMenuScriptfromfile()
        {
            string InsertMenuScript = string.Empty;
            try
            {
                string script_File = AppDomain.CurrentDomain.BaseDirectory + "LandevelDataInsert.sql";
                if (File.Exists(script_File))
                {
                    FileInfo dd = new FileInfo(script_File);
                    InsertMenuScript = dd.OpenText().ReadToEnd();
                }
            }
            catch
            {

            }
            return InsertMenuScript;
        }

        /// <summary>
        /// Unlike ClearingValues it also clears the system code, and it keeps the release location
        /// and data path.
        /// </summary>
        private void ClearingValuesAfterDataBaseCreation()
        {
            _data.CompanyName = string.Empty;
            _data.AdminPassword = string.Empty;
            _data.ConfirmPassword = string.Empty;
            _data.AccountingYearFromDate = DateTime.Now;
            _data.AccountingYearToDate = DateTime.Now;
            _data.ServerName = string.Empty;
            _data.DataBaseName = string.Empty;
            _data.SystemCode = string.Empty;
            comboDBZRA.SelectedItem = isZRAList[0];
        }

        /// <summary>
        /// Uses the direct CREATE DATABASE overload instead of the script file, and stores the
        /// entered server and database names in fields on success.
        /// </summary>
        private void CreateNewDataBaseOldProcess()
        {
            if (!string.IsNullOrEmpty(_data.CompanyName))
            {
                if (!string.IsNullOrEmpty(_data.AdminPassword) && !string.IsNullOrEmpty(_data.ConfirmPassword))
                {
                    if (_data.AdminPassword.Equals(_data.ConfirmPassword))
                    {
                        if (CreateNewDatabase(_data.ServerName, txtDatabaseName.Text))
                        {
                            serverName = txtServerName.Text;
                            databaseName = txtDatabaseName.Text;

                            CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Database Created Successfully.");
                            cus.ShowDialog();
                        }
                        else
                        {
                            CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Please check the entered Server Name Or Use the Browse Button.");
                            cus.ShowDialog();
                        }
                    }
                    else
                    {
                        CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Administrator password and Confirm Password should be Equal.");
                        cus.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "Administrator Password and Confirm Password should be Empty.");
                    cus.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, "CompanyName should not Be empty.");
                cus.ShowDialog();
            }
        }

        /// <summary>
        /// When the server name was typed by hand, it must appear in the enumerated list or the
        /// method returns false without connecting. The name is bracket-quoted with "]" doubled, so
        /// "a]b" becomes [a]]b]. An exception shows its message followed by a duplicate-name
        /// prompt.
        /// </summary>
        private bool CreateNewDatabase(string serverName, string databaseNameToCreate)
        {
            bool result = true;
            try
            {
                if (!txtServerName.IsReadOnly)
                {
                    result = ManuallyEnteredServerNameIsValid(serverName);
                }
                if (result)
                {
                    SqlConnection con = new SqlConnection(new DBOperations().GetConnectionString(serverName));
                    con.Open();
                    using (con)
                    {
                        string query = "Create Database  [" + (databaseNameToCreate ?? string.Empty).Replace("]", "]]") + "]";
                        SqlCommand cmd = new SqlCommand(query, con);
                        int r = cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox cus = new CustomMessageBox(MessageType.Message, ex.Message);
                cus.ShowDialog();
                CustomMessageBox cus1 = new CustomMessageBox(MessageType.Message, "DatabaseName already Exists , \n Please enter another DatabaseName.");
                cus1.ShowDialog();
                txtDatabaseName.Focus();
                txtDatabaseName.SelectAll();
            }
            return result;
        }

        /// <summary>
        /// Resets the inputs and the default data folder but keeps the system code, DB type and DB
        /// mode.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            ClearingValues();
        }

        private void ClearingValues()
        {
            _data.CompanyName = string.Empty;
            _data.AdminPassword = string.Empty;
            _data.ConfirmPassword = string.Empty;
            _data.ServerName = string.Empty;
            _data.DataBaseName = string.Empty;
            _data.ReleaseLocation = string.Empty;
            _data.AccountingYearFromDate = DateTime.Now;
            _data.AccountingYearToDate = DateTime.Now;
            comboDBZRA.SelectedItem = isZRAList[0];
            _data.Path = @"D:\SQL\";
            txtCompanyName.Focus();
        }

        private void btnbrowse_Click_1(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Replaces the main grid's content with the releases screen; the values typed into this
        /// form are dropped with it.
        /// </summary>
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }

        /// <summary>
        /// Selecting all on focus lets a new name overwrite the one copied from the company name.
        /// </summary>
        private void txtDatabaseName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDatabaseName.SelectAll();
        }
    }
}
