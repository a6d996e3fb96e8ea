/*
 * Lets the user request a license upgrade for this machine and database and then apply the issued
 * license. On construction it makes sure the local authorization table exists and reads company
 * and license figures from the local database, decrypting them when the encrypted table is in use.
 * It then asks the license service for the upgrade status and, unless the license is activated,
 * overwrites the form with the server's client record. The Generate button sends an upgrade
 * request; the Authorize button verifies it, fetches the issued license, writes it locally and
 * reports that write back to the server; the registration button authorizes some systems locally
 * with an encrypted combined code. Every step reads and writes the single _authorizedData object,
 * which is also the form's data context, so the order of calls decides which source's values end
 * up on screen.
 */
using ControlFactory;
using License;
using Newtonsoft.Json;
using DorriRio.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for LicenseUpgradationUC.xaml
    /// </summary>
    public partial class LicenseUpgradationUC : UserControl
    {
        /// <summary>
        /// Kept so the handlers can replace the main grid's content with ReleasesUC when the user
        /// goes back or a license is applied.
        /// </summary>
        private MainWindow _mainwindow;
        /// <summary>
        /// Used only once, to read this machine's code into MachineId, which keys every service
        /// request made below.
        /// </summary>
        private LicenseGenerator lg;
        /// <summary>
        /// Decrypts the values read from the encrypted authorization table and encrypts the
        /// combined code on the registration path; the encrypted record builders in
        /// AuthorizationHelper also receive it.
        /// </summary>
        private TripleDESCryptorHelper alg;
        private ReleaseUpdationHelper ruh;
        /// <summary>
        /// Supplies the module list, the table scripts, the status descriptions, the server date
        /// and time, and the service calls used by GetLicenseStatus.
        /// </summary>
        private AuthorizationHelper ah;
        /// <summary>
        /// Shared state for the whole control: the local reads, the server reads and the form
        /// bindings all go through this one instance, and later steps overwrite values written by
        /// earlier ones.
        /// </summary>
        private AuthorizedData _authorizedData;
        /// <summary>
        /// Loaded once in ConstructorProcess and bound to comboModule; every Module id from the
        /// database or the service is matched against it, and an id with no match leaves the
        /// current Module unchanged.
        /// </summary>
        private List<EnumData> moduleList;
        private string encryptedValue = string.Empty;
        private string decryptedValue = string.Empty;
        /// <summary>
        /// Local database connection used by every SetupHelper.GetResult call in this control.
        /// </summary>
        private string connectionString = string.Empty;
        /// <summary>
        /// Chooses between the plain and the encrypted authorization table for creation, reading
        /// and writing, both at load and after ClearProcess.
        /// </summary>
        private bool isEncryption = false;

        /// <summary>
        /// The caller's flag decides for the control's whole lifetime whether the encrypted table
        /// is used.
        /// </summary>
        public LicenseUpgradationUC(MainWindow mainwindow, string _connectionString, bool _isEncrypt)
        {
            // Must run first so that comboModule, wpAuth and the panels exist before
            // ConstructorProcess assigns to them.
            InitializeComponent();

            // ConstructorProcess is async void, so the constructor returns as soon as its first
            // await yields and the rest of the loading finishes later on the UI thread; exceptions
            // from it are not seen here.
            ConstructorProcess(mainwindow, _connectionString, _isEncrypt);
        }

        /// <summary>
        /// Runs the load sequence in a fixed order: helpers and machine id, local table, local
        /// client info, license status, server record, then the system check, and binds the form
        /// last.
        /// </summary>
        private async void ConstructorProcess(MainWindow mainwindow, string _connectionString, bool _isEncrypt)
        {
            _mainwindow = mainwindow;
            lg = new LicenseGenerator();
            alg = new TripleDESCryptorHelper();
            ah = new AuthorizationHelper();
            _authorizedData = new AuthorizedData();
            ruh = new ReleaseUpdationHelper();
            // MachineId must be set before anything else, because GetLicenseStatus and
            // GetAuthorizationDataNew send it with DBId to identify the client.
            _authorizedData.MachineId = lg.GetSystemCode();
            connectionString = _connectionString;
            // The list has to exist before GetClientInfo, because that method resolves the Module
            // id against it.
            moduleList = ah.GetModuleList();
            comboModule.ItemsSource = moduleList;
            isEncryption = _isEncrypt;
            // Creating the table before GetClientInfo matters: the client query joins the
            // authorization table, so it would fail on a database where the table does not yet
            // exist.
            CreateSecurityAuthorizationTable(isEncryption);
            // Fills DBId and the current license figures from the local database; DBId is then
            // sent with MachineId in the status and detail requests below.
            GetClientInfo(isEncryption);
            // true selects the silent service call, so opening the screen shows no message even if
            // the status request returns nothing.
            await GetLicenseStatus(true);
            // When the license is activated the local figures are kept; in every other case,
            // including an empty status, the server's client record replaces them.
            if (_authorizedData.LicenseUpgradeStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
            {
                await GetAuthorizationDataNew();
            }

            // Runs after the status lookup so that, when it returns true, its status text replaces
            // whatever GetLicenseStatus stored.
            if (await ah.ValidateLandevelSystemsForCons(_authorizedData))
            {
                _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LandevelSystem);
            }
            // The form is bound only after all loading is done, so the bindings start from the
            // final values of this sequence.
            wpAuth.DataContext = _authorizedData;

        }
        /// <summary>
        /// Runs the plain or encrypted table script against the local database; the script's result
        /// is not examined.
        /// </summary>
        private void CreateSecurityAuthorizationTable(bool isEncrypt)
        {
            string strScript = string.Empty;
            if (isEncrypt)
            {
                strScript = ah.GetSecurityAuthorizationTableCreationScriptWithEncryption();
            }
            else
            {
                strScript = ah.GetSecurityAuthorizationTableCreationScript();
            }
            SetupHelper sh = new SetupHelper();
            sh.GetResult(connectionString, strScript);
        }
        /// <summary>
        /// Get Client Information
        /// </summary>
        public void GetClientInfo(bool isEncrypt)
        {
            if (isEncrypt)
            {
                GetClientInfoWithEncryption();
            }
            else
            {
                GetClientInfoWithOutEncryption();
            }
        }
        /// <summary>
        /// Get Client info without Encryption
        /// </summary>
        public void GetClientInfoWithOutEncryption()
        {
            // If CompanyDetails has rows, returns them as ClientData elements joined to
            // authorization rows with a non-empty MachineId; missing license values come back as 0
            // through ISNULL, and AMCDate is the LDate of the LConfig row with the highest
            // EntityId among rows with LVersion above 0. With no company row only DataBaseId is
            // returned, which is why every attribute below is checked before use.
            string strScript = " if exists (select * from dbo.CompanyDetails)" + Environment.NewLine +
                               " begin" + Environment.NewLine +
                               " Select " + Environment.NewLine +
                               " DB_ID() as DataBaseId," + Environment.NewLine +
                               " CompanyName,ContactPerson,MobileNo,Email,ISNULL(sa.Module,0) as Module," + Environment.NewLine +
                               " ISNULL(sa.LANUsers,0) as LANUsers,ISNULL(sa.OnlineUsers,0) as OnlineUsers,ISNULL(sa.MobileUsers,0) as MobileUsers," + Environment.NewLine +
                               " ISNULL((select top(1) LDate from dbo.LConfig l where l.LVersion > 0 order by EntityId desc),'') as AMCDate" + Environment.NewLine +
                               " from dbo.CompanyDetails cd " + Environment.NewLine +
                               " LEFT JOIN dbo.SecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine +
                               " For XML RAW('ClientData')" + Environment.NewLine +
                               " end" + Environment.NewLine +
                               " else" + Environment.NewLine +
                               " begin" + Environment.NewLine +
                               " select" + Environment.NewLine +
                               " DB_ID() as DataBaseId" + Environment.NewLine +
                               " For XML RAW('ClientData')" + Environment.NewLine +
                               " end";
            SetupHelper sh = new SetupHelper();
            // An empty result means nothing is read and the fields keep their earlier values.
            string result = sh.GetResult(connectionString, strScript);
            if (!string.IsNullOrEmpty(result))
            {
                // The result is parsed as a single ClientData element and its attributes are read
                // directly from that root.
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    // Each field is written only when its attribute is present, so in the
                    // DataBaseId-only case the company and license fields stay untouched.
                    if (xeleData.Attribute("DataBaseId") != null)
                        _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if (xeleData.Attribute("CompanyName") != null)
                        _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    if (xeleData.Attribute("ContactPerson") != null)
                        _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    if (xeleData.Attribute("Email") != null)
                        _authorizedData.Email = xeleData.Attribute("Email").Value;
                    if (xeleData.Attribute("MobileNo") != null)
                        _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    if (xeleData.Attribute("Module") != null)
                    {
                        // Takes the first module whose Id equals the stored number; for example
                        // Module="2" selects the list entry with Id 2, and a number missing from
                        // the list leaves Module as it was.
                        List<EnumData> moduleData = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();
                        if (moduleData != null && moduleData.Count > 0)
                        {
                            _authorizedData.Module = moduleData[0];
                        }
                    }
                    // The ISNULL defaults in the query mean these counts arrive as 0 rather than
                    // being absent when there is no matching authorization row.
                    if (xeleData.Attribute("LANUsers") != null)
                        _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if (xeleData.Attribute("OnlineUsers") != null)
                        _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if (xeleData.Attribute("MobileUsers") != null)
                        _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                    // AMCDate is parsed with the current culture's date rules through
                    // Convert.ToDateTime.
                    if (xeleData.Attribute("AMCDate") != null)
                        _authorizedData.AmcDate = Convert.ToDateTime(xeleData.Attribute("AMCDate").Value);
                }
            }

        }
        /// <summary>
        /// Get Client info with Encryption
        /// </summary>
        public void GetClientInfoWithEncryption()
        {
            // Same shape as the plain query but with no company-existence branch, and it joins the
            // encrypted table, so Module and the user counts arrive as ciphertext and are
            // decrypted below.
            string strScript = " Select " + Environment.NewLine +
                               " DB_ID() as DataBaseId," + Environment.NewLine +
                               " CompanyName,ContactPerson,MobileNo,Email,ISNULL(sa.Module,0) as Module," + Environment.NewLine +
                               " ISNULL(sa.LANUsers,0) as LANUsers,ISNULL(sa.OnlineUsers,0) as OnlineUsers,ISNULL(sa.MobileUsers,0) as MobileUsers," + Environment.NewLine +
                               " ISNULL((select top(1) LDate from dbo.LConfig l where l.LVersion > 0 order by EntityId desc),'') as AMCDate" + Environment.NewLine +
                               " from dbo.CompanyDetails cd " + Environment.NewLine +
                               " LEFT JOIN dbo.ECRSecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine +
                               " For XML RAW('ClientData')";
            SetupHelper sh = new SetupHelper();
            string result = sh.GetResult(connectionString, strScript);
            // When the query returns nothing the method does nothing, and the fields keep their
            // earlier values.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    // Unlike the plain reader, these first attributes are read without presence
                    // checks.
                    _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    _authorizedData.Email = xeleData.Attribute("Email").Value;
                    _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    // The decrypted text is kept in ModuleString as well as turned into Module;
                    // for example, text "3" gives moduleId 3, and the first list entry with Id 3
                    // becomes Module.
                    _authorizedData.ModuleString = alg.Decrypt(xeleData.Attribute("Module").Value);
                    // An empty decrypted string skips the conversion, so Module keeps its previous
                    // value instead of failing in Convert.ToInt32.
                    if (!string.IsNullOrEmpty(_authorizedData.ModuleString))
                    {
                        int moduleId = Convert.ToInt32(_authorizedData.ModuleString);
                        List<EnumData> moduleData = moduleList.Where(x => x.Id == moduleId).ToList();
                        if (moduleData != null && moduleData.Count > 0)
                        {
                            _authorizedData.Module = moduleData[0];
                        }
                    }
                    // The same decrypt-then-convert pattern is used for each user count: the raw
                    // text goes to the string property, and the integer is set only when that text
                    // is non-empty.
                    _authorizedData.LANUsersString = alg.Decrypt(xeleData.Attribute("LANUsers").Value);
                    if (!string.IsNullOrEmpty(_authorizedData.LANUsersString))
                    {
                        _authorizedData.LanUsers = Convert.ToInt32(_authorizedData.LANUsersString);
                    }
                    _authorizedData.OnlineUsersString = alg.Decrypt(xeleData.Attribute("OnlineUsers").Value);
                    if (!string.IsNullOrEmpty(_authorizedData.OnlineUsersString))
                    {
                        _authorizedData.OnlineUsers = Convert.ToInt32(_authorizedData.OnlineUsersString);
                    }
                    // MobileUsers is optional here, so a row without that attribute leaves both
                    // the string and the integer unchanged.
                    if (xeleData.Attribute("MobileUsers") != null)
                    {
                        _authorizedData.MobileUsersString = alg.Decrypt(xeleData.Attribute("MobileUsers").Value);
                        if (!string.IsNullOrEmpty(_authorizedData.MobileUsersString))
                        {
                            _authorizedData.MobileUsers = Convert.ToInt32(_authorizedData.MobileUsersString);
                        }
                    }
                    // Same culture-dependent date parse as in the plain reader.
                    if (xeleData.Attribute("AMCDate") != null)
                        _authorizedData.AmcDate = Convert.ToDateTime(xeleData.Attribute("AMCDate").Value);
                }
            }

        }

        /// <summary>
        /// Asks the service for the client record held for this MachineId and DBId and copies any
        /// attributes it returns over the locally read values.
        /// </summary>
        private async Task GetAuthorizationDataNew()
        {
            XElement xele = new XElement("Client",
            new XAttribute("MachineId", _authorizedData.MachineId),
            new XAttribute("DataBaseId", _authorizedData.DBId));
            // The no-message call is used because this runs while the screen loads or refreshes.
            string result = await new ServiceHelper().GetResultWithOutMsg(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetClientDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    XElement xelementData = XElement.Parse(result);
                    if (xelementData != null)
                    {
                        // Every child element is applied in turn, so if the service returns
                        // several, the last one's attributes win for each field.
                        foreach (XElement xeleData in xelementData.Elements())
                        {
                            if (xeleData.Attribute("DataBaseId") != null)
                                _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                            if (xeleData.Attribute("CompanyName") != null)
                                _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                            if (xeleData.Attribute("ContactPerson") != null)
                                _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                            if (xeleData.Attribute("Email") != null)
                                _authorizedData.Email = xeleData.Attribute("Email").Value;
                            if (xeleData.Attribute("MobileNo") != null)
                                _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                            if (xeleData.Attribute("AltMobileNo") != null)
                                _authorizedData.AltMobileNo = xeleData.Attribute("AltMobileNo").Value;
                            if (xeleData.Attribute("Module") != null)
                            {
                                // The new list is replaced on the next line; the Where query
                                // supplies the actual matches.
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
                            // SaleValue and AMCAmount are parsed as decimals with the current
                            // culture; AMCAmount is stored in the AMC property.
                            if (xeleData.Attribute("SaleValue") != null)
                                _authorizedData.SaleValue = Convert.ToDecimal(xeleData.Attribute("SaleValue").Value);
                            if (xeleData.Attribute("AMCAmount") != null)
                                _authorizedData.AMC = Convert.ToDecimal(xeleData.Attribute("AMCAmount").Value);
                            if (xeleData.Attribute("PaymentDetails") != null)
                                _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                            if (xeleData.Attribute("Remarks") != null)
                                _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                            if (xeleData.Attribute("AMCDate") != null)
                                _authorizedData.AmcDate = Convert.ToDateTime(xeleData.Attribute("AMCDate").Value);

                        }
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// For Generate License Upgrade Request
        /// </summary>
        private async void btnGenerate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // false selects the service call that shows messages, so the user sees feedback when
            // the status cannot be read; the status is re-read here so the check below does not
            // rely on the value from load time.
            await GetLicenseStatus(false);
            // An empty status means nothing can be decided, and the click does nothing more.
            if (!string.IsNullOrEmpty(_authorizedData.LicenseUpgradeStatus))
            {
                // A request may be raised only when the license is activated or pending; any other
                // known status is reported as already generated.
                if (_authorizedData.LicenseUpgradeStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated) ||
                    _authorizedData.LicenseUpgradeStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending))
                {
                    // GenerateButtonClickProcessNew is async void, so this handler returns before
                    // the request finishes.
                    GenerateButtonClickProcessNew();
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Generated.");
                    msg.ShowDialog();
                }
            }
        }
        /// <summary>
        /// To Authorized License Process
        /// </summary>
        private async void btnAuth_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The encryption flag passes through so the issued license is written to the same
            // table the screen reads from.
            await AuthorizedButtonCLickProcessNew(isEncryption);
        }
        /// <summary>
        /// Landevel GST Setup
        /// </summary>
        private async void btnLandevelReg_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the local registration path, which uses the same table choice as the rest of
            // the control.
            await LandevelRegButtonCLickProcess(isEncryption);
        }
        /// <summary>
        /// Clear Button Function and Refresh
        /// </summary>
        private void btnClear_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clears the form and reloads it from the database and the service.
            ClearProcess();
        }

        /// <summary>
        /// Back to Previous Page
        /// </summary>
        private void btnHome_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing first leaves ReleasesUC as the grid's only child.
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }

        /// <summary>
        /// Generate License Code and 
        /// </summary>
        private async void GenerateButtonClickProcessNew()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                // InsertClientDetailsNew stamps the server date, time and release into
                // _authorizedData before sending the request.
                if (await InsertClientDetailsNew())
                {
                    ah.SendSMSProcess(MessagePreparation());
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Code Generated Successfully.");
                    msg.ShowDialog();
                    // ClearProcess reloads the status, so after a successful request the screen
                    // shows the server's new state.
                    ClearProcess();
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please enter valid fields.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Verifies the request with the service and, on code "3", fetches the issued license,
        /// writes it locally and reports that write; the other codes only show a message.
        /// </summary>
        private async Task AuthorizedButtonCLickProcessNew(bool isEncrypt)
        {
            // ValidationForAuthorizedCodeNew has the same checks as the generation validation, so
            // no auth code is needed here.
            if (ValidationForAuthorizedCodeNew())
            {
                // The result is the service's raw status text; an empty string means the call
                // returned nothing.
                string isValid = await VerifyClientDetailsNew();
                if (isValid == "3")
                {
                    // The issued record overwrites _authorizedData before the local write, so the
                    // local table receives the server's figures and license key.
                    if (await GetClientDetailsNew())
                    {
                        // Returns true only if the local write and the server update both report
                        // success; any failure leaves the screen unchanged and shows no message
                        // here.
                        if (await InsertClientDetailsInClientSystemNew(isEncrypt))
                        {
                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Upgraded Successfully.");
                            msg.ShowDialog();
                            _mainwindow.mainGrid.Children.Clear();
                            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                        }
                    }
                }
                else
                {
                    // Each code maps to its own message: 4 already registered, 6 deactivated, 7
                    // pending, 2 issue pending, 0 invalid; any other value, including an empty
                    // result, gets the general contact message.
                    if (isValid == "4")
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Already License Registered for this Company('" + _authorizedData.CompanyName + "').");
                        msg.ShowDialog();
                    }
                    else if (isValid == "6")
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseDeactivated));
                        msg.ShowDialog();
                    }
                    else if (isValid == "7")
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending));
                        msg.ShowDialog();
                    }
                    else if (isValid == "2")
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Issue Pending Please Contact Landevel Solutions.");
                        msg.ShowDialog();
                    }
                    else if (isValid == "0")
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Invalid License Please Contact Landevel Solutions.");
                        msg.ShowDialog();
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please Contact Landevel Solutions.");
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
        /// Loads the issued license record for this MachineId and DBId; returns true whenever a
        /// non-empty result parses, even if it has none of the expected attributes, and false on an
        /// empty result.
        /// </summary>
        public async Task<bool> GetClientDetailsNew()
        {
            XElement xele = new XElement("Client",
            new XAttribute("MachineId", _authorizedData.MachineId),
            new XAttribute("DataBaseId", _authorizedData.DBId));
            // Uses the message-showing service call, unlike the load-time reads.
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.GetClientData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    if (xeleData.Attribute("Date") != null)
                        _authorizedData.Date = Convert.ToDateTime(xeleData.Attribute("Date").Value);
                    if (xeleData.Attribute("MachineId") != null)
                        _authorizedData.MachineId = xeleData.Attribute("MachineId").Value;
                    if (xeleData.Attribute("ClientId") != null)
                    {
                        // ClientId is applied only when it parses as a positive 64-bit integer;
                        // "0", blank or non-numeric text leave ClientId1 unchanged instead of
                        // throwing.
                        string data = xeleData.Attribute("ClientId").Value;
                        long mstid = 0;
                        if (Int64.TryParse(data, out mstid) && mstid > 0)
                        {
                            _authorizedData.ClientId1 = mstid;
                        }
                    }
                    if (xeleData.Attribute("BranchId") != null)
                        _authorizedData.BranchId = Convert.ToInt64(xeleData.Attribute("BranchId").Value);
                    if (xeleData.Attribute("DataBaseId") != null)
                        _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if (xeleData.Attribute("Module") != null)
                    {
                        List<EnumData> modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();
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
                    // The issued key is stored in AuthCode, which the local write sends as
                    // AuthorizedKey.
                    if (xeleData.Attribute("LicenseKey") != null)
                        _authorizedData.AuthCode = xeleData.Attribute("LicenseKey").Value;
                    if (xeleData.Attribute("Category") != null)
                        _authorizedData.Category = Convert.ToInt64(xeleData.Attribute("Category").Value);
                    if (xeleData.Attribute("SalType") != null)
                        _authorizedData.SalType = Convert.ToInt64(xeleData.Attribute("SalType").Value);
                    if (xeleData.Attribute("Status") != null)
                        _authorizedData.Status = Convert.ToInt32(xeleData.Attribute("Status").Value);
                    if (xeleData.Attribute("IssueType") != null)
                        _authorizedData.IssueType = Convert.ToInt32(xeleData.Attribute("IssueType").Value);
                    if (xeleData.Attribute("IssuedDate") != null)
                        _authorizedData.IssuedDate = Convert.ToDateTime(xeleData.Attribute("IssuedDate").Value);
                    if (xeleData.Attribute("ReleaseNo") != null)
                        _authorizedData.ReleaseNo = xeleData.Attribute("ReleaseNo").Value;
                    if (xeleData.Attribute("AMCDate") != null)
                        _authorizedData.AmcDate = Convert.ToDateTime(xeleData.Attribute("AMCDate").Value);
                    if (xeleData.Attribute("GraceDays") != null)
                        _authorizedData.GraceDays = Convert.ToInt32(xeleData.Attribute("GraceDays").Value);
                    if (xeleData.Attribute("ExecutiveId") != null)
                        _authorizedData.ExecutiveId = Convert.ToInt64(xeleData.Attribute("ExecutiveId").Value);
                    // MstId is kept apart from ClientId; the plain local write takes ClientId1 for
                    // its MstId attribute.
                    if (xeleData.Attribute("MstId") != null)
                    {
                        long clienid = Convert.ToInt64(xeleData.Attribute("MstId").Value);
                        _authorizedData.MstId = clienid;
                    }
                    if (xeleData.Attribute("CompanyName") != null)
                        _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    if (xeleData.Attribute("ContactPerson") != null)
                        _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    if (xeleData.Attribute("MobileNo") != null)
                        _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    if (xeleData.Attribute("AltMobileNo") != null)
                        _authorizedData.AltMobileNo = xeleData.Attribute("AltMobileNo").Value;
                    if (xeleData.Attribute("Email") != null)
                        _authorizedData.Email = xeleData.Attribute("Email").Value;
                    if (xeleData.Attribute("Address") != null)
                        _authorizedData.Address = xeleData.Attribute("Address").Value;
                    // The server's date and time become AuthDateyyyyMMdd and AuthTime, which both
                    // the local write and the server update send as the authorized or registration
                    // date and time.
                    if (xeleData.Attribute("ServerDate") != null)
                        _authorizedData.AuthDateyyyyMMdd = xeleData.Attribute("ServerDate").Value;
                    if (xeleData.Attribute("ServerTime") != null)
                        _authorizedData.AuthTime = xeleData.Attribute("ServerTime").Value;
                    if (xeleData.Attribute("SaleValue") != null)
                        _authorizedData.SaleValue = Convert.ToDecimal(xeleData.Attribute("SaleValue").Value);
                    if (xeleData.Attribute("AMCAmount") != null)
                        _authorizedData.AMC = Convert.ToDecimal(xeleData.Attribute("AMCAmount").Value);
                    if (xeleData.Attribute("PaymentDetails") != null)
                        _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                    if (xeleData.Attribute("Remarks") != null)
                        _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                    if (xeleData.Attribute("Narration1") != null)
                        _authorizedData.Narration1 = xeleData.Attribute("Narration1").Value;
                    if (xeleData.Attribute("Narration2") != null)
                        _authorizedData.Narration2 = xeleData.Attribute("Narration2").Value;
                    if (xeleData.Attribute("Narration3") != null)
                        _authorizedData.Narration3 = xeleData.Attribute("Narration3").Value;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Writes the license locally first and reports to the server only after that write
        /// succeeds, so the server is never told about a local write that failed.
        /// </summary>
        public async Task<bool> InsertClientDetailsInClientSystemNew(bool isEncrypt)
        {
            string strScript = string.Empty;
            if (isEncrypt)
            {
                // The encrypted path prepares its element through AuthorizationHelper with alg and
                // uses the encrypted insert script.
                XElement xele = ah.ClientXelementDataPreparationForClientWithEncryption(_authorizedData, alg);
                strScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystemWithEncryption(xele);
            }
            else
            {
                XElement xele = ClientXelementDataPreparationForClient();
                strScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystem(xele);
            }
            SetupHelper sh = new SetupHelper();
            string result = sh.GetResult(connectionString, strScript);
            // An empty result from the local script is treated as success; any returned text makes
            // the method return false without contacting the server.
            if (string.IsNullOrEmpty(result))
            {
                return await updateClientDetailsInServer();
            }
            return false;
        }

        /// <summary>
        /// Builds the plain local record from the fetched server data; unlike
        /// UpadateServerXelementDataPreparation it stamps nothing into _authorizedData and uses
        /// ClientId1 for the MstId attribute.
        /// </summary>
        public XElement ClientXelementDataPreparationForClient()
        {
            // Module.Id needs a non-null Module, which the validation run before this path
            // requires; IssuedDate is the local date today, while the other dates come from
            // _authorizedData.
            XElement xele = new XElement("Client",
                                    new XElement("ClientData",
                                    new XAttribute("MachineId", _authorizedData.MachineId),
                                    new XAttribute("DataBaseId", _authorizedData.DBId),
                                    new XAttribute("DataBaseName", _authorizedData.DBName),
                                    new XAttribute("AuthorizedKey", _authorizedData.AuthCode),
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
                                    new XAttribute("AMC", _authorizedData.AMC),
                                    new XAttribute("Executive", string.Empty),
                                    new XAttribute("IssuedDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("AMCDate", _authorizedData.AmcDate.ToString("yyyy-MM-dd")),
                                    new XAttribute("GraceDays", _authorizedData.GraceDays),
                                    new XAttribute("BranchId", _authorizedData.BranchId),
                                    new XAttribute("MstId", _authorizedData.ClientId1)));
            return xele;
        }

        /// <summary>
        /// Sends the full record back to the service with UpdateClientDetails; UpdateType 6 and
        /// RegStatus 1 are fixed values, and all dates are formatted yyyy-MM-dd.
        /// </summary>
        public async Task<bool> updateClientDetailsInServer()
        {
            XElement xele = new XElement("Client",
                                    new XElement("ClientData",
                                    new XAttribute("UpdateType", 6),
                                    new XAttribute("Date", _authorizedData.Date.ToString("yyyy-MM-dd")),
                                    new XAttribute("BranchId", _authorizedData.BranchId),
                                    new XAttribute("ClientId", _authorizedData.ClientId1),
                                    new XAttribute("MachineId", _authorizedData.MachineId),
                                    new XAttribute("DataBaseId", _authorizedData.DBId),
                                    new XAttribute("Module", _authorizedData.Module.Id),
                                    new XAttribute("LANUsers", _authorizedData.LanUsers),
                                    new XAttribute("OnlineUsers", _authorizedData.OnlineUsers),
                                    new XAttribute("MobileUsers", _authorizedData.MobileUsers),
                                    new XAttribute("LicenseKey", _authorizedData.AuthCode),
                                    new XAttribute("Category", _authorizedData.Category),
                                    new XAttribute("SalType", _authorizedData.SalType),
                                    new XAttribute("Status", _authorizedData.Status),
                                    new XAttribute("IssueType", _authorizedData.IssueType),
                                    new XAttribute("IssuedDate", _authorizedData.IssuedDate.ToString("yyyy-MM-dd")),
                                    new XAttribute("ReleaseNo", _authorizedData.ReleaseNo),
                                    new XAttribute("AMCDate", _authorizedData.AmcDate.ToString("yyyy-MM-dd")),
                                    new XAttribute("GraceDays", _authorizedData.GraceDays),
                                    new XAttribute("ExecutiveId", _authorizedData.ExecutiveId),
                                    new XAttribute("RegStatus", 1),
                                    new XAttribute("RegDate", _authorizedData.AuthDateyyyyMMdd),
                                    new XAttribute("RegTime", _authorizedData.AuthTime),
                                    new XAttribute("CompanyName", _authorizedData.CompanyName),
                                    new XAttribute("ContactPerson", _authorizedData.ContactPerson),
                                    new XAttribute("MobileNo", _authorizedData.MobileNo),
                                    new XAttribute("AltMobileNo", _authorizedData.AltMobileNo),
                                    new XAttribute("Email", _authorizedData.Email),
                                    new XAttribute("Address", _authorizedData.Address),
                                    new XAttribute("SaleValue", _authorizedData.SaleValue),
                                    new XAttribute("AMCAmount", _authorizedData.AMC),
                                    new XAttribute("PaymentDetails", _authorizedData.PaymentDetails),
                                    new XAttribute("Remarks", _authorizedData.Remarks),
                                    new XAttribute("Narration1", _authorizedData.Narration1),
                                    new XAttribute("Narration2", _authorizedData.Narration2),
                                    new XAttribute("Narration3", _authorizedData.Narration3)));
            // An empty result means success; any text returned makes the whole authorize step
            // report false.
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.UpdateClientDetails.ToString());
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Landevel GST Setup Verification with GST DateTime Validation
        /// </summary>
        private async Task LandevelRegButtonCLickProcess(bool isEncrypt)
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                // Besides approving, the check resets AmcDate to one year ahead, so that date is
                // already set when the record is built below.
                if (await ValidateLandevelSystems())
                {
                    // The combined code is the identity and license figures joined without
                    // separators; its encrypted form becomes the authorization key.
                    string authCombinationCode = GetCombinationSystemCode();
                    _authorizedData.AuthCode = alg.Encrypt(authCombinationCode, true);
                    // With encryption off, the record is built by
                    // UpadateServerXelementDataPreparation, which stamps local date, time,
                    // Authorized status and release before writing.
                    InsertClientDetailsInClientSystem(isEncrypt);
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Authorised Successfully.");
                    msg.ShowDialog();
                    _mainwindow.mainGrid.Children.Clear();
                    _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Invalid system, Please Contact Landevel Solutions.");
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
        /// Asks the service for the server date and sets AmcDate one calendar year later; AddYears
        /// maps a 29 February start to 28 February.
        /// </summary>
        public async Task UpdateAMCDateInClientDetails()
        {
            XElement xele = new XElement("Data");
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetServerDate.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xelementData = XElement.Parse(result);
                if (xelementData.Attribute("ServerDate") != null)
                {
                    // Parsed with the current culture; a result without ServerDate leaves AmcDate
                    // unchanged.
                    DateTime d = Convert.ToDateTime(xelementData.Attribute("ServerDate").Value);
                    _authorizedData.AmcDate = d.AddYears(1);
                }

            }
        }

        /// <summary>
        /// Returns the service's verification code as text, or an empty string when nothing came
        /// back; AuthorizedButtonCLickProcessNew branches on it.
        /// </summary>
        public async Task<string> VerifyClientDetailsNew()
        {
            XElement xele = new XElement("Client",
            new XAttribute("MachineId", _authorizedData.MachineId),
            new XAttribute("DataBaseId", _authorizedData.DBId));
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.VerifyClientDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return string.Empty;
        }
        /// <summary>
        /// Produces the SMS text; for a company named X the text is "Client Name : X License
        /// Upgradation Request Raised.".
        /// </summary>
        public string MessagePreparation()
        {
            string message = "Client Name : " + _authorizedData.CompanyName + " License Upgradation Request Raised.";
            return message;
        }

        /// <summary>
        /// Builds the request record with server time stamps and sends it with InsertClientDetails;
        /// an empty service result counts as success.
        /// </summary>
        public async Task<bool> InsertClientDetailsNew()
        {
            XElement xele = await ClientXelementDataPreparationNew();
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.InsertClientDetails.ToString());
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the locally authorized license to the plain or encrypted table and returns true
        /// only when the script returns nothing.
        /// </summary>
        public bool InsertClientDetailsInClientSystem(bool isEncrypt)
        {
            string strScript = string.Empty;
            if (isEncrypt)
            {
                // The encrypted path uses a different AuthorizationHelper builder from the one
                // used in InsertClientDetailsInClientSystemNew.
                XElement xele = ah.ClientXelementDataPreparationWithEncryption(_authorizedData, alg);
                strScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystemWithEncryption(xele);
            }
            else
            {
                XElement xele = UpadateServerXelementDataPreparation();
                strScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystem(xele);
            }
            SetupHelper sh = new SetupHelper();
            string result = sh.GetResult(connectionString, strScript);
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Stamps the authorization date and time from the local clock, sets Status to Authorized
        /// and records the release, then builds the plain local record from _authorizedData.
        /// </summary>
        public XElement UpadateServerXelementDataPreparation()
        {
            _authorizedData.AuthDateyyyyMMdd = DateTime.Now.ToString("yyyy-MM-dd");
            _authorizedData.AuthTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            _authorizedData.Status = Convert.ToInt32(Status.Authorized);
            Version currentRelease = Assembly.GetExecutingAssembly().GetName().Version;
            _authorizedData.ReleaseNo = currentRelease.Major.ToString() + "." + currentRelease.Minor.ToString();
            XElement xele = new XElement("Client",
                                   new XElement("ClientData",
                                   new XAttribute("MachineId", _authorizedData.MachineId),
                                   new XAttribute("DataBaseId", _authorizedData.DBId),
                                   new XAttribute("DataBaseName", _authorizedData.DBName),
                                   new XAttribute("AuthorizedKey", _authorizedData.AuthCode),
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
                                   new XAttribute("AMC", _authorizedData.AMC),
                                   new XAttribute("Executive", string.Empty),
                                   new XAttribute("IssuedDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                   new XAttribute("AMCDate", _authorizedData.AmcDate.ToString("yyyy-MM-dd")),
                                   new XAttribute("GraceDays", _authorizedData.GraceDays),
                                   new XAttribute("BranchId", _authorizedData.BranchId),
                                   new XAttribute("MstId", _authorizedData.MstId)));
            return xele;
        }

        /// <summary>
        /// Stamps the request date and time from the server rather than the local clock, sets the
        /// release, and builds the upgrade request with status UpgradeRequest.
        /// </summary>
        public async Task<XElement> ClientXelementDataPreparationNew()
        {
            // Two separate server calls supply the date and the time.
            DateTime dt = await ah.GetServerDate();
            _authorizedData.AuthDateyyyyMMdd = dt.ToString("yyyy-MM-dd");
            _authorizedData.AuthTime = await ah.GetServerTime();
            Version currentRelease = Assembly.GetExecutingAssembly().GetName().Version;
            _authorizedData.ReleaseNo = currentRelease.Major.ToString() + "." + currentRelease.Minor.ToString();
            XElement xele = new XElement("Client",
                                   new XElement("ClientData",
                                   new XAttribute("BranchId", _authorizedData.BranchId),
                                   new XAttribute("ClientId", _authorizedData.ClientId1),
                                   new XAttribute("MachineId", _authorizedData.MachineId),
                                   new XAttribute("DataBaseId", _authorizedData.DBId),
                                   new XAttribute("Module", _authorizedData.Module.Id),
                                   new XAttribute("LANUsers", _authorizedData.LanUsers),
                                   new XAttribute("OnlineUsers", _authorizedData.OnlineUsers),
                                   new XAttribute("MobileUsers", _authorizedData.MobileUsers),
                                   new XAttribute("ReqDate", _authorizedData.AuthDateyyyyMMdd),
                                   new XAttribute("ReqTime", _authorizedData.AuthTime),
                                   new XAttribute("ReleaseNo", _authorizedData.ReleaseNo),
                                   new XAttribute("Status", Convert.ToInt32(LicenseRequestStatus.UpgradeRequest)),
                                   new XAttribute("CompanyName", _authorizedData.CompanyName),
                                   new XAttribute("ContactPerson", _authorizedData.ContactPerson),
                                   new XAttribute("MobileNo", _authorizedData.MobileNo),
                                   new XAttribute("AltMobileNo", _authorizedData.AltMobileNo),
                                   new XAttribute("Email", _authorizedData.Email),
                                   new XAttribute("Address", _authorizedData.Address),
                                   new XAttribute("SaleValue", _authorizedData.SaleValue),
                                   new XAttribute("AMCAmount", _authorizedData.AMC),
                                   new XAttribute("PaymentDetails", _authorizedData.PaymentDetails),
                                   new XAttribute("Remarks", _authorizedData.Remarks),
                                   new XAttribute("Narration1", _authorizedData.Narration1),
                                   new XAttribute("Narration2", _authorizedData.Narration2),
                                   new XAttribute("Narration3", _authorizedData.Narration3)));
            return xele;
        }

        /// <summary>
        /// Requires DBId, MachineId, a Module with an Id above 0 and non-empty Remarks; user counts
        /// and amounts are not checked, so zero counts pass.
        /// </summary>
        public bool ValidationForAuthorizedCodeGeneration()
        {
            if (!string.IsNullOrEmpty(_authorizedData.DBId) &&
                !string.IsNullOrEmpty(_authorizedData.MachineId) &&
                _authorizedData.Module != null &&
                _authorizedData.Module.Id > 0 &&
                !string.IsNullOrEmpty(_authorizedData.Remarks))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same checks plus a non-empty AuthCode.
        /// </summary>
        public bool ValidationForAuthorizedCode()
        {

            if (ValidationForAuthorizedCodeGeneration())
            {
                if (!string.IsNullOrEmpty(_authorizedData.AuthCode)) return true;
            }
            return false;
        }
        /// <summary>
        /// Currently identical to ValidationForAuthorizedCodeGeneration; the authorize button calls
        /// it without requiring an auth code.
        /// </summary>
        public bool ValidationForAuthorizedCodeNew()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// For Clear up the Data in Screen and get Latest data
        /// </summary>
        public async void ClearProcess()
        {
            // MachineId, AmcDate, GraceDays and the server ids are not reset, and MachineId must
            // survive because every reload request below sends it.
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
            _authorizedData.AltMobileNo = string.Empty;
            _authorizedData.Email = string.Empty;
            // A null Module clears the module selection and makes validation fail until a module
            // is chosen or reloaded.
            _authorizedData.Module = null;
            _authorizedData.LanUsers = 0;
            _authorizedData.OnlineUsers = 0;
            _authorizedData.MobileUsers = 0;
            _authorizedData.Remarks = string.Empty;
            _authorizedData.Address = string.Empty;
            _authorizedData.PaymentDetails = string.Empty;
            _authorizedData.SaleValue = 0.0M;
            _authorizedData.AMC = 0.0M;
            _authorizedData.Narration1 = string.Empty;
            _authorizedData.Narration2 = string.Empty;
            _authorizedData.Narration3 = string.Empty;
            _authorizedData.LicenseUpgradeStatus = string.Empty;
            _authorizedData.StatusString = string.Empty;
            _authorizedData.ModuleString = string.Empty;
            _authorizedData.LANUsersString = string.Empty;
            _authorizedData.OnlineUsersString = string.Empty;
            _authorizedData.MobileUsersString = string.Empty;
            // Same reload order as at construction, except the table is not recreated and the
            // panels disabled by DisablingFields are not re-enabled here.
            GetClientInfo(isEncryption);
            await GetLicenseStatus(true);
            if (_authorizedData.LicenseUpgradeStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
            {
                await GetAuthorizationDataNew();
            }
            // This check can also move AmcDate one year ahead as a side effect.
            if (await ValidateLandevelSystems())
            {
                _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LandevelSystem);
            }
        }

        /// <summary>
        /// Returns true for two fixed machine ids without contacting the service; for any other
        /// machine it asks the service and, only on a result of exactly "1", also refreshes AmcDate
        /// from the server date.
        /// </summary>
        public async Task<bool> ValidateLandevelSystems()
        {
            // For these two ids AmcDate is set from the local clock, one year ahead.
            if (_authorizedData.MachineId.Equals("0000AAAA0001") || _authorizedData.MachineId.Equals("0000AAAA0002"))
            {
                DateTime d = DateTime.Now;
                _authorizedData.AmcDate = d.AddYears(1);
                return true;
            }
            XElement xele = new XElement("SystemData",
                                         new XAttribute("MachineId", _authorizedData.MachineId));
            // The message-showing call is used, so a failure is reported to the user by the
            // service helper.
            string result = await new ServiceHelper().GetResultWithMsg(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.ValidSystem.ToString());
            if (!string.IsNullOrEmpty(result) && result == "1")
            {
                await UpdateAMCDateInClientDetails();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Concatenates MachineId, DBId, Module id and the three user counts with no separators;
        /// for example "M1", "7", 2, 5, 0, 1 give "M172501". Module must be non-null, which
        /// validation ensures on the one shown caller.
        /// </summary>
        public string GetCombinationSystemCode()
        {
            string authCode = string.Empty;
            authCode = _authorizedData.MachineId + _authorizedData.DBId + _authorizedData.Module.Id.ToString() + _authorizedData.LanUsers.ToString() + _authorizedData.OnlineUsers.ToString()
                       + _authorizedData.MobileUsers.ToString();
            return authCode;
        }

        /// <summary>
        /// Reads the upgrade status for this MachineId and DBId and stores its description in
        /// LicenseUpgradeStatus; isLoaded true uses the silent call for the load and refresh paths.
        /// </summary>
        public async Task GetLicenseStatus(bool isLoaded)
        {
            string result = string.Empty;
            XElement xele = new XElement("Client",
            new XAttribute("MachineId", _authorizedData.MachineId),
            new XAttribute("DataBaseId", _authorizedData.DBId));
            if (!isLoaded)
            {
                result = await ah.GetResultWithMsg(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.GetLicenseStatus.ToString());
            }
            else
            {
                result = await ah.GetResultWithOutMsg(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.GetLicenseStatus.ToString());
            }
            // An unrecognised non-empty code leaves LicenseUpgradeStatus as it was.
            if (!string.IsNullOrEmpty(result))
            {
                // Codes 2 and 3 also lock the editable panels, since a request is already issued
                // or pending issue; 4, 6 and 7 only set the status text.
                if (result == "2")
                {
                    _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseIssuePending);
                    DisablingFields();
                }
                else if (result == "3")
                {
                    _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseIssued);
                    DisablingFields();
                }
                else if (result == "4")
                {
                    _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                }
                else if (result == "6")
                {
                    _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseDeactivated);
                }
                else if (result == "7")
                {
                    _authorizedData.LicenseUpgradeStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending);
                }
            }
            else
            {
                // The empty-result message is shown only on the button path; during load or
                // refresh an empty result passes silently.
                if (!isLoaded)
                {
                    ah.EmptyResultMessage();
                }
            }
        }

        /// <summary>
        /// Disables the module, users, value, payment and remarks panels so the request figures
        /// cannot be edited; nothing in this control enables them again.
        /// </summary>
        public void DisablingFields()
        {
            spModule.IsEnabled = false;
            spUsers.IsEnabled = false;
            spValue.IsEnabled = false;
            spPayment.IsEnabled = false;
            spRemarks.IsEnabled = false;
        }
    }
}
