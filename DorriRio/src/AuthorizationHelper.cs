using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using ControlFactory;
using License;

namespace DorriRio
{
    /// <summary>
    /// What the licence screens share: the licence screens' entry, the module list, the licence
    /// table scripts, the licence record as XML and the central service's date and checks.
    /// </summary>
    public class AuthorizationHelper
    {
        private MainWindow _mainwindow;

        public AuthorizationHelper()
        {
        }

        public AuthorizationHelper(MainWindow mainwindow)
        {
            _mainwindow = mainwindow;
        }

        /// <summary>Shows the licence screens in the main window.</summary>
        public void AuthWindow(bool isEncryption)
        {
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new LicensesUC(_mainwindow, isEncryption));
        }

        public string GetEnumDescriptionForLicense(LicenseStatus status)
        {
            FieldInfo field = typeof(LicenseStatus).GetField(status.ToString());
            DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description == null ? status.ToString() : description.Description;
        }

        /// <summary>The product bundles that a licence is for (the business program's modules).</summary>
        public List<EnumData> GetModuleList()
        {
            List<EnumData> modules = new List<EnumData>();
            foreach (TalleTor.LandevelEnums.Module module in Enum.GetValues(typeof(TalleTor.LandevelEnums.Module)))
            {
                FieldInfo field = typeof(TalleTor.LandevelEnums.Module).GetField(module.ToString());
                DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                modules.Add(new EnumData { Id = (int)module, Name = description == null ? module.ToString() : description.Description });
            }
            return modules;
        }

        public void EmptyResultMessage()
        {
            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "No details found.");
            msg.ShowDialog();
        }

        public Task<string> GetResultWithMsg(string spName, XElement xele, string transType)
        {
            return new ServiceHelper().GetResultWithMsg(spName, xele, transType);
        }

        public Task<string> GetResultWithOutMsg(string spName, XElement xele, string transType)
        {
            return new ServiceHelper().GetResultWithOutMsg(spName, xele, transType);
        }

        /// <summary>The central service's date; this machine's when the service gives none.</summary>
        public async Task<DateTime> GetServerDate()
        {
            XElement server = await GetServerDateTime();
            DateTime date;
            if (server != null && server.Attribute("ServerDate") != null && DateTime.TryParse(server.Attribute("ServerDate").Value, out date))
                return date;
            return DateTime.Now;
        }

        /// <summary>The central service's time as HH:mm:ss; this machine's when the service gives none.</summary>
        public async Task<string> GetServerTime()
        {
            XElement server = await GetServerDateTime();
            if (server != null && server.Attribute("ServerTime") != null)
                return server.Attribute("ServerTime").Value;
            return string.Format("{0:HH:mm:ss}", DateTime.Now);
        }

        private async Task<XElement> GetServerDateTime()
        {
            string result = await GetResultWithOutMsg(SPName.USP_LicenseIssueHelper.ToString(), new XElement("Data"), TransType.GetServerDate.ToString());
            return !string.IsNullOrEmpty(result) && result.StartsWith("<") ? XElement.Parse(result) : null;
        }

        /// <summary>Whether the central service names this machine as one of the maker's own systems.</summary>
        public async Task<bool> ValidateLandevelSystemsForCons(AuthorizedData data)
        {
            XElement xele = new XElement("SystemData", new XAttribute("MachineId", data.MachineId));
            string result = await GetResultWithOutMsg(SPName.USP_GSTUpgradationHelper.ToString(), xele, TransType.ValidSystem.ToString());
            return result == "1";
        }

        public void SendSMSProcess(string message)
        {
            new SMSHelper().SendSMSProcess(message);
        }

        /// <summary>
        /// The licence record of this database, with the licence fields encrypted, dated now and
        /// marked authorized for this release.
        /// </summary>
        public XElement ClientXelementDataPreparationWithEncryption(AuthorizedData data, TripleDESCryptorHelper alg)
        {
            data.AuthDateyyyyMMdd = DateTime.Now.ToString("yyyy-MM-dd");
            data.AuthTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            data.Status = Convert.ToInt32(Status.Authorized);
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            data.ReleaseNo = version.Major.ToString() + "." + version.Minor.ToString();
            return ClientXelement(data, alg, data.MstId);
        }

        /// <summary>The licence record as the central service gave it, with the licence fields encrypted.</summary>
        public XElement ClientXelementDataPreparationForClientWithEncryption(AuthorizedData data, TripleDESCryptorHelper alg)
        {
            return ClientXelement(data, alg, data.ClientId1);
        }

        private XElement ClientXelement(AuthorizedData data, TripleDESCryptorHelper alg, long mstId)
        {
            return new XElement("Client",
                                new XElement("ClientData",
                                    new XAttribute("MachineId", alg.Encrypt(data.MachineId)),
                                    new XAttribute("DataBaseId", data.DBId),
                                    new XAttribute("DataBaseName", data.DBName),
                                    new XAttribute("AuthorizedKey", alg.Encrypt(data.AuthCode)),
                                    new XAttribute("AuthorizedDate", alg.Encrypt(data.AuthDateyyyyMMdd)),
                                    new XAttribute("AuthorizedTime", alg.Encrypt(data.AuthTime)),
                                    new XAttribute("ReleaseNo", alg.Encrypt(data.ReleaseNo)),
                                    new XAttribute("Status", alg.Encrypt(Convert.ToString(data.Status))),
                                    new XAttribute("CompanyName", data.CompanyName),
                                    new XAttribute("ContactPerson", data.ContactPerson),
                                    new XAttribute("MobileNo", data.MobileNo),
                                    new XAttribute("Email", data.Email),
                                    new XAttribute("Module", alg.Encrypt(Convert.ToString(data.Module.Id))),
                                    new XAttribute("LANUsers", alg.Encrypt(Convert.ToString(data.LanUsers))),
                                    new XAttribute("OnlineUsers", alg.Encrypt(Convert.ToString(data.OnlineUsers))),
                                    new XAttribute("MobileUsers", alg.Encrypt(Convert.ToString(data.MobileUsers))),
                                    new XAttribute("Remarks", data.Remarks),
                                    new XAttribute("Address", data.Address),
                                    new XAttribute("PaymentDetails", data.PaymentDetails),
                                    new XAttribute("SaleValue", data.SaleValue),
                                    new XAttribute("AMC", data.AMC),
                                    new XAttribute("Executive", string.Empty),
                                    new XAttribute("IssuedDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("AMCDate", data.AmcDate.ToString("yyyy-MM-dd")),
                                    new XAttribute("GraceDays", data.GraceDays),
                                    new XAttribute("BranchId", data.BranchId),
                                    new XAttribute("MstId", mstId)));
        }

        /// <summary>
        /// Creates dbo.SecurityAuthorization when it is missing: one column for each attribute of
        /// the licence record, in its order, as the record is inserted through OPENXML, but the
        /// company, contact person, mobile number and e-mail, which go to dbo.CompanyDetails (the
        /// licence screens join the two and read those four unqualified).
        /// </summary>
        public string GetSecurityAuthorizationTableCreationScript()
        {
            return SecurityAuthorizationTableScript("SecurityAuthorization", "[nvarchar](250)", "[int]");
        }

        /// <summary>The same for dbo.ECRSecurityAuthorization, whose licence fields hold encrypted text.</summary>
        public string GetSecurityAuthorizationTableCreationScriptWithEncryption()
        {
            return SecurityAuthorizationTableScript("ECRSecurityAuthorization", "[nvarchar](max)", "[nvarchar](max)");
        }

        private string SecurityAuthorizationTableScript(string table, string licenceText, string licenceNumber)
        {
            string script = " CREATE TABLE [dbo].[" + table + "]( " + Environment.NewLine +
                            " [MachineId] " + licenceText + " DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [DataBaseId] [int] DEFAULT(0) NOT NULL, " + Environment.NewLine +
                            " [DataBaseName] [nvarchar](250) DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [AuthorizedKey] [nvarchar](max) DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [AuthorizedDate] " + licenceText + " DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [AuthorizedTime] " + licenceText + " DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [ReleaseNo] " + licenceText + " DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [Status] " + licenceNumber + " NOT NULL, " + Environment.NewLine +
                            " [Module] " + licenceNumber + " NOT NULL, " + Environment.NewLine +
                            " [LANUsers] " + licenceNumber + " NOT NULL, " + Environment.NewLine +
                            " [OnlineUsers] " + licenceNumber + " NOT NULL, " + Environment.NewLine +
                            " [MobileUsers] " + licenceNumber + " NOT NULL, " + Environment.NewLine +
                            " [Remarks] [nvarchar](max) DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [Address] [nvarchar](max) DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [PaymentDetails] [nvarchar](max) DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [SaleValue] [decimal](18, 2) DEFAULT(0) NOT NULL, " + Environment.NewLine +
                            " [AMC] [decimal](18, 2) DEFAULT(0) NOT NULL, " + Environment.NewLine +
                            " [Executive] [nvarchar](250) DEFAULT('') NOT NULL, " + Environment.NewLine +
                            " [IssuedDate] [date] NULL, " + Environment.NewLine +
                            " [AMCDate] [date] NULL, " + Environment.NewLine +
                            " [GraceDays] [int] DEFAULT(0) NOT NULL, " + Environment.NewLine +
                            " [BranchId] [bigint] DEFAULT(0) NOT NULL, " + Environment.NewLine +
                            " [MstId] [bigint] DEFAULT(0) NOT NULL) ";
            return new TableScriptHelper().TableConstraintValidation("[dbo].[" + table + "]", script);
        }
    }
}
