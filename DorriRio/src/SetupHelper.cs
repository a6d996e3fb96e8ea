using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace DorriRio
{
    /// <summary>
    /// Runs the set-up program's scripts on the company's SQL Server database.
    /// </summary>
    public class SetupHelper
    {
        /// <summary>
        /// Runs script and returns its first column, the rows joined (a FOR XML result comes in
        /// several rows); empty when the script returns no rows.
        /// </summary>
        public string GetResult(string connectionString, string script)
        {
            StringBuilder result = new StringBuilder();
            using (SqlConnection cn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(script, cn))
            {
                cn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0)) result.Append(reader.GetValue(0));
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>The folder from which the company's systems take their program files.</summary>
        public string GetReleaseLocation(string connectionString)
        {
            return GetResult(connectionString, " Select ISNULL(ReleaseLocation,'') as ReleaseLocation from dbo.CompanyDetails ");
        }

        /// <summary>
        /// True when every program file (dll) in the release location has the version of the same
        /// file beside this program; false when the location can't be read.
        /// </summary>
        public bool ValidateApplicationDllsVersion(SetUpData data)
        {
            if (!Directory.Exists(data.ReleaseLocation)) return false;
            foreach (string releaseDll in Directory.GetFiles(data.ReleaseLocation, "*.dll"))
            {
                string localDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(releaseDll));
                if (File.Exists(localDll) && !Equals(DllVersion(releaseDll), DllVersion(localDll))) return false;
            }
            return true;
        }

        private static Version DllVersion(string path)
        {
            try { return AssemblyName.GetAssemblyName(path).Version; }
            catch (BadImageFormatException) { return FileVersion(path); }
        }

        private static Version FileVersion(string path)
        {
            Version version;
            return Version.TryParse(System.Diagnostics.FileVersionInfo.GetVersionInfo(path).FileVersion, out version) ? version : null;
        }

        /// <summary>Puts this program's files (dlls) in the release location, in place of older ones.</summary>
        public void DllsReplacing(SetUpData data)
        {
            Directory.CreateDirectory(data.ReleaseLocation);
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(dll, Path.Combine(data.ReleaseLocation, Path.GetFileName(dll)), true);
        }

        /// <summary>
        /// Points the business program at a database: the first connection string of its config
        /// file (the first of the names that the release updation reads) takes connectionString.
        /// </summary>
        public void ReplaceDataConnectionInConfigFile(string connectionString)
        {
            string path = new[] { "Landevel.exe.config", "FUSIL.exe.config", "FUSILINFINITY.exe.config", "Gallanor.exe.config" }
                .Select(name => AppDomain.CurrentDomain.BaseDirectory + name).FirstOrDefault(File.Exists);
            if (path == null) return;
            XDocument config = XDocument.Load(path);
            XElement connection = config.Root.Elements("connectionStrings").Elements().FirstOrDefault();
            if (connection == null) return;
            connection.SetAttributeValue("connectionString", connectionString);
            config.Save(path);
        }

        /// <summary>
        /// The script that makes the licence record in xele (Client/ClientData) the only row of
        /// dbo.SecurityAuthorization and puts its contact details on the company.
        /// </summary>
        public string ScriptToInsertClientDetailsInClientSystem(XElement xele)
        {
            return ClientDetailsScript(xele, "dbo.SecurityAuthorization") + Environment.NewLine +
                  " Update CompanyDetails  " + Environment.NewLine +
                  " Set CompanyName=(Select C.value('@CompanyName','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C)), " + Environment.NewLine +
                  " ContactPerson=(Select C.value('@ContactPerson','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C)), " + Environment.NewLine +
                  " MobileNo=(Select C.value('@MobileNo','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C)), " + Environment.NewLine +
                  " Email=(Select C.value('@Email','nvarchar(250)') From @input.nodes('/Client/ClientData') T(C))  " + Environment.NewLine +
                  " End";
        }

        /// <summary>The same for a record whose licence fields are encrypted (dbo.ECRSecurityAuthorization).</summary>
        public string ScriptToInsertClientDetailsInClientSystemWithEncryption(XElement xele)
        {
            return ClientDetailsScript(xele, "dbo.ECRSecurityAuthorization") + Environment.NewLine + " End";
        }

        private string ClientDetailsScript(XElement xele, string table)
        {
            return " Declare @input as XML " + Environment.NewLine +
                  " Set @input='" + xele.ToString().Replace("'", "''") + "'" + Environment.NewLine +
                  " Begin " + Environment.NewLine +
                  " Declare @xmlCount int  " + Environment.NewLine +
                  " exec sp_xml_preparedocument @xmlCount output, @input  " + Environment.NewLine +
                  " Delete from " + table + Environment.NewLine +
                  " Insert Into " + table + Environment.NewLine +
                  " Select * From Openxml (@xmlCount,'/Client/ClientData' ) With " + table + Environment.NewLine +
                  " exec sp_xml_removedocument @xmlCount ";
        }
    }
}
