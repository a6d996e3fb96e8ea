/*
 * Lets an operator register a software licence for this machine and its local database, and then
 * authorise it. On load, the control reads the machine code, finds the local database, loads the
 * module list and existing company details, and binds the shared `_authorizedData` object to the
 * form. Generate and Re-Generate encrypt a combination code built from the machine, database,
 * module and user counts, record it through the remote `ServiceHelper` procedure, and send it in a
 * message. Authorise decrypts the entered code and checks it against a freshly built combination
 * code. On success it marks the record authorised remotely, writes it to the local
 * `dbo.SecurityAuthorization` table, and returns to the releases screen.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using ControlFactory;
using License;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for LicenseRegistrationUC.xaml
    /// </summary>
    public partial class LicenseRegistrationUC : UserControl
    {
        /// <summary>
        /// Host window whose `mainGrid` is swapped to `ReleasesUC` after authorisation or on Home.
        /// </summary>
        private MainWindow _mainwindow;
        private License.LicenseGenerator lg;
        private TripleDESCryptorHelper alg;
        private ReleaseUpdationHelper ruh;
        private AuthorizationHelper ah;

        /// <summary>
        /// Last code produced by Generate or Re-Generate. `MessagePreparation`,
        /// `EmailBodyPreparation` and `ClientXelementDataPreparation` (when `isAuthCode` is false)
        /// read it, so it must be set before those calls.
        /// </summary>
        private string encryptedValue = string.Empty;
        private string decryptedValue = string.Empty;

        /// <summary>
        /// Filled from `ruh` during `ConstructorProcess`. Every local SQL call in this control runs
        /// against this connection string.
        /// </summary>
        private string connectionString = string.Empty;
        private string serverName = string.Empty;
        private string databaseName = string.Empty;
        /// <summary>
        /// Single shared model behind the form (`wpAuth.DataContext`). Every button handler reads
        /// it, and several methods write into it.
        /// </summary>
        private AuthorizedData _authorizedData;

        /// <summary>
        /// Loaded once from `ah`. It is both the combo's item source and the lookup table used to
        /// turn stored module ids back into entries.
        /// </summary>
        private List<EnumData> moduleList;

        public LicenseRegistrationUC(MainWindow mainwindow)
        {
            InitializeComponent();

            ConstructorProcess(mainwindow);
        }

        /// <summary>
        /// Startup steps in a required order. The machine code and database name must be known
        /// before any query runs. `moduleList` must exist before `GetClientInfo` maps the stored
        /// module id. `GetClientInfo` queries `dbo.SecurityAuthorization`, so the script from `ah`
        /// is run first.
        /// </summary>
        private async void ConstructorProcess(MainWindow mainwindow)
        {
            _mainwindow = mainwindow;

            lg = new LicenseGenerator();
            alg = new TripleDESCryptorHelper();
            ah = new AuthorizationHelper();
            _authorizedData = new AuthorizedData();
            ruh = new ReleaseUpdationHelper();
            
            _authorizedData.MachineId = lg.GetSystemCode();

            // The database name and connection string come from `ruh` only after this await
            // completes. Every later query depends on them.
            await ruh.GetDataBaseName();
            connectionString = ruh.connectionString;
            serverName = ruh.serverName;
            databaseName = ruh.databaseName;

            moduleList = ah.GetModuleList();
            comboModule.ItemsSource = moduleList;

            CreateSecurityAuthorizationTable();
            
            GetClientInfo();
            // Bound after the fields are filled, so the form shows the loaded values.
            wpAuth.DataContext = _authorizedData;

            this.Loaded += new RoutedEventHandler(LicenseRegistrationUC_Loaded);
        }

        void LicenseRegistrationUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtCompanyName.Focus();
        }

        private async void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            await GenerateButtonClickProcess();
        }
        private async void btnReGenerate_Click(object sender, RoutedEventArgs e)
        {
            await ReGenerateButtonCLickProcess();
        }
        private async void btnAuth_Click(object sender, RoutedEventArgs e)
        {
            await AuthorizedButtonCLickProcess();
        }
        private async void btnLandevelReg_Click(object sender, RoutedEventArgs e)
        {
            await LandevelRegButtonCLickProcess();
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearProcess();
        }
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }

        /// <summary>
        /// Generate only proceeds when the remote check returns "0", the case the code treats as
        /// nothing generated yet. "1" means a code was already generated and "2" means already
        /// registered; both point the user elsewhere. Any other reply, including an empty one,
        /// falls to the final else.
        /// </summary>
        private async Task GenerateButtonClickProcess()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                var isValid = await VerifyClientDetails();
                if (isValid == "0")
                {
                    string authCombinationCode = GetCombinationSystemCode();
                    // The second argument is passed as true in every `Encrypt` and `Decrypt` call
                    // here. The same combination code must therefore decrypt back identically
                    // during authorisation.
                    encryptedValue = alg.Encrypt(authCombinationCode, true);
                    if (!string.IsNullOrEmpty(encryptedValue))
                    {

                        // The message is sent only after the remote insert reports success, which
                        // is an empty reply.
                        if (await InsertClientDetails(false))
                        {
                            ah.SendSMSProcess(MessagePreparation());

                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Code Generated Successfully.");
                            msg.ShowDialog();
                        }
                    }
                }
                else if (isValid == "1")
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Code Already Generated for this Company('"+ _authorizedData.CompanyName + "'), Please click on Re-Generated.");
                    msg.ShowDialog();
                }
                else if (isValid == "2")
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Already License Registered for this Company('" + _authorizedData.CompanyName + "').");
                    msg.ShowDialog();
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please Contact LANDEVEL.");
                    msg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please enter valid fields.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Re-Generate encrypts first, so `encryptedValue` already holds the new code when
        /// `UpdateProcess` sends it. It works only when a record exists ("1" or "2"); "0" redirects
        /// to Generate and other replies show nothing.
        /// </summary>
        private async Task ReGenerateButtonCLickProcess()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                string authCombinationCode = GetCombinationSystemCode();
                encryptedValue = alg.Encrypt(authCombinationCode, true);
                if (!string.IsNullOrEmpty(encryptedValue))
                {
                    var isValid = await VerifyClientDetails();
                    if (isValid == "1" || isValid == "2")
                    {
                        // `ValidationOnUpdate` returns true when the stored module, user counts
                        // and ids equal the current form. In that case nothing material changed,
                        // so the user must confirm before re-generating. When the values differ,
                        // the update runs without asking.
                        if (await ValidationOnUpdate())
                        {
                            bool OkClick = false;
                            if (isValid == "1")
                            {
                                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Message, "License Code Already Generated for this Company('" +
                                          _authorizedData.CompanyName + "'), Do you want to Re-Generate again?", "Yes", "No");
                                msgBox.ShowDialog();
                                OkClick = msgBox.OKClicked;
                            }
                            else if (isValid == "2")
                            {
                                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Message, "Already License Registered for this Company('" +
                                          _authorizedData.CompanyName + "'), Do you want to Re-Generate again?", "Yes", "No");
                                msgBox.ShowDialog();
                                OkClick = msgBox.OKClicked;
                            }
                            if (OkClick)
                            {
                                await UpdateProcess();
                            }
                        }
                        else
                        {
                            await UpdateProcess();
                        }
                    }
                    else if (isValid == "0")
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please click on Generate.");
                        msg.ShowDialog();
                    }
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please enter valid fields.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Uses `encryptedValue` from the caller. After a successful remote update, the local
        /// `SecurityAuthorization` rows are deleted. The machine then stays unauthorised until the
        /// new code is entered through Authorise, which writes them back.
        /// </summary>
        private async Task UpdateProcess()
        {
            if (await UpdateClientDetails(false))
            {
                DeleteClientDetailsInClient();

                var smsHelper = new SMSHelper();
                smsHelper.SendSMSProcess(MessagePreparation());

                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Code Re-Generated Successfully.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Authorisation recomputes the combination code from the current form and compares it with
        /// the decrypted entered code. Changing the module or any user count after generation makes
        /// the old code fail. Example: the code was generated for 5 LAN users and the form now says
        /// 6, so the strings differ.
        /// </summary>
        private async Task AuthorizedButtonCLickProcess()
        {
            if (ValidationForAuthorizedCode())
            {
                string authCombinationCode = GetCombinationSystemCode();
                decryptedValue = alg.Decrypt(_authorizedData.AuthCode, true);
                if (authCombinationCode.Equals(decryptedValue))
                {
                    // `StatusUpdateClientDetails(true)` sends the entered `AuthCode` as the key,
                    // with the status set to Authorized. Only after the remote update succeeds is
                    // the local table written.
                    if (await StatusUpdateClientDetails(true))
                    {
                        InsertClientDetailsInClientSystem(true);

                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Authorised Successfully.");
                        msg.ShowDialog();
                        _mainwindow.mainGrid.Children.Clear();
                        _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                    }
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Invalid License Code, Please enter valid Code.");
                    msg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please enter valid fields.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Registers without a remote code exchange. The machine must pass
        /// `ValidateLandevelSystems`. The control then encrypts its own combination code into
        /// `AuthCode` and writes the authorised record straight into the local database.
        /// </summary>
        private async Task LandevelRegButtonCLickProcess()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                if (await ValidateLandevelSystems())
                {
                    string authCombinationCode = GetCombinationSystemCode();
                    _authorizedData.AuthCode = alg.Encrypt(authCombinationCode, true);

                    InsertClientDetailsInClientSystem(true);

                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Authorised Successfully.");
                    msg.ShowDialog();
                    _mainwindow.mainGrid.Children.Clear();
                    _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Invalid system, Please Contact landevel.");
                    msg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please enter valid fields.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Sends only the identifying fields (machine, database id, module id, user counts) and
        /// returns the service's raw reply. A null reply becomes an empty string, so callers only
        /// ever compare against "0", "1" or "2".
        /// </summary>
        public async Task<string> VerifyClientDetails()
        {
            // `_authorizedData.Module` must be non-null here. Callers reach this only after
            // `ValidationForAuthorizedCodeGeneration` has checked it.
            XElement xele = new XElement("Client", new XAttribute("MachineId", _authorizedData.MachineId), new XAttribute("DataBaseId", _authorizedData.DBId),
                                         new XAttribute("Module", _authorizedData.Module.Id), new XAttribute("LANUsers", _authorizedData.LanUsers), 
                                         new XAttribute("OnlineUsers", _authorizedData.OnlineUsers));

            ServiceHelper hlpr = new ServiceHelper();
            var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.VerifyClientDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// The SMS text carries the company name and the current `encryptedValue`. Called only
        /// after a code has been produced.
        /// </summary>
        public string MessagePreparation()
        {
            string Message = "Client Name : " + _authorizedData.CompanyName + " Authorize Code : " + encryptedValue;
            return Message;
        }

        /// <summary>
        /// Each field line is followed by "\n" and then `Environment.NewLine`. `Module` must be
        /// non-null because its name and id are read.
        /// </summary>
        public string EmailBodyPreparation()
        {
            string EmailBody = " Client Information \n" + Environment.NewLine +
            " Client Name : " + _authorizedData.CompanyName + "\n" + Environment.NewLine +
            " Contact Person : " + _authorizedData.ContactPerson + "\n" + Environment.NewLine +

            " Mobile No : " + _authorizedData.MobileNo + "\n" + Environment.NewLine +
            " Email : " + _authorizedData.Email + "\n" + Environment.NewLine +

            " System Code : " + _authorizedData.MachineId + "\n" + Environment.NewLine +

            " DataBase Id : " + _authorizedData.DBId + "\n" + Environment.NewLine +

            " Module : " + _authorizedData.Module.Name + "-" + _authorizedData.Module.Id.ToString() + "\n" + Environment.NewLine +

            " No of LAN User : " + _authorizedData.LanUsers.ToString() + "\n" + Environment.NewLine +
            " No of Online Users : " + _authorizedData.OnlineUsers.ToString() + "\n" + Environment.NewLine +

            " Remarks : " + _authorizedData.Remarks + "\n" + Environment.NewLine +

            " Authorize Code : " + encryptedValue;
            return EmailBody;
        }

        /// <summary>
        /// The remote insert sends the `encryptedValue` key with Pending status. An empty service
        /// reply counts as success and anything else as failure.
        /// </summary>
        public async Task<bool> InsertClientDetails(bool isAuthorized)
        {
            XElement xele = ClientXelementDataPreparation(isAuthorized, false);

            ServiceHelper hlpr = new ServiceHelper();
            var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.InsertClientDetails.ToString());
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one T-SQL batch around the prepared XML. Quotes inside the XML are doubled so the
        /// text stays inside the SQL string literal. The batch empties `dbo.SecurityAuthorization`
        /// and inserts the single `ClientData` row, leaving exactly one authorisation row. It then
        /// copies the contact fields into `CompanyDetails`.
        /// </summary>
        public bool InsertClientDetailsInClientSystem(bool isAuthorized)
        {
            XElement cc = ClientXelementDataPreparation(isAuthorized, true);
            // `OPENXML ... WITH dbo.SecurityAuthorization` maps attributes to that table's own
            // column names. Each column therefore needs a same-named attribute from
            // `ClientXelementDataPreparation`, or it is inserted as NULL.
            string cs = " Declare @input as XML " + Environment.NewLine +
                  " Set @input='" + cc.ToString().Replace("'", "''") + "'" + Environment.NewLine +
                  " Begin " + Environment.NewLine +

                  " Declare @xmlCount int  " + Environment.NewLine +
                  " exec sp_xml_preparedocument @xmlCount output, @input  " + Environment.NewLine +

                  " Delete from dbo.SecurityAuthorization" + Environment.NewLine +

                  " Insert Into dbo.SecurityAuthorization  " + Environment.NewLine +

                  " Select * From Openxml (@xmlCount,'/Client/ClientData' ) With dbo.SecurityAuthorization  " + Environment.NewLine +

                  " Update CompanyDetails  " + Environment.NewLine +
                  " Set CompanyName=(Select C.value('@CompanyName','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C)), " + Environment.NewLine +
                  " ContactPerson=(Select C.value('@ContactPerson','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C)), " + Environment.NewLine +
                  " MobileNo=(Select C.value('@MobileNo','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C)), " + Environment.NewLine +
                  " Email=(Select C.value('@Email','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C))  " + Environment.NewLine +
                  " End";


            SetupHelper sh = new SetupHelper();
            // `SetupHelper.GetResult` returning an empty string is treated as success, as in the
            // other local calls.
            string Result = sh.GetResult(connectionString, cs);
            if (string.IsNullOrEmpty(Result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes every local authorisation row. `UpdateProcess` calls it after a re-generated
        /// code replaces the old one.
        /// </summary>
        public bool DeleteClientDetailsInClient()
        {
            string cs = " Delete from dbo.SecurityAuthorization";
            SetupHelper sh = new SetupHelper();
            string Result = sh.GetResult(connectionString, cs);
            if (string.IsNullOrEmpty(Result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same payload as the insert: Pending status plus the current `encryptedValue`, sent with
        /// the update transaction type.
        /// </summary>
        public async Task<bool> UpdateClientDetails(bool isAuthorized)
        {
            XElement xele = ClientXelementDataPreparation(isAuthorized, false);

            ServiceHelper hlpr = new ServiceHelper();
            var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.UpdateClientDetails.ToString());
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the operator-entered `AuthCode` rather than `encryptedValue`, because `isAuthCode`
        /// is true.
        /// </summary>
        public async Task<bool> StatusUpdateClientDetails(bool isAuthorized)
        {
            XElement xele = ClientXelementDataPreparation(isAuthorized, true);

            ServiceHelper hlpr = new ServiceHelper();
            var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.StatusUpdateClientDetails.ToString());
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads company details from the local database, plus any authorisation values. The join
        /// condition only requires a non-empty `MachineId`, so any stored authorisation row is
        /// paired. When none exists, `ISNULL` yields 0 for the module and all user counts. `FOR XML
        /// RAW('ClientData')` returns the row as one element whose attributes are the columns.
        /// </summary>
        public void GetClientInfo()
        {
            SetupHelper sh = new SetupHelper();
            string cs = " Select " + Environment.NewLine +
                  " (Select database_id from sys.databases Where name like '" + (databaseName ?? string.Empty).Replace("'", "''") + "') as DataBaseId," + Environment.NewLine +
                  " CompanyName,ContactPerson,MobileNo,Email,ISNULL(sa.Module,0) as Module," + Environment.NewLine +
                  " ISNULL(sa.LANUsers,0) as LANUsers,ISNULL(sa.OnlineUsers,0) as OnlineUsers,ISNULL(sa.MobileUsers,0) as MobileUsers" + Environment.NewLine +
                  " from dbo.CompanyDetails cd " + Environment.NewLine +
                  " LEFT JOIN dbo.SecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine +
                  " For XML RAW('ClientData')";
            string Result = sh.GetResult(connectionString, cs);
            if (!string.IsNullOrEmpty(Result))
            {
                XElement xeleData = XElement.Parse(Result);
                if (xeleData != null)
                {
                    _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    _authorizedData.Email = xeleData.Attribute("Email").Value;
                    _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;

                    // Maps the stored module id back to a `moduleList` entry. If no entry has that
                    // id (for example 0 from `ISNULL`), `Module` keeps its previous value.
                    var moduleIndexList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();
                    if (moduleIndexList != null && moduleIndexList.Count > 0)
                    {
                        _authorizedData.Module = moduleIndexList[0];
                    }

                    _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    // `MobileUsers` is read only when the attribute is present. Otherwise the
                    // earlier value stays.
                    if (xeleData.Attribute("MobileUsers") != null)
                        _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                }
            }
        }

        /// <summary>
        /// Returns the query's raw result text, or an empty string when nothing is returned.
        /// </summary>
        public string GetDataBaseId()
        {
            SetupHelper sh = new SetupHelper();
            string cs = " Select database_id from sys.databases Where name like '" + (databaseName ?? string.Empty).Replace("'", "''") + "'";
            string Result = sh.GetResult(connectionString, cs);
            if (!string.IsNullOrEmpty(Result))
            {
                return Result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Two fixed machine ids are accepted without a service call. Any other machine is valid
        /// only when the `ValidSystem` transaction replies exactly "1"; an empty or other reply
        /// gives false.
        /// </summary>
        public async Task<bool> ValidateLandevelSystems()
        {
            if (_authorizedData.MachineId.Equals("0000BEFBD20E") || _authorizedData.MachineId.Equals("0000BEFB598E"))
            {
                return true;
            }
            else
            {
                XElement xele = new XElement("SystemData", new XAttribute("MachineId", _authorizedData.MachineId));

                ServiceHelper hlpr = new ServiceHelper();
                var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.ValidSystem.ToString());
                if (!string.IsNullOrEmpty(result) && result == "1")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Concatenates the fields with no separators. Example: `MachineId` "M1", `DBId` "7",
        /// module 3, 5 LAN and 2 online users gives "M17352". `MobileUsers` is appended only when
        /// above zero, so 4 mobile users gives "M173524", and 0 adds nothing.
        /// </summary>
        public string GetCombinationSystemCode()
        {
            string authCombinationCode = string.Empty;
            authCombinationCode = _authorizedData.MachineId + _authorizedData.DBId + _authorizedData.Module.Id.ToString() + _authorizedData.LanUsers.ToString() + _authorizedData.OnlineUsers.ToString() ;
            if (_authorizedData.MobileUsers>0)
                authCombinationCode += _authorizedData.MobileUsers.ToString() ;

            return authCombinationCode;
        }

        /// <summary>
        /// Builds the full `Client/ClientData` payload and also writes to `_authorizedData`: the
        /// current date and time, database name, status and release number. `isAuthorized` picks
        /// the Authorized or Pending status. `isAuthCode` picks the entered `AuthCode` rather than
        /// the last generated `encryptedValue`.
        /// </summary>
        public XElement ClientXelementDataPreparation(bool isAuthorized, bool isAuthCode)
        {
            _authorizedData.AuthDateyyyyMMdd = DateTime.Now.ToString("yyyy-MM-dd");
            _authorizedData.AuthTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            _authorizedData.DBName = databaseName;
            string AuthCode = string.Empty;

            if (isAuthorized)
            {
                _authorizedData.Status = Convert.ToInt32(Status.Authorized);
            }
            else
            {
                _authorizedData.Status = Convert.ToInt32(Status.Pending);
            }

            if (isAuthCode)
            {
                AuthCode = _authorizedData.AuthCode;
            }
            else
            {
                AuthCode = encryptedValue;
            }

            var ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            _authorizedData.ReleaseNo = ver.Major.ToString() + "." + ver.Minor.ToString();

            // The attribute names double as column names for the local `OPENXML` insert, so
            // renaming one changes which column it fills.
            XElement xele = new XElement("Client", new XElement("ClientData",
                                             new XAttribute("MachineId", _authorizedData.MachineId),
                                             new XAttribute("DataBaseId", _authorizedData.DBId),
                                             new XAttribute("DataBaseName", _authorizedData.DBName),
                                             new XAttribute("AuthorizedKey", AuthCode),
                                             new XAttribute("AuthorizedDate", _authorizedData.AuthDateyyyyMMdd),
                                             new XAttribute("AuthorizedTime", _authorizedData.AuthTime),
                                             new XAttribute("ReleaseNo", _authorizedData.ReleaseNo),
                                             new XAttribute("Status", _authorizedData.Status),
                                             new XAttribute("CompanyName", _authorizedData.CompanyName),
                                             new XAttribute("ContactPerson", _authorizedData.ContactPerson),
                                             new XAttribute("MobileNo", _authorizedData.MobileNo),
                                             new XAttribute("Email", _authorizedData.Email),
                                             new XAttribute("Module", _authorizedData.Module.Id),
                                             new XAttribute("LANUsers", _authorizedData.LanUsers),
                                             new XAttribute("OnlineUsers", _authorizedData.OnlineUsers),
                                             new XAttribute("MobileUsers", _authorizedData.MobileUsers),
                                             new XAttribute("Remarks", _authorizedData.Remarks),
                                             new XAttribute("Address", _authorizedData.Address),
                                             new XAttribute("PaymentDetails", _authorizedData.PaymentDetails),
                                             new XAttribute("SaleValue", _authorizedData.SaleValue),
                                             new XAttribute("AMC", _authorizedData.AMC)
                    ));
            return xele;
        }

        /// <summary>
        /// All contact fields, `Remarks`, `Address` and `PaymentDetails` must be non-empty.
        /// `Module` must be set with an id above 0, and `SaleValue` and `AMC` must both be above 0.
        /// LAN, online and mobile user counts are not checked, so they may be zero.
        /// </summary>
        public bool ValidationForAuthorizedCodeGeneration()
        {
            if (!string.IsNullOrEmpty(_authorizedData.DBId) && !string.IsNullOrEmpty(_authorizedData.CompanyName) &&
                !string.IsNullOrEmpty(_authorizedData.ContactPerson) &&
                !string.IsNullOrEmpty(_authorizedData.MobileNo) &&
                !string.IsNullOrEmpty(_authorizedData.Email) && 
                _authorizedData.Module != null &&
                _authorizedData.Module.Id > 0 &&
                !string.IsNullOrEmpty(_authorizedData.Remarks) &&
                !string.IsNullOrEmpty(_authorizedData.Address) &&
                !string.IsNullOrEmpty(_authorizedData.PaymentDetails) &&
                _authorizedData.SaleValue > 0 &&
                _authorizedData.AMC > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Authorisation needs every generation field plus a non-empty entered `AuthCode`.
        /// </summary>
        public bool ValidationForAuthorizedCode()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                if (!string.IsNullOrEmpty(_authorizedData.AuthCode))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Resets every editable field (`MachineId` is kept) and then reloads from the local
        /// database. `DBId`, company and contact fields, and any stored module and user counts come
        /// back. `Remarks`, `Address`, `PaymentDetails`, `SaleValue`, `AMC` and the auth fields
        /// stay empty.
        /// </summary>
        public void ClearProcess()
        {
            _authorizedData.DBId = string.Empty;
            _authorizedData.DBName = string.Empty;
            _authorizedData.AuthCode = string.Empty;
            _authorizedData.AuthDateyyyyMMdd = string.Empty;
            _authorizedData.AuthTime = string.Empty;
            _authorizedData.ReleaseNo = string.Empty;
            _authorizedData.Status = 0;

            _authorizedData.CompanyName = string.Empty;
            _authorizedData.ContactPerson = string.Empty;
            _authorizedData.MobileNo = string.Empty;
            _authorizedData.Email = string.Empty;

            _authorizedData.Module = null;
            _authorizedData.LanUsers = 0;
            _authorizedData.OnlineUsers = 0;
            _authorizedData.MobileUsers = 0;

            _authorizedData.Remarks = string.Empty;

            _authorizedData.Address = string.Empty;
            _authorizedData.PaymentDetails = string.Empty;
            _authorizedData.SaleValue = 0;
            _authorizedData.AMC = 0;

            GetClientInfo();
        }

        /// <summary>
        /// Runs the script supplied by `ah` on the local connection. Its result is not checked.
        /// </summary>
        private void CreateSecurityAuthorizationTable()
        {
            string Query = ah.GetSecurityAuthorizationTableCreationScript();

            SetupHelper sh = new SetupHelper();
            string Result = sh.GetResult(connectionString, Query);
        }

        private async void btnGet_Click(object sender, RoutedEventArgs e)
        {
            await GetAuthorizationData();
        }

        /// <summary>
        /// Pulls the remote record for this machine and database id into the form. Only attributes
        /// present in the reply overwrite fields. If several child elements come back, later ones
        /// overwrite earlier ones. `CompanyName` is never taken from this reply.
        /// </summary>
        private async Task GetAuthorizationData()
        {
            XElement xele = new XElement("Client", new XAttribute("MachineId",_authorizedData.MachineId),new XAttribute("DataBaseId", _authorizedData.DBId));

            ServiceHelper hlpr = new ServiceHelper();
            var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.GetClientDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A parse or number-conversion error is swallowed here. Any fields assigned before
                // the failure keep their new values.
                try
                {
                    XElement xelementData = XElement.Parse(result);
                    if(xelementData!=null)
                    {
                        foreach(var xeleData in xelementData.Elements())
                        {
                            if (xeleData.Attribute("ContactPerson") != null)
                                _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                            if (xeleData.Attribute("Email") != null)
                                _authorizedData.Email = xeleData.Attribute("Email").Value;
                            if (xeleData.Attribute("MobileNo") != null)
                                _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;

                            if (xeleData.Attribute("Module") != null)
                            {
                                List<EnumData> modList = new List<EnumData>();
                                modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();
                                
                                if (modList != null && modList.Count > 0)
                                {
                                    _authorizedData.Module = modList[0];
                                }
                            }

                            if (xeleData.Attribute("LANUsers") != null)
                                _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                            if (xeleData.Attribute("OnlineUsers") != null)
                                _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                            if (xeleData.Attribute("MobileUsers") != null)
                                _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                            
                            if (xeleData.Attribute("Address") != null)
                                _authorizedData.Address = xeleData.Attribute("Address").Value;
                            if (xeleData.Attribute("PaymentDetails") != null)
                                _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                            if (xeleData.Attribute("Remarks") != null)
                                _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                            if (xeleData.Attribute("SaleValue") != null)
                                _authorizedData.SaleValue = Convert.ToDecimal( xeleData.Attribute("SaleValue").Value);
                            if (xeleData.Attribute("AMC") != null)
                                _authorizedData.AMC = Convert.ToDecimal( xeleData.Attribute("AMC").Value);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Compares the remote record with the current form on database id, machine id, module and
        /// the three user counts. Both `Module` values are drawn from the same `moduleList`
        /// entries.
        /// </summary>
        private async Task<bool> ValidationOnUpdate()
        {
            XElement xele = new XElement("Client", new XAttribute("MachineId", _authorizedData.MachineId), new XAttribute("DataBaseId", _authorizedData.DBId));

            ServiceHelper hlpr = new ServiceHelper();
            var result = await hlpr.GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.GetClientDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Collects the remote values into a separate object, so the form's own
                // `_authorizedData` is left untouched by this check.
                AuthorizedData data = new AuthorizedData();
                try
                {
                    XElement xelementData = XElement.Parse(result);
                    if (xelementData != null)
                    {
                        foreach (var xeleData in xelementData.Elements())
                        {
                            if (xeleData.Attribute("MachineId") != null)
                                data.MachineId = xeleData.Attribute("MachineId").Value;
                            if (xeleData.Attribute("DataBaseId") != null)
                                data.DBId = xeleData.Attribute("DataBaseId").Value;

                            if (xeleData.Attribute("Module") != null)
                            {
                                List<EnumData> modList = new List<EnumData>();
                                modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();

                                if (modList != null && modList.Count > 0)
                                {
                                    data.Module = modList[0];
                                }
                            }

                            if (xeleData.Attribute("LANUsers") != null)
                                data.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                            if (xeleData.Attribute("OnlineUsers") != null)
                                data.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                            if (xeleData.Attribute("MobileUsers") != null)
                                data.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                        }
                    }

                    // A missing attribute leaves that field at the `AuthorizedData` default and
                    // usually fails the match. Any exception while parsing is caught and gives
                    // false.
                    if (_authorizedData.DBId == data.DBId && _authorizedData.MachineId == data.MachineId && 
                           _authorizedData.Module == data.Module &&
                           _authorizedData.LanUsers == data.LanUsers &&
                           _authorizedData.OnlineUsers == data.OnlineUsers &&
                           _authorizedData.MobileUsers == data.MobileUsers)
                    {
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }
    }
}
