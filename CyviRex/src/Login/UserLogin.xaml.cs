/*
 * Runs the login screen. It styles the panel, works out which connection strings and company
 * databases apply, and on submit runs a chain of checks before raising DoLogin with the user's
 * menu XML. Construction reads app settings and stores resolved connection strings in the static
 * holders LoginUserSession and LoginUserSessionForDataLib, and every later check and database call
 * reads them from there. A submit checks the entered fields, completes the connection string for
 * the chosen database and copies more config into the session. It then checks library and release
 * versions, the authorization key, the AMC due date, branch data and backup status, in that order.
 * Any of these steps can end the attempt with a message, and menus are fetched and subscribers
 * told only after all of them pass.
 */
namespace CyviRex.Login
{
    #region

    using GarlaRex;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using CyviRex.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml.Linq;
    using BrivaVio;
    using MessageType = TalleTor.LandevelEnums.MessageType;

    #endregion

    /// <summary>
    ///     Interaction logic for UserLogin.xaml
    /// </summary>
    public partial class UserLogin : System.Windows.Controls.UserControl
    {
        private MainWindowStylesHelper msh;
        private DataConnHelper dch;
        private ConfigurationHelper ch;
        private MSGHelper msbh;
        /// <summary>
        /// Company database names from app settings. It is only created when the primary connection
        /// string lacks an Initial Catalog, so it stays null in the other modes, and readers check
        /// for null before using it.
        /// </summary>
        List<string> DataBaseList;
        /// <summary>
        /// Raised with a MyEventArgs whose _loginMenuXElement holds the parsed menu. In the fixed
        /// user/password branch it holds an empty Menu element instead.
        /// </summary>
        public event System.EventHandler DoLogin;
        /// <summary>
        /// Passed unchanged to AuthorizedKeyValidation. No code in this class assigns it, so it
        /// holds whatever a caller set, or the empty string.
        /// </summary>
        public string _sysCode = string.Empty;
        /// <summary>
        /// AMCDateValidation fills these three from the last due-date element it parsed.
        /// GetExtensionGraceDaysData sends them back to UpdateAMCDataInDataBase, so that method
        /// must run after a validation pass.
        /// </summary>
        DateTime amcDueDate = DateTime.Now;
        int amcGraceDays = 0;
        int status = 0;
        public System.Windows.ResourceDictionary MyStyle;
        /// <summary>
        /// The panel is styled before the async loading starts. ConstrucotrProcess is not awaited,
        /// so the constructor can return before the database list and connection strings are
        /// filled.
        /// </summary>
        public UserLogin()
        {
            InitializeComponent();
            LoginWindowStyleSetting();
            msbh = new MSGHelper();
            ConstrucotrProcess();
        }

       /// <summary>
       /// Login Window Style Setting 
       /// </summary>

        private void LoginWindowStyleSetting()
        {
            LoginWindowWithStyle();
        }

        /// <summary>
        /// landevel login window style
        /// </summary>
        private void LoginWindowWithStyle()
        {
            msh = new MainWindowStylesHelper();
            // The path, the brushes and the grid all come from one resource dictionary and are
            // looked up by key. The 'as' casts give null when a key holds a different type.
            ResourceDictionary myResource = msh.GetGridPathStyleFromResourcesUsingFileName("LoginPageStyles.xaml");
            System.Windows.Shapes.Path pathMain = myResource["LoginPanelPathPosition"] as System.Windows.Shapes.Path;
            LoginPanelPostion.Children.Add(pathMain);
            this.Brdr_Loginhdng.Background = myResource["LoginPanelBackground"] as System.Windows.Media.Brush;
            this.brdr_Shadow.BorderBrush = myResource["ShadowBorderBrush"] as System.Windows.Media.Brush;
            this.brdr_Shadow.Background = myResource["ShadowBackGround"] as System.Windows.Media.Brush;
            System.Windows.Controls.Grid myGird = myResource["LoginPageStyle"] as System.Windows.Controls.Grid;
            GLoginPanel.Children.Add(myGird);

        }
        /// <summary>
        /// login user with user name and password , auto login from out sider
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public UserLogin(string userName, string password)
        {
            InitializeComponent();
            LoginWindowStyleSetting();
            ConstrucotrProcess();
            txtUserName.Text = userName;
            txtPassword.Password = password;
           

        }

        private async void ConstrucotrProcess()
        {
            // Awaited first so that the primary connection string, the cloud flag and the company
            // list are in place before the server string is resolved.
            await MultiDataBaseListLoading();
            // Index 2 exists only when config has a third connection string. Its resolved form
            // becomes the server connection string in both session holders.
            if (ConfigurationManager.ConnectionStrings.Count > 2)
            {
                string connSTR = ConfigurationManager.ConnectionStrings[2].ConnectionString;
                // GetCloudConnectionString returns the string to use plus an isCloud flag. The
                // flag is stored per connection so that later steps, such as the backup check, can
                // branch on it.
                ConnStrDetails conn = await new DataConnHelper().GetCloudConnectionString(connSTR);
                connSTR = conn.ConnString;
                LoginUserSession.ConnStr2IsCloud = conn.isCloud;
                LoginUserSession.ServerConnectionString = connSTR;
                LoginUserSessionForDataLib.ServerConnectionString = connSTR;
            }
        }

        private async Task MultiDataBaseListLoading()
        {
            ch = new ConfigurationHelper();
            // Convert.ToInt32 gives 0 for a missing Mode key. A mode of 0 skips all database setup
            // here and in MultiCompanyLoginValidation.
            LoginUserSession._appConfigFileMode = Convert.ToInt32(ConfigurationManager.AppSettings["Mode"]);
            if (LoginUserSession._appConfigFileMode != 0)
            {
                // Connection string index 1 is the primary one, and its resolved form is what the
                // data library uses.
                string connSTR = ConfigurationManager.ConnectionStrings[1].ConnectionString;
                ConnStrDetails conn = await new DataConnHelper().GetCloudConnectionString(connSTR);
                connSTR = conn.ConnString;
                LoginUserSession.ConnStr1IsCloud = conn.isCloud;
                LoginUserSessionForDataLib._connectionString = connSTR;
                // Without an Initial Catalog the user has to pick a company database.
                // MultiCompanyLoginValidation appends the chosen catalog at submit time.
                if (LoginUserSessionForDataLib._connectionString.Contains("Initial Catalog") == false)
                {
                    DataBaseList = new List<string>();
                    // CompanyName takes precedence, and Companies is read only when CompanyName is
                    // missing or empty. For example, "Shop, Depot" gives the list [Shop, Depot]
                    // once each entry is trimmed.
                    string databaseName = ConfigurationManager.AppSettings["CompanyName"];
                    if (!string.IsNullOrEmpty(databaseName))
                    {
                        string[] arr = databaseName.Split(',');

                        if (arr != null && arr.Count() > 0)
                        {
                            foreach (string dbName in arr)
                            {
                                DataBaseList.Add(dbName.Trim());
                            }
                        }
                    }
                    else
                    {
                        databaseName = ConfigurationManager.AppSettings["Companies"];
                        if (!string.IsNullOrEmpty(databaseName))
                        {
                            string[] arr = databaseName.Split(',');

                            if (arr != null && arr.Count() > 0)
                            {
                                foreach (string dbName in arr)
                                {
                                    DataBaseList.Add(dbName.Trim());
                                }
                            }
                        }
                    }

                    // The combo is bound even when the list is empty. The first entry is
                    // preselected, and the selector is shown only when there are two or more
                    // names, so a single database is used without asking.
                    comboDataBase.ItemsSource = DataBaseList;
                    if (DataBaseList != null && DataBaseList.Count > 0)
                    {
                        comboDataBase.SelectedIndex = 0;
                        if (DataBaseList.Count != 1)
                        {
                            lblDataBase.Visibility = System.Windows.Visibility.Visible;
                            comboDataBase.Visibility = System.Windows.Visibility.Visible;
                        }

                    }
                }
            }
        }

        /// <summary>
        ///     Loaded Method
        /// </summary>
        /// <param name="sender">
        ///     Sender Object Argument
        /// </param>
        /// <param name="e">
        ///     Event Argument
        /// </param>
        private void loginPage_Loaded(object sender, RoutedEventArgs e)
        {
            txtUserName.Focus();
        }

        /// <summary>
        /// Enter in the user name moves focus to the password box. Enter in the password or
        /// database box submits the same way the button does.
        /// </summary>
        private void txtUserName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                txtPassword.Focus();
            }
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Reuses the button handler, so a keyboard submit also sets the module-wise menu
                // flag.
                btnSubmit_Click(sender, e);
            }
        }


        private void comboDataBase_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnSubmit_Click(sender, e);
            }
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // Set before each attempt. UserLoginProcess reads it to choose how menus are fetched
            // and whether SetModuleList must succeed.
            LoginUserSession._isDBLevelModuleWiseMenuGetting = true;
            UserLoginProcess();
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Clears the credentials, turns submit back on and returns the database choice to the
            // first entry when a list exists.
            txtUserName.Text = string.Empty;
            txtPassword.Password = string.Empty;
            btnSubmit.IsEnabled = true;
            if (DataBaseList != null && DataBaseList.Count > 0)
            {
                comboDataBase.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs the login checks in a fixed order. A failed check shows its own message or none,
        /// then stops the attempt, and any exception reaches the final catch and is shown as an
        /// exception message. The method is async void, so callers do not wait for it.
        /// </summary>
        private async void UserLoginProcess()
        {
            // dch is replaced again in SetBranchCodeId and in the release check, so each step
            // works with a fresh DataConnHelper.
            dch = new DataConnHelper();
            try
            {
                if (!string.IsNullOrEmpty(txtUserName.Text) && !string.IsNullOrEmpty(txtPassword.Password))
                {
                    // Must come first: it sets the connection string, with the chosen catalog when
                    // needed, that every later database call uses. A false result ends the
                    // attempt.
                    if (await MultiCompanyLoginValidation())
                    {
                        // Copies LCodeId, VS, IsSession and Approval from config into the session
                        // before the checks that follow.
                        GetUserModeandBranchCodeIdByAppConfigFile();
                        // A fixed user name and password pair, compared in lower case, skips the
                        // version, key, AMC and backup checks. It logs in only when ModeHelper's
                        // server validation returns false; otherwise the user is refused with log
                        // code 5.
                        if ((txtUserName.Text.ToLower() == "landevel" || txtUserName.Text.ToLower() == "fi") && txtPassword.Password.ToLower() == "landevel")
                        {
                            if (new ModeHelper().GetServerValidation() == false)
                            {
                                LoginUserSession._userName = txtUserName.Text;
                                LoginUserSession._userPassword = txtPassword.Password;
                                MyEventArgs mea = new MyEventArgs();
                                mea._loginMenuXElement = new XElement("Menu");
                                this.DoLogin(this, mea);
                                // The log codes used in this class are 3 for this branch, 5 for
                                // its refusal, 1 for a normal login and 2 before the updater
                                // starts.
                                ch.WriteUserLog(3);
                                return;
                            }
                            else
                            {
                                ch.WriteUserLog(5);
                                msbh.MessageBox(MessageType.Error, "No Rights with Landevel User.");
                                return;
                            }
                        }
                        else
                        {
                            // ValidateReleaseNo shows its own messages. The AMC check runs only
                            // after the authorization key passes, and a failure in either stops
                            // the attempt here.
                            if (ValidateReleaseNo())
                            {
                                bool isVaildated = await new AuthorizationHelper().AuthorizedKeyValidation(_sysCode);
                                if (isVaildated)
                                    isVaildated = await AMCRenewalDate();
                                if (isVaildated)
                                {
                                    // Fills the branch, the user ids and the database mode into
                                    // the session. The backup check and the client code below read
                                    // _dataBaseMode, so this has to run first.
                                    SetBranchCodeId();
                                    if (await CheckBackupSchedulerDoneOrNot())
                                    {
                                        string lcode = string.Empty;
                                        string gitresult = string.Empty;
                                        // Outside Online mode the client code is the session
                                        // LCodeId, sent with a trailing %. For example, "12"
                                        // becomes "12%", and Online mode sends only "%".
                                        if (!LoginUserSession._dataBaseMode.Equals("Online"))
                                        {
                                            lcode = LoginUserSession._lCodeId;
                                        }
                                        // False means the menu comes from the SP_FIGetMenu_Sel
                                        // stored procedure. True means it comes from
                                        // GettingMenusHelper using the same credentials.
                                        if (LoginUserSession._isDBLevelModuleWiseMenuGetting.Equals(false))
                                        {
                                            XElement loginDataXEle = new XElement("LoginData",
                                                new XAttribute("UserName", txtUserName.Text),
                                                new XAttribute("UserPassword", txtPassword.Password), new XAttribute("ClientCode", lcode + "%"));
                                            gitresult = dch.GetResultFromDataBase(SPName.SP_FIGetMenu_Sel.ToString(), loginDataXEle, TransType.Insert.ToString());
                                        }
                                        else
                                        {
                                            string userName = txtUserName.Text;
                                            string passWord = txtPassword.Password;
                                            gitresult = new GettingMenusHelper().GettingMenuData(userName, passWord);
                                        }
                                        // An empty menu result is treated as a wrong user name or
                                        // password and is logged with the entered name.
                                        if (!string.IsNullOrEmpty(gitresult))
                                        {
                                            // UserRestriction can still refuse a user whose menu
                                            // query succeeded. It shows its own message, and
                                            // nothing is logged.
                                            if (UserRestriction())
                                            {
                                                // Parse throws on text that is not XML, and the
                                                // outer catch shows that as an exception message.
                                                XElement menuXEle = XElement.Parse(gitresult);
                                                if (!LoginUserSession._isDBLevelModuleWiseMenuGetting)
                                                {
                                                    // On the stored-procedure path the module list must
                                                    // load. If it does not, the login ends with no
                                                    // message.
                                                    if (!new GettingMenusHelper().SetModuleList())
                                                        return;
                                                }
                                                ch.CheckUserLogout(1);
                                                // The shift selection runs only for users that
                                                // ValidationForNonAdminUser flags, and it runs
                                                // before DoLogin is raised.
                                                if (UserValidationHelper.ValidationForNonAdminUser())
                                                {
                                                    UserWiseShifts uws = new UserWiseShifts();
                                                    uws.ShiftSelect();
                                                }
                                                // With no subscribers the menu is parsed but no
                                                // login is raised and nothing is logged.
                                                if (this.DoLogin != null)
                                                {
                                                    MyEventArgs mea = new MyEventArgs();
                                                    mea._loginMenuXElement = menuXEle;
                                                    this.DoLogin(this, mea);
                                                    ch.WriteUserLog(1);
                                                }
                                                // Role ids 1 and 2 get the dashboard's advanced
                                                // button. This runs whether or not DoLogin had
                                                // subscribers.
                                                if (LoginUserSession._userRoleId == 1 || LoginUserSession._userRoleId == 2)
                                                    new MainWindowPanelHelper().GetMainWindow().DashBoardPanel.btnAdv.Visibility = Visibility.Visible;
                                            }
                                        }
                                        else
                                        {
                                            ch.WriteUserLog(txtUserName.Text);
                                            msbh.MessageBox(MessageType.Error, "Please enter correct User Name and Password.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Picks the message for whichever field is empty and moves focus to it. When
                    // both are empty, focus does not move.
                    if (string.IsNullOrEmpty(txtUserName.Text) && string.IsNullOrEmpty(txtPassword.Password))
                    {
                        msbh.MessageBox(MessageType.Error, "Please enter User Name and Password.");
                    }
                    else if (string.IsNullOrEmpty(txtUserName.Text))
                    {
                        msbh.MessageBox(MessageType.Error, "Please enter User Name.");
                        txtUserName.Focus();
                    }
                    else
                    {
                        msbh.MessageBox(MessageType.Error, "Please enter Password.");
                        txtPassword.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                msbh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
        /// <summary>
        /// Checks that a backup scheduler is set and a backup was taken in the last 5 days before login.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> CheckBackupSchedulerDoneOrNot()
        {
            // An Offline database skips the backup check entirely.
            if (LoginUserSession._dataBaseMode == "Offline")
            {
                return true;
            }
            try
            {
                // If the public host name does not resolve, the check is skipped and the method
                // falls through to true.
                if (IsConnectedToInternet())
                {
                    // A cloud connection, or a system whose client status is "1", skips the
                    // scheduler checks.
                    bool isLandevelSystem = await CheckIsLandevelSystemOrCloudDataBase();
                    if (!isLandevelSystem)
                    {
                        // Returns 1 when the ZalmeVik table has any row, which means a scheduler
                        // is set up.
                        string query = "if exists (select TaskName from ZalmeVik)\r\n" + "select 1\r\n" + "else select 0";
                        string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                        if (!string.IsNullOrEmpty(result) && result.Equals("1"))
                        {
                            // verify backup scheduler makking restriction from login
                            string statusquery = "DECLARE @LastBackupDate DATETIME; \r\n" +
                                                 "SELECT @LastBackupDate = MAX(BackupDate)\r\n" +
                                                 "FROM ZalmeVikStatus \r\n" +
                                                 "IF @LastBackupDate IS NULL OR @LastBackupDate < DATEADD(DAY, -5, GETDATE())\r\n" +
                                                 "BEGIN\r\n" +
                                                 "select 1\r\n" +
                                                 "END\r\n" +
                                                 "ELSE\r\n" +
                                                 "BEGIN\r\n" +
                                                 "select 0\r\n" +
                                                 "END";
                            // Returns 1 when there is no backup date, or when the newest one is
                            // older than five days back from now. For example, if today is the
                            // 20th, a last backup on the 14th gives 1 and blocks the login, while
                            // one on the 16th gives 0.
                            string statusresult = new GetDataBaseResultHelper().GetResultFromDB(statusquery);
                            if (!string.IsNullOrEmpty(statusresult) && statusresult.Equals("1"))
                            {
                                //if backup process not done restric else log in and compactlize backup
                                MSGHelper msg = new MSGHelper();
                                msg.MessageBox(MessageType.Warning, "Backup has not been processed in the last 5 days.\nYou must take the backup.\n Please contact LANDEVEL.");
                                // Opens the backup screen as a modal dialog. The login still fails
                                // afterwards, so the user has to submit again.
                                ZendaVan.Settings.Backup uws = new ZendaVan.Settings.Backup(true);
                                GarlaRex.ControlFactory.CustomWindow cwin = new GarlaRex.ControlFactory.CustomWindow(uws, "", "Close", "Backup");
                                cwin.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                                cwin.ShowDialog();
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Yes starts ZalmeVik.exe, but only for a non-cloud connection where
                            // the file exists. Both answers end in false.
                            if (msbh.MessageBox(MessageType.Error, "Backup scheduler not set for this company. Please Make backup scheduler for this company in Server. \n Do you want to set  backup scheduler?", "Yes", "No") == true)
                            {
                                if (!LoginUserSession.ConnStr1IsCloud)
                                {
                                    string pathName = AppDomain.CurrentDomain.BaseDirectory + "ZalmeVik.exe";
                                    if (File.Exists(pathName))
                                    {
                                        // Built with the folder path, then FileName is replaced
                                        // with the full path of the executable.
                                        ProcessStartInfo pif = new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory);
                                        pif.FileName = pathName;
                                        // The connection string follows --main in quotes, with
                                        // each embedded double quote escaped with a backslash so
                                        // it stays one argument. A null string becomes empty.
                                        pif.Arguments = "--main \"" + (LoginUserSession._connectionString ?? string.Empty).Replace("\"", "\\\"") + "\"";
                                        Process.Start(pif);

                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                            return false;

                        }

                    }

                }
                return true;
            }
            catch (Exception)
            {


            }
            // Any exception during the check lets the login go ahead.
            return true;
        }

        /// <summary>
        /// Does the same launch as the backup check: starts ZalmeVik.exe from the application
        /// folder, passing the quoted connection string, only when the file exists.
        /// </summary>
        private void RunBackupSchedulerApp()
        {
            string pathName = AppDomain.CurrentDomain.BaseDirectory + "ZalmeVik.exe";
            if (File.Exists(pathName))
            {
                ProcessStartInfo pif = new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory);
                pif.FileName = pathName;
                pif.Arguments = "--main \"" + (LoginUserSession._connectionString ?? string.Empty).Replace("\"", "\\\"") + "\"";
                Process.Start(pif);
            }
        }

        /// <summary>
        /// Connectivity is judged only by whether DNS resolution succeeds. Any exception counts as
        /// not connected.
        /// </summary>
        private bool IsConnectedToInternet()
        {
            try
            {
                IPHostEntry i = Dns.GetHostEntry("www.google.com"); //Choose any website that is likely to be up
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A cloud connection counts as yes without a query. Otherwise the client auth database is
        /// asked using the server machine id, and only a Status attribute of "1" means yes. An
        /// empty reply or a missing attribute gives false.
        /// </summary>
        private async Task<bool> CheckIsLandevelSystemOrCloudDataBase()
        {

            if (!LoginUserSession.ConnStr1IsCloud)
            {
                XElement clientXE = new XElement("WhatsappData", new XAttribute("MachineId", LoginUserSession._serverMachineId));
                string clientresult = await new DataConnHelper().GetXMLResultFromClientAuthDB(SPName.SP_FIGetWhatsAppMsg_Sel.ToString(), clientXE, TransType.WhatsappMsgSave.ToString());
                if (!string.IsNullOrEmpty(clientresult))
                {
                    XElement xele = XElement.Parse(clientresult);
                    if (xele.Attribute("Status") != null)
                    {

                        string status = xele.Attribute("Status").Value;
                        if (status.Equals("1"))
                            return true;
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Will Handle AMC Renewal Date
        /// </summary>
        /// <returns></returns>
        private async Task<bool> AMCRenewalDate()
        {
            // These two server machine ids pass the AMC check without any query.
            if (LoginUserSession._serverMachineId == "0000BEFBD20E" || LoginUserSession._serverMachineId == "0000BEFB598E")
                return true;
            return await AMCRenewalDateProcess();
        }


        /// <summary>
        /// Reads the due date through a stored procedure, and an empty reply means the AMC has
        /// expired. If the dates do not pass, the extension and grace data is updated and checked
        /// again. Exceptions here give false with no message.
        /// </summary>
        private async Task<bool> AMCRenewalDateProcess()
        {
            try
            {
                XElement dataXEl = new XElement("Data");
                string result = dch.GetResultFromDataBase(SPName.SP_FIGetAuthDueDate_Sel.ToString(), dataXEl, TransType.AMCDUEDATE.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (await AMCDateValidation(result)) return true;
                    return await GetExtensionGraceDaysData();
                }
                else
                {
                    msbh.MessageBox(MessageType.Exception, msbh.RandomErrorMessagesForLoginFail(41505));//Your AMC has Expired
                    return false;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// A reply of "1" passes outright. Any other non-empty reply is parsed as new date data and
        /// checked again, and an empty reply fails with no message.
        /// </summary>
        private async Task<bool> GetExtensionGraceDaysData()
        {
            string updateResult = await new AuthorizationHelper().UpdateAMCDataInDataBase(amcDueDate, amcGraceDays, status, false);
            if (!string.IsNullOrEmpty(updateResult))
            {
                if (updateResult == "1")
                    return true;
                if (await AMCDateValidation(updateResult)) return true;
                msbh.MessageBox(MessageType.Exception, msbh.RandomErrorMessagesForLoginFail(41505));//Your AMC has Expired
                return false;

            }
            return false;
        }

        /// <summary>
        /// Only the first child element is looked at, because every path inside the loop returns.
        /// With no children the result is false.
        /// </summary>
        private async Task<bool> AMCDateValidation(string result)
        {
            XElement dataXE = XElement.Parse(result);
            foreach (XElement dateXel in dataXE.Elements())
            {
                // The current date comes from the server through ListHelper, not from the local
                // clock.
                DateTime currentDate = new ListHelper().GetServerDateWithOutOption();
                DateTime expiryDate = Convert.ToDateTime(dateXel.Attribute("DueDate").Value);
                amcDueDate = expiryDate;
                int graceDays = 0;

                int.TryParse(dateXel.Attribute("GraceDays").Value, out graceDays);
                amcGraceDays = graceDays;
                /*
                 * checking extension system for amc grace days
                 */
                if (dateXel.Attribute("Status") != null)
                    status = Convert.ToInt32(dateXel.Attribute("Status").Value);
                amcGraceDays = graceDays;
                // Example: a Thursday 10th due date with 2 grace days stays valid through Saturday
                // the 12th. Sunday the 13th then passes outright, and on Monday the 14th the login
                // passes only if the holiday check agrees. When the day after the grace period is
                // not a Sunday, only that one day is offered to the holiday check.
                if (expiryDate.Date >= currentDate) return true;
                var expiryAfterGD = expiryDate.AddDays(graceDays);
                if (expiryAfterGD.Date >= currentDate) return true;
                expiryAfterGD = expiryAfterGD.AddDays(1);
                if (expiryAfterGD.DayOfWeek.ToString().Equals("Sunday"))
                {
                    if (expiryAfterGD.Date == currentDate.Date) return true;
                    expiryAfterGD = expiryAfterGD.AddDays(1);
                    if (expiryAfterGD.Date == currentDate.Date) return await new AuthorizationHelper().CheckHolidayOrNotForLandevel(currentDate, false);

                    return false;
                }
                else
                {
                    if (expiryAfterGD.Date == currentDate.Date) return await new AuthorizationHelper().CheckHolidayOrNotForLandevel(currentDate, false);

                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// restric the administrated user by config.
        /// </summary>
        /// <returns></returns>
        private bool UserRestriction()
        {
            // Administrator always passes. Otherwise a non-empty UserName app setting that is not
            // "administrator" is read as a comma list of allowed users, compared
            // case-insensitively after trimming. For example, "clerk, Manager" lets MANAGER in and
            // refuses every other name with a message.
            if (!txtUserName.Text.ToLower().Equals("administrator"))
            {
                string user = ConfigurationManager.AppSettings["UserName"];
                if (!string.IsNullOrEmpty(user))
                {
                    if (!user.ToLower().Equals("administrator"))
                    {
                        string[] arr = user.Split(',');

                        if (arr != null && arr.Count() > 0)
                        {
                            bool exists = false;
                            foreach (string u in arr)
                            {
                                if (txtUserName.Text.ToLower().Equals(u.Trim().ToLower()))
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                            {
                                msbh.MessageBox(MessageType.Error, "Restricted user for this System.");
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// With Mode 0, or a connection string that already names a catalog, the data library
        /// string is copied to the session unchanged. Otherwise the selected database is appended
        /// as Initial Catalog, and "; " is added first unless the string already ends in ";". For
        /// example, "Server=x" with Shop selected becomes "Server=x; Initial Catalog=Shop", which
        /// is then resolved again for cloud use.
        /// </summary>
        private async Task<bool> MultiCompanyLoginValidation()
        {
            if (LoginUserSession._appConfigFileMode != 0)
            {
                if (LoginUserSessionForDataLib._connectionString.Contains("Initial Catalog") == false)
                {
                    if (comboDataBase.SelectedIndex != -1)
                    {
                        string connSTR = string.Empty;
                        if (LoginUserSessionForDataLib._connectionString.EndsWith(";"))
                            connSTR = LoginUserSessionForDataLib._connectionString + "Initial Catalog=" + comboDataBase.Text.ToString();
                        else
                            connSTR = LoginUserSessionForDataLib._connectionString + "; Initial Catalog=" + comboDataBase.Text.ToString();
                        ConnStrDetails conn = await new DataConnHelper().GetCloudConnectionString(connSTR);
                        connSTR = conn.ConnString;
                        LoginUserSession.ConnStr1IsCloud = conn.isCloud;
                        LoginUserSessionForDataLib._connectionString = connSTR;
                        return true;
                    }
                    // No selection shows a message and falls through to false.
                    msbh.MessageBox(MessageType.Error, "Please select DataBase.");

                }
                else
                {
                    LoginUserSession._connectionString = LoginUserSessionForDataLib._connectionString;
                    return true;
                }
            }
            else
            {
                LoginUserSession._connectionString = LoginUserSessionForDataLib._connectionString;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each child element that has attributes overwrites the session values, so the last one
        /// wins. Online mode forces LCodeId "100". Offline mode takes LCodeId from the reply only
        /// when the session's isLCodeId flag is set, and otherwise the value from config stays.
        /// </summary>
        private void SetBranchCodeId()
        {
            dch = new DataConnHelper();
            XElement loginDataXEle = new XElement("UserData",
                new XAttribute("UserName", txtUserName.Text),
                new XAttribute("UserPassword", txtPassword.Password));
            string result = dch.GetResultFromDataBase(SPName.SP_GIGetBranchCodeId_Sel.ToString(), loginDataXEle, TransType.BranchCodeId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement rootXEle = XElement.Parse(result);
                foreach (var ele in rootXEle.Elements())
                {
                    if (ele.HasAttributes)
                    {
                        LoginUserSession._branchCodeId = ele.Attribute("BranchCodeId").Value;
                        LoginUserSession._userId = Convert.ToInt64(ele.Attribute("UserId").Value);
                        LoginUserSession._userCodeId = ele.Attribute("UserCodeId").Value;
                        if (ele.Attribute("LMode") != null)
                        {
                            LoginUserSession._dataBaseMode = ele.Attribute("LMode").Value;
                            if (LoginUserSession._dataBaseMode.Equals("Online"))
                            {
                                LoginUserSession._lCodeId = "100";
                            }
                            else
                            {
                                if (LoginUserSession.isLCodeId)
                                {
                                    if (LoginUserSession._dataBaseMode.Equals("Offline"))
                                    {
                                        if (ele.Attribute("LCodeId") != null)
                                        {
                                            LoginUserSession._lCodeId = ele.Attribute("LCodeId").Value;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A missing key leaves the earlier session value, except VS, which is always assigned.
        /// IsSession can only turn the flag on, with "1", and never turns it off. Approval is
        /// stored only when it parses as an integer.
        /// </summary>
        private void GetUserModeandBranchCodeIdByAppConfigFile()
        {
            if (ConfigurationManager.AppSettings["LCodeId"] != null)
            {
                LoginUserSession._lCodeId = ConfigurationManager.AppSettings["LCodeId"];
            }
            LoginUserSession._vs = ConfigurationManager.AppSettings["VS"];
            if (ConfigurationManager.AppSettings["IsSession"] != null)
            {
                string isSession = ConfigurationManager.AppSettings["IsSession"];
                if (isSession == "1")
                    LoginUserSession._isSession = true;
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["Approval"]))
            {
                int ap = 0;
                var t = int.TryParse(ConfigurationManager.AppSettings["Approval"], out ap);
                if (t) LoginUserSession._approval = ap;
            }

        }

        /// <summary>
        /// Compares the database's ReleaseNo and MinorReleaseNo attributes, as text, with the
        /// executing assembly's major and minor numbers. For example, version 4.2 passes only with
        /// "4" and "2". Every mismatch clears _userId and offers the updater, and the method
        /// returns true only on a full match.
        /// </summary>
        private bool ValidateAppandDBReleaseNoVerification()
        {
            dch = new DataConnHelper();
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            XElement loginDataXEle = new XElement("LoginData");
            string result = dch.GetResultFromDataBase(SPName.SP_FIGetReleaseNo_Sel.ToString(), loginDataXEle, TransType.GetReleasNo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement rootXEle = XElement.Parse(result);
                if (rootXEle.Attribute("ReleaseNo") != null && rootXEle.Attribute("ReleaseNo").Value.Equals(ver.Major.ToString()))
                {
                    if (rootXEle.Attribute("MinorReleaseNo") != null && rootXEle.Attribute("MinorReleaseNo").Value.Equals(ver.Minor.ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        LoginUserSession._userId = 0;
                        if (msbh.MessageBox(MessageType.Error, "Application release no '" + ver.Major.ToString() + "." + ver.Minor.ToString() + "' and database release no '" + rootXEle.Attribute("ReleaseNo").Value + "." + rootXEle.Attribute("MinorReleaseNo").Value + "' mismatch. Do you want to update the dlls.", "Yes", "No") == true)
                            ApplicationClosingandReplacetheDlls();
                    }

                }
                else
                {
                    LoginUserSession._userId = 0;
                    if (msbh.MessageBox(MessageType.Error, "Application release no '" + ver.Major.ToString() + "." + ver.Minor.ToString() + "' and database release no '" + rootXEle.Attribute("ReleaseNo").Value + "." + rootXEle.Attribute("MinorReleaseNo").Value + "' mismatch. Do you want to update the dlls.", "Yes", "No") == true)
                        ApplicationClosingandReplacetheDlls();
                }

            }
            else
            {
                LoginUserSession._userId = 0;
                // An empty reply gives a mismatch message that shows only the major number and
                // moves focus back to the user name.
                msbh.MessageBox(MessageType.Error, "Application release no '" + ver.Major.ToString() + "' and database release no '" + result + "' mismatch, please contact landevel.");
                txtUserName.Focus();
            }
            return false;
        }

        /// <summary>
        /// After Login Validate With Application And Dll Version Check
        /// </summary>
        /// <returns></returns>
        private bool ValidateReleaseNo()
        {
            // The local library versions are checked before the database release, so a mismatch
            // between local DLLs is reported first and the database is not queried.
            if (ValidateApplicationDllsVersion())
            {
                return ValidateAppandDBReleaseNoVerification();
            }
            else
            {
                LoginUserSession._userId = 0;
                if (msbh.MessageBox(MessageType.Error, "Dlls version mismatch. Do you want to update the dlls.", "Yes", "No") == true)
                    ApplicationClosingandReplacetheDlls();

                return false;
            }
        }

        /// <summary>
        /// Closes the main window, logs code 2, then starts FilesUpdater.exe from the application
        /// folder when it exists.
        /// </summary>
        private void ApplicationClosingandReplacetheDlls()
        {
            Application.Current.MainWindow.Close();
            ch.WriteUserLog(2);
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "FilesUpdater.exe"))
            {

                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "FilesUpdater.exe");
            }
        }

        /// <summary>
        /// Gets three assemblies through types they define and loads BrivaVio.dll by path from the
        /// application folder. The check passes only when all of them share the views assembly's
        /// major and minor numbers, and build and revision are ignored. For example, views 5.3.1
        /// with the others at 5.3.x passes, while any 5.4 fails.
        /// </summary>
        private bool ValidateApplicationDllsVersion()
        {
            string VersionString = AppDomain.CurrentDomain.BaseDirectory;

            Assembly CommonLibAssembly = typeof(PrivoLia.Helpers.ModeHelper).Assembly;
            Assembly DataLibAssembly = Assembly.LoadFile(VersionString + "BrivaVio.dll");
            Assembly PrintLibAssembly = typeof(ValdaVio.PrintModeWindow).Assembly;
            Assembly ViewsAssembly = typeof(RalbeFen.RetailPOSUC).Assembly;

            if ((ViewsAssembly != null) && (CommonLibAssembly != null) && (DataLibAssembly != null) && (PrintLibAssembly != null))
            {
                Version CommonLibVersion = CommonLibAssembly.GetName().Version;
                Version DataLibVersion = DataLibAssembly.GetName().Version;
                Version PrintLibVersion = PrintLibAssembly.GetName().Version;
                Version ViewsVersion = ViewsAssembly.GetName().Version;

                if (ViewsVersion != null && CommonLibVersion != null && DataLibVersion != null && PrintLibVersion != null)
                {
                    if (ViewsVersion.Major.Equals(CommonLibVersion.Major) && ViewsVersion.Minor.Equals(CommonLibVersion.Minor))
                    {

                        if (ViewsVersion.Major.Equals(DataLibVersion.Major) && ViewsVersion.Minor.Equals(DataLibVersion.Minor))
                        {

                            if (ViewsVersion.Major.Equals(PrintLibVersion.Major) && ViewsVersion.Minor.Equals(PrintLibVersion.Minor))
                            {

                                return true;

                            }

                        }

                    }
                }
            }

            return false;

        }


    }
}
