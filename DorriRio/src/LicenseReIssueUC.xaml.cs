/*
 * Runs a WPF screen that checks, reissues and re-authorizes a license for the local database and
 * machine. One AuthorizedData object holds the shared state: every step reads and fills it, and
 * the screen binds to it. Loading creates the local authorization table, reads database and client
 * identity with SQL through SetupHelper, asks the license service for a status code, and then
 * checks whether the locally stored key matches a key rebuilt from machine, database, module and
 * user counts. ReIssue sends a reissue request once the status allows it. Authorize verifies the
 * client with the service, pulls the issued license, writes it into the local table and reports
 * the registration back. A flag fixed at construction switches every local read and write between
 * a plain table and one whose values pass through TripleDESCryptorHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ControlFactory;
using License;
using System.Xml.Linq;
using System.Reflection;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for LicenseReIssueUC.xaml
    /// </summary>
    public partial class LicenseReIssueUC : UserControl
    {

        string encryptedValue = string.Empty;
        string decryptedValue = string.Empty;
        private MainWindow _mainwindow = null;
        private LicenseGenerator lg = null;
        /// <summary>
        /// Symmetric helper used to decrypt stored values in the encrypted table and to rebuild the
        /// expected authorization key in both modes.
        /// </summary>
        private TripleDESCryptorHelper alg = null;
        private ReleaseUpdationHelper ruh = null;
        private AuthorizationHelper ah = null;
        /// <summary>
        /// Shared state for the whole screen. Loading, validation and service replies all write
        /// into it, request XML is built from it, and it becomes the panel's DataContext once
        /// loading ends.
        /// </summary>
        private AuthorizedData _authorizedData = null;
        /// <summary>
        /// Connection string for the local database. SetupHelper uses it for table creation, client
        /// info, activation checks and inserting the issued license.
        /// </summary>
        string connectionString = string.Empty;
        /// <summary>
        /// Known modules from AuthorizationHelper. Module ids read from the server or the local
        /// table are matched against this list to pick the EnumData stored in Module.
        /// </summary>
        List<EnumData> moduleList;
        /// <summary>
        /// Chosen once in the constructor and passed to every step. True selects the
        /// ECRSecurityAuthorization table with encrypted values; false selects
        /// SecurityAuthorization with plain values.
        /// </summary>
        bool isEncryption = false;
        /// <summary>
        /// Starts the load chain without awaiting it, so the constructor returns as soon as the
        /// first awaited call yields. Until the chain finishes, the panel has no DataContext.
        /// </summary>
        public LicenseReIssueUC(MainWindow mainwindow, string _connectionString, bool _isEncrypt)
        {
            InitializeComponent();
            ConstructorProcess(mainwindow, _connectionString, _isEncrypt);
        }
        /// <summary>
        /// Sets up the helpers, then loads in a fixed order. MachineId comes first, GetClientInfo
        /// fills DBId and ClientId1, and all three are sent with every status and client request
        /// that follows. The table must exist before GetClientInfo and LicenseActivationValidation
        /// query it.
        /// </summary>
        private async void ConstructorProcess(MainWindow mainwindow, string _connectionString, bool _isEncrypt)
        {
            _mainwindow = mainwindow;            
            lg = new LicenseGenerator();
            alg = new TripleDESCryptorHelper();
            ah = new AuthorizationHelper();
            _authorizedData = new AuthorizedData();
            ruh = new ReleaseUpdationHelper();
            // The machine code from the generator is part of every service request and of the
            // rebuilt key in GetCombinationSystemCode.
            _authorizedData.MachineId = lg.GetSystemCode();

            connectionString = _connectionString;
            moduleList = ah.GetModuleList();
            isEncryption = _isEncrypt;
            CreateSecurityAuthorizationTable(isEncryption);
            GetClientInfo(isEncryption);
            // Passes true so an empty service reply does not show the empty-result message during
            // loading.
            await GetLicenseStatus(true);
            // The server-side client record is fetched for every status except
            // LicenseToBeGenerate, including when no known code came back and the status is still
            // empty.
            if (_authorizedData.LicenseReIssueStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate))
            {
                await GetAuthorizationDataNew();
            }
            // A false result means the stored key matches the rebuilt one. The status is then
            // forced to LicenseActivated, whatever code the service returned, and the name and
            // remarks fields are disabled.
            if (!LicenseActivationValidation(isEncryption))
            {
                _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                DisablingFields();
            }                     
            // Bound last, so the panel shows the values gathered by every load step.
            wpAuth.DataContext = _authorizedData;
        }

        /// <summary>
        /// Chooses the plain or encrypted table creation script from AuthorizationHelper and runs
        /// it on the local database; the returned result is not checked.
        /// </summary>
        private void CreateSecurityAuthorizationTable(bool isEncrypt)
        {
            string scr = string.Empty;
            if (isEncrypt)
            {
                scr = ah.GetSecurityAuthorizationTableCreationScriptWithEncryption();
            }
            else
            {
                scr = ah.GetSecurityAuthorizationTableCreationScript();
            }

            SetupHelper sh = new SetupHelper();
            sh.GetResult(connectionString, scr);
        }
        /// <summary>
        /// Reads database id, company name, stored machine id and client id from the local database
        /// in one row rendered as a ClientData XML element, and copies whatever attributes are
        /// present into _authorizedData.
        /// </summary>
        public void GetClientInfo(bool isEncrypt)
        {
            string scr = string.Empty;
            if (isEncrypt)
            {
                // Encrypted mode joins ECRSecurityAuthorization on any row with a non-empty
                // MachineId. ClientId is the LModule of the highest-EntityId LConfig row with
                // LVersion above zero, or an empty string when there is none.
                scr = " Select " + Environment.NewLine +
                        " DB_ID() as DataBaseId," + Environment.NewLine +
                        " CompanyName as CompanyName," + Environment.NewLine +
                        " ISNULL(sa.MachineId,'') as MachineId," + Environment.NewLine +
                        "ISNULL((select top(1) LModule from dbo.LConfig l where l.LVersion > 0 order by EntityId desc),'') as ClientId" + Environment.NewLine +
                        " from dbo.CompanyDetails cd " + Environment.NewLine +
                        " LEFT JOIN dbo.ECRSecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine +
                        " For XML RAW('ClientData')";
            }
            else
            {
                // Plain mode uses SecurityAuthorization. When CompanyDetails has no rows it
                // returns only DataBaseId and ClientId, so CompanyName keeps its current value.
                scr = " if exists (select * from dbo.CompanyDetails)" + Environment.NewLine +
                        " begin" + Environment.NewLine +
                        " Select " + Environment.NewLine +
                        " DB_ID() as DataBaseId," + Environment.NewLine +
                        " CompanyName as CompanyName," + Environment.NewLine +
                        " ISNULL(sa.MachineId,'') as MachineId," + Environment.NewLine +
                        " ISNULL((select top(1) LModule from dbo.LConfig l where l.LVersion > 0 order by EntityId desc),'') as ClientId" + Environment.NewLine +
                        " from dbo.CompanyDetails cd " + Environment.NewLine +
                        " LEFT JOIN dbo.SecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine +
                        " For XML RAW('ClientData')" + Environment.NewLine +
                        " end" + Environment.NewLine +
                        " else" + Environment.NewLine +
                        " begin" + Environment.NewLine +
                        " select" + Environment.NewLine +
                        " DB_ID() as DataBaseId," + Environment.NewLine +
                        " ISNULL((select top(1) LModule from dbo.LConfig l where l.LVersion > 0 order by EntityId desc),'') as ClientId" + Environment.NewLine +
                        " For XML RAW('ClientData')" + Environment.NewLine +
                        " end";
            }

            SetupHelper sh = new SetupHelper();
            string response = sh.GetResult(connectionString, scr);

            // An empty reply leaves DBId, CompanyName and ClientId1 as they were.
            if (!string.IsNullOrEmpty(response))
            {
                XElement xele = XElement.Parse(response);
                if (xele != null)
                {
                    if (xele.Attribute("DataBaseId") != null)
                    {
                        _authorizedData.DBId = xele.Attribute("DataBaseId").Value;
                    }
                    if (xele.Attribute("CompanyName") != null)
                    {
                        _authorizedData.CompanyName = xele.Attribute("CompanyName").Value;
                    }

                    if (xele.Attribute("ClientId") != null)
                    {
                        string clientId = xele.Attribute("ClientId").Value;
                        long clienid = 0;
                        // Only a positive long replaces ClientId1. For example "125" sets 125,
                        // while "", "abc" or "0" leave the previous value.
                        if (long.TryParse(clientId, out clienid))
                        {
                            if (clienid > 0)
                            {
                                _authorizedData.ClientId1 = clienid;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends MachineId, DBId and ClientId1 to USP_LicenseReIssueHelper with GetClientDetails
        /// and copies DataBaseId, CompanyName, Remarks and ClientId from the reply. This is how a
        /// known client's name and remarks reach the bound fields.
        /// </summary>
        private async Task GetAuthorizationDataNew()
        {
            XElement xele = new XElement("Client",
                               new XAttribute("MachineId", _authorizedData.MachineId),
                               new XAttribute("DataBaseId", _authorizedData.DBId),
                               new XAttribute("ClientId", _authorizedData.ClientId1)
                               );
            string retVal = await new ServiceHelper().GetResultWithOutMsg(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.GetClientDetails.ToString());
            if (!(string.IsNullOrEmpty(retVal)))
            {
                try
                {
                    XElement xElementData = XElement.Parse(retVal);
                    if (xElementData != null)
                    {
                        // Each child element overwrites the same fields, so when several are
                        // returned the last one's values stay.
                        foreach (XElement xeleData in xElementData.Elements())
                        {
                            if (xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;                                                       
                            if (xeleData.Attribute("CompanyName") != null) _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                            if (xeleData.Attribute("Remarks") != null) _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                            if (xeleData.Attribute("ClientId") != null)
                            {
                                string data = xeleData.Attribute("ClientId").Value;
                                long mstid = 0;
                                // Same rule as in GetClientInfo: only a positive parsed id
                                // replaces ClientId1.
                                if (long.TryParse(data, out mstid))
                                {
                                    if (mstid > 0)
                                    {
                                        _authorizedData.ClientId1 = mstid;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
       
        /// <summary>
        /// Runs the authorize flow in the mode chosen at construction; the click handler does not
        /// wait for it.
        /// </summary>
        private void btnAuth_Click(object sender, RoutedEventArgs e)
        {
            Authoraization(isEncryption);
        }
        /// <summary>
        /// Refreshes the status from the service, then re-authorizes only when the status is not
        /// LicenseActivated and the local key check also reports no matching key. Otherwise it
        /// shows the already-activated message.
        /// </summary>
        private async void Authoraization(bool isEncrypt) 
        {
            // Passes false so an empty service reply is reported through EmptyResultMessage.
            await GetLicenseStatus(false);

            // When no known status code came back, the status stays empty and the click does
            // nothing further.
            if (!string.IsNullOrEmpty(_authorizedData.LicenseReIssueStatus))
            {
                if (_authorizedData.LicenseReIssueStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                {
                    // LicenseActivationValidation may also rewrite the local Status column when
                    // the stored key does not match, so this check has a side effect before
                    // re-authorization starts.
                    if (LicenseActivationValidation(isEncrypt))
                    {
                        await ReAuthoRizeProcessNew(isEncrypt);
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Already Activated.");
                        msg.ShowDialog();
                    }
                }
                else 
                {
                    CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Already Activated.");
                    msg.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Runs the reissue flow in the mode chosen at construction; the click handler does not
        /// wait for it.
        /// </summary>
        private void btnReIssue_Click(object sender, RoutedEventArgs e)
        {
            Reissue(isEncryption);
        }
        /// <summary>
        /// Reissue needs four things in order: no matching local key, a known service status, a
        /// status of LicenseToBeGenerate or LicensePending, and a client name or id plus remarks.
        /// The service's validation must then return "1" before the request is inserted.
        /// </summary>
        private async void Reissue(bool isEncrypt) 
        {
            // The local key is checked before any service call, so an activated install never
            // contacts the service here.
            if (LicenseActivationValidation(isEncrypt))
            {
                await GetLicenseStatus(false);

                if (!string.IsNullOrEmpty(_authorizedData.LicenseReIssueStatus))
                {
                    if (_authorizedData.LicenseReIssueStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                    {
                        // Only these two statuses allow a reissue. LicenseIssuePending,
                        // LicenseIssued and LicenseDeactivated all get the already-reissued
                        // message.
                        if (_authorizedData.LicenseReIssueStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate) || _authorizedData.LicenseReIssueStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending))
                        {
                            // Identity may come from a positive ClientId1 or a typed name, but
                            // remarks are always required. For example, ClientId1 0, name "X" and
                            // empty remarks fall to the messages below.
                            if ((_authorizedData.ClientId1 > 0 || !string.IsNullOrEmpty(_authorizedData.CompanyName)) && !string.IsNullOrEmpty(_authorizedData.Remarks))
                            {
                                // "1" allows the request and "0" means already reissued. Any other
                                // reply, including the empty string from an empty response, gets
                                // the database-exists message.
                                string isValid = await ReIssueValidation();
                                if (isValid == "1")//Authorized Client
                                {
                                    // The SMS and the success message follow only when the insert
                                    // reports success by returning an empty reply.
                                    if (await InsertClientDetailsNew())
                                    {
                                        ah.SendSMSProcess(MessagePreparation());
                                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License ReIssued Successfully.");
                                        msg.ShowDialog();
                                        // Reloads the client info and status so the screen
                                        // reflects the newly raised request.
                                        ClearProcess();
                                    }
                                }
                                else
                                {
                                    if (isValid == "0")
                                    {
                                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Already ReIssued.");
                                        msg.ShowDialog();
                                    }
                                    else
                                    {
                                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Database Already Exists.");
                                        msg.ShowDialog();
                                    }
                                }
                            }
                            else
                            {
                                // The name message appears whenever the name is empty, even if a
                                // positive ClientId1 met the identity rule, and it can be followed
                                // by the remarks message.
                                if (string.IsNullOrEmpty(_authorizedData.CompanyName))
                                {
                                    CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Please Enter Client Name.");
                                    msg.ShowDialog();
                                }
                                if (string.IsNullOrEmpty(_authorizedData.Remarks))
                                {
                                    CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Please Enter Remarks.");
                                    msg.ShowDialog();
                                }
                            }
                        }
                        else
                        {
                            CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Already ReIssued.");
                            msg.ShowDialog();
                        }
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Already Activated.");
                        msg.ShowDialog();
                    }
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Already Activated.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Sends the reissue request built by ClientXelementDataPreparationNew with
        /// InsertClientDetails. An empty service reply is treated as success and anything else as
        /// failure.
        /// </summary>
        public async Task<bool> InsertClientDetailsNew()
        {
            XElement xele = await ClientXelementDataPreparationNew();
            string retVal = await new ServiceHelper().GetResult(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.InsertClientDetails.ToString());
            if (string.IsNullOrEmpty(retVal))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Fills the request date, time and release number, then builds one ClientData element from
        /// _authorizedData. Module must already be set, because its Id is read.
        /// </summary>
        public async Task<XElement> ClientXelementDataPreparationNew()
        {
            // Date and time come from the server through AuthorizationHelper rather than the local
            // clock, and are stored back into _authorizedData as well as sent.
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
                                   new XAttribute("Status", Convert.ToInt32(LicenseRequestStatus.ReIssueRequest)),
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
                                   new XAttribute("Narration3", _authorizedData.Narration3)
                                   ));
            return xele;
        }
        /// <summary>
        /// Builds the SMS text; for a CompanyName of "X" it gives "Client Name : X License ReIssue
        /// Request Raised."
        /// </summary>
        public string MessagePreparation()
        {
            string strmsg = "Client Name : " + _authorizedData.CompanyName + " License ReIssue Request Raised.";
            return strmsg;
        }

        /// <summary>
        /// Replaces the main window's content with a new ReleasesUC; nothing on this screen is
        /// saved first.
        /// </summary>
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }

        /// <summary>
        /// Asks the service whether a reissue may be raised for the current MachineId, DBId and
        /// ClientId1, and returns its code as text, with an empty reply turned into string.Empty.
        /// </summary>
        private async Task<string> ReIssueValidation()
        {
            XElement xele = new XElement("Client",
                               new XAttribute("MachineId", _authorizedData.MachineId),
                               new XAttribute("DataBaseId", _authorizedData.DBId),
                               new XAttribute("ClientId", _authorizedData.ClientId1)
                            );
            string retVal = await new ServiceHelper().GetResult(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.ReIssueValidate.ToString());
            if (!string.IsNullOrEmpty(retVal))
            {
                return retVal;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Re-authorization needs the same identity and remarks rule as Reissue. Code "3" from
        /// VerifyClientDetailsNew leads to fetching the issued license, writing it locally and
        /// registering it on the server; other codes map to messages.
        /// </summary>
        private async Task ReAuthoRizeProcessNew(bool isEncrypt)
        {
            if ((_authorizedData.ClientId1 > 0 || !string.IsNullOrEmpty(_authorizedData.CompanyName)) && !string.IsNullOrEmpty(_authorizedData.Remarks))
            {
                string isValid = await VerifyClientDetailsNew();
                if (isValid == "3")//Authorized Client
                {
                    // When fetching the client data or writing it fails, no message is shown and
                    // the screen stays as it is.
                    if(await GetClientDetailsNew())
                    {
                        if (await InsertClientDetailsInClientSystemNew(isEncrypt))                           
                        {
                            CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Authorised Successfully.");
                            msg.ShowDialog();

                            // After success the screen is replaced by ReleasesUC, so the newly
                            // activated state is not shown here.
                            _mainwindow.mainGrid.Children.Clear();
                            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                        }
                    }
                }
                else
                {
                    // Codes 4, 6, 7, 2 and 0 get specific messages; any other reply, including
                    // empty, gets the generic contact message.
                    if (isValid == "4")
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Already License Registered for this Company('" + _authorizedData.CompanyName + "').");
                        msg.ShowDialog();
                    }
                    else if (isValid == "6")
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseDeactivated));
                        msg.ShowDialog();
                    }
                    else if (isValid == "7")
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending));
                        msg.ShowDialog();
                    }
                    else if (isValid == "2")
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "License Issue Pending Please Contact Landevel Solutions.");
                        msg.ShowDialog();
                    }
                    else if (isValid == "0")
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Invalid License Please Contact Landevel Solutions.");
                        msg.ShowDialog();
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, "Please Contact Landevel Solutions.");
                        msg.ShowDialog();
                    }
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(ControlFactory.MessageType.Message, " Please Enter Valid Fields.");
                msg.ShowDialog();
            }
        }
        /// <summary>
        /// Sends the three identity attributes with VerifyClientDetails and returns the service's
        /// code as text, with an empty reply turned into string.Empty. ReAuthoRizeProcessNew
        /// branches on this code.
        /// </summary>
        public async Task<string> VerifyClientDetailsNew()
        {
            XElement xele = new XElement("Client",
                               new XAttribute("MachineId", _authorizedData.MachineId),
                               new XAttribute("DataBaseId", _authorizedData.DBId),
                               new XAttribute("ClientId", _authorizedData.ClientId1)
                            );
            string retVal = await new ServiceHelper().GetResult(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.VerifyClientDetails.ToString());
            if (!string.IsNullOrEmpty(retVal))
            {
                return retVal;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Fetches the issued license record for this client and copies every present attribute
        /// into _authorizedData. It returns true once the reply parses as XML, whatever attributes
        /// it holds, and false on an empty reply.
        /// </summary>
        public async Task<bool> GetClientDetailsNew()
        {
            XElement xele = new XElement("Client",
                               new XAttribute("MachineId", _authorizedData.MachineId),
                               new XAttribute("DataBaseId", _authorizedData.DBId),
                               new XAttribute("ClientId",_authorizedData.ClientId1)
                               );
            string retVal = await new ServiceHelper().GetResult(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.GetClientData.ToString());
            if (!string.IsNullOrEmpty(retVal))
            {
                XElement xeleData = XElement.Parse(retVal);
                if (xeleData != null)
                {
                    // The Convert calls expect well-formed dates and numbers from the server, and
                    // a malformed value throws out of this method.
                    if (xeleData.Attribute("Date") != null) _authorizedData.Date = Convert.ToDateTime(xeleData.Attribute("Date").Value);
                    // The server's MachineId replaces the local one, so the insert, the server
                    // update and later key checks all use it.
                    if (xeleData.Attribute("MachineId") != null) _authorizedData.MachineId = xeleData.Attribute("MachineId").Value;
                    if (xeleData.Attribute("ClientId") != null)
                    {
                        string data = xeleData.Attribute("ClientId").Value;
                        long mstid = 0;
                        if (long.TryParse(data, out mstid))
                        {
                            if (mstid > 0)
                            {
                                _authorizedData.ClientId1 = mstid;
                            }
                        }
                    }
                    if (xeleData.Attribute("BranchId") != null) _authorizedData.BranchId = Convert.ToInt64(xeleData.Attribute("BranchId").Value);
                    if (xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;                   
                    // An unknown module id leaves Module as it was instead of clearing it.
                    if (xeleData.Attribute("Module") != null)
                    {
                        List<EnumData> modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();
                        if (modList != null && modList.Count > 0)
                        {
                            _authorizedData.Module = modList[0];
                        }
                    }
                    if (xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if (xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if (xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                    if (xeleData.Attribute("LicenseKey") != null) _authorizedData.AuthCode = xeleData.Attribute("LicenseKey").Value;
                    if (xeleData.Attribute("Category") != null) _authorizedData.Category = Convert.ToInt64(xeleData.Attribute("Category").Value);
                    if (xeleData.Attribute("SalType") != null) _authorizedData.SalType = Convert.ToInt64(xeleData.Attribute("SalType").Value);
                    if (xeleData.Attribute("Status") != null) _authorizedData.Status = Convert.ToInt32(xeleData.Attribute("Status").Value);
                    if (xeleData.Attribute("IssueType") != null) _authorizedData.IssueType = Convert.ToInt32(xeleData.Attribute("IssueType").Value);
                    if (xeleData.Attribute("IssuedDate") != null) _authorizedData.IssuedDate = Convert.ToDateTime(xeleData.Attribute("IssuedDate").Value);
                    if (xeleData.Attribute("ReleaseNo") != null) _authorizedData.ReleaseNo = xeleData.Attribute("ReleaseNo").Value;
                    if (xeleData.Attribute("AMCDate") != null) _authorizedData.AmcDate = Convert.ToDateTime(xeleData.Attribute("AMCDate").Value);
                    if (xeleData.Attribute("GraceDays") != null) _authorizedData.GraceDays = Convert.ToInt32(xeleData.Attribute("GraceDays").Value);
                    if (xeleData.Attribute("ExecutiveId") != null) _authorizedData.ExecutiveId = Convert.ToInt64(xeleData.Attribute("ExecutiveId").Value);
                    // MstId is copied as given, without the positive check that ClientId gets.
                    if (xeleData.Attribute("MstId") != null)
                    {
                        long clienid = Convert.ToInt64(xeleData.Attribute("MstId").Value);
                        _authorizedData.MstId = clienid;
                    }
                    if (xeleData.Attribute("CompanyName") != null) _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    if (xeleData.Attribute("ContactPerson") != null) _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    if (xeleData.Attribute("MobileNo") != null) _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    if (xeleData.Attribute("AltMobileNo") != null) _authorizedData.AltMobileNo = xeleData.Attribute("AltMobileNo").Value;
                    if (xeleData.Attribute("Email") != null) _authorizedData.Email = xeleData.Attribute("Email").Value;
                    if (xeleData.Attribute("Address") != null) _authorizedData.Address = xeleData.Attribute("Address").Value;
                    // ServerDate and ServerTime become the authorization date and time written
                    // locally and sent to the server as RegDate and RegTime.
                    if (xeleData.Attribute("ServerDate") != null) _authorizedData.AuthDateyyyyMMdd = xeleData.Attribute("ServerDate").Value;
                    if (xeleData.Attribute("ServerTime") != null) _authorizedData.AuthTime = xeleData.Attribute("ServerTime").Value;
                    if (xeleData.Attribute("SaleValue") != null) _authorizedData.SaleValue = Convert.ToDecimal(xeleData.Attribute("SaleValue").Value);
                    if (xeleData.Attribute("AMCAmount") != null) _authorizedData.AMC = Convert.ToDecimal(xeleData.Attribute("AMCAmount").Value);
                    if (xeleData.Attribute("PaymentDetails") != null) _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                    if (xeleData.Attribute("Remarks") != null) _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                    if (xeleData.Attribute("Narration1") != null) _authorizedData.Narration1 = xeleData.Attribute("Narration1").Value;
                    if (xeleData.Attribute("Narration2") != null) _authorizedData.Narration2 = xeleData.Attribute("Narration2").Value;
                    if (xeleData.Attribute("Narration3") != null) _authorizedData.Narration3 = xeleData.Attribute("Narration3").Value;

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Writes the fetched license into the local authorization table with a script from
        /// SetupHelper, using the encrypted builder from AuthorizationHelper in encrypted mode,
        /// then reports the registration to the server.
        /// </summary>
        public async Task<bool> InsertClientDetailsInClientSystemNew(bool isEncrypt)
        {
            string scr = string.Empty;
            if (isEncrypt)
            {
                XElement xele = ah.ClientXelementDataPreparationForClientWithEncryption(_authorizedData, alg);
                scr = new SetupHelper().ScriptToInsertClientDetailsInClientSystemWithEncryption(xele);
            }
            else
            {
                XElement xele = ClientXelementDataPreparationForClient();
                scr = new SetupHelper().ScriptToInsertClientDetailsInClientSystem(xele);
            }

            // An empty result from the local script counts as success; any text stops the flow and
            // returns false.
            string retVal = new SetupHelper().GetResult(connectionString, scr);
            if (string.IsNullOrEmpty(retVal))
            {
                // The server update runs only after the local write, and a failed update does not
                // undo the local row.
                return await updateClientDetailsInServer();
            }
            return false;
        }
        /// <summary>
        /// Builds the plain local insert payload from _authorizedData. IssuedDate uses the local
        /// clock, MstId carries ClientId1, Executive is empty, and Module must be set.
        /// </summary>
        public XElement ClientXelementDataPreparationForClient()
        {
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
                                    new XAttribute("MstId", _authorizedData.ClientId1)
                                   ));
            return xele;
        }
        public XElement ClientXelementDataPreparationForClientWithEncryption()
        {
            XElement xele = new XElement("Client",
                                new XElement("ClientData",
                                    new XAttribute("MachineId", alg.Encrypt(_authorizedData.MachineId)),
                                    new XAttribute("DataBaseId", _authorizedData.DBId),
                                    new XAttribute("DataBaseName", _authorizedData.DBName),
                                    new XAttribute("AuthorizedKey", alg.Encrypt(_authorizedData.AuthCode)),
                                    new XAttribute("AuthorizedDate", alg.Encrypt(_authorizedData.AuthDateyyyyMMdd)),
                                    new XAttribute("AuthorizedTime", alg.Encrypt(_authorizedData.AuthTime)),
                                    new XAttribute("ReleaseNo", alg.Encrypt(_authorizedData.ReleaseNo)),
                                    new XAttribute("Status", alg.Encrypt(Convert.ToString(_authorizedData.Status))),
                                    new XAttribute("CompanyName", _authorizedData.CompanyName),
                                    new XAttribute("ContactPerson", _authorizedData.ContactPerson),
                                    new XAttribute("MobileNo", _authorizedData.MobileNo),
                                    new XAttribute("Email", _authorizedData.Email),
                                    new XAttribute("Module", alg.Encrypt(Convert.ToString(_authorizedData.Module.Id))),
                                    new XAttribute("LANUsers", alg.Encrypt(Convert.ToString(_authorizedData.LanUsers))),
                                    new XAttribute("OnlineUsers", alg.Encrypt(Convert.ToString(_authorizedData.OnlineUsers))),
                                    new XAttribute("MobileUsers", alg.Encrypt(Convert.ToString(_authorizedData.MobileUsers))),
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
                                    new XAttribute("MstId", _authorizedData.ClientId1)
                                   ));
            return xele;
        }
        /// <summary>
        /// Reports the completed registration to USP_LicenseUpgradationHelper with UpdateType 7 and
        /// RegStatus 1, sending the full license record gathered by GetClientDetailsNew. An empty
        /// reply counts as success.
        /// </summary>
        public async Task<bool> updateClientDetailsInServer()
        {
            XElement xele = new XElement("Client",
                                new XElement("ClientData",
                                    new XAttribute("UpdateType", 7),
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
                                    new XAttribute("Narration3", _authorizedData.Narration3)
                                   ));
            string retVal = await new ServiceHelper().GetResult(SPName.USP_LicenseUpgradationHelper.ToString(), xele, TransType.UpdateClientDetails.ToString());
            if (string.IsNullOrEmpty(retVal))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Concatenates machine id, database id, module id and the three user counts with no
        /// separator. MachineId "ABC", DBId "7", module 2 and users 5, 0 and 1 give "ABC72501",
        /// which is then encrypted and compared with the stored key.
        /// </summary>
        public string GetCombinationSystemCode()
        {
            string systemCode = string.Empty;
            systemCode = _authorizedData.MachineId
                + _authorizedData.DBId
                + _authorizedData.Module.Id.ToString()
                + _authorizedData.LanUsers.ToString()
                + _authorizedData.OnlineUsers.ToString()
                + _authorizedData.MobileUsers.ToString();
            return systemCode;
        }

        /// <summary>
        /// Resets the typed fields and reloads the status for the current database.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearProcess();
        }
        /// <summary>
        /// Clears name, remarks and status, then repeats the load steps after table creation.
        /// DisablingFields can switch fields off here, but nothing in this method switches them
        /// back on.
        /// </summary>
        public async void ClearProcess() 
        {
            _authorizedData.CompanyName = string.Empty;
            _authorizedData.Remarks = string.Empty;
            _authorizedData.LicenseReIssueStatus = string.Empty;            
            GetClientInfo(isEncryption);
            await GetLicenseStatus(true);
            if (_authorizedData.LicenseReIssueStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate))
            {
                await GetAuthorizationDataNew();
            }
            if (!LicenseActivationValidation(isEncryption))
            {
                _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                DisablingFields();
            }
        }
        /// <summary>
        /// Asks the service for the license status code and turns it into a status description.
        /// Codes 0, 2, 3 and 4 also disable the name and remarks fields; any other or unknown code
        /// leaves the status unchanged.
        /// </summary>
        public async Task GetLicenseStatus(bool IsLoaded)
        {
            string retVal = string.Empty;
            XElement xele = new XElement("Client",
                                new XAttribute("MachineId", _authorizedData.MachineId),
                                new XAttribute("DataBaseId", _authorizedData.DBId),
                                new XAttribute("ClientId", _authorizedData.ClientId1)
                               );
            // The IsLoaded argument chooses between the two AuthorizationHelper calls; user
            // actions pass false and loading passes true.
            if (!IsLoaded)
            {
                retVal = await ah.GetResultWithMsg(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.GetLicenseStatus.ToString());
            }
            else
            {
                retVal = await ah.GetResultWithOutMsg(SPName.USP_LicenseReIssueHelper.ToString(), xele, TransType.GetLicenseStatus.ToString());
            }

            if (!string.IsNullOrEmpty(retVal))
            {
                // "0" is the invalid machine, database or client case and disables editing.
                if (retVal == "0")//Invalid MachineId or DatabaseId or ClientId
                {
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.InvalidLicense);
                    DisablingFields();
                }
                else if (retVal == "1")
                {
                    // "1" leaves the fields editable so a reissue can be entered.
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate);                    
                }
                else if (retVal == "2")
                {
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseIssuePending);
                    DisablingFields();
                }
                else if (retVal == "3")
                {
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseIssued);
                    DisablingFields();
                }
                else if (retVal == "4")
                {
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                    DisablingFields();
                }
                else if (retVal == "6")
                {
                    // "6" and "7" set their descriptions without disabling fields, so Reissue can
                    // still act on LicensePending.
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseDeactivated);                    
                }
                else if (retVal == "7")
                {
                    _authorizedData.LicenseReIssueStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending);
                }
            }
            else
            {
                // An empty reply shows the empty-result message only for user-triggered checks.
                if (!IsLoaded)
                {
                    ah.EmptyResultMessage();
                }
            }
        }
        /// <summary>
        /// Locks the client name and remarks inputs so they can no longer be changed.
        /// </summary>
        public void DisablingFields()
        {
            spClientName.IsEnabled = false;
            spRemarks.IsEnabled = false;
        }
        /// <summary>
        /// Returns false only when the locally stored key matches the key rebuilt for this machine
        /// and license; true means no active, matching authorization was found.
        /// </summary>
        public bool LicenseActivationValidation(bool isEncrypt)
        {
            if (isEncrypt)
            {
                return LicenseActivationValidationWithEncryption();
            }
            else
            {
                return LicenseActivationValidationWithOutEncryption();
            }
        }
        /// <summary>
        /// Reads the SecurityAuthorization row with Status=1, loads its database id, module and
        /// user counts into _authorizedData, and compares its key with the encrypted system code.
        /// </summary>
        public bool LicenseActivationValidationWithOutEncryption()
        {
            string scr = " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers from dbo.SecurityAuthorization where Status=1 " + Environment.NewLine +
                            " For XML RAW('ClientData')";
            SetupHelper sh = new SetupHelper();
            string response = sh.GetResult(connectionString, scr);

            if (!string.IsNullOrEmpty(response))
            {
                XElement xeleData = XElement.Parse(response);
                if (xeleData != null)
                {
                    // The stored counts and module are loaded before GetCombinationSystemCode
                    // runs, so the rebuilt key combines the current MachineId with the stored
                    // license values.
                    if (xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if (xeleData.Attribute("Module") != null)
                    {
                        List<EnumData> id = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(xeleData.Attribute("Module").Value))).ToList();
                        if (id != null && id.Count > 0)
                        {
                            _authorizedData.Module = id[0];
                        }
                    }
                    if (xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if (xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if (xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                    if (xeleData.Attribute("AuthorizedKey") != null)
                    {
                        string systemCode = GetCombinationSystemCode();
                        // Equal keys mean this database is activated for this machine, reported as
                        // false.
                        if (xeleData.Attribute("AuthorizedKey").Value == alg.Encrypt(systemCode, true))
                        {
                            return false;
                        }
                        else
                        {
                            // On a mismatch every SecurityAuthorization row has its Status set to
                            // 9, so the Status=1 query above finds nothing on later checks.
                            string scr1 = " update dbo.SecurityAuthorization set Status=9";
                            SetupHelper sh1 = new SetupHelper();
                            sh1.GetResult(connectionString, scr1);

                            return true;
                        }
                    }
                }
            }
            // No active row, or no key attribute, is reported as not activated.
            return true;
        }
        /// <summary>
        /// Encrypted variant: reads ECRSecurityAuthorization without a status filter, decrypts
        /// Status, and only a value of "1" leads to the key comparison.
        /// </summary>
        public bool LicenseActivationValidationWithEncryption()
        {
            string scr = " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers,Status from dbo.ECRSecurityAuthorization  " + Environment.NewLine +
                            " For XML RAW('ClientData')";

            SetupHelper sh = new SetupHelper();
            string response = sh.GetResult(connectionString, scr);
            if (!string.IsNullOrEmpty(response))
            {
                XElement xeleData = XElement.Parse(response);
                if (xeleData != null)
                {
                    if (xeleData.Attribute("Status") != null)
                    {
                        string Sta = alg.Decrypt(xeleData.Attribute("Status").Value);
                        if (Sta == "1")
                        {
                            if (xeleData.Attribute("DataBaseId") != null)
                            {
                                _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                            }
                            if (xeleData.Attribute("Module") != null)
                            {
                                _authorizedData.ModuleString = alg.Decrypt(xeleData.Attribute("Module").Value);
                                if (!string.IsNullOrEmpty(_authorizedData.ModuleString))
                                {
                                    // The parsed id is written into the current Module object
                                    // before the list lookup, so Module must not be null. If the
                                    // id is not in moduleList, that object keeps the new Id.
                                    _authorizedData.Module.Id = Convert.ToInt32(_authorizedData.ModuleString);
                                    List<EnumData> id = moduleList.Where(x => x.Id == _authorizedData.Module.Id).ToList();
                                    if (id != null && id.Count > 0)
                                    {
                                        _authorizedData.Module = id[0];
                                    }
                                }
                            }
                            if (xeleData.Attribute("LANUsers") != null)
                            {
                                _authorizedData.LANUsersString = alg.Decrypt(xeleData.Attribute("LANUsers").Value);
                                if (!string.IsNullOrEmpty(_authorizedData.LANUsersString))
                                {
                                    _authorizedData.LanUsers = Convert.ToInt32(_authorizedData.LANUsersString);
                                }
                            }
                            if (xeleData.Attribute("OnlineUsers") != null)
                            {
                                _authorizedData.OnlineUsersString = alg.Decrypt(xeleData.Attribute("OnlineUsers").Value);
                                if (!string.IsNullOrEmpty(_authorizedData.OnlineUsersString))
                                {
                                    _authorizedData.OnlineUsers = Convert.ToInt32(_authorizedData.OnlineUsersString);
                                }
                            }
                            if (xeleData.Attribute("MobileUsers") != null)
                            {
                                _authorizedData.MobileUsersString = alg.Decrypt(xeleData.Attribute("MobileUsers").Value);
                                if (!string.IsNullOrEmpty(_authorizedData.MobileUsersString))
                                {
                                    _authorizedData.MobileUsers = Convert.ToInt32(_authorizedData.MobileUsersString);
                                }
                            }
                            if (xeleData.Attribute("AuthorizedKey") != null)
                            {
                                // The stored key is decrypted first and then compared with the
                                // encrypted system code, as the plain variant compares its stored
                                // value.
                                string AK = alg.Decrypt(xeleData.Attribute("AuthorizedKey").Value);
                                if (!string.IsNullOrEmpty(AK))
                                {
                                    string systemCode = GetCombinationSystemCode();
                                    if (AK == alg.Encrypt(systemCode, true))
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // A mismatch stores an encrypted "9" as Status in every
                                        // row, so later checks take the not-"1" branch and return
                                        // true.
                                        string encStatus = alg.Encrypt("9");
                                        string scr1 = " update dbo.ECRSecurityAuthorization set Status='" + encStatus + "'";
                                        SetupHelper sh1 = new SetupHelper();
                                        sh1.GetResult(connectionString, scr1);

                                        return true;
                                    }
                                }
                            }
                            // A Status of "1" with no key, or a key that decrypts to empty, is
                            // reported as activated.
                            return false;
                        }
                        else
                        {
                            // Any decrypted Status other than "1" is reported as not activated.
                            return true;
                        }
                    }
                }
            }
            // An empty reply or a row without a Status attribute is reported as not activated.
            return true;
        }
    }
}
