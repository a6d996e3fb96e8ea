/*
 * Backs a WPF screen for license management: it loads a connection string once, checks the
 * client's stored license and maintenance (AMC) date against the database, and swaps the main
 * window's grid to the issue, re-issue or upgrade screens. The constructor starts an async load of
 * the database name, so connectionString and _mainwindow are set only after that await finishes; a
 * handler that runs before then sees an empty string and null. The upgrade screen is gated:
 * ClientLicenseValidation picks the plain or encrypted table by the isEncrypt flag, then
 * GetClientInfo checks the AMC date. Both read a single XML row, produced by FOR XML RAW and
 * fetched through SetupHelper.GetResult.
 */
using License;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for LicensesUC.xaml
    /// </summary>
    public partial class LicensesUC : UserControl
    {
        /// <summary>
        /// Host window whose mainGrid is cleared and refilled by every navigation handler; it is
        /// assigned only when ConstructorProcess finishes.
        /// </summary>
        MainWindow _mainwindow = null;
        string connectionString = string.Empty;
        ReleaseUpdationHelper ruh = null;
        public static int _status = 0;

        /// <summary>
        /// Chosen by the caller and passed on to each child screen; true makes validation read
        /// dbo.ECRSecurityAuthorization, whose columns are all stored encrypted, instead of
        /// dbo.SecurityAuthorization.
        /// </summary>
        bool isEncryption = false;
        
        public LicensesUC(MainWindow mainwindow, bool isEncrypt)
        {
            InitializeComponent();
            // Called without await, so the constructor returns before the connection string is
            // known.
            ConstructorProcess(mainwindow, isEncrypt);
        }
        private async void ConstructorProcess(MainWindow mainwindow,bool isEncrypt)
        {
            ruh = new ReleaseUpdationHelper();
            // The helper fills its connectionString field during this call, so the copy on the
            // next line must come after the await.
            await ruh.GetDataBaseName();
            connectionString = ruh.connectionString;
            isEncryption = isEncrypt;
            _mainwindow = mainwindow;
        }
        /// <summary>
        /// Returns true while the server's current date is on or before the stored LDate; equal
        /// dates pass because only a strictly later server date fails. Both values are cast to DATE
        /// in SQL, so time of day plays no part. Returns false when the query yields nothing.
        /// </summary>
        public bool GetClientInfo()
        {
            bool isAMC = false;
            // FOR XML RAW turns the row into one ClientData element with one attribute per column,
            // which XElement.Parse reads as the root.
            string strQuery = " Select " + Environment.NewLine +
                              " CONVERT (DATE, GETDATE()) as ServerDate," + Environment.NewLine +
                              " CONVERT (DATE,ISNULL(l.LDate,'')) as AMCDate" + Environment.NewLine +
                              " from dbo.LConfig l " + Environment.NewLine +
                              " For XML RAW('ClientData')";
            SetupHelper setup = new SetupHelper();
            string value = setup.GetResult(connectionString, strQuery);
            if (!string.IsNullOrEmpty(value))
            {
                XElement document = XElement.Parse(value);
                if (document != null)
                {
                    // A missing attribute falls back to the local clock rather than failing.
                    DateTime AmcDate = DateTime.Now;
                    if (document.Attribute("AMCDate") != null)
                    {
                        AmcDate = Convert.ToDateTime(document.Attribute("AMCDate").Value);
                    }
                    DateTime svrDate = DateTime.Now;
                    if (document.Attribute("ServerDate") != null)
                    {
                        svrDate = Convert.ToDateTime(document.Attribute("ServerDate").Value);
                    }
                    if (svrDate > AmcDate)
                    {
                        return false;
                    }
                    else
                    {
                        isAMC = true;
                    }
                }
            }
            return isAMC;
        }

        /// <summary>
        /// Dispatches on the flag; the handlers pass the field isEncryption, so the table read here
        /// matches the one the child screens are given.
        /// </summary>
        public bool ClientLicenseValidation(bool isEncrypt)
        {
            if (isEncrypt)
                return LicenseActivationValidationWithEncryption();
            else
                return LicenseActivationValidationWithOutEncryption();
        }
        /// <summary>
        /// Rebuilds the expected key from this machine's code plus the stored database id and user
        /// counts, encrypts it, and compares it with the stored AuthorizedKey; any change in
        /// machine, database or counts makes them differ.
        /// </summary>
        public bool LicenseActivationValidationWithOutEncryption()
        {
            LicenseGenerator licenseGenerator = new LicenseGenerator();
            string MachineId = licenseGenerator.GetSystemCode();

            string DBId = string.Empty;
            int ModuleId = 0;
            int LanUsers = 0;
            int OnlineUsers = 0;
            int MobileUsers = 0;

            /*To Get Authorzation Info*/
            string strQuery = " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers from dbo.SecurityAuthorization where Status=1 " + Environment.NewLine +
                              " For XML RAW('ClientData')";
            // Only rows with Status=1 are read, so a row marked 9 by the mismatch branch below is
            // never found again and later calls return false.
            SetupHelper setup = new SetupHelper();
            string value = setup.GetResult(connectionString, strQuery);
            if (!string.IsNullOrEmpty(value))
            {
                XElement document = XElement.Parse(value);
                if (document != null)
                {
                    // DB_ID() is the current database's id, taken from the server rather than
                    // stored, so the same data in another database yields a different key.
                    if (document.Attribute("DataBaseId") != null)
                        DBId = document.Attribute("DataBaseId").Value;

                    // An absent count stays 0 and still adds a "0" to the combined code.
                    if (document.Attribute("Module") != null)
                        ModuleId = Convert.ToInt32(document.Attribute("Module").Value);

                    if (document.Attribute("LANUsers") != null)
                        LanUsers = Convert.ToInt32(document.Attribute("LANUsers").Value);

                    if (document.Attribute("OnlineUsers") != null)
                        OnlineUsers = Convert.ToInt32(document.Attribute("OnlineUsers").Value);

                    if (document.Attribute("MobileUsers") != null)
                        MobileUsers = Convert.ToInt32(document.Attribute("MobileUsers").Value);

                    if (document.Attribute("AuthorizedKey") != null)
                    {
                        string authorizedKey = GetCombinationSystemCode(MachineId, DBId, ModuleId, LanUsers, OnlineUsers, MobileUsers);
                        // The stored value must equal the encrypted form of the freshly built
                        // code, e.g. the parts "M", "5", 2, 10, 0, 3 build "M521003", which is
                        // then encrypted with the true flag.
                        if (document.Attribute("AuthorizedKey").Value == new TripleDESCryptorHelper().Encrypt(authorizedKey, true))
                        {
                            return true;
                        }
                        else
                        {
                            // Marks the license as status 9 on mismatch; since the select filters
                            // on Status=1, it stays rejected until the row is reset.
                            strQuery = " update dbo.SecurityAuthorization set Status=9";
                            setup.GetResult(connectionString, strQuery);
                            return false;
                        }
                    }
                }
            }
            // Reached when there is no row, no parse result or no AuthorizedKey attribute.
            return false;
        }
        /// <summary>
        /// Same check as the plain version, but every column, Status included, is stored encrypted
        /// and must be decrypted before use; Status is selected without a filter and tested after
        /// decryption.
        /// </summary>
        public bool LicenseActivationValidationWithEncryption()
        {
            LicenseGenerator licenseGenerator = new LicenseGenerator();
            string MachineId = licenseGenerator.GetSystemCode();
            string DBId = string.Empty;
            int ModuleId = 0;
            int LanUsers = 0;
            int OnlineUsers = 0;
            int MobileUsers = 0;

            /*To Get Authorzation Info*/
            string strQuery = " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers,Status from dbo.ECRSecurityAuthorization  " + Environment.NewLine +
                              " For XML RAW('ClientData')";
            SetupHelper setup = new SetupHelper();
            string value = setup.GetResult(connectionString, strQuery);
            if (!string.IsNullOrEmpty(value))
            {
                XElement document = XElement.Parse(value);
                if (document != null)
                {
                    if (document.Attribute("Status") != null)
                    {
                        // Only a decrypted value of exactly "1" proceeds; any other value returns
                        // false at once.
                        string status= new TripleDESCryptorHelper().Decrypt(document.Attribute("Status").Value);
                        if (status == "1")
                        {
                            if (document.Attribute("DataBaseId") != null)
                                DBId = document.Attribute("DataBaseId").Value;

                            if (document.Attribute("Module") != null)
                                ModuleId =Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(document.Attribute("Module").Value));

                            if (document.Attribute("LANUsers") != null)
                                LanUsers = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(document.Attribute("LANUsers").Value));

                            if (document.Attribute("OnlineUsers") != null)
                                OnlineUsers = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(document.Attribute("OnlineUsers").Value));

                            if (document.Attribute("MobileUsers") != null)
                                MobileUsers = Convert.ToInt32(new TripleDESCryptorHelper().Decrypt(document.Attribute("MobileUsers").Value));

                            if (document.Attribute("AuthorizedKey") != null)
                            {
                                // The column holds an encrypted copy of the already encrypted
                                // code, so it is decrypted once and compared with a fresh
                                // Encrypt(code, true).
                                string currentAuthorizedKey = new TripleDESCryptorHelper().Decrypt(document.Attribute("AuthorizedKey").Value);
                                // An empty decrypted key falls through to the final return false
                                // without marking the row.
                                if (!string.IsNullOrEmpty(currentAuthorizedKey))
                                {
                                    string authorizedKey = GetCombinationSystemCode(MachineId, DBId, ModuleId, LanUsers, OnlineUsers, MobileUsers);
                                    if (currentAuthorizedKey == new TripleDESCryptorHelper().Encrypt(authorizedKey, true))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        // The rejection marker is stored encrypted, so the next
                                        // call decrypts it to "9", fails the "1" test and returns
                                        // false.
                                        string value1 = new TripleDESCryptorHelper().Encrypt("9");
                                        strQuery = " update dbo.ECRSecurityAuthorization set Status='"+ value1 + "'";
                                        setup.GetResult(connectionString, strQuery);
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Joins the parts with no separator in a fixed order; e.g. "M", "5", 2, 10, 0, 3 give
        /// "M521003". Both validation paths build the expected key through this method, so the
        /// order must stay the same for stored keys to match.
        /// </summary>
        public string GetCombinationSystemCode(string MachineId, string DBId, int ModuleId, int LanUsers, int OnlineUsers, int MobileUsers)
        {
            string SystemCode = string.Empty;
            SystemCode = MachineId + DBId + ModuleId.ToString() + LanUsers.ToString() + OnlineUsers.ToString() + MobileUsers.ToString();
            return SystemCode;
        }
        /// <summary>
        /// Opens the issue screen with no license check, passing the loaded connection string and
        /// encryption flag.
        /// </summary>
        private void btnIssue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LicenseIssueUC Issuc = new LicenseIssueUC(_mainwindow, connectionString, isEncryption);
                _mainwindow.mainGrid.Children.Clear();
                _mainwindow.mainGrid.Children.Add(Issuc);
            }
            catch (Exception ex)
            {
                ControlFactory.CustomMessageBox cmb = new ControlFactory.CustomMessageBox(ControlFactory.MessageType.Message, ex.Message);
                cmb.ShowDialog();
            }
        }
        private void btnReIssueUpgradation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // License validity is checked first, then the AMC date, so an unregistered license
                // reports that message even when the AMC has also lapsed.
                if (ClientLicenseValidation(isEncryption))
                {
                    if (GetClientInfo())
                    {
                        LicenseUpgradationUC Upgradation = new LicenseUpgradationUC(_mainwindow, connectionString, isEncryption);
                        _mainwindow.mainGrid.Children.Clear();
                        _mainwindow.mainGrid.Children.Add(Upgradation);
                    }
                    else
                    {
                        ControlFactory.CustomMessageBox cmb = new ControlFactory.CustomMessageBox(ControlFactory.MessageType.Message, "AMC Expired. Please Contact Landevel Solutions");
                        cmb.ShowDialog();
                    }
                }
                else
                {
                    ControlFactory.CustomMessageBox cmb = new ControlFactory.CustomMessageBox(ControlFactory.MessageType.Message, "License Is Not Registered. Please Contact Landevel Solutions");
                    cmb.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by either check, such as a failed XML parse or number
                // conversion, end here and are shown as text instead of leaving the screen.
                ControlFactory.CustomMessageBox cmb = new ControlFactory.CustomMessageBox(ControlFactory.MessageType.Message, ex.Message);
                cmb.ShowDialog();
            }
        }
        private void btnReIssue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Like issue, re-issue is opened without validation.
                LicenseReIssueUC Reissue = new LicenseReIssueUC(_mainwindow, connectionString, isEncryption);
                _mainwindow.mainGrid.Children.Clear();
                _mainwindow.mainGrid.Children.Add(Reissue);
            }
            catch (Exception ex)
            {
                ControlFactory.CustomMessageBox cmb = new ControlFactory.CustomMessageBox(ControlFactory.MessageType.Message, ex.Message);
                cmb.ShowDialog();
            }
        }
        private void btnProfileUpdation_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.CustomMessageBox cmb = new ControlFactory.CustomMessageBox(ControlFactory.MessageType.Message, "Work In Progress.");
            cmb.ShowDialog();
        }
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the releases screen, which needs only the main window, not the connection
            // string or flag.
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }
    }
}
