/*
 * Routes SQL text and stored-procedure calls either straight to the database or through
 * ServerServicesClient, depending on the Mode app setting read once at construction. Each public
 * entry point checks the mode, through ClientValidation or a direct test for 5. When direct access
 * applies, it runs a private ADO.NET worker with a connection string from
 * LoginUserSessionForDataLib; otherwise it uses the shared _client, replacing it with a newly
 * opened client when its state is not Opened. Direct workers log failures with WriteServiceLog and
 * show a DataLibCustomMessageBox modally, then return the error text, return an empty or partial
 * table, or rethrow.
 */
using DorriRio.ServiceReference1;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;

namespace BrivaVio
{
    public class GetDataBaseResult
    {

        #region Properties
        /// <summary>
        /// Created and opened in the constructor, and replaced by a freshly opened client whenever
        /// a call finds it in any state other than Opened.
        /// </summary>
        public ServerServicesClient _client;
        /// <summary>
        /// A missing Mode key gives 0, because Convert.ToInt32 of a null string is 0; non-numeric
        /// text throws from the constructor.
        /// </summary>
        public Int32 _appConfigFileMode = 0;
        #endregion

        #region Constructor 
        /// <summary>
        /// Opens the service client in every mode, including modes that later query the database
        /// directly.
        /// </summary>
        public GetDataBaseResult()
        {
            _client = new ServerServicesClient();
            _client.Open();
            _appConfigFileMode = Convert.ToInt32(ConfigurationManager.AppSettings["Mode"]);
        }
        #endregion

        #region Execution by service reference
        /// <summary>
        /// True for modes 1, 4 and 5: the negated test is true when mode is 1 or 5, and 4 is added
        /// by the OR. Example: mode 4 gives true and runs SQL locally, while mode 2 or 0 gives
        /// false and goes to the service.
        /// </summary>
        private bool ClientValidation()
        {
            if (!(_appConfigFileMode != 1 && _appConfigFileMode != 5) || _appConfigFileMode == 4)
                return true;
            else
                return false;
        }
        #endregion

        #region GetQuery By DB

        /// <summary>
        /// GetResultFromDB
        /// </summary>
        /// <param name="query"></param>
        /// <returns>result adta como string</returns>
        public string GetResultFromDB(string query)
        {
            // Empty only when the service still cannot be opened; the direct path returns data or
            // error text instead.
            string result = "";
            if (ClientValidation())
            {
                return GetResultFromDBWithQuery(query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.ExecuteSQLQuery(query);
            }
            else
            {
                // A client in any state other than Opened is replaced and opened once; if it is
                // still not Opened, the empty result is returned. The other public methods repeat
                // this pattern.
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.ExecuteSQLQuery(query);
                }
                else
                {
                    return result;
                }
            }
        }

        /// <summary>
        /// GetResultFromDB
        /// </summary>
        /// <param name="query"></param>
        /// <returns>result adta como string</returns>
        private string GetResultFromDBWithQuery(string query)
        {
            string result = "";
            try
            {
                using (SqlConnection connection = new SqlConnection(LoginUserSessionForDataLib._connectionString))
                {
                    SqlCommand command = new SqlCommand(query);
                    command.Connection = connection;
                    connection.Open();
                    // CloseConnection closes the connection when the reader is disposed; the outer
                    // using disposes the connection as well.
                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            // Appends column 0 of every row with no separator, so rows 'a' and 'b'
                            // give 'ab'. DBNull becomes empty text, and the other columns are
                            // ignored.
                            result += reader[0]?.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text becomes the return value, so callers receive it in place of data.
                result = ex.Message;
                WriteServiceLog(query, ex.Message);
                // The dialog is modal, so this call blocks until the user dismisses it.
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
            }
            return result;
        }
        #endregion

        #region Execute Stored Procedure With XML
        /// <summary>
        /// Execute a SP  with XML
        /// </summary>
        public string ExecuteQueryWithXML(XElement inputXEle, string query)
        {
            // Modes 1, 4 and 5 run the statement locally with the XML bound as @input; other modes
            // hand the element and the query to the service.
            if (ClientValidation())
            {
                return ExecuteQueryWithXMLProcess(inputXEle, query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.GetResultByXML(inputXEle, query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.GetResultByXML(inputXEle, query);
                }
                else
                {
                    return "";
                }
            }
        }

        public string ExecuteQueryWithXMLProcess(XElement inputXEle, string query)
        {
            try
            {
                SqlTransaction sqlTransaction = null;
                using (SqlConnection sqlConn = new SqlConnection(LoginUserSessionForDataLib._connectionString))
                {
                    sqlConn.Open();
                    sqlTransaction = sqlConn.BeginTransaction();

                    SqlCommand sqlcmd = new SqlCommand(query, sqlConn);
                    sqlcmd.Transaction = sqlTransaction;
                    try
                    {
                        // Declared as SqlDbType.Xml, so the server receives the value as typed
                        // XML.
                        sqlcmd.Parameters.Add("@input", System.Data.SqlDbType.Xml);
                        sqlcmd.Parameters["@input"].Value = inputXEle.ToString();
                        sqlcmd.ExecuteNonQuery();
                        sqlTransaction.Commit();
                        sqlConn.Close();
                        return "";
                    }
                    catch (Exception ex)
                    {
                        // The rollback runs before logging and the dialog, so the transaction is
                        // not held open while the modal box waits.
                        sqlTransaction.Rollback();
                        WriteServiceLog(query, ex.Message);
                        DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                        messageBox.ShowDialog();
                        return ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when opening the connection or starting the transaction fails, so there
                // is no transaction to roll back.
                WriteServiceLog(query, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
                return ex.Message;
            }

        }
        #endregion

        #region Execute Query
        /// <summary>
        /// Execute a SP Or SQL Query
        /// </summary>
        public string ExecuteQueryFromDB(string query)
        {
            if (ClientValidation())
            {
                return ExecuteQuery(query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.ExecuteSQLQuery(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.ExecuteSQLQuery(query);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Execute a SP Or SQL Query
        /// </summary>
        public string ExecuteQuery(string query)
        {
            try
            {
                SqlTransaction sqlTransaction = null;
                using (SqlConnection sqlConn = new SqlConnection(LoginUserSessionForDataLib._connectionString))
                {
                    sqlConn.Open();
                    sqlTransaction = sqlConn.BeginTransaction();

                    SqlCommand sqlcmd = new SqlCommand(query, sqlConn);
                    sqlcmd.Transaction = sqlTransaction;
                    try
                    {
                        sqlcmd.ExecuteNonQuery();
                        sqlTransaction.Commit();
                        sqlConn.Close();
                        return "";
                    }
                    catch (Exception ex)
                    {
                        sqlTransaction.Rollback();
                        WriteServiceLog(query, ex.Message);
                        DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                        messageBox.ShowDialog();
                        return ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteServiceLog(query, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
                return ex.Message;
            }

        }

        /// <summary>
        /// Unlike ExecuteQueryFromDB, the direct path here rethrows failures instead of returning
        /// the message.
        /// </summary>
        public string ExecuteQueryFromDBForClient(string query)
        {
            if (ClientValidation())
            {
                return ExecuteQueryForClient(LoginUserSessionForDataLib._connectionString, query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.ExecuteSQLQuery(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.ExecuteSQLQuery(query);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Takes the connection string as an argument. After logging and showing the dialog it
        /// rethrows, so callers must catch.
        /// </summary>
        private string ExecuteQueryForClient(string connStr, string query)
        {
            try
            {
                SqlTransaction sqlTransaction = null;
                using (SqlConnection sqlConn = new SqlConnection(connStr))
                {
                    sqlConn.Open();
                    sqlTransaction = sqlConn.BeginTransaction();

                    SqlCommand sqlcmd = new SqlCommand(query, sqlConn);
                    sqlcmd.Transaction = sqlTransaction;
                    try
                    {
                        sqlcmd.ExecuteNonQuery();
                        sqlTransaction.Commit();
                        sqlConn.Close();
                        return "";
                    }
                    catch (Exception ex)
                    {
                        sqlTransaction.Rollback();
                        WriteServiceLog(query, ex.Message);
                        DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                        messageBox.ShowDialog();
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteServiceLog(query, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
                throw ex;
            }

        }
        #endregion

        #region GetDataTable By query

        /// <summary>
        /// Method to fetch Data table result from query
        /// </summary>
        /// <param name="query"></param>
        public DataTable GetDataTableResultFromDBForReports(string query)
        {
            // Always goes through the service, whatever the mode; a client that cannot be opened
            // yields an empty table with no columns.
            if (_client.State == CommunicationState.Opened)
            {
                return _client.GetReportsResult(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.GetReportsResult(query);
                }
                else
                {
                    return new DataTable();
                }
            }
        }


        /// <summary>
        /// Method to fetch Data table result from query
        /// </summary>
        /// <param name="query"></param>
        public DataTable GetDataTableByQuery(string query)
        {
            // In direct modes the table is filled locally; otherwise the service's
            // GetReportsResult supplies it.
            if (ClientValidation())
            {
                return GetDataTableByQueryFromDB(query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.GetReportsResult(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.GetReportsResult(query);
                }
                else
                {
                    return new DataTable();
                }
            }
        }
        #endregion

        #region GetDataTable By SPName

        /// <summary>
        /// Only modes 1, 4 and 5 run the procedure. In every other mode an empty table comes back
        /// without any service call.
        /// </summary>
        public DataTable GetDataTableBySPName(string spName, List<SqlParameter> parametersList)
        {
            if (ClientValidation())
            {
                return GetDataTableResultWithSPName(spName, parametersList);
            }
            else
                return new DataTable();
        }

        /// <summary>
        /// All three branches call PrepareQueryBySPName; the state check only decides whether the
        /// client is replaced first. Inside, GetResultFromDB and GetDataTableByQuery choose between
        /// the direct and service paths again.
        /// </summary>
        public DataTable GetDataTableBySPName(string spName, string parameters, Dictionary<string, string> paramsDict)
        {
            if (ClientValidation())
            {
                return PrepareQueryBySPName(spName, parameters, paramsDict);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return PrepareQueryBySPName(spName, parameters, paramsDict);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return PrepareQueryBySPName(spName, parameters, paramsDict);
                }
                else
                {
                    return new DataTable();
                }
            }
        }


        /// <summary>
        /// Looks up the procedure's source text. When it holds a block between ---StartQuery and
        /// ---EndQuery, that block runs inline with the parameters declared first; otherwise the
        /// method falls back to exec with the raw parameter string. Any exception is swallowed, and
        /// the table built so far, possibly empty, is returned.
        /// </summary>
        private DataTable PrepareQueryBySPName(string spName, string parameters, Dictionary<string, string> paramsDict)
        {
            DataTable dt = new DataTable("LandevelTable");
            try
            {
                // Single quotes in the name are doubled so it stays one literal. With LIKE, % and
                // _ act as wildcards, and type 'p' limits matches to procedures.
                var strQry = " SELECT m.definition as SP FROM sys.sql_modules AS m\r\n         JOIN sys.objects AS o ON m.object_id = o.object_id\r\n         WHERE o.type = 'p' AND o.name like'" + spName?.Replace("'", "''") + "'";

                // Concatenates column 0 across rows, so a definition returned in several rows is
                // joined into one string.
                var sp = GetResultFromDB(strQry);

                if (!string.IsNullOrEmpty(sp))
                {
                    var query = betweenStrings(sp, "---StartQuery", "---EndQuery").Trim();

                    if (!string.IsNullOrEmpty(query))
                    {
                        var paramQuery = string.Empty;
                        // Each key is a declaration such as '@Id int' and each value its literal.
                        // Key '@Id int' with value '5' adds 'declare @Id int set @Id =5', where
                        // the name is the text before the first space.
                        for (var i = 0; i < paramsDict.Count; i++)
                        {
                            var item = paramsDict.ElementAt(i);
                            string[] paramSplit = item.Key.Split(' ');
                            if (paramSplit.Count() > 0)
                                paramQuery = paramQuery + System.Environment.NewLine + " declare " + item.Key + " " + "set" + " " + paramSplit[0] + " =" + item.Value;
                        }

                        // The declarations are prepended so the extracted block can use them as
                        // variables.
                        dt = GetDataTableByQuery(paramQuery + Environment.NewLine + query);
                    }
                    else
                    {
                        // parameters is appended verbatim after the name, so '@Id=5' gives 'exec
                        // name @Id=5'.
                        var newQuery = "exec " + spName + " " + parameters;
                        dt = GetDataTableByQuery(newQuery);
                    }
                }
                else
                {
                    var newQuery = "exec " + spName + " " + parameters;
                    dt = GetDataTableByQuery(newQuery);
                }
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// Returns the text after the first start marker up to the next end marker, or everything
        /// after the start marker when end is empty. Example: 'x---StartQuery SELECT 1 ---EndQuery'
        /// gives ' SELECT 1 '. When end is not found, IndexOf gives -1, the length goes negative,
        /// Substring throws and the catch returns empty, which sends PrepareQueryBySPName to its
        /// exec branch.
        /// </summary>
        public static string betweenStrings(string text, string start, string end)
        {
            try
            {
                int p1 = text.IndexOf(start) + start.Length;
                int p2 = text.IndexOf(end, p1);

                if (end == "") return text.Substring(p1);
                else return text.Substring(p1, p2 - p1);
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Builds new parameters from each entry's name, type and value, so the caller's
        /// SqlParameter objects are not added to this command's collection.
        /// </summary>
        private DataTable GetDataTableResultWithSPName(string spName, List<SqlParameter> parametersList)
        {
            DataTable dt = new DataTable("LandevelTable");
            try
            {
                var con = new SqlConnection(LoginUserSessionForDataLib._connectionString);

                con.Open();
                using (con)
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = con;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = spName;
                    for (int i = 0; i < parametersList.Count(); i++)
                    {
                        command.Parameters.Add(parametersList[i].ParameterName, parametersList[i].SqlDbType);
                        command.Parameters[parametersList[i].ParameterName].Value = parametersList[i].Value;
                    }
                    // Zero removes the command timeout, so long procedures run until they finish.
                    command.CommandTimeout = 0;
                    using (SqlDataAdapter da = new SqlDataAdapter(command))
                    {
                        da.Fill(dt);
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                // The log entry records the procedure name, and the returned table is empty or
                // partly filled.
                WriteServiceLog(spName, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
            }

            return dt;
        }

        /// <summary>
        /// Direct-mode worker for GetDataTableByQuery. Errors are logged and shown, then an empty
        /// or partial table is returned instead of throwing.
        /// </summary>
        private DataTable GetDataTableByQueryFromDB(string query)
        {
            DataTable dt = new DataTable("LandevelDataTable");
            try
            {
                using (SqlConnection connection = new SqlConnection(LoginUserSessionForDataLib._connectionString))
                {
                    SqlCommand command = new SqlCommand(query);
                    command.Connection = connection;
                    connection.Open();
                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);
                    sqlAdapter.Fill(dt);
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                WriteServiceLog(query, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
            }
            return dt;
        }


        public DataTable GetDataTableByQueryForSync(string query)
        {
            // Only mode 5 reads directly, and it uses ServerConnectionString rather than
            // _connectionString; modes 1 and 4 go through the service here.
            if (_appConfigFileMode == 5)
            {
                return GetDataTableByQueryFromDBForAllSync(LoginUserSessionForDataLib.ServerConnectionString, query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.GetReportsResult(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.GetReportsResult(query);
                }
                else
                {
                    return new DataTable();
                }
            }
        }

        public DataTable GetDataTableByQueryForClient(string query)
        {
            // Same as GetDataTableByQueryForSync, except that mode 5 uses _connectionString.
            if (_appConfigFileMode == 5)
            {
                return GetDataTableByQueryFromDBForAllSync(LoginUserSessionForDataLib._connectionString, query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.GetReportsResult(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.GetReportsResult(query);
                }
                else
                {
                    return new DataTable();
                }
            }
        }

        /// <summary>
        /// Unlike GetDataTableByQueryFromDB, this rethrows after logging and showing the dialog.
        /// </summary>
        private DataTable GetDataTableByQueryFromDBForAllSync(string connectionStr, string query)
        {
            DataTable dt = new DataTable("LandevelDataTable");
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionStr))
                {
                    SqlCommand command = new SqlCommand(query);
                    command.Connection = connection;
                    connection.Open();
                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);
                    sqlAdapter.Fill(dt);
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                WriteServiceLog(query, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
                throw ex;
            }
            return dt;
        }
        #endregion

        #region GetDataTableResult

        /// <summary>
        /// GetDataTableResult
        /// </summary>
        /// <param name="query"></param>
        /// <returns>result data como string</returns>
        public string GetResultFromDBForSync(string query)
        {
            string result = "";
            // Direct access only in mode 5, against ServerConnectionString.
            if (_appConfigFileMode == 5)
            {
                return GetResultFromDBWithQueryForSync(LoginUserSessionForDataLib.ServerConnectionString, query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.ExecuteSQLQuery(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.ExecuteSQLQuery(query);
                }
                else
                {
                    return result;
                }
            }
        }

        public string GetResultFromDBForClient(string query)
        {
            string result = "";
            // Uses ClientValidation (modes 1, 4 and 5) with _connectionString, unlike
            // GetResultFromDBForSync.
            if (ClientValidation())
            {
                return GetResultFromDBWithQueryForSync(LoginUserSessionForDataLib._connectionString, query);
            }
            else if (_client.State == CommunicationState.Opened)
            {
                return _client.ExecuteSQLQuery(query);
            }
            else
            {
                _client = new ServerServicesClient();
                _client.Open();
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.ExecuteSQLQuery(query);
                }
                else
                {
                    return result;
                }
            }
        }
        /// <summary>
        /// Same row concatenation as GetResultFromDBWithQuery, but the connection string is passed
        /// in and errors are rethrown rather than returned as text.
        /// </summary>
        private string GetResultFromDBWithQueryForSync(string connStr, string query)
        {
            string result = "";
            try
            {
                using (SqlConnection connection = new SqlConnection(connStr))
                {
                    SqlCommand command = new SqlCommand(query);
                    command.Connection = connection;
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            result += reader[0]?.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteServiceLog(query, ex.Message);
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                messageBox.ShowDialog();
                throw ex;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Appends to a per-day file in a LOG folder under the application's base directory, named
        /// DB_Error plus the date as day-month-year and .Log.txt; the folder is created on first
        /// use. Any failure while writing is swallowed, so logging never throws into the caller's
        /// error handling.
        /// </summary>
        public static void WriteServiceLog(string value, string message)
        {
            StreamWriter sw = null;
            try
            {
                string sLogFolderPath = AppDomain.CurrentDomain.BaseDirectory + @"LOG";
                string sLogFilePath = sLogFolderPath + @"\DB_Error" + DateTime.Now.Date.ToString("dd-MM-yyyy") + ".Log.txt";
                DirectoryInfo di = new DirectoryInfo(sLogFolderPath);
                if (!di.Exists)
                {
                    di.Create();
                }
                sw = new StreamWriter(sLogFilePath, true);
                // Each entry is a blank line, a timestamp, the session user id, the query or
                // procedure name, and the error message.
                sw.WriteLine(Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "User Id : " + LoginUserSessionForDataLib._userId.ToString() + Environment.NewLine + "Query : " + value + Environment.NewLine + "Error Msg : " + message);
                sw.Flush();
                sw.Close();
            }
            catch
            {

            }
        }

    }

}
