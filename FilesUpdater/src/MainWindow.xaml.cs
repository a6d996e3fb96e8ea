/*
 * Brings the application files beside this executable up to the release recorded in a SQL Server
 * database. At construction it reads the connection string and company list from the config file
 * in the base directory, adds a catalog to the connection string if it has none, then queries the
 * latest major and minor release numbers. When the major number is above 214, it copies a fixed
 * set of files either from a ReleaseMajor.Minor folder under the database's release location or,
 * when no location is set, from that release's zip downloaded over FTP and extracted locally. The
 * fields carry state between these steps: connectionString must be set before any query, and
 * locationPath must end in a separator before ReplaceFiles runs. Errors are logged, mostly also
 * shown in a message box, and are not passed out of InitializeProcess.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Xml.Linq;
using Ionic.Zip;

namespace FilesUpdater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
         /// <summary>
         /// Set from the first child of the config's connectionStrings element; while it stays
         /// empty, InitializeProcess does nothing further.
         /// </summary>
         string connectionString = string.Empty;
        /// <summary>
        /// Together with serverMinorRelNo this forms the release folder and zip name, e.g. 215 and
        /// 3 give "Release215.3".
        /// </summary>
        int serverMajorRelNo = 0;
        int serverMinorRelNo = 0;
        /// <summary>
        /// Source folder for ReplaceFiles; file names are appended to it directly, so both places
        /// that set it end it with a backslash.
        /// </summary>
        string locationPath = string.Empty;
        /// <summary>
        /// Destination folder, the base directory; file names are appended without adding a
        /// separator, relying on the trailing separator of BaseDirectory.
        /// </summary>
        string replaceLocationPath = string.Empty;
        /// <summary>
        /// The whole check, copy and restart run synchronously inside the constructor, before the
        /// window can be shown.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            InitializeProcess();
        }

        /// <summary>
        /// Call order matters: the connection string must be read first, then the version, then the
        /// location, because each query uses connectionString and the folder path uses both release
        /// numbers. If the connection string stays empty the window is not closed here.
        /// </summary>
        private void InitializeProcess()
        {
            string noDllmsg = string.Empty;
            try
            {

                GetDataBaseName();
                if (!string.IsNullOrEmpty(connectionString))
                {
                    replaceLocationPath = AppDomain.CurrentDomain.BaseDirectory;
                    // A failed query leaves the result at 0, which fails the check below, so no
                    // files are touched.
                    serverMajorRelNo = GetLCurrentVersion(out serverMinorRelNo);
                    // Releases at or below 214 skip both the folder copy and the FTP download.
                    if (serverMajorRelNo > 214)
                    {
                        locationPath = GetReleaseLocation();
                        if (!string.IsNullOrEmpty(locationPath))
                        {
                            // Example: location "D:\Rel" and release 215.3 give
                            // "D:\Rel\Release215.3\"; "D:\Rel\" gives the same path.
                            if (locationPath.EndsWith("\\"))
                            {
                                locationPath = locationPath + "Release" + serverMajorRelNo + "." + serverMinorRelNo + "\\";
                            }
                            else
                            {
                                locationPath = locationPath + "\\Release" + serverMajorRelNo + "." + serverMinorRelNo + "\\";
                            }
                            try
                            {
                                // A configured location whose release folder is missing does not
                                // fall back to FTP; only an empty location does.
                                if (Directory.Exists(locationPath))
                                {
                                    ReplaceFiles();
                                }
                                else
                                {
                                    noDllmsg = "There is no files to replace the dlls. Please contact fusil.";
                                    MessageBox.Show(noDllmsg);
                                    (new WriteLog()).WriteServiceLog(noDllmsg);
                                }
                                // Close does not end this method; the code below still runs, so
                                // the new executable is started from the base directory after a
                                // five second pause.
                                this.Close();
                                if (File.Exists(replaceLocationPath + "Fusil.exe"))
                                {
                                    System.Threading.Thread.Sleep(5000);
                                    System.Diagnostics.Process.Start(replaceLocationPath + "Fusil.exe");
                                }
                            }
                            catch (Exception ex)
                            {
                                (new WriteLog()).WriteServiceLog(ex.Message);
                                MessageBox.Show(ex.Message);
                                this.Close();
                            }
                        }
                        else
                        {
                            // Reached when the ReleaseLocation column is null or empty, when there
                            // are no rows, or when that query failed.
                            FTPSingleFileDownload();
                        }
                    }
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                (new WriteLog()).WriteServiceLog(ex.Message);
            }
        }

        /// <summary>
        /// Copies each named file from locationPath to the base directory, overwriting, and
        /// silently skips any file absent from the source. It pauses five seconds before touching
        /// any file. The exe is copied first in its own block, so if it fails none of the dlls are
        /// attempted; a failure on any dll stops the rest while earlier copies stay. Each failure
        /// is logged and rethrown to the caller. The success message appears even if no file
        /// existed to copy.
        /// </summary>
        private void ReplaceFiles()
        {
            System.Threading.Thread.Sleep(5000);
            try
            {
                if (File.Exists(locationPath + "Fusil.exe")) File.Copy(locationPath + "Fusil.exe", replaceLocationPath + "Fusil.exe", true);
            }
            catch (Exception ex)
            {
                new WriteLog().WriteServiceLog(ex.Message);
                throw;
            }
            try
            {
                if (File.Exists(locationPath + "RalbeFen.dll")) File.Copy(locationPath + "RalbeFen.dll", replaceLocationPath + "RalbeFen.dll", true);
                if (File.Exists(locationPath + "PrivoLia.dll")) File.Copy(locationPath + "PrivoLia.dll", replaceLocationPath + "PrivoLia.dll", true);
                if (File.Exists(locationPath + "BrivaVio.dll")) File.Copy(locationPath + "BrivaVio.dll", replaceLocationPath + "BrivaVio.dll", true);

                if (File.Exists(locationPath + "ValdaVio.dll")) File.Copy(locationPath + "ValdaVio.dll", replaceLocationPath + "ValdaVio.dll", true);
                if (File.Exists(locationPath + "IxneTor.dll")) File.Copy(locationPath + "IxneTor.dll", replaceLocationPath + "IxneTor.dll", true);
                if (File.Exists(locationPath + "FusilResourcesLib.dll")) File.Copy(locationPath + "FusilResourcesLib.dll", replaceLocationPath + "FusilResourcesLib.dll", true);
                if (File.Exists(locationPath + "GarlaRex.dll")) File.Copy(locationPath + "GarlaRex.dll", replaceLocationPath + "GarlaRex.dll", true);
                if (File.Exists(locationPath + "TalleTor.dll")) File.Copy(locationPath + "TalleTor.dll", replaceLocationPath + "TalleTor.dll", true);
                if (File.Exists(locationPath + "CyviRex.dll")) File.Copy(locationPath + "CyviRex.dll", replaceLocationPath + "CyviRex.dll", true);
                if (File.Exists(locationPath + "ZendaVan.dll")) File.Copy(locationPath + "ZendaVan.dll", replaceLocationPath + "ZendaVan.dll", true);
                if (File.Exists(locationPath + "CalneRio.dll")) File.Copy(locationPath + "CalneRio.dll", replaceLocationPath + "CalneRio.dll", true);
                if (File.Exists(locationPath + "AlneVel.dll")) File.Copy(locationPath + "AlneVel.dll", replaceLocationPath + "AlneVel.dll", true);
                if (File.Exists(locationPath + "FusilControlsLib.dll")) File.Copy(locationPath + "FusilControlsLib.dll", replaceLocationPath + "FusilControlsLib.dll", true);
                if (File.Exists(locationPath + "Newtonsoft.Json.dll")) File.Copy(locationPath + "Newtonsoft.Json.dll", replaceLocationPath + "Newtonsoft.Json.dll", true);
                if (File.Exists(locationPath + "License.dll")) File.Copy(locationPath + "License.dll", replaceLocationPath + "License.dll", true);
                MessageBox.Show("Dlls replaced successfully.");
            }
            catch (Exception ex)
            {
                new WriteLog().WriteServiceLog(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Downloads the release zip from the FTP server, extracts it into the base directory,
        /// copies files from the extracted folder, then removes the zip and the folder. Any failure
        /// is logged and shown, not rethrown.
        /// </summary>
        public void FTPSingleFileDownload()
        {
            try
            {
                // Server address comes from the FTPIP appSetting, with a literal used when the key
                // is absent; user and password come from FTPUser and FTPPWD.
                string ftpIP = System.Configuration.ConfigurationManager.AppSettings["FTPIP"] ?? "203.0.113.10";
                string ResourceURL = "ftp://" + ftpIP + ":2016" + "/";

                // Lists the server root first; if the server cannot be reached or rejects the
                // login, GetResponse throws and no download is attempted.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create("ftp://" + ftpIP + ":2016");
                reqFTP.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUser"], System.Configuration.ConfigurationManager.AppSettings["FTPPWD"]);
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                FtpWebResponse rsp = (FtpWebResponse)reqFTP.GetResponse();
                using (WebClient wc = new WebClient())
                {
                    wc.Credentials = new NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["FTPUser"], System.Configuration.ConfigurationManager.AppSettings["FTPPWD"]);

                    string zipFileName = "Release" + serverMajorRelNo + "." + serverMinorRelNo;
                    string source = ResourceURL + "Releases" + "/" + zipFileName + ".zip";
                    string destination = AppDomain.CurrentDomain.BaseDirectory + zipFileName + ".zip";
                    string ExtractPath = AppDomain.CurrentDomain.BaseDirectory;
                    // Extraction goes to the base directory, so the copy step only finds files if
                    // the zip holds a top-level folder with this same ReleaseMajor.Minor name.
                    locationPath = ExtractPath + zipFileName + "\\";
                    wc.DownloadFile(source, destination);
                    if (File.Exists(destination))
                    {
                        // Deleting a folder left by an earlier run keeps files that are not in
                        // this zip out of the copy source.
                        if (Directory.Exists(locationPath))
                        {
                            Directory.Delete(locationPath, true);
                        }
                        using (ZipFile zip = ZipFile.Read(destination))
                        {
                            zip.ExtractAll(ExtractPath, ExtractExistingFileAction.OverwriteSilently);
                            zip.Dispose();
                        }
                        // The zip is deleted before copying; if ReplaceFiles then throws, the
                        // extracted folder is left in place and the error is handled below.
                        File.Delete(destination);
                        ReplaceFiles();
                        if (Directory.Exists(locationPath))
                        {
                            Directory.Delete(locationPath, true);
                        }
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Chooses a plainer message when the exception text reports that the server could
                // not be reached; the original text is still logged.
                if (ex.Message.Contains("Unable to connect to the remote server"))
                {
                    string appendMsg = "Unable to connect to the remote server, Please check your internet Connection.";
                    (new WriteLog()).WriteServiceLog(ex.Message + System.Environment.NewLine + appendMsg);
                    MessageBox.Show(appendMsg, "Message");
                }
                else
                {
                    (new WriteLog()).WriteServiceLog(ex.Message);
                    MessageBox.Show(ex.Message, "Message");
                }
            }
        }

        /// <summary>
        /// Looks only for Fusil.exe.config in the base directory; if it is missing,
        /// connectionString stays empty and the update stops.
        /// </summary>
        private void GetDataBaseName()
        {
            string filepath = AppDomain.CurrentDomain.BaseDirectory + "Fusil.exe.config";
            if (File.Exists(filepath))
            {
                GetConnectionStringandLicenceKeyData(filepath);
            }
            else
            {
                string filenotfoundMsg = "'Config' file not found.";
                (new WriteLog()).WriteServiceLog(filenotfoundMsg);
                MessageBox.Show(filenotfoundMsg);
            }
        }

        /// <summary>
        /// Parses the config as XML, taking the connectionString attribute of the first entry under
        /// connectionStrings and the company list from the first appSettings entry keyed
        /// CompanyName or Companies that has a value. A missing connectionString attribute makes
        /// Value throw, which is logged and shown, leaving the connection string empty.
        /// </summary>
        private void GetConnectionStringandLicenceKeyData(string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                var text = fileInfo.OpenText().ReadToEnd();
                XElement xEle = XElement.Parse(text); //root(Configuration) element
                string companies = string.Empty;
                foreach (var xe in xEle.Elements())
                {
                    if (xe.Name.ToString().Equals("connectionStrings"))
                    {
                        foreach (var xe1 in xe.Elements())
                        {
                            connectionString = xe1.Attribute("connectionString").Value;
                            break;
                        }
                    }
                    else if (xe.Name.ToString().Equals("appSettings"))
                    {
                        foreach (var xe1 in xe.Elements())
                        {
                            if (xe1.Attribute("key") != null && xe1.Attribute("key").Value == "CompanyName")
                            {
                                if (xe1.Attribute("value") != null)
                                {
                                    companies = xe1.Attribute("value").Value;
                                    break;
                                }
                            }
                            else if (xe1.Attribute("key") != null && xe1.Attribute("key").Value == "Companies")
                            {
                                if (xe1.Attribute("value") != null)
                                {
                                    companies = xe1.Attribute("value").Value;
                                    break;
                                }
                            }
                        }
                    }
                }
                // A catalog is added only when the text "Initial Catalog" is absent. Example:
                // "Data Source=srv;Integrated Security=True" with company "A" becomes "Data
                // Source=srv;Integrated Security=True; Initial Catalog=A". An empty company leaves
                // the string unchanged.
                if (!connectionString.Contains("Initial Catalog"))
                {
                    var company = MultiDataBaseSelection(companies);
                    if (!string.IsNullOrEmpty(company))
                    {
                        if (connectionString.EndsWith(";")) connectionString = connectionString + " Initial Catalog=" + company;
                        else connectionString = connectionString + "; Initial Catalog=" + company;
                    }
                }
            }
            catch (Exception ex)
            {
                (new WriteLog()).WriteServiceLog(ex.Message);
                MessageBox.Show(ex.Message, "Message");
            }
        }

        /// <summary>
        /// Splits the comma list and trims each name, so "A, B" gives A and B. No names returns an
        /// empty string, one name is returned as is, and for several a MultiDataBaseWindow is built
        /// with the list: its company is returned when okClick is set, otherwise the first name.
        /// </summary>
        private string MultiDataBaseSelection(string companies)
        {
            List<string> lDBNameList = new List<string>();
            if (!string.IsNullOrEmpty(companies))
            {
                var strArray = companies.Split(',');
                if (strArray != null && strArray.Count() > 0)
                {
                    foreach (var str in strArray)
                    {
                        lDBNameList.Add(str.Trim());
                    }
                }
            }
            if (lDBNameList != null && lDBNameList.Count > 0)
            {
                if (lDBNameList.Count == 1)
                {
                    return lDBNameList[0];
                }
                else
                {
                    MultiDataBaseWindow MDBW = new MultiDataBaseWindow(lDBNameList);
                    if (MDBW.okClick)
                    {
                        return MDBW.company;
                    }
                    else return lDBNameList[0];
                }
            }
            else return string.Empty;
        }

        /// <summary>
        /// Runs one batch that reads the newest ReleaseInfo row by EntityId if that table exists
        /// and has rows, and otherwise the newest LConfig.LCurrentVersion with a minor number of 0.
        /// FOR XML can split its output across rows, so all rows are joined before parsing, giving
        /// e.g. &lt;ReleaseInfo&gt;&lt;ReleaseInfoData ReleaseNo="215"
        /// MinorReleaseNo="3"/&gt;&lt;/ReleaseInfo&gt;. FOR XML RAW omits null columns, so a null
        /// or absent value leaves 0. A non-numeric value makes Convert.ToInt32 throw out to
        /// InitializeProcess. An empty result, including after a failed query, shows the insert-row
        /// message and returns 0.
        /// </summary>
        public int GetLCurrentVersion(out int minorRelNum)
        {
            minorRelNum = 0;
            int relNo = 0;
            string sqlCmd = @" IF Exists(Select * from sys.tables Where name='ReleaseInfo') " + Environment.NewLine + @" Begin " + Environment.NewLine +
                            @" IF Exists(Select top(1) * From dbo.ReleaseInfo Order by EntityId Desc ) " + Environment.NewLine +
                            @" Begin " + Environment.NewLine + @" Select top(1) * From dbo.ReleaseInfo Order by EntityId Desc " + Environment.NewLine +
                            @" FOR XML RAW('ReleaseInfoData') ,ROOT('ReleaseInfo') " + Environment.NewLine +
                            @" End " + Environment.NewLine + @" Else " + Environment.NewLine +
                            @" Begin " + Environment.NewLine + @" Select top(1) LCurrentVersion as ReleaseNo, 0 as MinorReleaseNo From dbo.LConfig Order by EntityId Desc " + Environment.NewLine +
                            @" FOR XML RAW('ReleaseInfoData') ,ROOT('ReleaseInfo') " + Environment.NewLine + @" End " + Environment.NewLine + @" End " + Environment.NewLine +
                            @" Else " + Environment.NewLine + @" Begin " + Environment.NewLine + @" Select top(1) LCurrentVersion as ReleaseNo, 0 as MinorReleaseNo From dbo.LConfig Order by EntityId Desc " + Environment.NewLine +
                            @" FOR XML RAW('ReleaseInfoData') ,ROOT('ReleaseInfo') " + Environment.NewLine +
                            @" End ";
            string XML = string.Empty;
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlCmd, con))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                XML = XML + reader[0];
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                (new WriteLog()).WriteServiceLog(ex.Message);
                MessageBox.Show(ex.Message, "Message");
            }
            if (!string.IsNullOrEmpty(XML))
            {
                XElement xele1 = XElement.Parse(XML);
                foreach (var xe in xele1.Elements())
                {
                    if (xe.Attribute("ReleaseNo") != null)
                        relNo = Convert.ToInt32(xe.Attribute("ReleaseNo").Value);
                    if (xe.Attribute("MinorReleaseNo") != null)
                        minorRelNum = Convert.ToInt32(xe.Attribute("MinorReleaseNo").Value);
                }
            }
            else
            {
                var errMsg = "Please insert one row in ReleaseInfo Table";
                (new WriteLog()).WriteServiceLog(errMsg);
                MessageBox.Show(errMsg, "Message");
            }
            return relNo;
        }

        /// <summary>
        /// Reads ReleaseLocation from CompanyDetails, with ISNULL turning null into an empty
        /// string. Values from several rows are joined with no separator. A failed query or no rows
        /// gives an empty string, which makes InitializeProcess use the FTP download.
        /// </summary>
        public string GetReleaseLocation()
        {
            string sqlcmd = @" Select  ISNULL(ReleaseLocation,'') as ReleaseLocation from dbo.CompanyDetails ";
            string releaseLoc = string.Empty;
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlcmd, con))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                releaseLoc = releaseLoc + reader[0];
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                (new WriteLog()).WriteServiceLog(ex.Message);
                MessageBox.Show(ex.Message, "Message");
            }
            if (!string.IsNullOrEmpty(releaseLoc))
            {
                return releaseLoc;
            }
            return string.Empty;
        }
    }
}
