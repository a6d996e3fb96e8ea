/*
 * Routes stored-procedure calls and service requests for the WPF client and shows progress through
 * the mouse cursor. Most methods set the busy cursor, create a new HostManager for each call, pass
 * the procedure name, XML input and transaction type through, and then restore the arrow cursor.
 * The client-authorization path instead builds an exec statement and sends it URL-encoded to the
 * web service with HttpClient. It then joins the JSON reply back into one XML string, which
 * GetCloudConnectionString uses to fetch credentials. LoginUserSessionForDataLib._isSchedulerSync
 * is read here, and Constants.LoginUserOptions properties are switched on by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Xml.Linq;
using BrivaVio;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Data.SqlClient;


namespace TalleTor.Helpers
{
    public class DataConnHelper
    {
        public DataConnHelper()
        {
        }


        /// <summary>
        /// Get the result from DataBase
        /// </summary>

        public string GetResultFromDataBase(string spName, XElement inputXEle, string transType)
        {
            // Call from the UI thread, because this changes Mouse.OverrideCursor; worker threads
            // use GetResultFromDataBaseWithOutCursor with isThread true.
            StartCursor();

            HostManager h1 = new HostManager();
            string result = h1.GetResult(spName, inputXEle, transType);

            StopCursor();
            return result;
        }
               
        public DataTable GetDataTableFromDataBase(string spName, XElement inputXEle, string transType)
        {
            StartCursor();
            HostManager h1 = new HostManager();
            DataTable result = h1.GetDataTableResult(spName, inputXEle, transType);

            StopCursor();
            return result;
        }

        public string GetResultFromDataBaseForSync(string spName, XElement inputXEle, string transType)
        {
            string result = string.Empty;
            // When the scheduler sync flag is set, the service variant runs and the cursor is
            // never touched; otherwise the interactive variant runs between the two cursor
            // changes.
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                StartCursor();
                result = new HostManager().GetResultForSyn(spName, inputXEle, transType);
                StopCursor();
            }
            else
            {
                result = new HostManager().GetServiceResultForSyn(spName, inputXEle, transType);
            }
           
            
            return result;
        }

               
         

        public string GetResultFromDataBaseForSyncForClient(string spName, XElement inputXEle, string transType)
        {
            string result = string.Empty;
            // Same split as GetResultFromDataBaseForSync, using the client variants of
            // HostManager.
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                StartCursor();
                result = new HostManager().GetResultForClient(spName, inputXEle, transType);
                StopCursor();
            }
            else
            {
                result = new HostManager().GetServiceResultForClient(spName, inputXEle, transType);
            }
           
            return result;
        }

        public DataTable GetDataTableForWithoutXMLQueries(string spName, XElement inputXEle, string transType)
        {
            StartCursor();
            
            HostManager h1 = new HostManager();
            DataTable result = h1.GetResultForDataTable(spName, inputXEle, transType);

            StopCursor();
            return result;
        }

        /// <summary>
        /// obj is passed to HostManager.GetResultForReports unchanged.
        /// </summary>
        public List<object> GetReportDataList(string spName, XElement inputXEle, string transType, object obj)
        {
            StartCursor();

            HostManager h1 = new HostManager();
            List<object> result = h1.GetResultForReports(spName, inputXEle, transType, obj);

            StopCursor();
            return result;
        }

        public string GetResultFromDataBaseWithOutCursor(string spName, XElement inputXEle, string transType, Boolean isThread)
        {
            // isThread true skips both cursor changes; the call itself is the same as
            // GetResultFromDataBase.
            if (!isThread)
                StartCursor();

            HostManager h1 = new HostManager();
            string result = h1.GetResult(spName, inputXEle, transType);

            if (!isThread)
                StopCursor();

            return result;
        }

        public async Task<string> GetXMLResultFromClientAuthDB(string spName, XElement input, string transtype)
        {
            // Builds exec spName 'xml', 'transtype'. EscapeSqlLiteral doubles apostrophes in both
            // values so each stays one SQL literal, e.g. a'b is sent as 'a''b'.
            string query = "exec " + spName +" '"+ EscapeSqlLiteral(input.ToString()) +"', '"+ EscapeSqlLiteral(transtype) +"'";
            string result = await GetClientAuthorizationDBResult(query);

            // A null or empty reply, from a non-success status or an exception in
            // GetClientAuthorizationDBResult, falls straight through to the empty-string return.
            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    // The reply is a JSON array of objects whose first property holds a piece of
                    // XML, and the pieces are joined in order: [{"a":"<r>"},{"a":"</r>"}] yields
                    // <r></r>. Objects with no properties add nothing.
                    JArray jsonArray = JArray.Parse(result);

                    if (jsonArray.Count > 0)
                    {
                        StringBuilder fullXmlString = new StringBuilder();

                        foreach (JToken item in jsonArray)
                        {
                            JObject jsonObject = (JObject)item;
                            JProperty firstProperty = jsonObject.Properties().FirstOrDefault();

                            if (firstProperty != null)
                            {
                                string xmlFragment = firstProperty.Value.ToString();
                                fullXmlString.Append(xmlFragment);
                            }
                        }

                        string completeXmlString = fullXmlString.ToString();

                        // Only a joined string that starts with < and ends with > is returned. An
                        // empty array, any other text, or a parse or cast error gives an empty
                        // string, so callers test for empty instead of catching.
                        if (completeXmlString.StartsWith("<") && completeXmlString.EndsWith(">"))
                        {
                            return completeXmlString;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return string.Empty;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Null stays null, and the string concatenation above then puts nothing between the
            // quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        public List<Dictionary<string, object>> GetResultInDictList(string result)
        {
            List<Dictionary<string, object>> responseList = new List<Dictionary<string, object>>();
            try
            {
                // A null argument throws inside the deserializer and ends with the empty list, but
                // the JSON text null deserializes to a null list that is returned as is.
                responseList = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(result);
                return responseList;
            }
            catch (Exception)
            {
            }
            return responseList;
        }

        public async Task<string> GetClientAuthorizationDBResult(string query)
        {
            var result = string.Empty;

            try
            {
                 // The request runs on a thread-pool task, with a new HttpClient created and
                 // disposed on each call.
                 result = await Task.Run(async () =>
                {
                    // The whole statement is percent-encoded, so quotes, spaces and ampersands
                    // survive as a single query parameter.
                    string encodedQuery = Uri.EscapeDataString(query);
                    var httpClientHandler = new HttpClientHandler();
                    using (var client = new HttpClient(httpClientHandler))
                    {
                        var response = await client.GetAsync($"{Constants.LoginUserSession.WebServiceURL}getClientAuthdbresult?query={encodedQuery}");

                        if (response.IsSuccessStatusCode)
                        {
                            return await response.Content.ReadAsStringAsync();
                        }
                        // Three outcomes reach the caller: the body on success, null on a
                        // non-success status, and the initial empty string if the request throws.
                        return null;
                    }
                });
            }
            catch (Exception)
            {

            }

            return result;
        }



        /// <summary>
        /// Start the Mouse Cursor
        /// </summary>
        private void StartCursor()
        {
            Mouse.OverrideCursor = Cursors.AppStarting;
        }

        /// <summary>
        /// Stop the Mouse Cursor
        /// </summary>
        private void StopCursor()
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        public void SetOptions(XElement optionsDataXEle)
        {
            string optionName = string.Empty;
            // optionName is declared outside the loop, so an element without an OptionName
            // attribute repeats the previous name, which only sets that option to true again.
            foreach (XElement OptionDataXEle in optionsDataXEle.Elements())
            {
                if (OptionDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.OptionName.ToString()) != null)
                {
                    optionName = OptionDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.OptionName.ToString()).Value;
                }
                if (!string.IsNullOrEmpty(optionName))
                {
                    SetOptionValue(optionName);
                }
             
            }
        }

        public void SetOptionValue(string optionName)
        {
            try
            {
                // A matched option is only ever switched on, never to false, so options absent
                // from the input keep the value they already had.
                if (!string.IsNullOrEmpty(optionName))
                {
                    Type type = typeof(Constants.LoginUserOptions);
                    System.Reflection.PropertyInfo[] properties = type.GetProperties();
                    if (properties != null)
                    {
                        foreach (System.Reflection.PropertyInfo prop in properties)
                        {
                            // Names are compared case-sensitively. An unknown name changes
                            // nothing, and any reflection error is swallowed by the catch below.
                            if (prop.Name == optionName)
                            { 
                                type.GetProperty(prop.Name).SetValue(type, true, null);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            
        }

        public async Task<ConnStrDetails> GetCloudConnectionString(string cs)
        {
            ConnStrDetails details = new ConnStrDetails();
            details.ConnString = cs;
            SqlConnectionStringBuilder sqlBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(cs);
            string serverName = sqlBuilder.DataSource;
            string initialCat = sqlBuilder.InitialCatalog;
            bool isUserIdMissing = string.IsNullOrEmpty(sqlBuilder.UserID);
            bool isPasswordMissing = string.IsNullOrEmpty(sqlBuilder.Password);
          
            // Credentials are looked up only when both user id and password are absent; a string
            // carrying either one comes back unchanged, with isCloud false.
            if(isUserIdMissing & isPasswordMissing)
            {
                XElement inputXel = new XElement(TalleTor.FusilEnums.InputKeys.CloudData.ToString(),
                   new XAttribute(TalleTor.FusilEnums.InputKeys.InstanceName.ToString(), serverName),
                   new XAttribute(TalleTor.FusilEnums.InputKeys.DatabaseName.ToString(), initialCat));
                // Asks the authorization service, through USP_CheckSubReleaseUpdate with
                // GetCloudCredentials, for credentials matching this server and database.
                string result = await new TalleTor.Helpers.DataConnHelper().GetXMLResultFromClientAuthDB(TalleTor.LandevelEnums.SPName.USP_CheckSubReleaseUpdate.ToString(), inputXel, TalleTor.LandevelEnums.TransType.GetCloudCredentials.ToString());
                if(!string.IsNullOrEmpty(result))
                {
                    XElement dataXEle = XElement.Parse(result);
                    if (dataXEle != null && dataXEle.HasElements)
                    {
                        details.isCloud = true;
                        // Only the first child is used, because the method returns inside the
                        // first iteration, and that child must carry UserId and Password
                        // attributes. The rebuilt string keeps only the data source, catalog, user
                        // id, password and PersistSecurityInfo, so any other settings in cs are
                        // dropped.
                        foreach (XElement CloudDataXEle in dataXEle.Elements())
                        {
                            string userid = CloudDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.UserId.ToString()).Value;
                            string password = CloudDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.Password.ToString()).Value;

                            SqlConnectionStringBuilder cloudBuilder = new SqlConnectionStringBuilder();
                            cloudBuilder.Password = password;
                            cloudBuilder.PersistSecurityInfo = true;
                            cloudBuilder.UserID = userid;
                            cloudBuilder.InitialCatalog = initialCat;
                            cloudBuilder.DataSource = serverName;
                            cs = cloudBuilder.ConnectionString;
                            details.ConnString = cs;
                            return details;
                        }
                    }
                   
                }
            }

            return details;
        }

        /// <summary>A procedure call that names no transaction type.</summary>
        public string GetResultFromDataBase(string spName, XElement inputXEle)
        {
            return GetResultFromDataBase(spName, inputXEle, string.Empty);
        }
    }

    /// <summary>
    /// Result of GetCloudConnectionString: the connection string to use, and whether its
    /// credentials came from the service lookup (false by default).
    /// </summary>
    public class ConnStrDetails
    {
        public string ConnString;
        public bool isCloud;
    }
}
