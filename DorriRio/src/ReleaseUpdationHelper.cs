/*
 * Brings a SQL Server database up to the release number carried by the running assembly's version.
 * GetDataBaseName reads the connection string from the first config file it finds beside the
 * program, and GetLCurrentVersion reads the database's current release from ReleaseInfo, falling
 * back to LConfig. The major path backs up the database and runs per-release table scripts. It
 * then creates or alters functions, procedures and triggers parsed from a script file, rebuilds
 * Menu and merges MstType from marked blocks of an insert file, and runs the value, LMode,
 * constraint and report scripts. Finally it records the new release and backs up again, while the
 * minor path repeats only the backup, routine, Menu and MstType steps and the release record.
 * Every query uses the connectionString field, so GetDataBaseName must complete before any
 * database method is called.
 */
using ControlFactory;
using License;
using Newtonsoft.Json;
using DorriRio.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DorriRio
{
    /// <summary>
    /// Holds the connection details and the assembly's release data for one updation run, and
    /// drives both the major and the minor update from them.
    /// </summary>
    public class ReleaseUpdationHelper
    {
        SetupHelper sh;
        /// <summary>
        /// Empty until GetDataBaseName has read a config file. Every query in the class passes this
        /// value, and after a config is read it always carries an Initial Catalog part when a
        /// company could be chosen.
        /// </summary>
        public string connectionString = string.Empty;
        /// <summary>
        /// Holds only the text after "=" in the Data Source part, for example "srv" from "Data
        /// Source=srv". It is shown to the user in the confirmation dialogs.
        /// </summary>
        public string serverName = string.Empty;
        /// <summary>
        /// Holds only the catalog name taken from the Initial Catalog part, for example "Sales". It
        /// is used only for display.
        /// </summary>
        public string databaseName = string.Empty;
        private string currentReleaseNo = string.Empty;
        /// <summary>
        /// Collects the text of every row that the constraint script returns.
        /// ReleasesUpdationProcess shows it after a major update as constraints to fix by hand, and
        /// nothing in this class clears it.
        /// </summary>
        private string result = string.Empty;
        /// <summary>
        /// Holds the LMode value read from the first LConfig row, or the value the user picks when
        /// that row's LMode is empty.
        /// </summary>
        private string lMode = string.Empty;
        /// <summary>
        /// Set from the config's "Approval" setting when that setting parses as an integer. The
        /// value 99 makes DataBaseBackUpProcess skip both backups and report success.
        /// </summary>
        private int approval = 0;
        /// <summary>
        /// Filled by the constructor with the assembly's major and minor version, the date from its
        /// description attribute and the system code. ReleaseLocation is set later by the
        /// release-location checks.
        /// </summary>
        public SetUpData _headerData;


        /// <summary>
        /// Reads only assembly and licence data here. No config file or database is touched, so
        /// GetDataBaseName has to be awaited before any method that queries the database.
        /// </summary>
        public ReleaseUpdationHelper()
        {
            sh = new SetupHelper();
            // Any exception from GetCurrentDetails propagates out of this constructor, for example
            // a description attribute that does not parse as a date.
            _headerData = GetCurrentDetails();
        }

        public void MajorReleaseUpdation()
        {
            // Runs the release-location and DLL check before the major update itself.
            ReleaseLocationCheckandReleaseUpdation();
        }

        public void MinorReleaseUpdation()
        {
            // Runs the release-location and DLL check before the minor update itself.
            ReleaseLocationCheckandMinorReleaseUpdation();
        }

        /// <summary>
        /// False when the database, once known, is at a later release than this program, whose
        /// scripts only go forward.
        /// </summary>
        public bool VerifyRelNoInBothDataBaseAndSourceCode()
        {
            // With no connection string there is no database release to compare, so the check
            // passes.
            if (string.IsNullOrEmpty(connectionString)) return true;
            int minorRelNum;
            // Compares only major numbers. A database at release 410 with assembly major 412
            // passes, and one at 415 fails. An empty ReleaseInfo/LConfig result gives 0 after its
            // message, so that case passes too.
            return GetLCurrentVersion(out minorRelNum) <= Assembly.GetExecutingAssembly().GetName().Version.Major;
        }

        /// <summary>
        /// False when LandevelDataInsert.sql is there without the menu or the MstType values that
        /// the updation takes from it.
        /// </summary>
        public bool VerifyRelNoInBothDataBaseAndInsertFile()
        {
            // An absent insert file does not fail the check. The Menu and MstType steps then get
            // an empty script.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "LandevelDataInsert.sql")) return true;
            // Both marker blocks must be found. A file holding only the Menu block fails the
            // check.
            return !string.IsNullOrEmpty(GetMenuDefaultValuesFromFile()) && !string.IsNullOrEmpty(GetMstTypeDefaultValuesFromFile());
        }

        /// <summary>
        /// Reads the company's database from the config and tells whether its licence holds for
        /// this machine: the licence key must be the licence cipher's key of the system code
        /// joined with the database id, module and user counts. A refused cipher is no licence.
        /// </summary>
        public async Task<bool> ValidationForReleaseUpdationAutorization(bool isEncryption)
        {
            // Fills connectionString, and possibly approval, before the authorization query runs
            // against that database.
            await GetDataBaseName();
            // The encrypted table is read in full, while the plain table is filtered to rows with
            // Status=1.
            string table = isEncryption ? "dbo.ECRSecurityAuthorization" : "dbo.SecurityAuthorization where Status=1";
            // FOR XML RAW turns the row into a ClientData element whose attributes are the
            // selected columns. A NULL column produces no attribute at all.
            string response = sh.GetResult(connectionString, " Select DB_ID() as DataBaseId,AuthorizedKey,Module,LANUsers,OnlineUsers,MobileUsers from " + table + Environment.NewLine +
                                                             " For XML RAW('ClientData')");
            // An empty result means no authorization row, which counts as not authorized.
            if (string.IsNullOrEmpty(response)) return false;
            XElement clientData = XElement.Parse(response);
            if (clientData.Attribute("AuthorizedKey") == null) return false;
            TripleDESCryptorHelper alg = new TripleDESCryptorHelper();
            try
            {
                // A missing attribute becomes an empty string. From the encrypted table each
                // present value is first decrypted, while the plain table's values are used as
                // stored.
                Func<string, string> value = name => clientData.Attribute(name) == null ? string.Empty
                    : isEncryption ? alg.Decrypt(clientData.Attribute(name).Value) : clientData.Attribute(name).Value;
                // DataBaseId comes from DB_ID() and is never decrypted. For example, system code
                // "S", database id 7, module "M" and counts 5, 0 and 2 join to "S7M502".
                string combinationCode = _headerData.SystemCode + clientData.Attribute("DataBaseId").Value + value("Module") +
                                         value("LANUsers") + value("OnlineUsers") + value("MobileUsers");
                // The stored key, decrypted when the encrypted table is used, must equal the
                // encryption of the joined code exactly, with a case-sensitive comparison.
                return value("AuthorizedKey") == alg.Encrypt(combinationCode, true);
            }
            catch (UnauthorizedAccessException)
            {
                // Only UnauthorizedAccessException is turned into false here. Any other exception
                // from the cipher propagates to the caller.
                return false;
            }
        }

        /// <summary>
        /// Gathers the per-run header values that later go into ReleaseInfo rows, licence checks
        /// and DLL handling.
        /// </summary>
        private SetUpData GetCurrentDetails()
        {
            SetUpData headerData = new SetUpData();
            LicenseGenerator _licenseSystemCode = new LicenseGenerator();

            //Get The CurrentVersions
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            headerData.CurrentVersion = version.Major.ToString();
            headerData.CurrentMinorVersion = version.Minor.ToString();
            //Get the Current Date
            Assembly assembly = GetType().Assembly;
            // LCurrentDate is set only when exactly one description attribute exists. Otherwise it
            // stays at whatever SetUpData initializes it to.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 1)
            {
                headerData.LCurrentDate = ((AssemblyDescriptionAttribute)attributes[0]).Description;
                // The description must parse as a date under the current culture. It is then
                // rewritten in the invariant year-month-day form that the ReleaseInfo insert uses.
                DateTime dt = Convert.ToDateTime(headerData.LCurrentDate);
                headerData.LCurrentDate = dt.ToString("yyyy-MM-dd");
            }
            //Get the SystemCode
            headerData.SystemCode = _licenseSystemCode.GetSystemCode();

            return headerData;
        }


        /// <summary>
        /// Tries four config file names in a fixed order and reads only the first one that exists.
        /// When none exists, a message is shown and connectionString keeps its previous value.
        /// </summary>
        public async Task GetDataBaseName()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "Landevel.exe.config";
            // The second name is tried only when the first file is missing, and both share the
            // same read path below.
            if (!File.Exists(path)) path = AppDomain.CurrentDomain.BaseDirectory + "FUSIL.exe.config";
            if (File.Exists(path))
            {
                await GetConnectionStringandLicenceKeyData(path);
            }
            else
            {
                path = AppDomain.CurrentDomain.BaseDirectory + "FUSILINFINITY.exe.config";
                if (File.Exists(path))
                {
                    await GetConnectionStringandLicenceKeyData(path);
                }
                else
                {
                    path = AppDomain.CurrentDomain.BaseDirectory + "Gallanor.exe.config";
                    if (File.Exists(path))
                    {
                        await GetConnectionStringandLicenceKeyData(path);
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "'Config' file not found.");
                        msg.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the connection string and the company and approval settings from one config file.
        /// If the string lacks a catalog, it adds the chosen company as Initial Catalog and then
        /// splits out the server and database names for display.
        /// </summary>
        private async Task GetConnectionStringandLicenceKeyData(string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                // The whole config is read and parsed as XML. Any parse error falls to the catch
                // below, which shows the message.
                string script = file.OpenText().ReadToEnd();
                XElement conXEle = XElement.Parse(script);
                string companies = string.Empty;
                foreach (XElement dataXEle in conXEle.Elements())
                {
                    if (dataXEle.Name.ToString().Equals("connectionStrings"))
                    {
                        foreach (XElement connectionXElement in dataXEle.Elements())
                        {
                            // Only the first child of connectionStrings is used, because of the
                            // break below. Its value is then replaced by whatever
                            // GetCloudConnectionString returns for it.
                            connectionString = connectionXElement.Attribute("connectionString").Value;
                            connectionString = await new ServiceHelper().GetCloudConnectionString(connectionString);
                            break;
                        }
                    }
                    else if (dataXEle.Name.ToString().Equals("appSettings"))
                    {
                        foreach (XElement connectionXElement in dataXEle.Elements())
                        {
                            // Both "CompanyName" and "Companies" write the same variable.
                            // Whichever of them appears later in appSettings wins.
                            if (connectionXElement.Attribute("key") != null && connectionXElement.Attribute("key").Value == "CompanyName")
                            {
                                if (connectionXElement.Attribute("value") != null)
                                {
                                    companies = connectionXElement.Attribute("value").Value;
                                }
                            }

                            if (connectionXElement.Attribute("key") != null && connectionXElement.Attribute("key").Value == "Approval")
                            {
                                if (connectionXElement.Attribute("value") != null)
                                {
                                    int typeId = 0;
                                    // A non-numeric Approval value leaves the approval field
                                    // unchanged, so backups keep running unless it equals 99.
                                    bool IsBackup = Int32.TryParse(connectionXElement.Attribute("value").Value, out typeId);
                                    if (IsBackup)
                                    {
                                        approval = typeId;
                                    }
                                }
                            }
                            else if (connectionXElement.Attribute("key") != null && connectionXElement.Attribute("key").Value == "Companies")
                            {
                                if (connectionXElement.Attribute("value") != null)
                                {
                                    companies = connectionXElement.Attribute("value").Value;
                                }
                            }
                        }
                    }
                }
                // The catalog test is a plain case-sensitive substring check on the connection
                // string text.
                if (!connectionString.Contains("Initial Catalog"))
                {
                    string company = MultiDataBaseSelection(companies);
                    if (!string.IsNullOrEmpty(company))
                    {
                        // Keeps a single separator. "Data Source=srv;" becomes "Data Source=srv;
                        // Initial Catalog=A", and "Data Source=srv" becomes "Data Source=srv;
                        // Initial Catalog=A".
                        if (connectionString.EndsWith(";")) connectionString = connectionString + " Initial Catalog=" + company; else connectionString = connectionString + "; Initial Catalog=" + company;
                    }
                }
                // Scans every semicolon-separated part. When several parts contain the same key,
                // the last one is kept.
                string[] arrConstring = connectionString.Split(';');
                if (arrConstring.Count() > 0)
                {
                    foreach (string s in arrConstring)
                    {
                        if (s.Contains("Data Source"))
                            serverName = s;
                        else if (s.Contains("Initial Catalog"))
                            databaseName = s;
                    }
                }
                // Strips each saved "key=value" part down to its value. This must follow the scan
                // above, because the scan stores whole parts.
                serverName = GetServerName(serverName);
                databaseName = GetDataBaseName(databaseName);
            }
            catch (Exception ex)
            {
                // A failure leaves connectionString, serverName and databaseName with whatever
                // values they had reached, and the caller is not told.
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, ex.Message);
                msg.ShowDialog();
            }
        }
        /// <summary>
        /// Turns the comma-separated company setting into a single database name. "A, B" becomes
        /// the trimmed list "A" and "B". One entry is returned directly, several entries go through
        /// MultiDataBaseWindow, and an empty setting gives an empty string so no catalog is added.
        /// </summary>
        private string MultiDataBaseSelection(string companies)
        {
            List<string> _companiesList = new List<string>();
            if (!string.IsNullOrEmpty(companies))
            {
                string[] arrCompanies = companies.Split(',');
                if (arrCompanies != null && arrCompanies.Count() > 0)
                {
                    foreach (string s in arrCompanies)
                    {
                        _companiesList.Add(s.Trim());
                    }
                }
            }

            if (_companiesList != null && _companiesList.Count > 0)
            {
                if (_companiesList.Count == 1)
                {
                    return _companiesList[0];
                }
                else
                {
                    MultiDataBaseWindow multiDataBaseWindow = new MultiDataBaseWindow(_companiesList);
                    // When the window's okClick is false, the first company in the list is used
                    // instead of the window's choice.
                    if (multiDataBaseWindow.okClick)
                    {
                        return multiDataBaseWindow.company;
                    }
                    else
                    {
                        return _companiesList[0];
                    }

                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the database's major release and sets minorRelNum to its minor release. Both
        /// stay 0 when the query returns nothing, and in that case the message below is shown.
        /// </summary>
        public int GetLCurrentVersion(out int minorRelNum)
        {
            minorRelNum = 0;
            int relNum = 0;
            // Takes the ReleaseInfo row with the highest EntityId. When that table is missing or
            // empty, it falls back to LConfig's latest LCurrentVersion with minor 0, so databases
            // without ReleaseInfo still report a release.
            string script = " IF Exists(Select * from sys.tables Where name='ReleaseInfo') " + Environment.NewLine +
                               " Begin " + Environment.NewLine +
                               " IF Exists(Select top(1) * From dbo.ReleaseInfo Order by EntityId Desc ) " + Environment.NewLine +
                               " Begin " + Environment.NewLine +
                               " Select top(1) * From dbo.ReleaseInfo Order by EntityId Desc " + Environment.NewLine +
                               " FOR XML RAW('ReleaseInfoData') ,ROOT('ReleaseInfo') " + Environment.NewLine +
                               " End " + Environment.NewLine +
                               " Else " + Environment.NewLine +
                               " Begin " + Environment.NewLine +
                               " Select top(1) LCurrentVersion as ReleaseNo, 0 as MinorReleaseNo From dbo.LConfig Order by EntityId Desc " + Environment.NewLine +
                               " FOR XML RAW('ReleaseInfoData') ,ROOT('ReleaseInfo') " + Environment.NewLine +
                               " End " + Environment.NewLine +
                               " End " + Environment.NewLine +
                               " Else " + Environment.NewLine +
                               " Begin " + Environment.NewLine +
                               " Select top(1) LCurrentVersion as ReleaseNo, 0 as MinorReleaseNo From dbo.LConfig Order by EntityId Desc " + Environment.NewLine +
                               " FOR XML RAW('ReleaseInfoData') ,ROOT('ReleaseInfo') " + Environment.NewLine +
                               " End ";
            string result = sh.GetResult(connectionString, script);
            if (!string.IsNullOrEmpty(result))
            {
                XElement sqlxEleData = XElement.Parse(result);
                // If several elements came back, the last one's values win. Convert.ToInt32 throws
                // on a non-numeric ReleaseNo.
                foreach (XElement partnerXEle in sqlxEleData.Elements())
                {
                    if (partnerXEle.Attribute("ReleaseNo") != null) relNum = Convert.ToInt32(partnerXEle.Attribute("ReleaseNo").Value);
                    if (partnerXEle.Attribute("MinorReleaseNo") != null) minorRelNum = Convert.ToInt32(partnerXEle.Attribute("MinorReleaseNo").Value);
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please insert one row in ReleaseInfo Table");
                msg.ShowDialog();
            }
            return relNum;
        }

        /// <summary>
        /// Reads LMode from the LConfig row with the lowest EntityId. When that value is empty, it
        /// asks the user for Online or Offline and writes the answer back. It returns false on
        /// every path, and its caller ignores the result.
        /// </summary>
        public bool GetLModeValidation()
        {
            string script = "Select top(1) * From dbo.LConfig Order by EntityId " + Environment.NewLine +
                              " FOR XML RAW('LicenceInfoData') ,ROOT('LicenceInfo') ";
            string result = sh.GetResult(connectionString, script);
            if (!string.IsNullOrEmpty(result))
            {
                XElement sqlxEleData = XElement.Parse(result);
                foreach (XElement partnerXEle in sqlxEleData.Elements())
                {
                    if (partnerXEle.Attribute("LMode") != null) lMode = partnerXEle.Attribute("LMode").Value;
                    #region Mode Implementation
                    if (string.IsNullOrEmpty(lMode))
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "This database LMode is empty. Do you want to set database Mode 'Online' then click yes (or) 'Offline' then click no.", "Yes", "No");
                        msg.ShowDialog();
                        // Yes selects "Online". Any other close of the dialog selects "Offline".
                        if (msg.OKClicked)
                        {
                            lMode = "Online";
                        }
                        else
                        {
                            lMode = "Offline";
                        }
                        // The update has no Where clause, so every LConfig row receives the chosen
                        // mode, not only the row that was read.
                        SQLExecuteNonQuery("Update dbo.LConfig Set LMode='" + lMode + "'");
                    }
                    #endregion
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please insert one row in LConfig Table");
                msg.ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Splits on "=" and keeps the second piece. "Data Source=srv" gives "srv". An empty input
        /// comes back unchanged.
        /// </summary>
        private string GetServerName(string serverName)
        {
            if (!string.IsNullOrEmpty(serverName))
            {
                string[] arrServerName = serverName.Split('=');
                if (arrServerName.Count() > 0)
                {
                    serverName = arrServerName[1];
                }
            }
            return serverName;
        }

        /// <summary>
        /// Works like GetServerName for the catalog part: " Initial Catalog=Sales" gives "Sales".
        /// </summary>
        private string GetDataBaseName(string databaseName)
        {
            if (!string.IsNullOrEmpty(databaseName))
            {
                string[] arrDataBaseName = databaseName.Split('=');
                if (arrDataBaseName.Count() > 0)
                {
                    databaseName = arrDataBaseName[1];
                }
            }
            return databaseName;
        }

        /// <summary>
        /// Takes every GO-separated batch containing "CREATE Procedure", case-insensitively. It
        /// runs the batch unchanged when no procedure of that name exists, and otherwise rewrites
        /// its leading keyword to Alter. The first failure shows a message and returns false, and
        /// the batches applied before it stay applied.
        /// </summary>
        public bool GetStoredProceduresListAndUpdateToDataBase(string dataBaseScript)
        {
            bool value = false;
            try
            {
                string message = string.Empty;
                Dictionary<string, string> dictionary = GetCureentReleaseDataBaseObjectsList(dataBaseScript, "CREATE Procedure");
                // Lists existing procedure names from every schema with no schema prefix, so a
                // same-named procedure in another schema also counts as existing.
                List<string> procedureNames = GetOldStoredProcedureNamesListNew().OrderBy(x => x).ToList();
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    try
                    {
                        // string.Equals is ordinal and case-sensitive. A script name "GetX"
                        // therefore does not match an existing "getx", and the batch would be run
                        // as a CREATE.
                        List<string> lst = procedureNames.Where(x => x.Equals(pair.Value)).ToList();
                        if (lst != null && lst.Count == 0)
                        {
                            SQLExecuteNonQuery(pair.Key);
                        }
                        else
                        {
                            // Cuts off exactly as many characters as "CREATE Procedure" has. The
                            // trimmed batch must therefore start with that keyword in some letter
                            // case. "CREATE Procedure [dbo].[X] @a int AS ..." becomes "Alter
                            // Procedure  [dbo].[X] @a int AS ...".
                            string fullProcedure = pair.Key.Trim().Remove(0, "CREATE Procedure".Length);
                            string script = "Alter Procedure " + fullProcedure;
                            SQLExecuteNonQuery(script);
                        }
                    }
                    catch (Exception ex)
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, pair.Key + " Stored Procedures " + ex.Message);
                        msg.ShowDialog();
                        return false;
                    }
                }
                value = true;
            }
            catch (Exception ex)
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Stored Procedures " + ex.Message);
                msg.ShowDialog();
                return false;
            }
            return value;
        }

        /// <summary>
        /// Maps each matching batch's full text to the object name parsed from it. Because the text
        /// is the key, two identical batches make Add throw. The catch then shows a message and
        /// returns only the entries gathered so far.
        /// </summary>
        private Dictionary<string, string> GetCureentReleaseDataBaseObjectsList(string script, string function)
        {
            Dictionary<string, string> _currentDataBaseObjectsList = new Dictionary<string, string>();
            try
            {
                // GO counts as a separator only when it stands alone on its line, in any case and
                // with optional surrounding whitespace. "A\nGO\nB" splits into "A\n" and "\nB",
                // and the GO line itself is dropped.
                IEnumerable<string> sqlCommands = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                foreach (string commandString in sqlCommands)
                {
                    if (commandString.Trim() != "")
                    {
                        // The match is a case-insensitive substring test, so a batch that contains
                        // the phrase anywhere, even in a comment, is also taken.
                        if (commandString.ToLower().Contains(function.ToLower()))
                        {
                            string objectName = GetSPName(commandString);
                            _currentDataBaseObjectsList.Add(commandString, objectName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "GetCureentReleaseDataBaseObjectsList Method " + ex.Message);
                msg.ShowDialog();
            }
            return _currentDataBaseObjectsList;
        }

        /// <summary>
        /// Unlike ExecuteNonQuery below, this passes empty scripts on as well.
        /// </summary>
        private void SQLExecuteNonQuery(string script)
        {
            sh.GetResult(connectionString, script);
        }

        /// <summary>
        /// Reads the procedure names through its own connection, separately from the scripts passed
        /// to sh.GetResult.
        /// </summary>
        private List<string> GetOldStoredProcedureNamesListNew()
        {
            List<string> spNames = new List<string>();
            string SQL = "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE'";

            SqlConnection cn = new SqlConnection(connectionString);
            cn.Open();
            using (cn)
            {
                string name = string.Empty;
                SqlCommand cmd = new SqlCommand(SQL, cn);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        spNames.Add(reader[0].ToString());
                    }   // while
                }
            }
            cn.Close();
            return spNames;
        }

        private string GetSPName(string commandString)
        {
            string functionName = "CREATE Procedure";
            // The name is taken from the text before the first "@", up to the closing "]". It must
            // begin "CREATE Procedure [dbo].[". For example, "CREATE Procedure [dbo].[GetX] @a int"
            // gives "GetX", as does "CREATE Procedure [dbo].[GetX] AS ...".
            string[] SourceName = commandString.Trim().Split('@');
            if (SourceName.Count() > 0)
            {
                string seconStr = SourceName[0].Remove(0, functionName.Length).Trim();
                string dboStart = "[dbo].[";
                string func_name = seconStr.Remove(0, dboStart.Length).Trim();
                int nameEnd = func_name.IndexOf(']');
                if (nameEnd >= 0) func_name = func_name.Substring(0, nameEnd);
                // Removes every character other than letters, digits, %, space, dot and underscore
                // before trimming, so the name is compared without brackets or quotes.
                func_name = Regex.Replace(func_name, "[^a-zA-Z0-9% ._]", string.Empty).ToString().Trim();
                return func_name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Handles function batches the way procedures are handled, keyed on "Create function".
        /// There is no per-batch catch here, so the first failure, including a duplicate batch in
        /// the list builder, skips every remaining function and returns false after one message.
        /// </summary>
        public bool GetFunctionsListAndUpdateToDataBase(string dataBaseScript)
        {
            bool value = false;
            try
            {
                Dictionary<string, string> dictionary = GetCureentReleaseDataBaseFunctionsList(dataBaseScript, "Create function");
                List<string> funcNames = GetOldFunctionNamesList().OrderBy(x => x).ToList();
                string message = string.Empty;
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    List<string> lst = funcNames.Where(x => x.Equals(pair.Value)).ToList();
                    if (lst != null && lst.Count == 0)
                    {
                        SQLExecuteNonQuery(pair.Key);
                    }
                    else
                    {
                        // "Create function" is 15 characters, so a trimmed batch "CREATE FUNCTION
                        // [dbo].[FnA](...)" becomes "Alter Function  [dbo].[FnA](...)".
                        string fullFunction = pair.Key.Trim().Remove(0, "Create function".Length);
                        string script = "Alter Function " + fullFunction;
                        SQLExecuteNonQuery(script);
                    }
                }
                value = true;
            }
            catch (Exception ex)
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Functions " + ex.Message);
                msg.ShowDialog();
                return false;
            }
            return value;
        }

        /// <summary>
        /// Reads every scalar and table-valued function name, without schema, for the
        /// create-or-alter decision.
        /// </summary>
        private List<string> GetOldFunctionNamesList()
        {
            List<string> funcNames = new List<string>();
            string SQL = "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'FUNCTION'";

            SqlConnection cn = new SqlConnection(connectionString);
            cn.Open();
            using (cn)
            {
                string name = string.Empty;
                SqlCommand cmd = new SqlCommand(SQL, cn);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        funcNames.Add(reader[0].ToString());
                    }   // while
                }
            }
            cn.Close();
            return funcNames;
        }

        /// <summary>
        /// Same GO split and substring filter as the procedure list, but without a catch. A
        /// duplicate batch therefore throws into GetFunctionsListAndUpdateToDataBase.
        /// </summary>
        private Dictionary<string, string> GetCureentReleaseDataBaseFunctionsList(string script, string function)
        {
            Dictionary<string, string> _currentDataBaseObjectsList = new Dictionary<string, string>();
            IEnumerable<string> sqlCommands = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (string commandString in sqlCommands)
            {
                if (commandString.Trim() != "")
                {
                    if (commandString.Trim().ToLower().Contains(function.ToLower()))
                    {
                        string funcName = GetFunctionName(commandString);
                        _currentDataBaseObjectsList.Add(commandString, funcName);
                    }
                }
            }
            return _currentDataBaseObjectsList;
        }

        private string GetFunctionName(string commandString)
        {
            string functionName = "CREATE Function";
            string[] SourceName = commandString.Trim().Split('(');
            if (SourceName.Count() > 0)
            {
                string seconStr = SourceName[0].Remove(0, functionName.Length).Trim();
                string dboStart = "[dbo].[";
                string func_name = seconStr.Remove(0, dboStart.Length).Trim();
                func_name = Regex.Replace(func_name, "[^a-zA-Z0-9% ._]", string.Empty).ToString().Trim();
                return func_name;
            }
            return string.Empty;
        }

        /// <summary>
        /// sys.triggers lists both table and database-level triggers, and all of them are compared
        /// by bare name.
        /// </summary>
        private List<string> GetOldTriggerNamesList()
        {
            List<string> funcNames = new List<string>();
            string SQL = "SELECT name FROM sys.triggers";
            SqlConnection cn = new SqlConnection(connectionString);

            cn.Open();
            using (cn)
            {
                string name = string.Empty;
                SqlCommand cmd = new SqlCommand(SQL, cn);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        funcNames.Add(reader[0].ToString());
                    }   // while
                }
            }
            cn.Close();
            return funcNames;
        }

        /// <summary>
        /// Handles trigger batches keyed on "Create Trigger", with the same create-or-alter rule as
        /// for functions. Any failure ends the loop and returns false, and the major update still
        /// goes on to its later steps.
        /// </summary>
        public bool GetTriggersListAndUpdateToDataBase(string dataBaseScript)
        {
            bool value = false;
            try
            {
                Dictionary<string, string> dictionary = GetCureentReleaseDataBaseTriggersList(dataBaseScript, "Create Trigger");
                List<string> funcNames = GetOldTriggerNamesList().OrderBy(x => x).ToList();
                string message = string.Empty;
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    List<string> lst = funcNames.Where(x => x.Equals(pair.Value)).ToList();
                    if (lst != null && lst.Count == 0)
                    {
                        SQLExecuteNonQuery(pair.Key);
                    }
                    else
                    {
                        // "Create Trigger" is 14 characters, so a trimmed batch must start with
                        // that keyword for the Alter form to be valid.
                        string fullFunction = pair.Key.Trim().Remove(0, "Create Trigger".Length);
                        string script = "Alter Trigger " + fullFunction;
                        SQLExecuteNonQuery(script);
                    }
                }
                value = true;
            }
            catch (Exception ex)
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Triggers" + ex.Message);
                msg.ShowDialog();
                return false;
            }
            return value;
        }

        private Dictionary<string, string> GetCureentReleaseDataBaseTriggersList(string script, string function)
        {
            Dictionary<string, string> _currentDataBaseObjectsList = new Dictionary<string, string>();
            IEnumerable<string> sqlCommands = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (string commandString in sqlCommands)
            {
                if (commandString.Trim() != "")
                {
                    if (commandString.Trim().ToLower().Contains(function.ToLower()))
                    {
                        string funcName = GetObjectName(commandString, function);
                        _currentDataBaseObjectsList.Add(commandString, funcName);
                    }
                }
            }
            return _currentDataBaseObjectsList;
        }

        /// <summary>
        /// Returns the first bracketed name that follows a create, alter or drop keyword, an object
        /// kind, exactly one whitespace character and "[dbo].". "CREATE TRIGGER [dbo].[TrgA] ON
        /// ..." gives "TrgA". With two spaces or no [dbo]. prefix it gives an empty string, which
        /// matches no existing trigger, so the batch is run as a CREATE.
        /// </summary>
        private string GetObjectName(string commandString, string function)
        {
            string objectName = string.Empty;
            Regex regex = new Regex(@"(?<=\b(create|alter|drop)\s+(procedure|proc|table|trigger|view|function)\b\s\[dbo\].)\[.*?\]", RegexOptions.IgnoreCase);
            Match match = regex.Match(commandString);
            while (match.Success)
            {
                objectName = match.Value.Trim().Replace("[", "");
                objectName = objectName.Trim().Replace("]", "");
                return objectName;
            }
            return objectName;
        }

        /// <summary>
        /// Appends one ReleaseInfo row by column position: major version, assembly date, today's
        /// date, the current time and the given minor number. GetLCurrentVersion reads the highest
        /// EntityId, so this row becomes the reported release.
        /// </summary>
        public void UpdateVersionNosInReleaseInfoTable(string currentMinorVersion)
        {
            string updDate = DateTime.Now.ToString("yyyy-MM-dd");
            string updtime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            string script = " Insert into dbo.ReleaseInfo Values " + Environment.NewLine +
                         " ('" + _headerData.CurrentVersion + "','" + _headerData.LCurrentDate + "', '" + updDate + "','" + updtime + "', '" + currentMinorVersion + "')";

            sh.GetResult(connectionString, script);
        }

        /// <summary>
        /// Rebuilds Menu while keeping local changes. It snapshots the current rows, replaces them
        /// with the file's block and re-applies the old captions. It then restores old hide flags,
        /// re-inserts old items missing from the new menu and restores parent ids that match no
        /// current parent. The snapshot must be taken before the delete, since every later step
        /// reads from it.
        /// </summary>
        public void UpdationOfMenuTable()
        {
            XElement oldMenuXEle = GetOldMenuXEle();
            DefaultValuesInsertion _defaultValues = new DefaultValuesInsertion();
            // The insert block is read from the file before anything is deleted.
            string menuInsertionQuery = GetMenuDefaultValuesFromFile();
            if (oldMenuXEle != null)
            {
                DeletionOfOldMenu();
                InsertionOfNewMenu(menuInsertionQuery);
                List<XElement> existedMenuIds = oldMenuXEle.Elements().Where(x => !string.IsNullOrEmpty(x.Attribute("MenuItemCaption").Value)).ToList();
                if (existedMenuIds != null && existedMenuIds.Count > 0)
                {
                    foreach (XElement menuXEle in existedMenuIds)
                    {
                        // This list always contains menuXEle itself, so every old item with a
                        // non-empty caption gets that caption written back over the file's
                        // caption.
                        List<XElement> exitedMenuCaptionList = oldMenuXEle.Elements().Where(x => x.Attribute("MenuItemId").Value.Equals(menuXEle.Attribute("MenuItemId").Value)).ToList();
                        if (exitedMenuCaptionList != null && exitedMenuCaptionList.Count > 0)
                        {
                            UpdatingMenuCaptionAndHideOption(menuXEle);
                        }
                    }
                }
                // Runs the three restore steps in this order. Hide flags are written first,
                // missing items are then inserted with their old values, and parent ids are
                // checked last against the menu as it stands after those inserts.
                MenuItemHideUpdationProcess(oldMenuXEle);
                AlreadyExistedMenuInsertProcess(oldMenuXEle);
                MenuItemParentIdupdationProcess(oldMenuXEle);
            }
            else
            {
                // With no readable old menu there is nothing to restore, and the file's block is
                // inserted as it stands.
                InsertionOfNewMenu(menuInsertionQuery);
            }
        }

        /// <summary>
        /// Returns the lines from the first line containing the Menu start marker through the line
        /// containing its end marker, with both marker lines included and each line ending in a
        /// newline. With no start marker it returns empty, and with no end marker it returns the
        /// rest of the file.
        /// </summary>
        public string GetMenuDefaultValuesFromFile()
        {
            string Qry = string.Empty;
            string path = AppDomain.CurrentDomain.BaseDirectory + "LandevelDataInsert.sql";
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    long count = 0;
                    string str;
                    while ((str = sr.ReadLine()) != null)
                    {
                        long pos = sr.BaseStream.Position;
                        if (str.Contains("/**@MenuVal**/") || count > 0)
                        {
                            count = 1;
                            string templstExists = str + Environment.NewLine;
                            Qry = Qry + templstExists;
                            if (str.Contains("/**MenuVal@**/"))
                            {
                                break;
                            }
                        }
                    }   // end while
                }
            }
            return Qry;
        }

        /// <summary>
        /// Builds one batch with an update per old row, for example "Update dbo.Menu set
        /// MenuItemHide = '1' Where MenuItemId =12". Ids the new menu lacks simply update nothing.
        /// </summary>
        private void MenuItemHideUpdationProcess(XElement oldMenuDataXEle)
        {
            StringBuilder sb = new StringBuilder();
            foreach (XElement ele in oldMenuDataXEle.Elements())
            {
                string script = "Update dbo.Menu set MenuItemHide = '" + SqlQuote(ele.Attribute("MenuItemHide").Value) + "' Where MenuItemId =" + ele.Attribute("MenuItemId").Value;
                sb.AppendLine(script);
            }
            sh.GetResult(connectionString, sb.ToString());
        }

        /// <summary>
        /// Re-reads Menu, which by now holds the file's rows plus the re-inserted items. For each
        /// old item whose MenuItemParentId equals no parent id in that current menu, it writes the
        /// old parent id back onto the row with the same MenuItemId.
        /// </summary>
        private void MenuItemParentIdupdationProcess(XElement oldMenuDataXEle)
        {
            XElement defaultMenuXele = GetOldMenuXEle();
            List<XElement> childMenuList = new List<XElement>();
            List<XElement> menunList = oldMenuDataXEle.Elements().Where(x => !string.IsNullOrEmpty(x.Attribute("MenuItemId").Value)).ToList();
            foreach (XElement xele in menunList)
            {
                List<XElement> anyParenyId = defaultMenuXele.Elements().Where(x => x.Attribute("MenuItemParentId").Value == xele.Attribute("MenuItemParentId").Value).ToList();
                if (anyParenyId != null && anyParenyId.Count() == 0)
                {
                    childMenuList.Add(xele);
                }
            }
            if (childMenuList != null && childMenuList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (XElement ele in childMenuList)
                {
                    string script = "Update dbo.Menu set MenuItemParentId = '" + SqlQuote(ele.Attribute("MenuItemParentId").Value) + "' Where MenuItemId =" + ele.Attribute("MenuItemId").Value;
                    sb.AppendLine(script);
                }
                sh.GetResult(connectionString, sb.ToString());
            }
        }

        /// <summary>
        /// Compares the old snapshot with Menu as it now stands after the file insert. Old items
        /// whose MenuItemId no longer exists are inserted again with all their old column values.
        /// </summary>
        private void AlreadyExistedMenuInsertProcess(XElement oldMenuXEle)
        {
            XElement defaultMenuXele = GetOldMenuXEle();
            List<XElement> existingMenuList = new List<XElement>();
            List<XElement> oldMenuItemList = oldMenuXEle.Elements().Where(x => !string.IsNullOrEmpty(x.Attribute("MenuItemId").Value)).ToList();
            foreach (XElement xele in oldMenuItemList)
            {
                List<XElement> anyMenuCaption = defaultMenuXele.Elements().Where(x => x.Attribute("MenuItemId").Value == xele.Attribute("MenuItemId").Value).ToList();
                if (anyMenuCaption != null && anyMenuCaption.Count() == 0)
                {
                    existingMenuList.Add(xele);
                }
            }
            if (existingMenuList != null && existingMenuList.Count > 0)
            {
                ExistedMenuScriptAndInsetProcess(existingMenuList);
            }
        }

        /// <summary>
        /// Wraps the rows in a Menu root and opens it with OPENXML. "With dbo.Menu" maps each
        /// MenuData attribute to the table column of the same name, so an attribute missing because
        /// it was NULL becomes NULL again.
        /// </summary>
        private void ExistedMenuScriptAndInsetProcess(List<XElement> existingMenuList)
        {
            XElement mainXele = new XElement("Menu");
            mainXele.Add(existingMenuList);
            string menuInsertionQuery = "Declare @input as XML " + Environment.NewLine + " Set @input='" + SqlQuote(mainXele.ToString()) + "'" + Environment.NewLine + " Declare @xmlCountReplaceVoucherNo int " + Environment.NewLine + " exec sp_xml_preparedocument @xmlCountReplaceVoucherNo output, @input " +
                 Environment.NewLine + " Insert Into dbo.Menu " + Environment.NewLine + " Select * From Openxml (@xmlCountReplaceVoucherNo,'/Menu/MenuData') With dbo.Menu";
            sh.GetResult(connectionString, menuInsertionQuery);

        }

        /// <summary>
        /// Writes only the caption, with quotes doubled by SqlQuote, back to the row with the same
        /// MenuItemId.
        /// </summary>
        private void UpdatingMenuCaptionAndHideOption(XElement oldMenuXEle)
        {
            string menuInsertionQuery = "Update dbo.Menu Set MenuItemCaption ='" + SqlQuote(oldMenuXEle.Attribute("MenuItemCaption").Value) + "' Where MenuItemId =" + oldMenuXEle.Attribute("MenuItemId").Value;
            sh.GetResult(connectionString, menuInsertionQuery);
        }

        /// <summary>
        /// Returns the current Menu rows as MenuData elements under a Menu root whenever it is
        /// called, not only the pre-update rows. It returns null when the query gives nothing back.
        /// </summary>
        public XElement GetOldMenuXEle()
        {
            string script = "Select * From dbo.Menu" + Environment.NewLine +
                               " FOR XML RAW('MenuData') ,ROOT('Menu') ";
            string result = sh.GetResult(connectionString, script);
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            return null;
        }

        public void DeletionOfOldMenu()
        {
            // Removes every Menu row. UpdationOfMenuTable takes its snapshot before this runs.
            string script = " Delete From dbo.Menu";
            sh.GetResult(connectionString, script);
        }

        /// <summary>
        /// Passes any script on unchanged. UpdationOfMstTypeTable also uses it to run the renamed
        /// MstType block.
        /// </summary>
        public void InsertionOfNewMenu(string menuInsertionQuery)
        {
            sh.GetResult(connectionString, menuInsertionQuery);
        }

        /// <summary>
        /// Loads the file's MstType block into a temporary table by renaming the table in the
        /// script text. It reads the result and drops the temporary table, then merges into
        /// MstType. New TypeIds are inserted and changed names updated, and no existing row is
        /// removed. The merge runs only when both reads returned data.
        /// </summary>
        public void UpdationOfMstTypeTable()
        {
            XElement oldMstTypeXEle = GetOldMstTypeXEle();
            DefaultValuesInsertion _defaultValues = new DefaultValuesInsertion();
            string mstTypeInsertionQuery = GetMstTypeDefaultValuesFromFile();
            CreationOfTempTable();
            // The replace is textual and case-sensitive, so every "MstType" in the block,
            // including "dbo.MstType", becomes "TempMstType", and other casings are left alone.
            string script = mstTypeInsertionQuery.Replace("MstType", "TempMstType");
            InsertionOfNewMenu(script);
            XElement newMstTypeXEle = GetTempMstTypeXEle();
            DeletionOfTempMstTypeTable();
            if (oldMstTypeXEle != null && newMstTypeXEle != null)
                UpdatingMstTypeValues(oldMstTypeXEle, newMstTypeXEle);
        }

        /// <summary>
        /// Same extraction as GetMenuDefaultValuesFromFile, using the MstType start and end
        /// markers.
        /// </summary>
        public string GetMstTypeDefaultValuesFromFile()
        {
            string Qry = string.Empty;
            string path = AppDomain.CurrentDomain.BaseDirectory + "LandevelDataInsert.sql";
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    long count = 0;
                    string str;
                    while ((str = sr.ReadLine()) != null)
                    {
                        long pos = sr.BaseStream.Position;
                        if (str.Contains("/**@MstTypeVal**/") || count > 0)
                        {
                            count = 1;
                            string templstExists = str + Environment.NewLine;
                            Qry = Qry + templstExists;
                            if (str.Contains("/**MstTypeVal@**/"))
                            {
                                break;
                            }
                        }
                    }   // end while
                }
            }
            return Qry;
        }

        /// <summary>
        /// For each TypeId in the new data, a missing id is inserted and an existing id whose
        /// TypeName differs is renamed. For example, new id 5 "Cash" absent from the old rows gives
        /// "Insert into dbo.MstType Values (5,'Cash')".
        /// </summary>
        private void UpdatingMstTypeValues(XElement oldMstTypeDataXEle, XElement newMstTypeDataXEle)
        {
            foreach (XElement dataXEle in newMstTypeDataXEle.Elements())
            {

                List<XElement> lst = oldMstTypeDataXEle.Elements().Where(x => x.Attribute("TypeId").Value.Equals(dataXEle.Attribute("TypeId").Value)).ToList();
                if (lst != null && lst.Count == 0)
                {
                    string dataQuery = "Insert into dbo.MstType Values ";
                    string typeid = dataXEle.Attribute("TypeId").Value;
                    string typeName = dataXEle.Attribute("TypeName").Value;
                    // The insert lists no columns, so the two values must fill MstType's
                    // insertable columns in their declared order.
                    dataQuery = dataQuery + "(" + typeid + ",'" + SqlQuote(typeName) + "')";
                    ExecuteNonQuery(dataQuery);
                }
                else
                {
                    if (!lst[0].Attribute("TypeName").Value.Equals(dataXEle.Attribute("TypeName").Value))
                    {
                        string mstTypeUpdateScript = " Update dbo.MstType Set TypeName = '" + SqlQuote(dataXEle.Attribute("TypeName").Value) + "' Where TypeId = " + dataXEle.Attribute("TypeId").Value;
                        ExecuteNonQuery(mstTypeUpdateScript);
                    }
                }

            }
        }

        /// <summary>
        /// Dropped right after its rows are read, so the table only exists during
        /// UpdationOfMstTypeTable.
        /// </summary>
        private void DeletionOfTempMstTypeTable()
        {
            string script = "Drop Table dbo.TempMstType";
            ExecuteNonQuery(script);
        }

        /// <summary>
        /// Mirrors the columns the merge reads. TypeId and TypeName default to 0 and an empty
        /// string when the block leaves them out.
        /// </summary>
        private void CreationOfTempTable()
        {
            string script = "CREATE TABLE [dbo].[TempMstType](" +
                                          "[EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                        " [TypeId] [int] default(0) NOT NULL, " + Environment.NewLine +
                                        " [TypeName] [nvarchar](250) default('') NOT NULL" + Environment.NewLine +
                                         " ) ON [PRIMARY] ";
            ExecuteNonQuery(script);
        }

        /// <summary>
        /// Skips empty scripts, which ExecuteQuery and CommandExecution also treat as nothing to
        /// do.
        /// </summary>
        private void ExecuteNonQuery(string script)
        {
            if (!string.IsNullOrEmpty(script))
            {
                sh.GetResult(connectionString, script);
            }
        }

        private string SqlQuote(string value)
        {
            // Doubles each single quote so the value fits inside a quoted SQL literal, for example
            // "it's" becomes "it''s". Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        public XElement GetOldMstTypeXEle()
        {
            string script = "Select * From dbo.MstType" + Environment.NewLine +
                               " FOR XML RAW('MstTypeData') ,ROOT('MstType') ";
            string result = sh.GetResult(connectionString, script);
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            return null;
        }

        public XElement GetTempMstTypeXEle()
        {
            // Uses the same MstTypeData and MstType element names as GetOldMstTypeXEle, so both
            // sets are compared attribute by attribute.
            string script = "Select * From dbo.TempMstType" + Environment.NewLine +
                               " FOR XML RAW('MstTypeData') ,ROOT('MstType') ";
            string result = sh.GetResult(connectionString, script);
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            return null;
        }

        /// <summary>
        /// Runs the full major update when the database's release is below the assembly's major
        /// version, after the user confirms. A database above the assembly's version reaches no
        /// branch and gets no message.
        /// </summary>
        public void ReleasesUpdationProcess()
        {
            string fileData = string.Empty;
            string path = AppDomain.CurrentDomain.BaseDirectory + "LandevelData.sql";
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                if (CheckConnection())
                {
                    FileInfo file = new FileInfo(path);
                    fileData = file.OpenText().ReadToEnd();
                    int newMinorRelNum = 0;
                    // A result of 0 means no release could be read, and the update goes to the
                    // version message instead.
                    int relNum = GetLCurrentVersion(out newMinorRelNum);
                    if (relNum > 0)
                    {
                        Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                        int majRelNum = version.Major;
                        if (relNum < majRelNum)
                        {
                            UpdateWindowUC updatewindow = new UpdateWindowUC();
                            updatewindow.lblserver.Text = "'" + serverName + "'";
                            updatewindow.lbldatabase.Text = "'" + databaseName + "'";
                            updatewindow.lblcurrentrelease.Text = "'" + Convert.ToString(relNum) + "'";
                            updatewindow.lblnewrelease.Text = "'" + Convert.ToString(majRelNum) + "'";

                            CustomWindow updateWindowMsg = new CustomWindow(updatewindow, "Ok", "Cancel", "Release Updation");
                            updateWindowMsg.Height = 220; updateWindowMsg.Width = 320;
                            updateWindowMsg.ShowDialog();
                            if (updateWindowMsg.OKClicked)
                            {
                                bool isChecked = true;
                                // The pre-update backup must succeed, or be skipped through
                                // approval 99, before any schema change is made.
                                isChecked = DataBaseBackUpProcess(true, majRelNum, 0, relNum, newMinorRelNum);
                                if (isChecked)
                                {
                                    #region Table Row Insertion
                                    // Scripts run for each release after the current one up to the
                                    // target. A database at 410 with assembly major 412 gets the
                                    // scripts of 411 and 412. Each call receives the text built so
                                    // far, and its return value replaces it.
                                    int fromRelNum = relNum; fromRelNum++;
                                    TablesScript _tblScpt = new TablesScript();
                                    string colummnInsertScript = string.Empty;
                                    for (int i = fromRelNum; i <= majRelNum; i++)
                                    {
                                        colummnInsertScript = _tblScpt.GetTablesScript(i, colummnInsertScript);
                                    }
                                    // The table scripts run as one command. A failure stops the
                                    // whole update after the backup, and nothing else is applied.
                                    bool columnInsertExecute = CommandExecution(colummnInsertScript);
                                    #endregion
                                    if (columnInsertExecute)
                                    {
                                        #region Procedures And Functions Insertion Process
                                        // Functions, procedures and triggers are applied in this
                                        // order from the same file text. The trigger result is not
                                        // checked by any later step.
                                        bool funcIsCreated = GetFunctionsListAndUpdateToDataBase(fileData);
                                        bool spIsCreated = GetStoredProceduresListAndUpdateToDataBase(fileData);
                                        bool trgIsCreated = GetTriggersListAndUpdateToDataBase(fileData);
                                        #endregion

                                        // Menu and MstType are rebuilt even when the function or
                                        // procedure step failed.
                                        UpdationOfMenuTable();
                                        UpdationOfMstTypeTable();
                                        // The value, LMode, constraint, release-record and report
                                        // steps run only when both the function and the procedure
                                        // steps succeeded.
                                        if (funcIsCreated & spIsCreated)
                                        {
                                            string colummnUpdateScript = string.Empty;
                                            for (int i = fromRelNum; i <= majRelNum; i++)
                                            {
                                                colummnUpdateScript = _tblScpt.GetTableValuesUpdationScript(i, colummnUpdateScript, fromRelNum);
                                            }
                                            CommandExecution(colummnUpdateScript);
                                            #region Setting LMode values
                                            // The LMode menu scripts are built and run only when
                                            // CheckingDatabaseOnlineOrOffline returns true for
                                            // this database.
                                            if (_tblScpt.CheckingDatabaseOnlineOrOffline(connectionString))
                                            {
                                                string lModecolummnUpdateScript = string.Empty;
                                                for (int i = fromRelNum; i <= majRelNum; i++)
                                                {
                                                    lModecolummnUpdateScript = _tblScpt.GetMenuTableValuesUpdationScript(i, lModecolummnUpdateScript, fromRelNum);
                                                }
                                                CommandExecution(lModecolummnUpdateScript);
                                            }
                                            #endregion

                                            #region Constraints Creation Process
                                            string atblkeyScript = string.Empty;
                                            for (int i = fromRelNum; i <= majRelNum; i++)
                                            {

                                                atblkeyScript = _tblScpt.GetTableConstraintsUpdationScript(i, atblkeyScript);
                                            }
                                            // The constraint script is run through a reader so
                                            // that any rows it returns are added to the result
                                            // field and reported after the update.
                                            CommandExecutionAndReturnResult(atblkeyScript);
                                            #endregion
                                            GetLModeValidation();
                                            // Records the new major release with minor "0". A
                                            // later minor update therefore sees relNum equal to
                                            // the major version and minor 0.
                                            UpdateVersionNosInReleaseInfoTable("0");
                                            // Only for target majors above 405, a row is added per
                                            // release from the old release plus one up to the
                                            // target.
                                            if (majRelNum > 405) UpdateVersionNosInOtherReleaseInfoTable(relNum, majRelNum);

                                            #region User Reports

                                            string alterReportScript = string.Empty;
                                            for (int i = fromRelNum; i <= majRelNum; i++)
                                            {
                                                alterReportScript = new UserReportScriptHelp().GetAlterProcedureScript(i, alterReportScript);
                                            }
                                            // The report alter scripts run batch by batch in one
                                            // transaction, so a failure rolls all of them back.
                                            bool isUpdated = ExecuteQuery(alterReportScript);

                                            string createOrUpdateReport = string.Empty;
                                            for (int i = fromRelNum; i <= majRelNum; i++)
                                            {
                                                // Each release from fromRelNum through majRelNum
                                                // gets its own call with the connection string, and
                                                // the results are not checked.
                                                new UserReportScriptHelp().CreateOrUpdatesReports(i, connectionString);
                                            }

                                            #endregion 

                                        }
                                        // The after-update backup runs whenever the table scripts
                                        // succeeded, whether or not the routine steps did, and its
                                        // result is not checked.
                                        DataBaseBackUpProcess(false, majRelNum, 0, relNum, newMinorRelNum);

                                        // The success message is shown whenever the table scripts
                                        // succeeded, even if later steps showed their own error
                                        // messages.
                                        CustomMessageBox msg1 = new CustomMessageBox(MessageType.Message, "Release Updated '" + relNum.ToString() + "' to '" + majRelNum.ToString() + "' Successfully.");
                                        msg1.ShowDialog();
                                        if (!string.IsNullOrEmpty(result))
                                        {
                                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, result + " Please update constraints manually.");
                                            msg.ShowDialog();
                                        }


                                        #region Minor Release Update
                                        // When the assembly has a minor number, the user may go on
                                        // straight into the minor update. That path only works if
                                        // the major release row was written above. Otherwise
                                        // MinorReleasesUpdationProcess still reads the old release
                                        // and asks for the major update first.
                                        if (version.Minor > 0)
                                        {
                                            string message = "Do you want to update minor release?";
                                            CustomMessageBox updmsg = new CustomMessageBox(MessageType.Message, message, "Yes", "No");
                                            updmsg.ShowDialog();
                                            if (updmsg.OKClicked)
                                            {
                                                MinorReleasesUpdationProcess();
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(_headerData.ReleaseLocation))
                                                {
                                                    CustomMessageBox minorCustMsg = new CustomMessageBox(MessageType.Message, "Please update the release no '" + _headerData.CurrentVersion + ".0' dlls manually in release location.");
                                                    minorCustMsg.ShowDialog();
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // With minor 0, the DLL replacement runs here, because
                                            // no minor update follows.
                                            sh.DllsReplacing(_headerData);
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "'Table Changes are not effected");
                                        msg.ShowDialog();
                                    }
                                }
                                else
                                {
                                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Before Release Updation BackUp is not generated properly, Please Contact landevel.");
                                    msg.ShowDialog();
                                }

                            }

                        }
                        else if (relNum == majRelNum)
                        {
                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Already Release Updated.");
                            msg.ShowDialog();
                        }
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Pleae check the VersionNo.");
                        msg.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Pleae check databasename or servername.");
                    msg.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "'LandevelData.sql' File not found.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Reads the current release and, only above 214, loads ReleaseLocation through sh. When no
        /// location is set the major update runs directly; otherwise the application DLL versions
        /// must pass validation first.
        /// </summary>
        public void ReleaseLocationCheckandReleaseUpdation()
        {
            int minorRelNum = 0;
            int relNum = GetLCurrentVersion(out minorRelNum);
            if (relNum > 214) _headerData.ReleaseLocation = sh.GetReleaseLocation(connectionString);
            if (string.IsNullOrEmpty(_headerData.ReleaseLocation))
                ReleasesUpdationProcess();
            else if (!string.IsNullOrEmpty(_headerData.ReleaseLocation))
            {
                if (sh.ValidateApplicationDllsVersion(_headerData))
                {
                    ReleasesUpdationProcess();
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Dlls version mismatch. Please contact landevel.");
                    msg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens a connection only as a test. Any failure, whether the database cannot be opened or
        /// the server cannot be reached, returns false.
        /// </summary>
        private bool CheckConnection()
        {
            try
            {
                SqlConnection myConnection = new SqlConnection(connectionString);
                myConnection.Open();
                return true;
            }
            catch (Exception ex) when (ex.Message.Contains("Cannot open database"))
            {
                return false;
            }
            catch
            {
                // could not open connection because server is unreachable
                return false;
            }
        }

        /// <summary>
        /// Runs the whole script as one command on a fresh connection. GO is a client-side
        /// separator, not T-SQL, so the script must not contain GO lines. An empty script counts as
        /// success, and a failure shows a message and returns false.
        /// </summary>
        private bool CommandExecution(string script)
        {
            bool value = false;
            if (!string.IsNullOrEmpty(script))
            {
                try
                {
                    SqlConnection cn = new SqlConnection(connectionString);
                    cn.Open();
                    using (cn)
                    {
                        SqlCommand cmd = new SqlCommand(script, cn);
                        // A timeout of 0 lets the command run with no time limit, which long
                        // schema scripts need.
                        cmd.CommandTimeout = 0;// SHOULD BE KEPT INITIAL
                        int rows = cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                    value = true;
                }
                catch (Exception ex)
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "CommandExecution Method" + ex.Message);
                    msg.ShowDialog();
                }
            }
            else { return true; }
            return value;
        }

        /// <summary>
        /// Splits the script on lines holding only GO and runs every non-empty batch in one
        /// transaction. Everything commits together, or a failure shows the message and rolls all
        /// batches back. It returns false for an empty connection string or an empty script, unlike
        /// CommandExecution.
        /// </summary>
        public bool ExecuteQuery(string script)
        {
            try
            {
                if (!string.IsNullOrEmpty(connectionString))
                {
                    if (!string.IsNullOrEmpty(script))
                    {
                        SqlTransaction trans = null;

                        using (SqlConnection cn = new SqlConnection(connectionString))
                        {
                            cn.Open();

                            trans = cn.BeginTransaction();

                            IEnumerable<string> sqlCommands = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

                            int executedCount = 0;

                            try
                            {



                                foreach (string commandString in sqlCommands)
                                {
                                    executedCount++;

                                    if (commandString.Trim() != "")
                                    {
                                        SqlCommand cmd = new SqlCommand(commandString, cn);
                                        cmd.Transaction = trans;
                                        cmd.CommandTimeout = 0;
                                        cmd.ExecuteNonQuery();
                                    }
                                }

                                trans.Commit();

                                cn.Close();

                                return true;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("ExecuteQuery Method" + ex.Message);
                                // The rollback undoes every batch run so far on this connection,
                                // so a partly applied report script is never committed.
                                trans.Rollback();
                            }
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                MessageBox.Show("ExecuteQuery Method" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Runs the script as one command and appends the first column of every row to the result
        /// field. Only the first result set is read, since NextResult is never called. An empty
        /// script counts as success.
        /// </summary>
        private bool CommandExecutionAndReturnResult(string script)
        {
            bool value = false;
            if (!string.IsNullOrEmpty(script))
            {
                try
                {
                    SqlConnection cn = new SqlConnection(connectionString);
                    cn.Open();
                    using (cn)
                    {



                        SqlCommand cmd = new SqlCommand(script, cn);





                        cmd.CommandTimeout = 0;// SHOULD BE KEPT INITIAL
                        // CloseConnection closes the connection when the reader is disposed,
                        // before the outer using ends.
                        using (SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                result = result + reader[0]?.ToString();
                            }   // while
                        }
                    }
                    cn.Close();
                    value = true;
                }
                catch (Exception ex)
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "CommandExecutionAndReturnResult" + ex.Message);
                    msg.ShowDialog();
                }
            }
            else { return true; }
            return value;
        }

        #region Minor Release

        /// <summary>
        /// Runs the minor update when the database is at the assembly's major release but a lower
        /// minor one, after the user confirms. For example, 412.1 against 412.3 updates, 412.3
        /// reports it is current, 411.x asks for the major update first, and a higher database
        /// release gets no message.
        /// </summary>
        public void MinorReleasesUpdationProcess()
        {

            string fileData = string.Empty;
            string path = AppDomain.CurrentDomain.BaseDirectory + "MinorLandevelData.sql";
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                if (CheckConnection())
                {
                    FileInfo file = new FileInfo(path);
                    fileData = file.OpenText().ReadToEnd();
                    int minorRelNum = 0;
                    int relNum = GetLCurrentVersion(out minorRelNum);
                    if (relNum > 0)
                    {


                        Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                        int majRelNum = version.Major;
                        int newMinorRelNum = version.Minor;
                        // Both conditions must hold, so a minor update never changes the major
                        // release.
                        if (relNum == majRelNum && minorRelNum < newMinorRelNum)
                        {
                            string msg1 = "Release Updation" +
                                        "\n\nServer Name      :  '" + serverName + "' " +
                                        "\nDatabase Name :  '" + databaseName + "' " +
                                        "\nCurrent Rel No   :  '" + relNum.ToString() + "." + minorRelNum.ToString() + "' " +
                                        "\nNew Rel No        :  '" + majRelNum.ToString() + "." + newMinorRelNum.ToString() + "' " +
                                        "\n\nDo you want to update?";
                            CustomMessageBox confirmMsg = new CustomMessageBox(MessageType.Message, msg1, "Yes", "No");
                            confirmMsg.ShowDialog();
                            if (confirmMsg.OKClicked)
                            {
                                bool isChecked = true;
                                // The backup name carries both the current and the target minor
                                // numbers, unlike the major path's 0.
                                isChecked = DataBaseBackUpProcess(true, majRelNum, newMinorRelNum, relNum, minorRelNum);
                                if (isChecked)
                                {

                                    // Only functions and procedures are applied from the minor
                                    // file. No table, trigger, constraint or report scripts run
                                    // here.
                                    bool funcIsCreated = GetFunctionsListAndUpdateToDataBase(fileData);
                                    bool spIsCreated = GetStoredProceduresListAndUpdateToDataBase(fileData);
                                    UpdationOfMenuTable();
                                    UpdationOfMstTypeTable();
                                    if (funcIsCreated & spIsCreated)
                                    {

                                        // The minor release row is written only when both routine
                                        // steps succeeded, so after a failure the same minor
                                        // update can be offered again.
                                        UpdateVersionNosInReleaseInfoTable(newMinorRelNum.ToString());
                                    }
                                    DataBaseBackUpProcess(false, majRelNum, newMinorRelNum, relNum, minorRelNum);
                                    CustomMessageBox msg2 = new CustomMessageBox(MessageType.Message, "Release Updated '" + relNum.ToString() + "." + minorRelNum.ToString() + "' to '" + majRelNum.ToString() + "." + newMinorRelNum.ToString() + "' Successfully.");
                                    msg2.ShowDialog();
                                    // DLLs are replaced only when a release location was loaded by
                                    // the location check.
                                    if (!string.IsNullOrEmpty(_headerData.ReleaseLocation))
                                    {
                                        sh.DllsReplacing(_headerData);
                                    }
                                }
                                else
                                {
                                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Before Release Updation BackUp is not generated properly, Please Contact landevel.");
                                    msg.ShowDialog();
                                }
                            }
                        }
                        else if (relNum == majRelNum && minorRelNum == newMinorRelNum)
                        {
                            CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Already Release Updated.");
                            msg.ShowDialog();
                        }
                        else if (relNum != majRelNum)
                        {
                            if (relNum < majRelNum)
                            {
                                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Please update the mjor release. Then update the minor release");
                                msg.ShowDialog();
                            }
                        }
                    }
                    else
                    {
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Pleae check the VersionNo.");
                        msg.ShowDialog();
                    }


                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Pleae check databasename or servername.");
                    msg.ShowDialog();
                }
            }
            else
            {
                // This message names LandevelData.sql even though the file checked is
                // MinorLandevelData.sql.
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "'LandevelData.sql' File not found.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Same location and DLL-version gate as ReleaseLocationCheckandReleaseUpdation, leading to
        /// the minor update.
        /// </summary>
        public void ReleaseLocationCheckandMinorReleaseUpdation()
        {
            int minorRelNum = 0;
            int relNum = GetLCurrentVersion(out minorRelNum);
            if (relNum > 214) _headerData.ReleaseLocation = sh.GetReleaseLocation(connectionString);
            if (string.IsNullOrEmpty(_headerData.ReleaseLocation))
                MinorReleasesUpdationProcess();
            else if (!string.IsNullOrEmpty(_headerData.ReleaseLocation))
            {
                if (sh.ValidateApplicationDllsVersion(_headerData))
                {
                    MinorReleasesUpdationProcess();
                }
                else
                {
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "Dlls version mismatch. Please contact landevel.");
                    msg.ShowDialog();
                }
            }
        }
        #endregion

        #region DataBase BackUp

        /// <summary>
        /// Builds the backup file name from both release pairs and the current time. Before
        /// updating 410.0 to 412.0 it gives "BkUpWithRel410MinorRel0BeforeUpdtToRel412MinorRel0On"
        /// plus the day-month-year and "(h.m.s).bak". The time parts are not zero-padded, so
        /// 9:05:07 gives "9.5.7".
        /// </summary>
        private string GetFileName(bool value, int relNo, int minorRelNo, int oldRelNo, int oldMinorRelNo)
        {
            if (value)
            { 
                return "BkUpWithRel" + oldRelNo.ToString() + "MinorRel" + oldMinorRelNo.ToString() + "BeforeUpdtToRel" + relNo.ToString() + "MinorRel" + minorRelNo + "On" + DateTime.Now.Date.ToString("dd-MM-yyyy") + "(" + DateTime.Now.Hour.ToString() + "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString() + ").bak";
            }
            else
            {
                return "BkUpWithRel" + relNo.ToString() + "MinorRel" + minorRelNo.ToString() + "AfterUpdtFromRel" + oldRelNo.ToString() + "MinorRel" + oldMinorRelNo.ToString() + "On" + DateTime.Now.Date.ToString("dd-MM-yyyy") + "(" + DateTime.Now.Hour.ToString() + "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString() + ").bak";
            }
        }

        private string GetBaseDirectoryPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// The backup path is the program's base directory, then the database name, then the file
        /// name, with no extra separator. BACKUP DATABASE writes that path on the SQL Server
        /// machine, and WITH INIT overwrites any backup sets already in that file.
        /// </summary>
        private string ScriptProcess(string fileName)
        {
            string script = " Declare @dbName as nvarchar(250) " + Environment.NewLine +
                                     " Select @dbName = (Select DB_NAME())" + Environment.NewLine +
                                     " Declare @backupAddress as nvarchar(MAX)" + Environment.NewLine +
                                     " Set @backupAddress= '" + SqlQuote(GetBaseDirectoryPath()) + "'+@dbName+'" + fileName + "'" + Environment.NewLine +
                                     " backup database @dbName to disk = @backupAddress with init";
            return script;
        }

        private bool DataBaseBackUpProcess(bool value, int relNo, int minorRelNo, int oldRelNo, int oldMinorRelNo)
        {
            // When approval is 99, no backup is taken and true is returned, so the update goes on
            // without one.
            if (approval != 99)
            {
                string datafileName = GetFileName(value, relNo, minorRelNo, oldRelNo, oldMinorRelNo);
                string script = ScriptProcess(datafileName);
                return CommandExecution(script);
            }
            else
            {
                return true;
            }
        }
        #endregion




        /// <summary>
        /// Adds one insert per release from the old release plus one through the current one, each
        /// built by GetInsertScriptForOtherReleases with the assembly date. Old 410 and current 412
        /// give inserts for 411 and 412, joined by newlines and run as one command.
        /// </summary>
        private void UpdateVersionNosInOtherReleaseInfoTable(int oldVersionNo, int currentVersionNo)
        {
            OtherReleasesScriptHelper otherReleasesScriptHelper = new OtherReleasesScriptHelper();
            string insertscript = string.Empty;
            for (int fromRelNum = oldVersionNo + 1; fromRelNum <= currentVersionNo; fromRelNum++)
            {
                insertscript = insertscript + Environment.NewLine + otherReleasesScriptHelper.GetInsertScriptForOtherReleases(null, fromRelNum, _headerData.LCurrentDate, false);
            }
            if (!string.IsNullOrEmpty(insertscript))
                CommandExecution(insertscript);
        }

    }

}
