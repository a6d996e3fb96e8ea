/*
 * Routes stored-procedure calls either straight to SQL Server or through a WCF client, chosen by
 * the numeric Mode that the constructor reads from app settings. In most entry points, modes 1, 4
 * and 5 run the procedure locally with ADO.NET, passing an xml @input and an nvarchar @transType.
 * Other modes use the ServerServicesClient instead, replacing it with a newly opened instance when
 * it is not in the Opened state. Results come back as concatenated text, DataTables, or object
 * lists filled by reflection from column names. Failures are matched against SQL Server message
 * text and shown in dialogs. The sync paths also write text logs and per-failure XML files, and
 * the scheduler flag decides between showing dialogs and logging silently.
 */
using DorriRio.ServiceReference1;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows;
using System.Xml.Linq;

namespace BrivaVio
{
    /// <summary>
    /// The mode is fixed when an instance is constructed, and every query method branches on it, so
    /// a change to Mode in configuration takes effect only for instances created afterwards.
    /// </summary>
    public class HostManager
    {
        /// <summary>
        /// Created and opened in the constructor; the service paths replace it with a new opened
        /// instance whenever its State is anything other than Opened, for example Faulted or
        /// Closed. It stays null if building it throws in the constructor, and GetResultForSyn is
        /// the only method here that checks for null before reading State.
        /// </summary>
        public ServerServicesClient _client;
        /// <summary>
        /// Selects the data path: 1, 4 and 5 query SQL Server directly with the session connection
        /// string, while other values use the service client. GetServiceResultForSyn reads a mode
        /// from LoginUserSessionForDataLib instead of this field.
        /// </summary>
        public int _appConfigFileMode = 0;

        /// <summary>
        /// Any exception from reading settings, building the client or opening it is swallowed, so
        /// a constructed instance may have no usable client.
        /// </summary>
        public HostManager()
        {
            try
            {
                // Mode is read before the client is built, so a failure to build or open the
                // client does not leave _appConfigFileMode at 0. A missing "Mode" key gives 0,
                // since Convert.ToInt32 of null is 0.
                _appConfigFileMode = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["Mode"]);

                _client = new ServerServicesClient();
                // If Open throws, _client keeps the unopened instance; later service calls find it
                // not Opened and build a replacement.
                _client.Open();
            }
            catch
            {
            }
        }

        public bool GetClientValidation()
        {
            // Modes 4 and 5 also bypass the service, so together with the separate mode 1 checks
            // in the callers, 1, 4 and 5 are the direct-SQL modes.
            if (_appConfigFileMode == 4 || _appConfigFileMode == 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// In modes 1, 4 and 5 the table comes from GetDataTableNonServiceResult with the session
        /// connection string; in other modes the method only makes sure _client is in the Opened
        /// state, recreating it when needed.
        /// </summary>
        public DataTable GetDataTableResult(string spName, XElement input, string transType)
        {
            DataTable result = null;
            if (_appConfigFileMode == 1)
            {
                return GetDataTableNonServiceResult(LoginUserSessionForDataLib._connectionString, spName, input, transType);
            }
            else if (GetClientValidation())
            {
                return GetDataTableNonServiceResult(LoginUserSessionForDataLib._connectionString, spName, input, transType);
            }
            else
            {
                if (_client.State == CommunicationState.Opened)
                {
                }
                else
                {
                    // A Faulted or Closed WCF client cannot be opened again, so a new instance is
                    // built rather than calling Open on the old one.
                    _client = new ServerServicesClient();
                    _client.Open();
                    if (_client.State == CommunicationState.Opened)
                    {
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Runs the procedure and fills a DataTable named LandevelTable through
        /// SqlDataAdapter.Fill. Query exceptions, including the NullReferenceException from a null
        /// input, are not rethrown: they end in a dialog, or in silence for the 0x1B message, and
        /// the table is returned empty or partly filled.
        /// </summary>
        private DataTable GetDataTableNonServiceResult(string cs, string spName, XElement input, string transType)
        {
            DataTable dt = new DataTable("LandevelTable");
            try
            {
                SqlConnection _conn = new SqlConnection(cs);
                _conn.Open();
                // The connection is opened before the using block, so a failure in Open is caught
                // below with nothing to dispose; once inside, the using disposes the connection
                // even if the command fails.
                using (_conn)
                {
                    SqlCommand _command = new SqlCommand();

                    _command.Connection = _conn;
                    _command.CommandType = CommandType.StoredProcedure;
                    _command.CommandText = spName;
                    // Every procedure reached through this class has to accept parameters named
                    // @input and @transType, since both are always supplied.
                    _command.Parameters.Add("@input", SqlDbType.Xml);
                    _command.Parameters.Add("@transType", SqlDbType.NVarChar);
                    // XElement.ToString serializes the element as indented text, which SQL Server
                    // parses into the xml parameter.
                    _command.Parameters["@input"].Value = input.ToString();
                    _command.Parameters["@transType"].Value = transType;
                    // A CommandTimeout of 0 lets the procedure run without any time limit.
                    _command.CommandTimeout = 0;

                    using (var da = new SqlDataAdapter(_command))
                    {
                        // Fill opens nothing here because the connection is already open, and it
                        // leaves that connection open for the using block to dispose.
                        da.Fill(dt);
                    }
                }
                _conn.Close();
            }
            catch (Exception ex)
            {
                // Errors are told apart by substrings of SQL Server's message text, tested in
                // order, so the first matching branch picks the dialog; a message in other wording
                // falls to the final branch.
                if (ex.Message.Contains("Violation of PRIMARY KEY constraint") || ex.Message.Contains(" Violation of UNIQUE KEY constraint"))
                {
                    // The constraint message ends with the quoted table name, so EndsWith picks
                    // the table: a message ending in 'dbo.Mst'. gets the duplicate-name prompt.
                    if (ex.Message.EndsWith("'dbo.Mst'."))
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Name already exists. Please change the Name.");
                        msgBox.ShowDialog();
                    }
                    else if (ex.Message.EndsWith("'dbo.MstRates'."))
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Already Prices Added to Product for the Given Date.");
                        msgBox.ShowDialog();
                    }
                    else
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Properties Data is incorrect. \n " + ex.Message);
                        msgBox.ShowDialog();
                    }
                }
                else if (ex.Message.Contains("The INSERT statement conflicted with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
                else if (ex.Message.Contains("with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Please Check the Entered Data.");
                    msgBox.ShowDialog();
                }
                else
                {
                    // An error that reports the 0x1B character as invalid is passed over with no
                    // dialog; every other message is shown unchanged.
                    if (ex.Message.Contains("'\x1b', hexadecimal value 0x1B, is an invalid character."))
                    {
                    }
                    else
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                        msgBox.ShowDialog();
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns the procedure's text output: direct modes concatenate the first column of every
        /// row through GetNonServiceResult, and other modes return the service's CommonMst string.
        /// If the client is still not Opened after one rebuild the result is empty, while an
        /// exception thrown by Open itself reaches the caller, because there is no catch here.
        /// </summary>
        public string GetResult(string spName, XElement input, string transType)
        {
            string result = string.Empty;
            if (_appConfigFileMode == 1)
            {
                return GetNonServiceResult(LoginUserSessionForDataLib._connectionString, spName, input, transType);
            }
            else if (GetClientValidation())
            {
                return GetNonServiceResult(LoginUserSessionForDataLib._connectionString, spName, input, transType);
            }
            else
            {
                if (_client.State == CommunicationState.Opened)
                {
                    // Both service branches pass the same three arguments that the local path
                    // uses, so the service runs the call on the server side.
                    return _client.CommonMst(spName, input, transType);
                }
                else
                {
                    _client = new ServerServicesClient();
                    _client.Open();
                    if (_client.State == CommunicationState.Opened)
                    {
                        return _client.CommonMst(spName, input, transType);
                    }
                    else
                    { return result; }
                }
            }
        }

        /// <summary>
        /// Always runs locally against the session connection string, whatever the mode, using the
        /// sync variant's error handling, so failures are logged and rethrown rather than returned
        /// as text.
        /// </summary>
        public string GetResultForClient(string spName, XElement input, string transType)
        {
            return GetNonServiceResultForSync(LoginUserSessionForDataLib._connectionString, spName, input, transType);
        }

        /// <summary>
        /// In mode 5 this runs against LoginUserSessionForDataLib.ServerConnectionString; otherwise
        /// it calls CommonMstForSync on the shared client. A normal reply is returned unchanged,
        /// but an error reply is reported by GetMessageIfExceptionOccured and the method returns an
        /// empty string. A null _client means nothing is called and the result is empty.
        /// </summary>
        public string GetResultForSyn(string spName, XElement input, string transType)
        {
            string result = string.Empty;
            try
            {
                if (_appConfigFileMode == 5)
                {
                    return GetNonServiceResultForSync(LoginUserSessionForDataLib.ServerConnectionString, spName, input, transType);
                }
                else
                {
                    if (_client != null)
                    {
                        if (_client.State == CommunicationState.Opened)
                        {
                            string ret = _client.CommonMstForSync(spName, input, transType);
                            // GetMessageIfExceptionOccured returns true only for an ordinary
                            // reply, so only ordinary replies are returned here; error replies
                            // fall through to the empty result.
                            if (GetMessageIfExceptionOccured(ret))
                                return ret;
                        }
                        else
                        {
                            // The replacement client is opened before use; if Open throws, the
                            // catch below logs, shows and rethrows the exception.
                            _client = new ServerServicesClient();
                            _client.Open();
                            if (_client.State == CommunicationState.Opened)
                            {
                                string ret = _client.CommonMstForSync(spName, input, transType);
                                if (GetMessageIfExceptionOccured(ret))
                                    return ret;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the mode 5 path arrive here after GetNonServiceResultForSync has
                // already reported them, so they are reported a second time. This catch shows its
                // dialog whether or not the scheduler flag is set.
                WriteErrorDetialsInXMLFile(" SP Name :" + spName, input, "Trans Type :" + transType, ex.Message);
                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                msgBox.ShowDialog();
                result = ex.Message;
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Same as GetResultForClient, but against LoginUserSessionForDataLib._serviceConnection1;
        /// GetNonServiceResultForSync logs failures and rethrows them.
        /// </summary>
        public string GetServiceResultForClient(string spName, XElement input, string transType)
        {
            return GetNonServiceResultForSync(LoginUserSessionForDataLib._serviceConnection1, spName, input, transType);
        }

        /// <summary>
        /// Unlike GetResultForSyn, this reads the mode from LoginUserSessionForDataLib, and on the
        /// service path it builds its own client for LoginUserSessionForDataLib._serviceEndPoint on
        /// every call instead of using _client. Replies are handled the same way: ordinary replies
        /// are returned, and error replies give an empty string.
        /// </summary>
        public string GetServiceResultForSyn(string spName, XElement input, string transType)
        {
            string result = string.Empty;
            try
            {
                if (LoginUserSessionForDataLib._appConfigFileMode == 5)
                {
                    return GetNonServiceResultForSync(LoginUserSessionForDataLib._serviceConnection2, spName, input, transType);
                }
                else
                {
                    // The binding is built in code with default BasicHttpBinding settings, so
                    // message-size and timeout settings from a configuration file do not apply to
                    // this client.
                    BasicHttpBinding binding = new BasicHttpBinding
                    {
                        Name = "BasicHttpBinding_IServerServices"
                    };
                    EndpointAddress endpoint = new EndpointAddress(LoginUserSessionForDataLib._serviceEndPoint);

                    ServerServicesClient serviceClient = new ServerServicesClient(binding, endpoint);
                    // A newly constructed client is in the Created state, so the branch that opens
                    // it is the one that runs.
                    if (serviceClient.State == CommunicationState.Opened)
                    {
                        string ret = serviceClient.CommonMstForSync(spName, input, transType);
                        if (GetMessageIfExceptionOccured(ret))
                            return ret;
                    }
                    else
                    {
                        serviceClient = new ServerServicesClient(binding, endpoint);
                        serviceClient.Open();
                        if (serviceClient.State == CommunicationState.Opened)
                        {
                            string ret = serviceClient.CommonMstForSync(spName, input, transType);
                            if (GetMessageIfExceptionOccured(ret))
                                return ret;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Both logs are written and the exception is rethrown with no dialog, leaving it
                // to the caller to report the failure to the user.
                WriteServiceLog(" SP Name :" + spName + " \n Parameter :" + input.ToString() + " \n Trans Type :" + transType + " \n", ex.Message);
                WriteErrorDetialsInXMLFile(" SP Name :" + spName, input, "Trans Type :" + transType, ex.Message);
                result = ex.Message;
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns true when the reply is an ordinary result and false when it is an error report.
        /// An error report is newline-separated text whose first line is exactly Exception
        /// Occured@@, followed by the message, a value logged as the SP name, a value logged as the
        /// trans type, and then the parameter XML. Null or empty replies count as ordinary.
        /// </summary>
        private bool GetMessageIfExceptionOccured(string outputResult)
        {
            if (!string.IsNullOrEmpty(outputResult))
            {
                // The split is on '\n' only, so a reply with CRLF endings keeps a trailing '\r' on
                // its first line and is not recognized as an error report.
                string[] tokens = outputResult.Split('\n');
                if (tokens != null)
                {
                    if (tokens.Count() >= 1)
                    {
                        string GENERALEXCEPTIONMESSAGE = "Exception Occured@@";
                        if (tokens[0].Equals(GENERALEXCEPTIONMESSAGE))
                        {
                            string[] logFileContents = tokens;
                            // Index 1 is read without a length check, so an error report needs at
                            // least the message line after the marker; the later lines are
                            // optional.
                            string strHostSyncCode = logFileContents[1];
                            string strSyncEnterprises = string.Empty;
                            if (logFileContents.Count() > 2)
                                strSyncEnterprises = logFileContents[2];
                            string strSyncData = string.Empty;
                            if (logFileContents.Count() > 3)
                                strSyncData = logFileContents[3];
                            string strXElement = string.Empty;

                            // Strips the first four lines from the raw reply to leave the
                            // parameter XML, which may itself contain newlines. For Exception
                            // Occured@@\nmsg\nsp\ntype\n<x/> the removals take 20, 4, 3 and 5
                            // characters, leaving <x/>. The length guards keep Remove from running
                            // past the end when a line is missing.
                            strXElement = outputResult.Remove(0, GENERALEXCEPTIONMESSAGE.Count() + 1);
                            if (strXElement.Count() > strHostSyncCode.Count())
                                strXElement = strXElement.Remove(0, strHostSyncCode.Count() + 1);
                            if (strXElement.Count() > strSyncEnterprises.Count())
                                strXElement = strXElement.Remove(0, strSyncEnterprises.Count() + 1);
                            if (strXElement.Count() > strSyncData.Count())
                                strXElement = strXElement.Remove(0, strSyncData.Count() + 1);

                            // Outside scheduler mode the error is appended to
                            // Synchronization.Log.txt, shown, and then the application's main
                            // window is closed. Scheduler runs write to the dated service log and
                            // still show the dialog.
                            if (!LoginUserSessionForDataLib._isSchedulerSync)
                            {
                                WriteToLog(" SP Name :" + strSyncEnterprises + " \n Parameter :" + strXElement + " \n Trans Type :" + strSyncData + " \n", strHostSyncCode);
                                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, strHostSyncCode);
                                msgBox.ShowDialog();
                                // Application.Current and its MainWindow have to exist here, so
                                // this branch works only inside a running WPF application.
                                Application.Current.MainWindow.Close();
                            }
                            else
                            {
                                WriteServiceLog(" SP Name :" + strSyncEnterprises + " \n Parameter :" + strXElement + " \n Trans Type :" + strSyncData + " \n", strHostSyncCode);
                                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, strHostSyncCode);
                                msgBox.ShowDialog();
                            }
                            // Returning false makes the callers skip returning the reply and give
                            // back their empty result instead.
                            return false;
                        }
                    }
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Runs the procedure and concatenates the first column of each row in the first result
        /// set, in order; for example rows 'a' and 'b' give ab. On failure the exception message
        /// becomes the return value after the matching dialog, so callers get error text in place
        /// of data with nothing to tell them apart.
        /// </summary>
        private string GetNonServiceResult(string cs, string spName, XElement input, string transType)
        {
            string result = string.Empty;
            try
            {
                SqlConnection _conn = new SqlConnection(cs);
                _conn.Open();
                using (_conn)
                {
                    SqlCommand _command = new SqlCommand();

                    _command.Connection = _conn;
                    _command.CommandType = CommandType.StoredProcedure;
                    _command.CommandText = spName;
                    _command.Parameters.Add("@input", SqlDbType.Xml);
                    _command.Parameters.Add("@transType", SqlDbType.NVarChar);
                    _command.Parameters["@input"].Value = input.ToString();
                    _command.Parameters["@transType"].Value = transType;
                    _command.CommandTimeout = 0;

                    // CommandBehavior.CloseConnection closes the connection when the reader is
                    // disposed; the surrounding using and the later Close then act on a connection
                    // that is already closed.
                    using (var reader = _command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            // A DBNull cell adds nothing, because its ToString is empty; only a
                            // null reference would need the null-conditional.
                            result += reader[0]?.ToString();
                        }
                    }
                }
                _conn.Close();
            }
            catch (Exception ex)
            {
                // The message is assigned before the dialogs, so it is returned even in the 0x1B
                // case, where nothing is shown.
                result = ex.Message;
                if (ex.Message.Contains("Violation of PRIMARY KEY constraint") || ex.Message.Contains(" Violation of UNIQUE KEY constraint"))
                {
                    if (ex.Message.EndsWith("'dbo.Mst'."))
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Name already exists. Please change the Name.");
                        msgBox.ShowDialog();
                    }
                    else if (ex.Message.EndsWith("'dbo.MstRates'."))
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Already Prices Added to Product for the Given Date.");
                        msgBox.ShowDialog();
                    }
                    else
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Properties Data is incorrect. \n " + ex.Message);
                        msgBox.ShowDialog();
                    }
                }
                else if (ex.Message.Contains("The INSERT statement conflicted with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
                else if (ex.Message.Contains("with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Please Check the Entered Data.");
                    msgBox.ShowDialog();
                }
                else
                {
                    if (ex.Message.Contains("'\x1b', hexadecimal value 0x1B, is an invalid character."))
                    {
                    }
                    else
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                        msgBox.ShowDialog();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same query and concatenation as GetNonServiceResult, but failures are not
        /// classified. The message is logged, as an XML file plus a dialog interactively or to the
        /// dated service log under the scheduler, and the exception is then rethrown to the caller.
        /// </summary>
        private string GetNonServiceResultForSync(string cs, string spName, XElement input, string transType)
        {
            string result = string.Empty;
            try
            {
                SqlConnection _conn = new SqlConnection(cs);
                _conn.Open();
                using (_conn)
                {
                    SqlCommand _command = new SqlCommand();

                    _command.Connection = _conn;
                    _command.CommandType = CommandType.StoredProcedure;
                    _command.CommandText = spName;
                    _command.Parameters.Add("@input", SqlDbType.Xml);
                    _command.Parameters.Add("@transType", SqlDbType.NVarChar);
                    _command.Parameters["@input"].Value = input.ToString();
                    _command.Parameters["@transType"].Value = transType;
                    _command.CommandTimeout = 0;

                    using (var reader = _command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            result += reader[0]?.ToString();
                        }
                    }
                }
                _conn.Close();
            }
            catch (Exception ex)
            {
                result = ex.Message;
                // The scheduler flag decides whether anyone is there to see a dialog; scheduler
                // runs record the parameter XML inline in the text log instead.
                if (!LoginUserSessionForDataLib._isSchedulerSync)
                {
                    WriteErrorDetialsInXMLFile(" SP Name :" + spName, input, "Trans Type :" + transType, ex.Message);
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
                else
                {
                    WriteServiceLog(" SP Name :" + spName + " \n Parameter :" + input.ToString() + " \n Trans Type :" + transType + " \n", ex.Message);
                }

                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as a connection can be opened with the given string, and false on
        /// any failure, including a malformed connection string.
        /// </summary>
        public bool CheckConnectionExistOrNot(string cs)
        {
            try
            {
                SqlConnection _conn = new SqlConnection(cs);
                _conn.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Direct modes load the table through GetDataTable, which always uses the session
        /// connection string. Other modes return the service's CommonList table, or a new empty
        /// table when the rebuilt client is still not Opened.
        /// </summary>
        public DataTable GetResultForDataTable(string spName, XElement input, string transType)
        {
            if (_appConfigFileMode == 1)
            {
                return GetDataTable(spName, input, transType);
            }
            else if (GetClientValidation())
            {
                return GetDataTable(spName, input, transType);
            }
            else
            {
                if (_client.State == CommunicationState.Opened)
                {
                    return _client.CommonList(spName, input, transType);
                }
                else
                {
                    _client = new ServerServicesClient();
                    _client.Open();
                    if (_client.State == CommunicationState.Opened)
                    {
                        return _client.CommonList(spName, input, transType);
                    }
                    else
                    { return new DataTable(); }
                }
            }
        }

        /// <summary>
        /// Loads the procedure's first result set into a DataTable named LandevelDataTable. Errors
        /// are shown and swallowed as in GetDataTableNonServiceResult, except that dbo.MstRates has
        /// no separate message and the 0x1B error is shown as well.
        /// </summary>
        public DataTable GetDataTable(string spName, XElement input, string transType)
        {
            DataTable dt = new DataTable("LandevelDataTable");
            try
            {
                string cs = LoginUserSessionForDataLib._connectionString;
                SqlConnection _conn = new SqlConnection(cs);
                _conn.Open();
                using (_conn)
                {
                    SqlCommand _command = new SqlCommand();

                    _command.Connection = _conn;
                    _command.CommandType = CommandType.StoredProcedure;
                    _command.CommandText = spName;
                    _command.Parameters.Add("@input", SqlDbType.Xml);
                    _command.Parameters.Add("@transType", SqlDbType.NVarChar);
                    _command.Parameters["@input"].Value = input.ToString();
                    _command.Parameters["@transType"].Value = transType;
                    _command.CommandTimeout = 0;
                    using (var reader = _command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        // DataTable.Load takes its columns from the reader's schema, so the
                        // table's column names match the procedure's output names, which the
                        // report mapping relies on.
                        dt.Load(reader);
                    }
                }
                _conn.Close();
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Violation of PRIMARY KEY constraint") || ex.Message.Contains(" Violation of UNIQUE KEY constraint"))
                {
                    if (ex.Message.EndsWith("'dbo.Mst'."))
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Name already exists. Please change the Name.");
                        msgBox.ShowDialog();
                    }
                    else
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Properties Data is incorrect. \n " + ex.Message);
                        msgBox.ShowDialog();
                    }
                }
                else if (ex.Message.Contains("The INSERT statement conflicted with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
                else if (ex.Message.Contains("with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Please Check the Entered Data.");
                    msgBox.ShowDialog();
                }
                else
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
            }
            return dt;
        }

        /// <summary>
        /// obj is only a sample whose runtime type decides the class each row becomes; its values
        /// are not read. Direct modes map the reader through DataReaderMapToList, and other modes
        /// map the service's CommonList table through GetReportDataListUsingDataTable. An empty
        /// list is returned when the client is still not Opened after one rebuild.
        /// </summary>
        public List<object> GetResultForReports(string spName, XElement input, string transType, object obj)
        {
            List<object> result = new List<object>();

            if (_appConfigFileMode == 1)
            {
                result = GetNonServiceResultForReports(LoginUserSessionForDataLib._connectionString, spName, input, transType, obj);
            }
            else if (GetClientValidation())
            {
                result = GetNonServiceResultForReports(LoginUserSessionForDataLib._connectionString, spName, input, transType, obj);
            }
            else
            {
                if (_client.State == CommunicationState.Opened)
                {

                    DataTable dtResult = _client.CommonList(spName, input, transType);
                    // GetTypeOfObject finds the type by name among the loaded assemblies; a null
                    // obj throws here, where no catch surrounds the call.
                    Type dataType = GetTypeOfObject(obj);
                    result = GetReportDataListUsingDataTable<object>(dtResult, dataType);
                }
                else
                {
                    _client = new ServerServicesClient();
                    _client.Open();
                    if (_client.State == CommunicationState.Opened)
                    {

                        DataTable dtResult = _client.CommonList(spName, input, transType);
                        Type dataType = GetTypeOfObject(obj);
                        result = GetReportDataListUsingDataTable<object>(dtResult, dataType);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates one instance of dataType per row with its parameterless constructor and copies
        /// each column into the public property of the same, case-sensitive name. Only properties
        /// typed decimal, int, long or string are set, and other properties keep their defaults.
        /// For example, a Qty column holding 12 sets an int Qty to 12, while a DBNull in that
        /// column gives empty text that fails to parse and leaves Qty at 0.
        /// </summary>
        private List<T> GetReportDataListUsingDataTable<T>(DataTable dt, Type dataType)
        {
            List<T> data = new List<T>();

            T row = default(T);

            foreach (DataRow dr in dt.Rows)
            {
                row = (T)Activator.CreateInstance(dataType);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string columnname = dt.Columns[i].ColumnName;
                    if (!string.IsNullOrEmpty(columnname))
                    {
                        PropertyInfo propertyInfo = row.GetType().GetProperty(columnname);
                        if (propertyInfo != null)
                        {
                            // Types are compared by simple name, so an int? or decimal? property,
                            // whose type name is Nullable`1, never matches and keeps its default.
                            string pType = propertyInfo.PropertyType.Name.ToString();

                            if (pType.Equals("Decimal"))
                            {
                                decimal val;
                                val = 0;
                                // The cell's ToString and TryParse both use the current culture,
                                // so numeric columns round-trip, but numbers stored as text must
                                // be written in that culture's format to parse.
                                bool res = decimal.TryParse(dr[columnname].ToString(), out val);
                                if (res)
                                    row.GetType().GetProperty(propertyInfo.Name).SetValue(row, val, null);
                            }
                            else if (pType.Equals("Int32"))
                            {
                                int val = 0;
                                bool res = int.TryParse(dr[columnname].ToString(), out val);
                                if (res)
                                    row.GetType().GetProperty(propertyInfo.Name).SetValue(row, val, null);
                            }
                            else if (pType.Equals("Int64"))
                            {
                                long val = 0;
                                bool res = long.TryParse(dr[columnname].ToString(), out val);
                                if (res)
                                    row.GetType().GetProperty(propertyInfo.Name).SetValue(row, val, null);
                            }
                            else if (pType.Equals("String"))
                            {
                                // A string property always receives the text, so DBNull becomes an
                                // empty string rather than null.
                                row.GetType().GetProperty(propertyInfo.Name).SetValue(row, dr[columnname].ToString(), null);
                            }
                        }
                    }
                }
                data.Add(row);
            }
            return data;
        }

        /// <summary>
        /// Public direct-SQL path for reports. Failures to connect, to run the procedure or to
        /// resolve obj's type show the classified dialog and leave the list empty, while errors
        /// during row mapping are swallowed inside DataReaderMapToList. There are no dbo.MstRates
        /// or 0x1B branches here.
        /// </summary>
        public List<object> GetNonServiceResultForReports(string cs, string spName, XElement input, string transType, object obj)
        {
            List<object> result = new List<object>();
            try
            {
                SqlConnection _conn = new SqlConnection(cs);
                _conn.Open();
                using (_conn)
                {
                    SqlCommand _command = new SqlCommand();

                    _command.Connection = _conn;
                    _command.CommandType = CommandType.StoredProcedure;
                    _command.CommandText = spName;
                    _command.Parameters.Add("@input", SqlDbType.Xml);
                    _command.Parameters.Add("@transType", SqlDbType.NVarChar);
                    _command.Parameters["@input"].Value = input.ToString();
                    _command.Parameters["@transType"].Value = transType;
                    _command.CommandTimeout = 0;
                    // This is resolved inside the try, so a null obj ends in a dialog. A type that
                    // cannot be found comes back as null, and DataReaderMapToList then returns an
                    // empty list without a dialog.
                    Type dataType = GetTypeOfObject(obj);

                    using (var reader = _command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        result = DataReaderMapToList<object>(reader, dataType);
                    }
                }
                _conn.Close();
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Violation of PRIMARY KEY constraint") || ex.Message.Contains(" Violation of UNIQUE KEY constraint"))
                {
                    if (ex.Message.EndsWith("'dbo.Mst'."))
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Name already exists. Please change the Name.");
                        msgBox.ShowDialog();
                    }
                    else
                    {
                        DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Given Properties Data is incorrect. \n " + ex.Message);
                        msgBox.ShowDialog();
                    }
                }
                else if (ex.Message.Contains("The INSERT statement conflicted with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
                else if (ex.Message.Contains("with the FOREIGN KEY constraint"))
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, "Please Check the Entered Data.");
                    msgBox.ShowDialog();
                }
                else
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same reflection mapping as GetReportDataListUsingDataTable, reading row by
        /// row from the reader. Any exception, such as a null dataType or a type without a
        /// parameterless constructor, is swallowed and the rows mapped so far are returned, so an
        /// error in the middle of the read produces a shorter list rather than a failure.
        /// </summary>
        public static List<T> DataReaderMapToList<T>(SqlDataReader reader, Type dataType)
        {
            List<T> data = new List<T>();

            T row = default(T);

            try
            {
                while (reader.Read())
                {
                    row = (T)Activator.CreateInstance(dataType);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string columnname = reader.GetName(i);
                        if (!string.IsNullOrEmpty(columnname))
                        {
                            PropertyInfo propertyInfo = row.GetType().GetProperty(columnname);
                            if (propertyInfo != null)
                            {
                                string pType = propertyInfo.PropertyType.Name.ToString();

                                if (pType.Equals("Decimal"))
                                {
                                    decimal val;
                                    val = 0;
                                    // reader[columnname] looks the column up by name, so when two
                                    // columns share a name both loop passes read the first one's
                                    // value.
                                    bool res = decimal.TryParse(reader[columnname].ToString(), out val);
                                    if (res)
                                        row.GetType().GetProperty(propertyInfo.Name).SetValue(row, val, null);
                                }
                                else if (pType.Equals("Int32"))
                                {
                                    int val = 0;
                                    bool res = int.TryParse(reader[columnname].ToString(), out val);
                                    if (res)
                                        row.GetType().GetProperty(propertyInfo.Name).SetValue(row, val, null);
                                }
                                else if (pType.Equals("Int64"))
                                {
                                    long val = 0;
                                    bool res = long.TryParse(reader[columnname].ToString(), out val);
                                    if (res)
                                        row.GetType().GetProperty(propertyInfo.Name).SetValue(row, val, null);
                                }
                                else if (pType.Equals("String"))
                                {
                                    row.GetType().GetProperty(propertyInfo.Name).SetValue(row, reader[columnname].ToString(), null);
                                }
                            }
                        }
                    }
                    // A row is added only after all its columns have been copied, so a row whose
                    // mapping throws is left out of the list.
                    data.Add(row);
                }
            }
            catch
            {
            }
            return data;
        }

        /// <summary>
        /// Rebuilds the namespace-qualified name of data's runtime type and returns the first type
        /// with that name in any assembly loaded into the current AppDomain, or null if none
        /// matches. A nested class's name lacks its declaring type here, so such a class is not
        /// found by this lookup.
        /// </summary>
        private Type GetTypeOfObject(object data)
        {
            string typeName = data.GetType().Name;
            string namespaceData = data.GetType().Namespace;
            string ful = namespaceData + "." + typeName;

            int assemblycount = 0;
            AppDomain myDomain = AppDomain.CurrentDomain;
            foreach (Assembly myAssembly in myDomain.GetAssemblies())
            {
                assemblycount++;
                Type myType = myAssembly.GetType(ful);

                if (myType != null)
                {
                    return myType;
                }
            }

            return null;
        }

        /// <summary>
        /// Direct modes run script against the session connection string through
        /// GetResultByUsingInLineQueries, passing Xele along. In any other mode no query runs and
        /// an empty string is returned.
        /// </summary>
        public string GetResultForInlineQueries(string Xele, string script)
        {
            string result = string.Empty;
            if (_appConfigFileMode == 1)
            {
                return GetResultByUsingInLineQueries(LoginUserSessionForDataLib._connectionString, Xele, script);
            }
            else if (GetClientValidation())
            {
                return GetResultByUsingInLineQueries(LoginUserSessionForDataLib._connectionString, Xele, script);
            }
            else
            {
                if (_client.State == CommunicationState.Opened)
                {
                }
                else
                {
                }

                return result;
            }
        }

        /// <summary>
        /// Runs script as command text and concatenates the first column of each row in its first
        /// result set. An empty or null script returns an empty string without connecting, and any
        /// failure shows a dialog and returns whatever text was collected before it.
        /// </summary>
        public string GetResultByUsingInLineQueries(string cs, string input, string script)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(script))
            {
                try
                {
                    SqlConnection _conn = new SqlConnection(cs);
                    _conn.Open();
                    using (_conn)
                    {
                        SqlCommand _command = new SqlCommand(script, _conn);

                        _command.Parameters.Add(input, SqlDbType.Xml);
                        _command.Parameters[input].Value = input.ToString();
                        _command.CommandTimeout = 0;
                        using (var reader = _command.ExecuteReader(CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                result += reader[0]?.ToString();
                            }
                        }
                        _conn.Close();
                    }
                }
                catch (Exception ex)
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
            }
            return result;
        }

        /// <summary>
        /// Same as GetResultByUsingInLineQueries, but with no parameters and always on the session
        /// connection string; an empty script returns an empty string.
        /// </summary>
        public string GetResultByUsingInLineQueriesWithOutInput(string script)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(script))
            {
                try
                {
                    string cs = LoginUserSessionForDataLib._connectionString;
                    SqlConnection _conn = new SqlConnection(cs);
                    _conn.Open();
                    using (_conn)
                    {
                        SqlCommand _command = new SqlCommand(script, _conn);
                        _command.CommandTimeout = 0;
                        using (var reader = _command.ExecuteReader(CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                result += reader[0]?.ToString();
                            }
                        }
                        _conn.Close();
                    }
                }
                catch (Exception ex)
                {
                    DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                    msgBox.ShowDialog();
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the endpoint from DorriRio.exe.config in the application folder, not from this
        /// process's own configuration. Every failure, including an empty address that
        /// EndpointAddress rejects, is swallowed, and an empty string is returned.
        /// </summary>
        public string GetResultFromLandevelServer(string spName, XElement input, string transType)
        {
            string result = string.Empty;
            try
            {
                // Only the file's text is read, through GetEndPointAddress, so the file has to be
                // present beside the application even when this process runs under another
                // configuration.
                string path = AppDomain.CurrentDomain.BaseDirectory + "DorriRio.exe.config";

                BasicHttpBinding binding = new BasicHttpBinding
                {
                    Name = "BasicHttpBinding_IServerServices"
                };

                string strEndPoint = GetEndPointAddress(path);

                EndpointAddress endpoint = new EndpointAddress(strEndPoint);

                // The client is built with this binding and endpoint, not from a named
                // configuration entry, so only the address comes from the file.
                ServerServicesClient serviceClient = new ServerServicesClient(binding, endpoint);
                if (serviceClient.State == CommunicationState.Opened)
                {
                    return serviceClient.CommonMst(spName, input, transType);
                }
                serviceClient = new ServerServicesClient(binding, endpoint);
                serviceClient.Open();
                if (serviceClient.State == CommunicationState.Opened)
                {
                    return serviceClient.CommonMst(spName, input, transType);
                }
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// Same as the overload above, but the caller supplies the endpoint URI; a null or
        /// malformed address throws inside the try and gives an empty string.
        /// </summary>
        public string GetResultFromLandevelServer(string spName, XElement input, string transType, string address)
        {
            string result = string.Empty;
            try
            {
                BasicHttpBinding binding = new BasicHttpBinding
                {
                    Name = "BasicHttpBinding_IServerServices"
                };

                EndpointAddress endpoint = new EndpointAddress(address);

                ServerServicesClient serviceClient = new ServerServicesClient(binding, endpoint);
                if (serviceClient.State == CommunicationState.Opened)
                {
                    return serviceClient.CommonMst(spName, input, transType);
                }
                serviceClient = new ServerServicesClient(binding, endpoint);
                serviceClient.Open();
                if (serviceClient.State == CommunicationState.Opened)
                {
                    return serviceClient.CommonMst(spName, input, transType);
                }
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// All elements below the root are examined, and if several endpoint
        /// elements carry an address, the last one wins. If none is found the result is an empty
        /// string with no dialog; a dialog appears only when reading or parsing the file fails.
        /// </summary>
        private string GetEndPointAddress(string path)
        {
            string result = string.Empty;
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                // The whole file is read into memory and parsed as a single XML document, so a
                // malformed file ends in the dialog below with an empty result.
                string text = fileInfo.OpenText().ReadToEnd();
                XElement config = XElement.Parse(text);

                foreach (XElement x in config.Descendants())
                {
                    // XName.ToString puts any namespace in braces before the local name, so only
                    // endpoint elements without a namespace match.
                    if (x.Name.ToString().Equals("endpoint"))
                    {
                        if (x.Attribute("address") != null)
                            result = x.Attribute("address").Value;
                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                msgBox.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// Appends a timestamped entry to a single undated Synchronization.Log.txt in the
        /// application base directory; File.AppendText creates the file when it is missing. A write
        /// failure is shown in a dialog rather than thrown.
        /// </summary>
        public static void WriteToLog(string value, string message)
        {
            try
            {
                using (StreamWriter w = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/Synchronization.Log.txt"))
                {
                    // DateTime.Now is formatted with the current culture, so the timestamp layout
                    // follows the machine's settings.
                    w.WriteLine(DateTime.Now + "\t" + value + "\n" + message);
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox msgBox = new DataLibCustomMessageBox(MessageType.Message, ex.Message);
                msgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Appends to a per-day file named Synchronization followed by the day-month-year, with
        /// two-digit day and month and a four-digit year, inside
        /// LoginUserSessionForDataLib._syncLogFilePath. The folder is created first if it is
        /// missing. Every failure is swallowed without any message.
        /// </summary>
        public static void WriteServiceLog(string value, string message)
        {
            StreamWriter w = null;
            try
            {
                string ApplicationFolderPath = LoginUserSessionForDataLib._syncLogFilePath;
                // The name is built with an added backslash, so here _syncLogFilePath is expected
                // without a trailing separator.
                string ActiveFileFullName = ApplicationFolderPath + @"\Synchronization" + DateTime.Now.Date.ToString("dd-MM-yyyy") + ".Log.txt";
                DirectoryInfo directoryPath = new DirectoryInfo(ApplicationFolderPath);
                if (!directoryPath.Exists)
                {
                    directoryPath.Create();
                }

                // The true argument appends to the day's existing file instead of overwriting it.
                w = new StreamWriter(ActiveFileFullName, true);
                w.WriteLine(DateTime.Now + "\t" + value + "\n" + message);
                w.Flush();
                w.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves one XML document per failure, holding SPName, TransType and Message elements
        /// followed by the parameter element itself; a null parameter is simply left out, as
        /// XElement ignores null content. Any failure, such as a missing folder, is swallowed.
        /// </summary>
        private void WriteErrorDetialsInXMLFile(string spname, XElement parameter, string transtype, string message)
        {
            try
            {
                // Day, month, year, hour, minute and second come from separate DateTime.Now reads
                // without zero padding, so two failures within the same second produce the same
                // name and the later file replaces the earlier one.
                string strAppendFileName = "XMLLogFile" + DateTime.Now.Date.Day.ToString() + "-" + DateTime.Now.Date.Month.ToString()
                    + "-" + DateTime.Now.Date.Year.ToString() + "(" + DateTime.Now.Hour.ToString()
                    + "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString() + ")";
                string fileExtn = ".xml";
                string strFileName = string.Format(strAppendFileName + fileExtn);

                XElement spName = new XElement("SPName");
                XElement strMessage = new XElement("Parameter");
                XElement strType = new XElement("TransType");
                XElement strMessageLog = new XElement("Message");

                // The strings passed in already carry their labels, such as " SP Name :", so the
                // element text includes them.
                spName.Add(spname);

                strType.Add(transtype);

                strMessageLog.Add(message);

                XElement _source = new XElement("XMLLogFile",
                                     spName,
                                     strType,
                                     strMessageLog,
                                     parameter
                                  );
                _source.Save(GetBaseDirectoryPathWithFileName(strFileName));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Interactive runs place the file in a SyncFiles folder under the application base
        /// directory, which is not created here and must already exist. Scheduler runs use
        /// _syncLogFilePath with SyncFiles appended and create that folder when it is missing.
        /// </summary>
        public string GetBaseDirectoryPathWithFileName(string fileName)
        {
            string result = string.Empty;
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                result = AppDomain.CurrentDomain.BaseDirectory + "SyncFiles" + @"\" + fileName;
            }
            else
            {
                // No separator is inserted before SyncFiles, so the folder sits inside
                // _syncLogFilePath only when that path ends with one, unlike WriteServiceLog,
                // which adds its own backslash.
                string ApplicationFolderPath = LoginUserSessionForDataLib._syncLogFilePath + "SyncFiles";
                DirectoryInfo directoryPath = new DirectoryInfo(ApplicationFolderPath);
                if (!directoryPath.Exists)
                {
                    directoryPath.Create();
                }
                result = ApplicationFolderPath + @"\" + fileName;
            }

            return result;
        }
    }
}
