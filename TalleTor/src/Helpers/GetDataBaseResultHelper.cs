/*
 * Runs database calls behind a busy cursor and turns query results into lists of
 * DynamicReportDataObject for report grids. Each public method sets Mouse.OverrideCursor through
 * StartCursor, hands the work to a new GetDataBaseResult, then calls StopCursor before returning.
 * Report loading takes one of two paths, chosen by ModeHelper().GetDataBaseValidation(): a direct
 * SqlDataReader read, or a DataTable from GetDataBaseResult that is converted afterwards. Both
 * paths keep a result column only when reportColsList names it, and convert the value by that
 * column's DataType string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace TalleTor.Helpers
{
    /// <summary>
    /// Holds no fields, so each call stands alone and builds its own GetDataBaseResult.
    /// </summary>
    public class GetDataBaseResultHelper
    {
        /// <summary>
        /// This Method used to get the data from database for the given SQL command and returns the result as string
        /// </summary>
        public string GetResultFromDB(string query)
        {
            // The query runs before this method returns, so the AppStarting cursor stays up for
            // the whole call.
            StartCursor();

            string result = new GetDataBaseResult().GetResultFromDB(query);

            StopCursor();
            return result;
        }

        /// <summary>
        /// Returns the DataTable that GetDataBaseResult builds for the query, with the busy cursor
        /// shown meanwhile.
        /// </summary>
        public DataTable GetDataTableByQuery(string query)
        {
            StartCursor();

            DataTable result = new GetDataBaseResult().GetDataTableByQuery(query);

            StopCursor();
            return result;
        }


        /// <summary>
        /// This Method used to execute the given SQL command and returns the result as string
        /// </summary>
        public string ExecuteQueryFromDB(string query)
        {
            StartCursor();

            string result = new GetDataBaseResult().ExecuteQueryFromDB(query);

            StopCursor();
            return result;
        }

        /// <summary>
        /// This Method used to execute SQL command with an XML data and returns the result as string
        /// </summary>
        public string ExecuteQueryWithXML(XElement inputXEle, string query)
        {
            StartCursor();

            string result = new GetDataBaseResult().ExecuteQueryWithXML(inputXEle, query);

            StopCursor();
            return result;
        }

        /// <summary>
        /// This method used to get the Result set in list to display the Result in dynamic lists
        /// </summary>
        public List<DynamicReportDataObject> GetResultFromDBForReports(string query, List<FusilReportColumnsData> reportColsList)
        {
            StartCursor();
            var result = new List<DynamicReportDataObject>();
            // When the check returns true, rows are read here with a SqlDataReader. Otherwise
            // GetDataBaseResult supplies a DataTable and GetReportDataListUsingDataTable maps it
            // with the same column rules.
            if (new ModeHelper().GetDataBaseValidation())
            {
                result = GetResultFromDBForReportsProcess(query, reportColsList);
            }
            else
            {
                var dataTable = new GetDataBaseResult().GetDataTableResultFromDBForReports(query);
                result = GetReportDataListUsingDataTable(dataTable, reportColsList);
            }
            StopCursor();
            return result;
        }

        /// <summary>
        /// Passes the stored procedure name, the parameters string and the dictionary through
        /// unchanged.
        /// </summary>
        public DataTable GetDataTableBySPName(string spName, string parameters, Dictionary<string, string> paramsDict)
        {
            StartCursor();

            DataTable result = new GetDataBaseResult().GetDataTableBySPName(spName, parameters, paramsDict);

            StopCursor();
            return result;
        }


        /// <summary>
        /// This method used to get the Query command as string and returns the List that has a Data colection.
        /// </summary>
        /// <param name="query">Query Command which we have to execute in DataBase</param>
        /// <param name="reportColsList">A List object which has a datagrid column properties definition</param>
        /// <returns></returns>
        public List<DynamicReportDataObject> GetResultFromDBForReportsProcess(string query, List<FusilReportColumnsData> reportColsList)
        {
            // Any exception during connect or read is shown to the user, so a failure part way
            // through is not taken for a complete report.
            var ro = new List<DynamicReportDataObject>();
            try
            {
                // The connection string comes from the login session, and the using block disposes
                // the connection when it ends.
                using (SqlConnection conn = new SqlConnection(LoginUserSessionForDataLib._connectionString))
                {
                    var comm = new SqlCommand(query);
                    comm.Connection = conn;
                    conn.Open();

                    // CloseConnection closes the connection as soon as the reader is disposed,
                    // before the outer using ends.
                    using (SqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (dr.Read())
                        {
                            // A fresh dictionary for each row, keyed by column name. Columns that
                            // are not in reportColsList never get an entry, so a row holds only
                            // configured columns.
                            var c = new Dictionary<string, object>();

                            for (int i = 0; i < dr.FieldCount; i++)
                            {
                                string colName = dr.GetName(i);

                                // String.Equals here is ordinal and case-sensitive, so "Amount"
                                // does not match "amount". When several definitions share a name,
                                // only the first one's DataType is used.
                                var cols = reportColsList.Where(x => x.ColumnName.Equals(colName)).ToList();
                                if (cols != null && cols.Count() > 0)
                                {
                                    #region Check If Column Name is Exist in ColumnsList
                                    // If the result set repeats a column name, the first
                                    // occurrence is kept and later ones are skipped. This avoids
                                    // the exception Dictionary.Add throws on a duplicate key.
                                    if (!c.ContainsKey(colName))
                                    {
                                        // DataType is compared with enum member names and a few
                                        // literal type names. A DataType matching none of the
                                        // branches leaves the column out of the row entirely.
                                        if (cols[0].DataType.Equals(FusilDataTypes.String.ToString()))
                                        {
                                            // Lookup by name returns the first column with that
                                            // name. A database NULL comes back as DBNull, whose
                                            // ToString gives an empty string.
                                            var strVal = dr[colName].ToString();
                                            c.Add(colName, strVal);
                                        }
                                        else if (cols[0].DataType.Equals("Decimal") || cols[0].DataType.Equals(FusilDataTypes.Amount.ToString()) || cols[0].DataType.Equals(FusilDataTypes.Rate.ToString()) || cols[0].DataType.Equals(FusilDataTypes.Qty.ToString()))
                                        {
                                            decimal decVal = 0;
                                            // Parsing goes through the value's text in the current
                                            // culture. For example "12.50" becomes 12.50, while a
                                            // NULL (empty text) fails and is stored as 0.00M.
                                            bool tryParse = Decimal.TryParse(dr[colName].ToString(), out decVal);
                                            if (tryParse)
                                                c.Add(colName, decVal);
                                            else
                                                c.Add(colName, 0.00M);
                                        }
                                        else if (cols[0].DataType.Equals("Int32") || cols[0].DataType.Equals(FusilDataTypes.Int.ToString()))
                                        {
                                            int intVal = 0;
                                            // Text such as "3.5", or a number outside the Int32
                                            // range, fails to parse and is stored as 0.
                                            bool tryParse = Int32.TryParse(dr[colName].ToString(), out intVal);
                                            if (tryParse) c.Add(colName, intVal);
                                            else c.Add(colName, 0);

                                        }
                                        else if (cols[0].DataType.Equals("Int64"))
                                        {
                                            long intVal = 0;
                                            // On failure the stored value is the int literal 0, so
                                            // it is boxed as Int32 rather than Int64.
                                            bool tryParse = Int64.TryParse(dr[colName].ToString(), out intVal);
                                            if (tryParse)
                                                c.Add(colName, intVal);
                                            else
                                                c.Add(colName, 0);
                                        }
                                    }
                                    #endregion
                                }

                            }
                            // Each row read adds one object, even when none of its columns matched
                            // and the dictionary is empty.
                            var temp = new DynamicReportDataObject(c);
                            ro.Add(temp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is shown in a modal box and the method then returns. The list holds
                // whatever rows were added before the exception.
                new DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message).ShowDialog();
            }

            return ro;
        }

        /// <summary>
        /// This Method used to get the DataTable and list of Columns definition has a parameters and returns the List of DynamicReportDataObject Type. 
        /// A DynamicReportDataObjet type has a ColumnName list mapped with Values.
        /// </summary>
        /// <param name="dt">DataTable result</param>
        /// <param name="reportColsList">Columns definition List</param>
        /// <returns></returns>
        public List<DynamicReportDataObject> GetReportDataListUsingDataTable(DataTable dt, List<FusilReportColumnsData> reportColsList)
        {
            var list = new List<DynamicReportDataObject>();
            // Rows are converted in table order, one dictionary each, using the same type rules as
            // the reader path.
            foreach (DataRow dr in dt.Rows)
            {

                var d = new Dictionary<string, object>();

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string colName = dt.Columns[i].ColumnName;

                    // Columns with a null or empty name are skipped before the definition lookup.
                    if (!String.IsNullOrEmpty(colName))
                    {
                        var cols = reportColsList.Where(x => x.ColumnName.Equals(colName)).ToList();
                        if (cols != null && cols.Count() > 0)
                        {
                            #region Mapping Dictionary Values With Column Names
                            if (!d.ContainsKey(colName))
                            {
                                if (cols[0].DataType.Equals(FusilDataTypes.String.ToString()))
                                {
                                    var strVal = dr[colName].ToString();
                                    d.Add(colName, strVal);
                                }
                                else if (cols[0].DataType.Equals("Decimal") || cols[0].DataType.Equals(FusilDataTypes.Amount.ToString()) || cols[0].DataType.Equals(FusilDataTypes.Rate.ToString()) || cols[0].DataType.Equals(FusilDataTypes.Qty.ToString()))
                                {
                                    // A failed parse falls back to 0.0000M. It equals the reader
                                    // path's 0.00M as a number but has four decimal places, so it
                                    // prints as 0.0000.
                                    decimal decVal = 0;
                                    bool tryParse = Decimal.TryParse(dr[colName].ToString(), out decVal);
                                    if (tryParse)
                                        d.Add(colName, decVal);
                                    else
                                        d.Add(colName, 0.0000M);
                                }
                                else if (cols[0].DataType.Equals("Int32") || cols[0].DataType.Equals(FusilDataTypes.Int.ToString()))
                                {
                                    int intVal = 0;
                                    // As in the reader path, text with a decimal point or a value
                                    // outside the Int32 range gives 0.
                                    bool tryParse = Int32.TryParse(dr[colName].ToString(), out intVal);
                                    if (tryParse) d.Add(colName, intVal);
                                    else d.Add(colName, 0);

                                }
                                else if (cols[0].DataType.Equals("Int64"))
                                {
                                    long intVal = 0;
                                    // A failed parse stores an Int32 zero, not a long, just as in
                                    // the reader path.
                                    bool tryParse = Int64.TryParse(dr[colName].ToString(), out intVal);
                                    if (tryParse)
                                        d.Add(colName, intVal);
                                    else
                                        d.Add(colName, 0);
                                }
                            }
                            #endregion
                        }
                    }
                }

                // One object is added for each DataRow, so the list count always equals
                // dt.Rows.Count.
                var temp = new DynamicReportDataObject(d);
                list.Add(temp);
            }

            return list;

        }

        #region Cursor Methods
        /// <summary>
        /// Mouse.OverrideCursor applies to the whole application, replacing every element's own
        /// cursor while it is set.
        /// </summary>
        private void StartCursor()
        {
            Mouse.OverrideCursor = Cursors.AppStarting;
        }

        /// <summary>
        /// Sets the override to Arrow instead of clearing it to null. The arrow then keeps
        /// overriding element cursors until something else changes Mouse.OverrideCursor.
        /// </summary>
        private void StopCursor()
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        } 
        #endregion
    }
}
