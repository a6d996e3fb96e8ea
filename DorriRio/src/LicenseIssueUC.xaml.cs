/*
 * Runs the license request and activation screen for one machine and database pair. Construction
 * reads the machine code and creates the local authorization table. It then loads company data
 * from the local database, asks the license service for this pair's status and prefills the form
 * from the service, all into one AuthorizedData object bound to the form. The Generate, Authorise
 * and registration buttons each re-check that no matching local activation exists and refresh the
 * status, then send a request, pull the issued record into local storage, or register a recognised
 * machine. The isEncryption flag picks the plain or the encrypted local table for every read and
 * write.
 */
using ControlFactory;
using License;
using Microsoft.Win32;
using DorriRio.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for LicenseIssueUC.xaml
    /// </summary>
    public partial class LicenseIssueUC : UserControl
    {
        MainWindow _mainwindow;
        /// <summary>
        /// Used only to read this machine's system code into AuthorizedData.MachineId.
        /// </summary>
        License.LicenseGenerator lg;
        /// <summary>
        /// Shared TripleDES helper: Encrypt(text, true) builds and checks authorized keys, and
        /// plain Encrypt/Decrypt handle the columns of the encrypted local table.
        /// </summary>
        TripleDESCryptorHelper alg;
        ReleaseUpdationHelper ruh;
        AuthorizationHelper ah;
        string encryptedValue = string.Empty;
        string decryptedValue = string.Empty;
        /// <summary>
        /// Connection to the local client database; every SetupHelper call in this class runs its
        /// script against it.
        /// </summary>
        string connectionString = string.Empty;
        /// <summary>
        /// The single state object for the screen: every load method overwrites its fields, the
        /// validators and XML builders read them, and it becomes the DataContext of wpAuth, so the
        /// form shows whatever the last step left in it.
        /// </summary>
        AuthorizedData _authorizedData;
        /// <summary>
        /// Module entries from AuthorizationHelper; the same list is the combo box ItemsSource, so
        /// assigning one of its entries to Module selects that item in the combo.
        /// </summary>
        List<EnumData> moduleList;
        /// <summary>
        /// Picks the encrypted local table and scripts when true and the plain
        /// SecurityAuthorization table when false; set once at construction.
        /// </summary>
        bool isEncryption = false;

        /// <summary>
        /// InitializeComponent must run first because ConstructorProcess reaches named controls
        /// (comboModule, wpAuth, the sp* panels) straight away.
        /// </summary>
        public LicenseIssueUC(MainWindow mainwindow, string _connectionString,bool _isEncrypt)
        {
            InitializeComponent();
            ConstructorProcess(mainwindow, _connectionString, _isEncrypt);
        }

        /// <summary>
        /// Being async void, this runs synchronously up to its first await, then the constructor
        /// returns and the rest continues later on the UI thread. The order matters: MachineId and
        /// DBId must be filled before GetLicenseStatus, because the status request is keyed on
        /// both, and the local table must exist before any SELECT against it. The form has no
        /// DataContext until the end, so nothing is bound while the service calls are pending.
        /// </summary>
        private async void ConstructorProcess(MainWindow mainwindow, string _connectionString,bool _isEncrypt)
        {
            _mainwindow = mainwindow;
            lg = new License.LicenseGenerator();
            alg = new TripleDESCryptorHelper();
            ah = new AuthorizationHelper();
            _authorizedData = new AuthorizedData();
            ruh = new ReleaseUpdationHelper();
            // Every service request and every authorized-key check in this class uses this machine
            // code, so it must be set before anything else runs.
            _authorizedData.MachineId = lg.GetSystemCode();
            connectionString = _connectionString;
            moduleList = ah.GetModuleList();
            comboModule.ItemsSource = moduleList;
            isEncryption = _isEncrypt;
            // Creates the plain or encrypted authorization table, so the reads in GetClientInfo
            // and LicenseActivationValidation find it.
            CreateSecurityAuthorizationTable(isEncryption);
            // Fills DBId from DB_ID() together with company details; GetLicenseStatus sends DBId
            // as DataBaseId, so this call has to come first.
            GetClientInfo(isEncryption);         
            // true selects the silent service call, so opening the screen shows no message when
            // the status lookup returns nothing.
            await GetLicenseStatus(true);
            // The status picks the source of the prefill. Activated loads the activated record.
            // To-be-generated loads nothing, so the form keeps the local company data. Every other
            // status loads the pending client details. An empty status, left when the service
            // returned nothing, also takes the first branch because it equals neither text.
            if (_authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate) 
                && _authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
            {
                await GetAuthorizationDataNew(false);
            }
            else if (_authorizedData.LicenseStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
            {
                await GetAuthorizationDataNew(true);
            }
            // A false result means the local row's stored key matches the key recomputed for this
            // machine. In that case the local evidence overrides the service status, the status is
            // shown as activated and the inputs are locked.
            if (!LicenseActivationValidation(isEncryption))
            {
                _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                DisablingFields();
            }
            // When the helper accepts this data for its special system check, the special system
            // status replaces whichever status was set above.
            if (await ah.ValidateLandevelSystemsForCons(_authorizedData))
            {
                _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LandevelSystem);
            }
            wpAuth.DataContext = _authorizedData;
            // The handler is attached only after all the awaits, so only a Loaded event raised
            // after they finish moves focus to the company name box.
            this.Loaded += LicenseIssueUC_Loaded;
        }

        private void LicenseIssueUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtCompanyName.Focus();
        }

        private async void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            await Generate();
        }

        /// <summary>
        /// Guard chain for the request button. The local check must first return true, meaning no
        /// matching local key. The status is then refreshed with messages shown, and an empty
        /// status ends here silently because GetLicenseStatus already reported it. Only
        /// to-be-generated or pending go on to send a request. Activated reports already activated,
        /// and issued, issue pending, invalid or deactivated report already generated.
        /// </summary>
        private async System.Threading.Tasks.Task Generate()
        {
            if (LicenseActivationValidation(isEncryption))
            {
                await GetLicenseStatus(false);
                if (!string.IsNullOrEmpty(_authorizedData.LicenseStatus))
                {
                    if (_authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                    {
                        if (_authorizedData.LicenseStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate)
                                || _authorizedData.LicenseStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending))
                        {
                            await GenerateButtonClickProcess();
                        }
                        else
                        {
                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Generated.");
                            msg.ShowDialog();
                        }
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Activated.");
                        msg.ShowDialog();
                    }
                }
            }
            else
            {
                // Reached when the local key matches this machine, so the request is refused
                // before the service is contacted.
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Activated.");
                msg.ShowDialog();
            }
            
        }

        private async void btnAuth_Click(object sender, RoutedEventArgs e)
        {
            await Authoraization();
        }

        /// <summary>
        /// Same guards as Generate, but every status except activated goes on. The service's verify
        /// code inside AuthorizedButtonCLickProcess then decides what happens, so statuses such as
        /// pending or deactivated are reported from that code rather than here.
        /// </summary>
        private async System.Threading.Tasks.Task Authoraization()
        {
            if (LicenseActivationValidation(isEncryption))
            {
                await GetLicenseStatus(false);
                if (!string.IsNullOrEmpty(_authorizedData.LicenseStatus))
                {
                    if (_authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                    {
                        await AuthorizedButtonCLickProcess(isEncryption);
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Activated.");
                        msg.ShowDialog();
                    }
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Activated.");
                msg.ShowDialog();
            }
        }

        private async void btnLandevelReg_Click(object sender, RoutedEventArgs e)
        {
            await landevelRegistration();
        }

        /// <summary>
        /// Unlike Generate and Authoraization, this refreshes the status silently (true). An empty
        /// status therefore gets the invalid-system message here instead of the service's
        /// empty-result message.
        /// </summary>
        private async System.Threading.Tasks.Task landevelRegistration()
        {
            if (LicenseActivationValidation(isEncryption))
            {
                await GetLicenseStatus(true);
                if (!string.IsNullOrEmpty(_authorizedData.LicenseStatus))
                {
                    if (_authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                    {
                        await LandevelRegButtonCLickProcess();
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Activated.");
                        msg.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Invalid system, Please Contact Landevel Solutions");
                    msg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Already Activated.");
                msg.ShowDialog();
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearProcess();
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            // Swaps this control out of the main grid for the releases screen; nothing here keeps
            // a reference to this instance afterwards.
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }

        /// <summary>
        /// Sends a new license request. All required form fields must pass the validator, and the
        /// service insert counts as done only when it returns an empty string. Then a text message
        /// with the company name goes out through the helper, success is shown and ClearProcess
        /// reloads the form. Because ClearProcess is async void, its reload carries on after this
        /// method has returned.
        /// </summary>
        private async System.Threading.Tasks.Task GenerateButtonClickProcess()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                if (await InsertClientDetailsNew())
                {
                    ah.SendSMSProcess(MessagePreparation());
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Code Generated Successfully.");
                    msg.ShowDialog();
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
        /// Activates an issued license. The service verify code must be "3", which GetLicenseStatus
        /// also maps to issued. Then GetClientDetailsNew overwrites AuthorizedData with the issued
        /// record, and InsertClientDetailsInClientSystemNew stores it locally and reports the
        /// registration back to the service. Only when all three succeed does the screen switch to
        /// releases. A failure in the last two steps shows no message from this method.
        /// </summary>
        private async System.Threading.Tasks.Task AuthorizedButtonCLickProcess(bool isEncrypt)
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                // The raw code string from the service, or empty when it returned nothing; an
                // empty string falls through to the generic contact message at the end of the
                // chain.
                string isValid = await VerifyClientDetailsNew();
                if (isValid == "3")
                {
                    if (await GetClientDetailsNew())
                    {
                        if (await InsertClientDetailsInClientSystemNew(isEncrypt))
                        {
                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Authorised Successfully.");
                            msg.ShowDialog();
                            _mainwindow.mainGrid.Children.Clear();
                            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                        }
                    }
                }
                else
                {
                    // Codes map to messages: "4" already registered for the company, "6" the
                    // deactivated text, "7" the pending text, "2" issue pending, "0" invalid, and
                    // any other value, including empty, the generic message.
                    if(isValid == "4")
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
        /// Registration path for machines accepted by ValidateLandevelSystems. The key is built
        /// locally, without fetching an issued record, by encrypting the combination code of the
        /// current form values, and then stored in the local table. ValidateLandevelSystems also
        /// sets AmcDate, which the local insert writes out, so it must run before the insert.
        /// </summary>
        private async System.Threading.Tasks.Task LandevelRegButtonCLickProcess()
        {
            if (ValidationForAuthorizedCodeGeneration())
            {
                if (await ValidateLandevelSystems())
                {
                    // The key covers machine id, database id, module and the three user counts as
                    // they stand in the form at this moment, so LicenseActivationValidation later
                    // matches only while those stored values are unchanged.
                    string authCombinationCode = GetCombinationSystemCode(_authorizedData.MachineId);
                    _authorizedData.AuthCode = alg.Encrypt(authCombinationCode, true);
                    InsertClientDetailsInClientSystem(isEncryption);
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "License Authorised Successfully.");
                    msg.ShowDialog();
                    _mainwindow.mainGrid.Children.Clear();
                    _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Invalid system, Please Contact Landevel Solutions");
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
        /// Shared return rule for both variants: true means no matching activation is stored here
        /// and the caller may go on; false means this machine already holds a key that matches its
        /// recomputed combination.
        /// </summary>
        public bool LicenseActivationValidation(bool isEncrypt)
        {
            if(isEncrypt)
            {
                return LicenseActivationValidationWithEncryption();
            }
            else
            {
                return LicenseActivationValidationWithOutEncryption();
            }
        }

        /// <summary>
        /// Reads the active rows (Status=1) of the plain table as XML. It copies the stored module
        /// and user counts into AuthorizedData first, because GetCombinationSystemCode reads them
        /// from there. Then it compares the stored key with a freshly encrypted combination for the
        /// current machine. No row or no key gives true. A side effect is that the form now shows
        /// the stored counts and module.
        /// </summary>
        public bool LicenseActivationValidationWithOutEncryption()
        {
            string insertScript = " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers from dbo.SecurityAuthorization where Status=1 " + Environment.NewLine
                                 + " For XML RAW('ClientData')";
            string result = new SetupHelper().GetResult(connectionString, insertScript);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    // Stored before the key is recomputed, since the combination code includes
                    // DBId.
                    if(xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if (xeleData.Attribute("Module") != null)
                    {
                        // Convert.ToInt32 throws on a non-numeric Module value; a number that
                        // matches no entry leaves Module as it was.
                        List<EnumData> modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(
                            xeleData.Attribute("Module").Value))).ToList();
                        if (modList != null && modList.Count > 0)
                        {
                            _authorizedData.Module = modList[0];
                        }
                    }
                    if (xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if (xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if (xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                    if (xeleData.Attribute("AuthorizedKey") != null)
                    {
                        string combinationCode = GetCombinationSystemCode(_authorizedData.MachineId); 
                        // Example: machine "M1", database 7, module 2 and counts 5, 0 and 1 give
                        // "M172501", which is encrypted and compared with the stored text as an
                        // exact string.
                        if (xeleData.Attribute("AuthorizedKey").Value == alg.Encrypt(combinationCode, true))
                        {
                            return false;
                        }
                        else
                        {
                            // On a mismatch every row of the table, not only the one read, is set
                            // to status 9, and the result says no valid activation exists.
                            string updateScript = " update dbo.SecurityAuthorization set Status=9";
                            new SetupHelper().GetResult(connectionString, updateScript);
                            return true;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Encrypted-table variant. Every column, Status included, is stored encrypted, so the
        /// query has no Status filter and the decrypted value is checked here instead: only "1"
        /// goes on, and any other value returns true. Each numeric column is decrypted into its
        /// *String property and converted only when the text is non-empty, so an empty decryption
        /// leaves the earlier numeric value in place.
        /// </summary>
        public bool LicenseActivationValidationWithEncryption()
        {
            string insertScript = " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers,Status from dbo.ECRSecurityAuthorization  " + Environment.NewLine
                                 + " For XML RAW('ClientData')";
            string result = new SetupHelper().GetResult(connectionString, insertScript);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    if(xeleData.Attribute("Status") != null)
                    {
                        string status = alg.Decrypt(xeleData.Attribute("Status").Value);
                        if (status == "1")
                        {
                            if (xeleData.Attribute("DataBaseId") != null)
                            {
                                _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                            }
                            if (xeleData.Attribute("Module") != null)
                            {
                                _authorizedData.ModuleString = alg.Decrypt(xeleData.Attribute("Module").Value);
                                if(!string.IsNullOrEmpty(_authorizedData.ModuleString))
                                {
                                    // The id is written onto the current Module object first, then
                                    // the list entry with that id replaces it so the combo shows a
                                    // real item.
                                    _authorizedData.Module.Id = Convert.ToInt32(_authorizedData.ModuleString);
                                    List<EnumData> modList = moduleList.Where(x => x.Id == _authorizedData.Module.Id).ToList();
                                    if (modList != null && modList.Count > 0)
                                    {
                                        _authorizedData.Module = modList[0];
                                    }
                                }                                
                            }
                            if (xeleData.Attribute("LANUsers") != null)
                            {
                                _authorizedData.LANUsersString = alg.Decrypt(xeleData.Attribute("LANUsers").Value);
                                if(!string.IsNullOrEmpty(_authorizedData.LANUsersString))
                                {
                                    _authorizedData.LanUsers = Convert.ToInt32(_authorizedData.LANUsersString);
                                }                               
                            }
                            if (xeleData.Attribute("OnlineUsers") != null)
                            {
                                _authorizedData.OnlineUsersString = alg.Decrypt(xeleData.Attribute("OnlineUsers").Value);
                                if(!string.IsNullOrEmpty(_authorizedData.OnlineUsersString))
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
                                // The stored key is itself wrapped in a second plain encryption,
                                // so it is decrypted once and then compared with
                                // Encrypt(combination, true), the same form the plain table stores
                                // directly.
                                string authKey = alg.Decrypt(xeleData.Attribute("AuthorizedKey").Value);
                                if (!string.IsNullOrEmpty(authKey))
                                {
                                    string machineDetails = GetCombinationSystemCode(_authorizedData.MachineId);
                                    if (authKey == alg.Encrypt(machineDetails, true))
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // The new status is written as the encrypted text of "9",
                                        // matching the column format, and the update touches every
                                        // row.
                                        string encryStatus = alg.Encrypt("9");
                                        string updateScript = " update dbo.ECRSecurityAuthorization set Status='" + encryStatus + "'";
                                        new SetupHelper().GetResult(connectionString, updateScript);
                                        return true;
                                    }
                                }
                            }
                            // With status "1" but no key attribute, or a key that decrypts to
                            // empty, the result is false, the same as a matching key.
                            return false;
                        }
                        return true;      
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Plain-table variant that also reads the stored MachineId and builds the combination from
        /// it, not from this machine's code. A stored key that matches its own stored data returns
        /// false only when the row's status is 1 and its machine id equals the current machine. A
        /// row from another machine returns true. A mismatching key sets every row to status 9 and
        /// returns true.
        /// </summary>
        public bool LicenseActivationValidation()
        {
            string machineId = string.Empty;
            string insertScript = " Select MachineId,Status,DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers from dbo.SecurityAuthorization where Status=1 " + Environment.NewLine
                                 + " For XML RAW('ClientData')";
            string result = new SetupHelper().GetResult(connectionString, insertScript);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    if(xeleData.Attribute("MachineId") != null) machineId = xeleData.Attribute("MachineId").Value;
                    if(xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if(xeleData.Attribute("Status") != null) _authorizedData.Status = Convert.ToInt32(xeleData.Attribute("Status").Value);
                    if (xeleData.Attribute("Module") != null)
                    {
                        List<EnumData> modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(
                            xeleData.Attribute("Module").Value))).ToList();
                        if (modList != null && modList.Count > 0)
                        {
                            _authorizedData.Module = modList[0];
                        }
                    }
                    if (xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if (xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if (xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                    if (xeleData.Attribute("AuthorizedKey") != null)
                    {
                        string combinationCode = GetCombinationSystemCode(machineId); 
                        if (xeleData.Attribute("AuthorizedKey").Value == alg.Encrypt(combinationCode, true))
                        {
                            if(_authorizedData.Status == 1)
                            {
                                if(machineId == _authorizedData.MachineId)
                                {
                                    return false;
                                }
                                else
                                {                                    
                                    return true;
                                }
                            }
                            else if(_authorizedData.Status == 9)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            string updateScript = " update dbo.SecurityAuthorization set Status=9";
                            new SetupHelper().GetResult(connectionString, updateScript);
                            return true;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets AmcDate to the service's server date plus one year, through AddYears. If the reply
        /// has no ServerDate attribute, AmcDate is left unchanged. A ServerDate that
        /// Convert.ToDateTime cannot read throws.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateAMCDateInClientDetails()
        {
            XElement xele = new XElement("Data");
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetServerDate.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xelementData = XElement.Parse(result);
                DateTime dt = DateTime.Now;
                if (xelementData.Attribute("ServerDate") != null)
                {
                    DateTime actFrom = Convert.ToDateTime(xelementData.Attribute("ServerDate").Value);
                    _authorizedData.AmcDate = actFrom.AddYears(1);
                }                   
            }
        }

        /// <summary>
        /// Returns the service's verification code as text, or empty when nothing came back;
        /// callers compare it against literal codes.
        /// </summary>
        public async System.Threading.Tasks.Task<string> VerifyClientDetailsNew()
        {
            XElement xele = new XElement("Client",
                                new XAttribute("MachineId", _authorizedData.MachineId),
                                new XAttribute("DataBaseId", _authorizedData.DBId)
                                );
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.VerifyClientDetails.ToString());
            if(!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Copies the issued client record from the service into AuthorizedData, attribute by
        /// attribute, and overwrites whatever the form held. ClientId is taken only when it parses
        /// as a positive long, so a zero or non-numeric value keeps the previous ClientId1.
        /// ServerDate and ServerTime go into AuthDateyyyyMMdd and AuthTime, which
        /// updateClientDetailsInServer later sends back as RegDate and RegTime. Any non-empty reply
        /// that parses returns true, even when attributes are missing.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetClientDetailsNew()
        {
            XElement xele = new XElement("Client",
                                new XAttribute("MachineId", _authorizedData.MachineId),
                                new XAttribute("DataBaseId", _authorizedData.DBId)
                                );
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetClientData.ToString());
            if(!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    if(xeleData.Attribute("Date") != null) _authorizedData.Date = Convert.ToDateTime(xeleData.Attribute("Date").Value);
                    if(xeleData.Attribute("MachineId") != null) _authorizedData.MachineId = xeleData.Attribute("MachineId").Value;
                    if (xeleData.Attribute("ClientId") != null)
                    {
                        string data = xeleData.Attribute("ClientId").Value;
                        long mstid = 0;
                        if (Int64.TryParse(data, out mstid))
                        {
                            if (mstid > 0)
                            {
                                _authorizedData.ClientId1 = mstid;
                            }
                        }
                    }
                    if(xeleData.Attribute("BranchId") != null) _authorizedData.BranchId = Convert.ToInt64(xeleData.Attribute("BranchId").Value);
                    if(xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if (xeleData.Attribute("Module") != null)
                    {
                        List<EnumData> modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(
                            xeleData.Attribute("Module").Value))).ToList();
                        if (modList != null && modList.Count > 0)
                        {
                            _authorizedData.Module = modList[0];
                        }
                    }
                    if(xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if(xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if(xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                    // The service's LicenseKey becomes the AuthCode written into the local table
                    // by InsertClientDetailsInClientSystemNew.
                    if(xeleData.Attribute("LicenseKey") != null) _authorizedData.AuthCode = xeleData.Attribute("LicenseKey").Value;
                    if(xeleData.Attribute("Category") != null) _authorizedData.Category = Convert.ToInt64(xeleData.Attribute("Category").Value);
                    if(xeleData.Attribute("SalType") != null) _authorizedData.SalType = Convert.ToInt64(xeleData.Attribute("SalType").Value);
                    if(xeleData.Attribute("Status") != null) _authorizedData.Status = Convert.ToInt32(xeleData.Attribute("Status").Value);
                    if(xeleData.Attribute("IssueType") != null) _authorizedData.IssueType = Convert.ToInt32(xeleData.Attribute("IssueType").Value);
                    if(xeleData.Attribute("IssuedDate") != null) _authorizedData.IssuedDate = Convert.ToDateTime(xeleData.Attribute("IssuedDate").Value);
                    if(xeleData.Attribute("ReleaseNo") != null) _authorizedData.ReleaseNo = xeleData.Attribute("ReleaseNo").Value;
                    if(xeleData.Attribute("AMCDate") != null) _authorizedData.AmcDate = Convert.ToDateTime(xeleData.Attribute("AMCDate").Value);
                    if(xeleData.Attribute("GraceDays") != null) _authorizedData.GraceDays = Convert.ToInt32(xeleData.Attribute("GraceDays").Value);
                    if(xeleData.Attribute("ExecutiveId") != null) _authorizedData.ExecutiveId = Convert.ToInt64(xeleData.Attribute("ExecutiveId").Value);
                    if (xeleData.Attribute("MstId") != null)
                    {
                        long clienid = Convert.ToInt64(xeleData.Attribute("MstId").Value);
                        _authorizedData.MstId = clienid;
                    }
                    if(xeleData.Attribute("CompanyName") != null) _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    if(xeleData.Attribute("ContactPerson") != null) _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    if(xeleData.Attribute("MobileNo") != null) _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    if(xeleData.Attribute("AltMobileNo") != null) _authorizedData.AltMobileNo = xeleData.Attribute("AltMobileNo").Value;
                    if(xeleData.Attribute("Email") != null) _authorizedData.Email = xeleData.Attribute("Email").Value;
                    if(xeleData.Attribute("Address") != null) _authorizedData.Address = xeleData.Attribute("Address").Value;
                    if(xeleData.Attribute("ServerDate") != null) _authorizedData.AuthDateyyyyMMdd = xeleData.Attribute("ServerDate").Value;
                    if(xeleData.Attribute("ServerTime") != null) _authorizedData.AuthTime = xeleData.Attribute("ServerTime").Value;
                    if(xeleData.Attribute("SaleValue") != null) _authorizedData.SaleValue = Convert.ToDecimal(xeleData.Attribute("SaleValue").Value);
                    if(xeleData.Attribute("AMCAmount") != null) _authorizedData.AMC = Convert.ToDecimal(xeleData.Attribute("AMCAmount").Value);
                    if(xeleData.Attribute("PaymentDetails") != null) _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                    if(xeleData.Attribute("Remarks") != null) _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                    if(xeleData.Attribute("Narration1") != null) _authorizedData.Narration1 = xeleData.Attribute("Narration1").Value;
                    if(xeleData.Attribute("Narration2") != null) _authorizedData.Narration2 = xeleData.Attribute("Narration2").Value;
                    if(xeleData.Attribute("Narration3") != null) _authorizedData.Narration3 = xeleData.Attribute("Narration3").Value;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: company "ABC" gives "Client Name : ABC License Issue Request Raised."
        /// </summary>
        public string MessagePreparation()
        {
            string smsMessage = "Client Name : " + _authorizedData.CompanyName +" License Issue Request Raised.";
            return smsMessage;
        }

        /// <summary>
        /// Builds the request row with server date and time and sends it. An empty reply counts as
        /// success, and any returned text counts as failure.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> InsertClientDetailsNew()
        {
            XElement xele = await ClientXelementDataPreparationNew();
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.InsertClientDetails.ToString());
            if(string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the current AuthorizedData into the local table. In encrypted mode the helper
        /// builds an encrypted element and the matching script. In plain mode
        /// ClientXelementDataPreparation also stamps local date, time, authorized status and
        /// release number into AuthorizedData. An empty script result counts as success.
        /// </summary>
        public bool InsertClientDetailsInClientSystem(bool isEncrypt)
        {
            string insertScript = string.Empty;
            if(isEncrypt)
            {
                XElement xele = ah.ClientXelementDataPreparationWithEncryption(_authorizedData, alg);
                insertScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystemWithEncryption(xele);
            }
            else
            {
                XElement xele = ClientXelementDataPreparation();
                insertScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystem(xele);
            }                       
            string result = new SetupHelper().GetResult(connectionString, insertScript);
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Local write for the activation path. The *ForClient builders use the values fetched by
        /// GetClientDetailsNew without restamping them, and MstId carries ClientId1. The service is
        /// told about the registration only when the local write returns empty, and the result is
        /// the service update's result.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> InsertClientDetailsInClientSystemNew(bool isEncrypt)
        {
            string insertScript = string.Empty;
            if (isEncrypt)
            {
                XElement xele = ah.ClientXelementDataPreparationForClientWithEncryption(_authorizedData, alg);
                insertScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystemWithEncryption(xele);
            }
            else
            {
                XElement xele = ClientXelementDataPreparationForClient();
                insertScript = new SetupHelper().ScriptToInsertClientDetailsInClientSystem(xele);
            }          
            string result = new SetupHelper().GetResult(connectionString, insertScript);
            if (string.IsNullOrEmpty(result))
            {
                return await updateClientDetailsInServer();
            }
            return false;
        }

        /// <summary>
        /// Reports the activation to the service with UpdateType 5 and RegStatus 1, echoing the
        /// whole fetched record. Dates are sent as yyyy-MM-dd and registration date and time as
        /// stored text. Module must be non-null because its Id is read. An empty service reply
        /// counts as success.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> updateClientDetailsInServer()
        {
            XElement xele = new XElement("Client",
                              new XElement("ClientData",
                              new XAttribute("UpdateType", 5),
                              new XAttribute("Date", _authorizedData.Date.ToString("yyyy-MM-dd")),
                              new XAttribute("BranchId", _authorizedData.BranchId),
                              new XAttribute("ClientId",_authorizedData.ClientId1),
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
            string result = await new ServiceHelper().GetResult(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.UpdateClientDetails.ToString());
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties the plain SecurityAuthorization table; the encrypted table is not touched. An
        /// empty script result counts as success.
        /// </summary>
        public bool DeleteClientDetailsInClient()
        {
            string deleteScript = " Delete from dbo.SecurityAuthorization";
            string result = new SetupHelper().GetResult(connectionString, deleteScript);
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            return false;
        }

        public void GetClientInfo(bool isEncrypt)
        {
            if(isEncrypt)
            {
                GetClientInfoWithEncryption();
            }
            else
            {
                GetClientInfoWithOutEncryption();
            }
        }

        /// <summary>
        /// The script selects company details left-joined to any authorization row with a non-empty
        /// MachineId. ISNULL turns a missing row into 0 module and zero counts. When CompanyDetails
        /// is empty, the else branch still returns DB_ID, so DBId gets filled even without company
        /// data. Every attribute is guarded, so missing columns leave fields unchanged.
        /// </summary>
        public void GetClientInfoWithOutEncryption()
        {
            string getScript = "if exists (select * from dbo.CompanyDetails)" + Environment.NewLine
                                + "begin" + Environment.NewLine
                                + "Select " + Environment.NewLine
                                + "DB_ID() as DataBaseId," + Environment.NewLine
                                + "CompanyName,ContactPerson,MobileNo,Email,ISNULL(sa.Module,0) as Module," + Environment.NewLine
                                + "ISNULL(sa.LANUsers,0) as LANUsers,ISNULL(sa.OnlineUsers,0) as OnlineUsers,ISNULL(sa.MobileUsers,0) as MobileUsers" + Environment.NewLine
                                + "from dbo.CompanyDetails cd " + Environment.NewLine
                                + "LEFT JOIN dbo.SecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine
                                + "For XML RAW('ClientData')" + Environment.NewLine
                                + "end" + Environment.NewLine
                                + "else" + Environment.NewLine
                                + "begin" + Environment.NewLine
                                + "select" + Environment.NewLine
                                + "DB_ID() as DataBaseId" + Environment.NewLine
                                + "For XML RAW('ClientData')" + Environment.NewLine
                                + "end";
            string result = new SetupHelper().GetResult(connectionString, getScript);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {
                    if(xeleData.Attribute("DataBaseId") != null) _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    if(xeleData.Attribute("CompanyName") != null) _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    if(xeleData.Attribute("ContactPerson") != null) _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    if(xeleData.Attribute("Email") != null) _authorizedData.Email = xeleData.Attribute("Email").Value;
                    if(xeleData.Attribute("MobileNo") != null) _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    if (xeleData.Attribute("Module") != null)
                    {
                        // Module 0 from the ISNULL default is looked up like any other id, and
                        // Module is replaced only if the list holds an entry with that id.
                        List<EnumData> modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(
                            xeleData.Attribute("Module").Value))).ToList();
                        if (modList != null && modList.Count > 0)
                        {
                            _authorizedData.Module = modList[0];
                        }
                    }
                    if(xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                    if(xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                    if(xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                }
            }
        }

        /// <summary>
        /// Encrypted-table variant of the company read. Company columns are plain, while module and
        /// counts come back encrypted and are decrypted into the *String properties. ISNULL
        /// substitutes an empty string for missing values, and the numeric fields are converted
        /// only when the decrypted text is non-empty. There is no branch for an empty
        /// CompanyDetails table.
        /// </summary>
        public void GetClientInfoWithEncryption()
        {
            string getScript = " Select " + Environment.NewLine
                                + " DB_ID() as DataBaseId," + Environment.NewLine
                                + " CompanyName,ContactPerson,MobileNo,Email,ISNULL(sa.Module,'') as Module," + Environment.NewLine
                                + " ISNULL(sa.LANUsers,'') as LANUsers,ISNULL(sa.OnlineUsers,'') as OnlineUsers,ISNULL(sa.MobileUsers,'') as MobileUsers" + Environment.NewLine
                                + " from dbo.CompanyDetails cd " + Environment.NewLine
                                + " LEFT JOIN dbo.ECRSecurityAuthorization sa On sa.MachineId != ''" + Environment.NewLine
                                + " For XML RAW('ClientData')";
            string result = new SetupHelper().GetResult(connectionString, getScript);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleData = XElement.Parse(result);
                if (xeleData != null)
                {                    
                    _authorizedData.DBId = xeleData.Attribute("DataBaseId").Value;
                    _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                    _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                    _authorizedData.Email = xeleData.Attribute("Email").Value;
                    _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                    _authorizedData.ModuleString = alg.Decrypt(xeleData.Attribute("Module").Value);
                    if(!string.IsNullOrEmpty(_authorizedData.ModuleString))
                    {
                        _authorizedData.Module.Id = Convert.ToInt32(_authorizedData.ModuleString);
                        List<EnumData> modList = moduleList.Where(x => x.Id == _authorizedData.Module.Id).ToList();
                        if (modList != null && modList.Count > 0)
                        {
                            _authorizedData.Module = modList[0];
                        }
                    }                    
                    _authorizedData.LANUsersString = alg.Decrypt(xeleData.Attribute("LANUsers").Value);
                    if(!string.IsNullOrEmpty(_authorizedData.LANUsersString))
                    {
                        _authorizedData.LanUsers = Convert.ToInt32(_authorizedData.LANUsersString);
                    }                    
                    _authorizedData.OnlineUsersString = alg.Decrypt(xeleData.Attribute("OnlineUsers").Value);
                    if(!string.IsNullOrEmpty(_authorizedData.OnlineUsersString))
                    {
                        _authorizedData.OnlineUsers = Convert.ToInt32(_authorizedData.OnlineUsersString);
                    }                    
                    if(xeleData.Attribute("MobileUsers") != null)
                    {
                        _authorizedData.MobileUsersString = alg.Decrypt(xeleData.Attribute("MobileUsers").Value);
                        if (!string.IsNullOrEmpty(_authorizedData.MobileUsersString))
                        {
                            _authorizedData.MobileUsers = Convert.ToInt32(_authorizedData.MobileUsersString);
                        }
                    }                   
                }
            }
        }

        /// <summary>
        /// Accepts a machine in two ways. If MachineId equals either of two literal codes, AmcDate
        /// becomes local time plus one year and the result is true without any service call.
        /// Otherwise the service ValidSystem check must reply exactly "1", after which AmcDate is
        /// taken from server date plus a year. Any other reply, or none, gives false with AmcDate
        /// unchanged.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ValidateLandevelSystems()
        {
            if(_authorizedData.MachineId.Equals("0000BEFBD20E") || _authorizedData.MachineId.Equals("0000BEFB598E"))
            {
                DateTime dt = DateTime.Now;
                _authorizedData.AmcDate = dt.AddYears(1);
                return true;
            }
            XElement xele = new XElement("SystemData",
                           new XAttribute("MachineId", _authorizedData.MachineId));
            string result = await new ServiceHelper().GetResultWithMsg(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.ValidSystem.ToString());
            if (!string.IsNullOrEmpty(result) && result == "1")
            {
                await UpdateAMCDateInClientDetails();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the machine id with DBId, module id and LAN, online and mobile counts as text with
        /// no separators. The machine id is a parameter so the stored machine id can be used as
        /// well as this machine's code. Module must be non-null.
        /// </summary>
        public string GetCombinationSystemCode(string machineId)
        {
            string system = string.Empty;
            system = machineId + _authorizedData.DBId + _authorizedData.Module.Id.ToString() +
                    _authorizedData.LanUsers.ToString() + _authorizedData.OnlineUsers.ToString() + _authorizedData.MobileUsers.ToString();
            return system;
        }

        public XElement ClientXelementDataPreparation()
        {
            _authorizedData.AuthDateyyyyMMdd = DateTime.Now.ToString("yyyy-MM-dd");
            _authorizedData.AuthTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            _authorizedData.Status = Convert.ToInt32(Status.Authorized);
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            _authorizedData.ReleaseNo = version.Major.ToString() + "."  + version.Minor.ToString();
            XElement xele = new XElement("Client", new XElement("ClientData",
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
                                      new XAttribute("MstId", _authorizedData.MstId)
                                      ));
            return xele;
        }

        /// <summary>
        /// Same row shape as ClientXelementDataPreparation but with no stamping: date, time, status
        /// and release come from the fetched record. MstId is filled from ClientId1 instead of
        /// MstId.
        /// </summary>
        public XElement ClientXelementDataPreparationForClient()
        {
            XElement xele = new XElement("Client", new XElement("ClientData",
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

        /// <summary>
        /// Builds the request row sent by InsertClientDetailsNew. Date and time come from the
        /// server through AuthorizationHelper, not the local clock, and the release number is
        /// Major.Minor of the running assembly. Status is fixed to LicenseRequestStatus.Request.
        /// </summary>
        public async System.Threading.Tasks.Task<XElement> ClientXelementDataPreparationNew()
        {
            DateTime dt = await ah.GetServerDate();
            _authorizedData.AuthDateyyyyMMdd = dt.ToString("yyyy-MM-dd");
            _authorizedData.AuthTime = await ah.GetServerTime();
            Version currentRelease = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            _authorizedData.ReleaseNo = currentRelease.Major.ToString() + "." + currentRelease.Minor.ToString();
            XElement xele = new XElement("Client", new XElement("ClientData",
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
                                      new XAttribute("Status", Convert.ToInt32(LicenseRequestStatus.Request)),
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
        /// All text fields except AltMobileNo must be non-empty, module id must be positive, and
        /// SaleValue and AMC must be above zero. User counts are not checked, so zero counts pass.
        /// Example: every field filled but AMC 0 gives false and the "Please enter valid fields."
        /// message.
        /// </summary>
        public bool ValidationForAuthorizedCodeGeneration()
        {
            if (!string.IsNullOrEmpty(_authorizedData.DBId) && !string.IsNullOrEmpty(_authorizedData.CompanyName) 
                && !string.IsNullOrEmpty(_authorizedData.ContactPerson) && !string.IsNullOrEmpty(_authorizedData.MobileNo) 
                && !string.IsNullOrEmpty(_authorizedData.Email) && _authorizedData.Module.Id > 0 
                && !string.IsNullOrEmpty(_authorizedData.Remarks) && !string.IsNullOrEmpty(_authorizedData.Address) 
                && !string.IsNullOrEmpty(_authorizedData.PaymentDetails) 
                && _authorizedData.SaleValue > 0 && _authorizedData.AMC > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The form checks plus a non-empty AuthCode.
        /// </summary>
        public bool ValidationForAuthorizedCode()
        {
            if(ValidationForAuthorizedCodeGeneration())
            {
                if(!string.IsNullOrEmpty(_authorizedData.AuthCode)) return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the form, then reloads in the same order as construction, without recreating the
        /// table. MachineId, ClientId1, BranchId, MstId and AmcDate are left as they are; every
        /// reload request is keyed on MachineId. Module is set to null, so it holds a value again
        /// only if GetClientInfo or a later load finds a matching module. As async void, the caller
        /// does not wait for the reload.
        /// </summary>
        public async void ClearProcess()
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
            _authorizedData.AltMobileNo = string.Empty;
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
            _authorizedData.Narration1 = string.Empty;
            _authorizedData.Narration2 = string.Empty;
            _authorizedData.Narration3 = string.Empty;
            _authorizedData.LicenseStatus = string.Empty;
            _authorizedData.StatusString = string.Empty;
            _authorizedData.ModuleString = string.Empty;
            _authorizedData.LANUsersString = string.Empty;
            _authorizedData.OnlineUsersString = string.Empty;
            _authorizedData.MobileUsersString = string.Empty;
            GetClientInfo(isEncryption);
            await GetLicenseStatus(true);
            if (_authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate) 
                && _authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
            {
                await GetAuthorizationDataNew(false);
            }
            else if(_authorizedData.LicenseStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
            {
                await GetAuthorizationDataNew(true);
            }
            if (!LicenseActivationValidation(isEncryption))
            {
                _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                DisablingFields();
            }
            // Here the class's own ValidateLandevelSystems is used instead of the helper check
            // from construction, so a reload can also change AmcDate as a side effect.
            if(await ValidateLandevelSystems())
            {
                _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LandevelSystem);
            }
        }

        /// <summary>
        /// Runs the creation script for the chosen table; its result is not inspected.
        /// </summary>
        private void CreateSecurityAuthorizationTable(bool isEncrypt)
        {
            string csScript = string.Empty;
            if(isEncrypt)
            {
                csScript = ah.GetSecurityAuthorizationTableCreationScriptWithEncryption();
            }
            else
            {
                csScript = ah.GetSecurityAuthorizationTableCreationScript();
            }
            new SetupHelper().GetResult(connectionString, csScript);
        }

        /// <summary>
        /// Refreshes status with messages shown and, for a non-empty status, reloads the form with
        /// the same branching as construction and checks the special system status. It skips the
        /// local key check, so an activation stored only locally does not change what this shows.
        /// </summary>
        private async void btnGet_Click(object sender, RoutedEventArgs e)
        {
            await GetLicenseStatus(false);
            if (!string.IsNullOrEmpty(_authorizedData.LicenseStatus))
            {
                if (_authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate) 
                    && _authorizedData.LicenseStatus != ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                {
                    await GetAuthorizationDataNew(false);
                }
                else if(_authorizedData.LicenseStatus == ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated))
                {
                    await GetAuthorizationDataNew(true);
                }
                if(await ValidateLandevelSystems())
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LandevelSystem);
                }
            }
        }

        /// <summary>
        /// Loads form fields from the client details call of the other stored procedure. Each child
        /// element overwrites the fields, so with several rows the last one wins. A parse or
        /// conversion error is caught, which leaves the fields updated up to the failing attribute.
        /// DBId, MachineId and CompanyName are not touched here.
        /// </summary>
        private async System.Threading.Tasks.Task GetAuthorizationData()
        {
            XElement xele = new XElement("Client",
                                new XAttribute("MachineId", _authorizedData.MachineId),
                                new XAttribute("DataBaseId", _authorizedData.DBId)
                                );
            string result = await new ServiceHelper().GetResult(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.GetClientDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    XElement xelementData = XElement.Parse(result);
                    if (xelementData != null)
                    {
                        foreach (XElement xeleData in xelementData.Elements())
                        {
                            if (xeleData.Attribute("ContactPerson") != null) _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                            if (xeleData.Attribute("Email") != null) _authorizedData.Email = xeleData.Attribute("Email").Value;
                            if (xeleData.Attribute("MobileNo") != null) _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                            if (xeleData.Attribute("Module") != null)
                            {
                                List<EnumData> modList = new List<EnumData>();
                                modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(
                                    xeleData.Attribute("Module").Value))).ToList();
                                if (modList != null && modList.Count > 0)
                                {
                                    _authorizedData.Module = modList[0];
                                }
                            }
                            if (xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                            if (xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                            if (xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                            if (xeleData.Attribute("Address") != null) _authorizedData.Address = xeleData.Attribute("Address").Value;
                            if (xeleData.Attribute("PaymentDetails") != null) _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                            if (xeleData.Attribute("Remarks") != null) _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                            if (xeleData.Attribute("SaleValue") != null) _authorizedData.SaleValue = Convert.ToDecimal(xeleData.Attribute("SaleValue").Value);
                            if (xeleData.Attribute("AMCAmount") != null) _authorizedData.AMC = Convert.ToDecimal(xeleData.Attribute("AMCAmount").Value);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Silent service load keyed on MachineId and DBId. true asks for the activated record and
        /// false for the pending request details. Each child element overwrites the fields, so the
        /// last row wins. Any parse or conversion error is caught and leaves the fields as far as
        /// they were filled. Unlike GetAuthorizationData, it also fills company name, alternate
        /// mobile and the narrations.
        /// </summary>
        private async System.Threading.Tasks.Task GetAuthorizationDataNew(bool isActivated)
        {
            string result = string.Empty;
            XElement xele = new XElement("Client",
                                new XAttribute("MachineId", _authorizedData.MachineId),
                                new XAttribute("DataBaseId", _authorizedData.DBId)
                                );
            if (isActivated)
            {
                result = await new ServiceHelper().GetResultWithOutMsg(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetActivatedClientDetails.ToString());
            }
            else
            {
                result = await new ServiceHelper().GetResultWithOutMsg(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetClientDetails.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    XElement xelementData = XElement.Parse(result);
                    if (xelementData != null)
                    {
                        foreach (XElement xeleData in xelementData.Elements())
                        {
                            if (xeleData.Attribute("CompanyName") != null) _authorizedData.CompanyName = xeleData.Attribute("CompanyName").Value;
                            if (xeleData.Attribute("ContactPerson") != null) _authorizedData.ContactPerson = xeleData.Attribute("ContactPerson").Value;
                            if (xeleData.Attribute("Email") != null) _authorizedData.Email = xeleData.Attribute("Email").Value;
                            if (xeleData.Attribute("MobileNo") != null) _authorizedData.MobileNo = xeleData.Attribute("MobileNo").Value;
                            if (xeleData.Attribute("AltMobileNo") != null) _authorizedData.AltMobileNo = xeleData.Attribute("AltMobileNo").Value;
                            if (xeleData.Attribute("Module") != null)
                            {
                                List<EnumData> modList = new List<EnumData>();
                                modList = moduleList.Where(x => x.Id.Equals(Convert.ToInt32(
                                    xeleData.Attribute("Module").Value))).ToList();
                                if (modList != null && modList.Count > 0)
                                {
                                    _authorizedData.Module = modList[0];
                                }
                            }
                            if (xeleData.Attribute("LANUsers") != null) _authorizedData.LanUsers = Convert.ToInt32(xeleData.Attribute("LANUsers").Value);
                            if (xeleData.Attribute("OnlineUsers") != null) _authorizedData.OnlineUsers = Convert.ToInt32(xeleData.Attribute("OnlineUsers").Value);
                            if (xeleData.Attribute("MobileUsers") != null) _authorizedData.MobileUsers = Convert.ToInt32(xeleData.Attribute("MobileUsers").Value);
                            if (xeleData.Attribute("Address") != null) _authorizedData.Address = xeleData.Attribute("Address").Value;
                            if (xeleData.Attribute("PaymentDetails") != null) _authorizedData.PaymentDetails = xeleData.Attribute("PaymentDetails").Value;
                            if (xeleData.Attribute("Remarks") != null) _authorizedData.Remarks = xeleData.Attribute("Remarks").Value;
                            if (xeleData.Attribute("SaleValue") != null) _authorizedData.SaleValue = Convert.ToDecimal(xeleData.Attribute("SaleValue").Value);
                            if (xeleData.Attribute("AMCAmount") != null) _authorizedData.AMC = Convert.ToDecimal(xeleData.Attribute("AMCAmount").Value);
                            if (xeleData.Attribute("Narration1") != null) _authorizedData.Narration1 = xeleData.Attribute("Narration1").Value;
                            if (xeleData.Attribute("Narration2") != null) _authorizedData.Narration2 = xeleData.Attribute("Narration2").Value;
                            if (xeleData.Attribute("Narration3") != null) _authorizedData.Narration3 = xeleData.Attribute("Narration3").Value;
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Maps the service's status code to the LicenseStatus text shown on the form. isLoaded
        /// chooses the helper's silent call (true) or the one that shows messages (false). A code
        /// not listed, such as "5", leaves LicenseStatus as it was, and so does an empty reply,
        /// which shows the helper's empty-result message only when isLoaded is false.
        /// </summary>
        public async System.Threading.Tasks.Task GetLicenseStatus(bool isLoaded)
        {
            string result = string.Empty;
            XElement xele = new XElement("Client",
                                new XAttribute("MachineId", _authorizedData.MachineId),
                                new XAttribute("DataBaseId", _authorizedData.DBId)
                                );
            if(!isLoaded)
            {
                result = await ah.GetResultWithMsg(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetLicenseStatus.ToString());
            }
            else
            {
                result = await ah.GetResultWithOutMsg(SPName.USP_LicenseIssueHelper.ToString(), xele, TransType.GetLicenseStatus.ToString());
            }            
            if (!string.IsNullOrEmpty(result))
            {
                // "0" invalid, "2" issue pending, "3" issued and "4" activated also lock the
                // inputs; "1" to be generated, "6" deactivated and "7" pending leave them
                // editable.
                if(result == "0")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.InvalidLicense);
                    DisablingFields();
                }
                else if(result == "1")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseToBeGenerate);
                }
                else if(result == "2")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseIssuePending);
                    DisablingFields();
                }
                else if(result == "3")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseIssued);
                    DisablingFields();
                }
                else if(result == "4")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseActivated);
                    DisablingFields();
                }
                else if(result =="6")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicenseDeactivated);
                }
                else if (result == "7")
                {
                    _authorizedData.LicenseStatus = ah.GetEnumDescriptionForLicense(LicenseStatus.LicensePending);
                }
            }
            else
            {
                if (!isLoaded)
                {
                    ah.EmptyResultMessage();
                }
            }
        }

        /// <summary>
        /// Locks the input panels. Nothing in this class sets them enabled again, so once locked
        /// they stay locked for the life of the control, through ClearProcess as well.
        /// </summary>
        public void DisablingFields()
        {
            spCompanyName.IsEnabled = false;
            spContactPerson.IsEnabled = false;
            spMobileNo.IsEnabled = false;
            spAltMobileNo.IsEnabled = false;
            spEmail.IsEnabled = false;
            spAddress.IsEnabled = false;
            spModule.IsEnabled = false;
            spUsers.IsEnabled = false;
            spValue.IsEnabled = false;
            spPayment.IsEnabled = false;
            spRemarks.IsEnabled = false;
        }
    }
}
