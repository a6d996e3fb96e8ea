/*
 * Runs stored procedures or raw SQL text against the database named by the "DBConnection"
 * connection string. The public methods build a SqlCommand and pass it to one of two executors.
 * The stored-procedure form has an XML @input and an NVarChar @transType; the text form has an
 * optional @input. Each executor opens the instance's shared connection through conOpen, reads the
 * results, and calls conClose in a finally block. The string executor joins the first column of
 * every row, and the report executor loads all rows into a DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Xml.Linq;

namespace FusilWcfService.DataBaseHelpers
{
    public class SqlUtility
    {
        /// <summary>
        /// Runs for both constructors, so the config entry is read even when a connection is passed
        /// in.
        /// </summary>
        private string _cnstr = ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString;
        /// <summary>
        /// Shared by every call on the instance. conOpen creates it when null, and conClose
        /// disposes and clears it only if it is still not Closed.
        /// </summary>
        SqlConnection sqlcn = null;

        int ConnectionStatus = 0;

        public SqlUtility()
        { }

        public SqlUtility(SqlConnection con)
        {
            // conOpen opens this object as given, keeping the connection string the caller set,
            // until conClose disposes it and a later call builds a new one from _cnstr.
            sqlcn = con;
        }

        /// <summary>
        /// After a reader opened with CloseConnection has been disposed, the connection is already
        /// Closed, so it is kept rather than disposed. It is disposed here only when an error left
        /// it open.
        /// </summary>
        internal void conClose()
        {
            try
            {
                if (sqlcn != null)
                {
                    if (sqlcn.State != System.Data.ConnectionState.Closed)
                    {
                        sqlcn.Close();
                        sqlcn.Dispose();
                        sqlcn = null;
                    }
                }
            }
            catch (Exception io_ex)
            {
                throw io_ex;
            }
            finally
            {
                // Runs on every call, whether or not anything was disposed.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Returns "1" after a successful Open, otherwise the message of the exception raised. It
        /// never throws, so callers must compare the result with "1".
        /// </summary>
        internal string conOpen()
        {
            try
            {
                if (sqlcn == null)
                {
                    // A new connection starts Closed, so the else branch below opens it.
                    sqlcn = new SqlConnection();
                    sqlcn.ConnectionString = _cnstr;
                    try
                    {
                        // An open connection is closed and reopened rather than reused.
                        if (sqlcn.State == System.Data.ConnectionState.Open)
                        {
                            sqlcn.Close();
                            sqlcn.Open();
                            ConnectionStatus = 1;
                        }
                        else
                        {
                            sqlcn.Open();
                            ConnectionStatus = 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        ConnectionStatus = 0;
                        return ex.Message;
                    }

                }
                else
                {
                    try
                    {
                        if (sqlcn.State == System.Data.ConnectionState.Open)
                        {
                            sqlcn.Close();
                            sqlcn.Open();
                            ConnectionStatus = 1;
                        }
                        else
                        {
                            sqlcn.Open();
                            ConnectionStatus = 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        ConnectionStatus = 0;
                        return ex.Message;
                    }

                }

                if (ConnectionStatus == 1)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                ConnectionStatus = 0;
                return ex.Message;
            }
            finally
            {
                
            }
        }

        public string DoDBOperation(string spName, XElement input, string transType)
        {
            string returnValue = string.Empty;

            // The builder calls input.ToString(), so a null input throws before any connection is
            // made.
            SqlCommand objCmd = GetSQLCommandWithParameters(spName, input, transType);

            returnValue = CallingSqlServer(objCmd);

            return returnValue;
        }

        /// <summary>
        /// Runs the caller's SQL text, with the XML as @input when given, and joins the first
        /// column of every row, as DoDBOperation does for a stored procedure.
        /// </summary>
        public string DoDBQuery(string query, XElement input)
        {
            // No CommandType is set, so the string runs as plain SQL text.
            SqlCommand objCmd = new SqlCommand(query);
            if (input != null)
            {
                objCmd.Parameters.Add("@input", SqlDbType.Xml);
                objCmd.Parameters["@input"].Value = input.ToString();
            }
            // A timeout of 0 lets the command wait without limit.
            objCmd.CommandTimeout = 0;

            return CallingSqlServer(objCmd);
        }

        /// <summary>
        /// Nothing is bound to the query, so it must be complete SQL text.
        /// </summary>
        public DataTable DoDBQueryForReports(string query)
        {
            SqlCommand objCmd = new SqlCommand(query);
            objCmd.CommandTimeout = 0;

            return CallingSqlServerForReports(objCmd);
        }

        private SqlCommand GetSQLCommandWithParameters(string spName, XElement input, string transType)
        {
            SqlCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = spName;

            objCmd.Parameters.Add("@input", SqlDbType.Xml);
            objCmd.Parameters.Add("@transType", SqlDbType.NVarChar);

            // The XML is sent as its string form.
            objCmd.Parameters["@input"].Value = input.ToString();
            objCmd.Parameters["@transType"].Value = transType;
            objCmd.CommandTimeout = 0;

            return objCmd;
        }
   

        private string CallingSqlServer(SqlCommand objCmd)
        {
            string returnValue = string.Empty;

            try
            {
                // A failed open resurfaces as an exception whose message is conOpen's result.
                string conStatus = conOpen();
                if (conStatus == "1")
                {
                    objCmd.Connection = sqlcn;
                    // CloseConnection closes sqlcn when the reader is disposed, which is why
                    // conClose later finds it Closed.
                    using (SqlDataReader objDr = objCmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (objDr.Read())
                        {
                            // Only column 0 is read. For example, rows "ab" and "cd" give "abcd",
                            // and a DBNull value adds an empty string.
                            returnValue += objDr[0];
                        }
                    }
                }
                else
                    throw new Exception(conStatus);
              
                return returnValue;
            }
            catch (Exception io_ex)
            {
                throw io_ex;
            }
            finally
            {
                // Runs on success and on error alike, so the command is always disposed.
                conClose();
                objCmd.Dispose();
            }
        }

        public DataTable DoDBOperationForReports(string spName, XElement input, string transType)
        {
            SqlCommand objCmd = GetSQLCommandWithParameters(spName, input, transType);

            DataTable sampleDataTable = CallingSqlServerForReports(objCmd);

            return sampleDataTable;
        }

        private DataTable CallingSqlServerForReports(SqlCommand objCmd)
        {
            // When conOpen does not return "1", nothing runs and this empty table is returned,
            // whereas CallingSqlServer throws with the message.
            DataTable sampleDataTable = new DataTable("FusilDataTable");
            try
            {
                if (conOpen() == "1")
                {
                    objCmd.Connection = sqlcn;
                    using (SqlDataReader objDr = objCmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        // The table's columns are taken from the reader's result schema.
                        sampleDataTable.Load(objDr);
                    }
                }
            }
            catch (Exception io_ex)
            {
                throw io_ex;
            }
            finally
            {
                conClose();
                objCmd.Dispose();
              }

            return sampleDataTable;
        }

       

      
    }

}
