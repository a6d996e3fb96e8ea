using System;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Linq;
using ControlFactory;
using DorriRio.ServiceReference1;

namespace DorriRio
{
    /// <summary>
    /// Sends a request (procedure, input, request type) to the central licence service, at the
    /// "BasicHttpBinding_IWebServices" endpoint of the program's config, and gives its reply as
    /// text: the reply element when it carries data, else its value ("" or a code such as "1").
    /// </summary>
    public class ServiceHelper
    {
        public Task<string> GetResult(string spName, XElement xele, string transType)
        {
            return GetResultWithMsg(spName, xele, transType);
        }

        /// <summary>As GetResultWithOutMsg, but tells the user when the service can't be reached.</summary>
        public async Task<string> GetResultWithMsg(string spName, XElement xele, string transType)
        {
            string result = await Request(spName, xele, transType);
            if (result == null)
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Message, "The licence service can't be reached. Please check the network.");
                msg.ShowDialog();
            }
            return result ?? string.Empty;
        }

        public async Task<string> GetResultWithOutMsg(string spName, XElement xele, string transType)
        {
            return await Request(spName, xele, transType) ?? string.Empty;
        }

        /// <summary>
        /// A connection string without user and password names a cloud database when the
        /// service holds credentials for it; they are added. Any other is given back as it is.
        /// </summary>
        public async Task<string> GetCloudConnectionString(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            if (!string.IsNullOrEmpty(builder.UserID) || !string.IsNullOrEmpty(builder.Password))
                return connectionString;
            XElement input = new XElement("CloudData", new XAttribute("InstanceName", builder.DataSource), new XAttribute("DatabaseName", builder.InitialCatalog));
            string result = await GetResultWithOutMsg(SPName.USP_CheckSubReleaseUpdate.ToString(), input, TransType.GetCloudCredentials.ToString());
            if (string.IsNullOrEmpty(result) || !result.StartsWith("<"))
                return connectionString;
            foreach (XElement cloudData in XElement.Parse(result).Elements())
            {
                if (cloudData.Attribute("UserId") == null || cloudData.Attribute("Password") == null) continue;
                builder.UserID = cloudData.Attribute("UserId").Value;
                builder.Password = cloudData.Attribute("Password").Value;
                builder.PersistSecurityInfo = true;
                return builder.ConnectionString;
            }
            return connectionString;
        }

        /// <summary>The reply as text, or null when the service can't be reached.</summary>
        private async Task<string> Request(string spName, XElement xele, string transType)
        {
            WebServicesClient client = new WebServicesClient("BasicHttpBinding_IWebServices");
            try
            {
                XElement reply = await Task.Run(() => client.CommonMstForWeb(spName, xele.ToString(), transType));
                client.Close();
                if (reply == null) return string.Empty;
                return reply.HasElements || reply.HasAttributes ? reply.ToString() : reply.Value;
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                client.Abort();
                return null;
            }
        }
    }
}
