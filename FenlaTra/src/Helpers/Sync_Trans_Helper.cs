/*
 * Copies the rows of the registered transaction tables between the sync database and the client
 * database, for one set of vouchers at a time. The table list comes from FusilTransTables in the
 * sync database. The voucher ids are read from the XElement each public method receives and turned
 * into a numeric comma list. Down methods read the sync side and write the client, and Up methods
 * do the reverse. New vouchers are only inserted, edited vouchers are deleted and re-inserted in
 * one transaction per table, and deleted vouchers only get deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaTra.DataModel;
using BrivaVio;
using System.Xml.Linq;
using System.Data;
using System.Globalization;

namespace FenlaTra.Helpers
{
    /// <summary>
    /// Has no fields, so every public method rebuilds the table list and the id string from scratch
    /// on each call, and each database call uses a fresh GetDataBaseResult.
    /// </summary>
    public class Sync_Trans_Helper
    {

        /// <summary>
        /// Copies rows of newly created vouchers from the sync database into every client
        /// transaction table. Nothing is deleted first, so running it twice for the same vouchers
        /// inserts duplicate rows.
        /// </summary>
        public void Sync_DownForNewTransactions(XElement transXele)
        {
            // The list is read from the sync database even for this download, so every listed
            // table must also exist on the client with the same name and column order.
            List<DynamicSyncData> tablesList = GetTransTableList();
            if (tablesList != null && tablesList.Count > 0)
            {
                // TransIds are read from the VoucherData grandchildren of the given element. When
                // there are none, the whole sync is skipped.
                String transIdsString = this.GetTransIdStringByGivenXElement(transXele);
                if (!String.IsNullOrEmpty(transIdsString))
                {
                    foreach (DynamicSyncData data in tablesList)
                    {
                        // Only rows whose TransId is in the list are fetched, so rows of other
                        // vouchers in the same table are never touched.
                        string queryForGetting = PrepareGettingQuery(data.TableName, transIdsString);

                        // A null or empty result skips the table, so a voucher with no rows in a
                        // table sends nothing for that table.
                        DataTable resultTable = new GetDataBaseResult().GetDataTableByQueryForSync(queryForGetting);
                        if (resultTable != null && resultTable.Rows.Count > 0)
                        {
                            string insertQuery = string.Empty;
                            insertQuery += "insert into dbo." + data.TableName + " Values" + Environment.NewLine;

                            // The identity column EntityId is left out so the client assigns its
                            // own. The positional VALUES list then requires the same column order
                            // in both databases.
                            if (resultTable.Columns[0].ToString().Equals("EntityId"))
                                resultTable.Columns.RemoveAt(0);

                            // Rows are grouped 1000 per INSERT, which is SQL Server's limit for
                            // one VALUES list. For 2500 rows, i = 999 and i = 1999 close a group
                            // and start a new insert, and i = 2499 closes the last one, giving
                            // groups of 1000, 1000 and 500. With exactly 1000 rows, i = 999 is the
                            // last row, so the first branch wins and no empty insert is left
                            // behind.
                            for (int i = 0; i < resultTable.Rows.Count; i++)
                            {
                                insertQuery += "(";
                                // After the optional EntityId removal, j runs over the remaining
                                // columns in the order SELECT * returned them.
                                for (int j = 0; j < resultTable.Columns.Count; j++)
                                {
                                    String value = String.Empty;
                                    // The DBNull check must come before the DateTime branch,
                                    // because a null cell in a DateTime column would otherwise
                                    // reach DateTime.Parse.
                                    if (resultTable.Rows[i][j] == DBNull.Value)
                                        value = "NULL";
                                    // DateTime values are cut down to yyyy-MM-dd, which avoids
                                    // culture-dependent ToString output. Any time of day is lost.
                                    else if (resultTable.Columns[j].DataType.ToString().Equals("System.DateTime"))
                                    {
                                        // A DBNull is written as NULL above and does not
                                        // reach DateTime.Parse.
                                        DateTime dt = DateTime.Parse(resultTable.Rows[i][j].ToString());
                                        value = this.GetStringValueForPostingNew(dt.ToString("yyyy-MM-dd"));
                                    }
                                    else
                                    {
                                        // Invariant culture keeps the decimal point as a dot, so
                                        // 1.5 is sent as '1.5' whatever the machine culture is.
                                        // The value is then quoted, with any single quotes
                                        // doubled.
                                        value = this.GetStringValueForPostingNew(Convert.ToString(resultTable.Rows[i][j], CultureInfo.InvariantCulture));
                                    }

                                    insertQuery += value;

                                    if (j != (resultTable.Columns.Count - 1))
                                        insertQuery += ", ";
                                }
                                if (i == (resultTable.Rows.Count - 1))
                                    insertQuery += ")";
                                else if ((i + 1) % 1000 == 0)
                                    insertQuery += ")" + Environment.NewLine + "insert into dbo." + data.TableName + " Values" + Environment.NewLine;
                                else
                                    insertQuery += ")," + Environment.NewLine;
                            }
                            //It is in ClientAdpater DB
                            new GetDataBaseResult().ExecuteQueryFromDBForClient(insertQuery);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles edited vouchers by deleting their rows and re-inserting the current sync rows in
        /// one batch. Dates are written in an invariant ISO 8601 form.
        /// </summary>
        public void Sync_DownForEditedTransactions(XElement transXele)
        {
            // Every listed table ends with one of two outcomes: a lone delete when the sync side
            // has no rows for the ids, or a delete-and-insert batch when it does.
            List<DynamicSyncData> tablesList = GetTransTableList();
            if (tablesList != null && tablesList.Count > 0)
            {
                String transIdsString = this.GetTransIdStringByGivenXElement(transXele);
                if (!String.IsNullOrEmpty(transIdsString))
                {
                    foreach (DynamicSyncData data in tablesList)
                    {
                        string queryForGetting = PrepareGettingQuery(data.TableName, transIdsString);

                        DataTable resultTable = new GetDataBaseResult().GetDataTableByQueryForSync(queryForGetting);
                        // A null result skips both branches, so the client rows for that table
                        // stay as they were.
                        if (resultTable != null && resultTable.Rows.Count == 0)
                            new GetDataBaseResult().ExecuteQueryFromDBForClient("Delete from dbo." + data.TableName + " Where TransId in (" + transIdsString + ")");
                        if (resultTable != null && resultTable.Rows.Count > 0)
                        {
                            string postQuery = string.Empty;
                            // Deletes all rows of these TransIds, so rows removed from a voucher
                            // on the sync side also disappear on the client. A table with no rows
                            // for the ids gets only the delete above.
                            postQuery = "set xact_abort on" + Environment.NewLine + "begin tran" + Environment.NewLine;
                            // The same id string feeds both the select and this delete, so exactly
                            // the fetched vouchers are replaced.
                            postQuery += "Delete from dbo." + data.TableName + " Where TransId in (" + transIdsString + ")" + Environment.NewLine;
                            postQuery += "insert into dbo." + data.TableName + " Values" + Environment.NewLine;

                            // The column is removed after the delete text is built but before any
                            // row is written, so no VALUES tuple contains EntityId.
                            if (resultTable.Columns[0].ToString().Equals("EntityId"))
                                resultTable.Columns.RemoveAt(0);

                            for (int i = 0; i < resultTable.Rows.Count; i++)
                            {
                                postQuery += "(";
                                for (int j = 0; j < resultTable.Columns.Count; j++)
                                {
                                    // A DateTime is detected by the cell's runtime type here, not
                                    // by the column DataType as in the new-voucher methods. The
                                    // time of day and milliseconds are kept, in a form SQL Server
                                    // reads the same under any language or DATEFORMAT setting.
                                    if (resultTable.Rows[i][j] == DBNull.Value)
                                        postQuery += "NULL";
                                    else if (resultTable.Rows[i][j] is DateTime)
                                        postQuery += this.GetStringValueForPostingNew(((DateTime)resultTable.Rows[i][j]).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                                    else
                                        postQuery += this.GetStringValueForPostingNew(Convert.ToString(resultTable.Rows[i][j], CultureInfo.InvariantCulture));

                                    if (j != (resultTable.Columns.Count - 1))
                                        postQuery += ", ";
                                }
                                if (i == (resultTable.Rows.Count - 1))
                                    postQuery += ")";
                                else if ((i + 1) % 1000 == 0)
                                    postQuery += ")" + Environment.NewLine + "insert into dbo." + data.TableName + " Values" + Environment.NewLine;
                                else
                                    postQuery += ")," + Environment.NewLine;
                            }
                            // With xact_abort on, a runtime error in any insert rolls back the
                            // whole transaction. A failing insert therefore does not leave the
                            // voucher's rows deleted.
                            postQuery += Environment.NewLine + "commit tran";
                            //It is in ClientAdpater DB
                            new GetDataBaseResult().ExecuteQueryFromDBForClient(postQuery);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upload direction. Reads from the client and writes to the sync database. Otherwise it
        /// mirrors the new-transaction download.
        /// </summary>
        public void Sync_UpForNewTransactions(XElement transXele)
        {
            List<DynamicSyncData> tablesList = GetTransTableList();
            if (tablesList != null && tablesList.Count > 0)
            {
                String transIdsString = this.GetTransIdStringByGivenXElement(transXele);
                if (!String.IsNullOrEmpty(transIdsString))
                {
                    foreach (DynamicSyncData data in tablesList)
                    {
                        string queryForGetting = PrepareGettingQuery(data.TableName, transIdsString);

                        // Rows come from the client here, with the same TransId filter. The table
                        // names still come from the sync database's list.
                        DataTable resultTable = new GetDataBaseResult().GetDataTableByQueryForClient(queryForGetting);
                        if (resultTable != null && resultTable.Rows.Count > 0)
                        {
                            string insertQuery = string.Empty;
                            insertQuery += "insert into dbo." + data.TableName + " Values" + Environment.NewLine;

                            if (resultTable.Columns[0].ToString().Equals("EntityId"))
                                resultTable.Columns.RemoveAt(0);

                            for (int i = 0; i < resultTable.Rows.Count; i++)
                            {
                                insertQuery += "(";
                                for (int j = 0; j < resultTable.Columns.Count; j++)
                                {
                                    String value = String.Empty;
                                    if (resultTable.Rows[i][j] == DBNull.Value)
                                        value = "NULL";
                                    else if (resultTable.Columns[j].DataType.ToString().Equals("System.DateTime"))
                                    {
                                        // As in the download, only the date part survives. A value
                                        // at 14:30 is sent as its yyyy-MM-dd day, so the sync copy
                                        // holds midnight of that day.
                                        DateTime dt = DateTime.Parse(resultTable.Rows[i][j].ToString());
                                        value = this.GetStringValueForPostingNew(dt.ToString("yyyy-MM-dd"));
                                    }
                                    else
                                    {
                                        value = this.GetStringValueForPostingNew(Convert.ToString(resultTable.Rows[i][j], CultureInfo.InvariantCulture));
                                    }
                                    insertQuery += value;

                                    if (j != (resultTable.Columns.Count - 1))
                                        insertQuery += ", ";
                                }
                                if (i == (resultTable.Rows.Count - 1))
                                    insertQuery += ")";
                                else if ((i + 1) % 1000 == 0)
                                    insertQuery += ")" + Environment.NewLine + "insert into dbo." + data.TableName + " Values" + Environment.NewLine;
                                else
                                    insertQuery += ")," + Environment.NewLine;
                            }
                            //It is in TableAdapter
                            new GetDataBaseResult().GetResultFromDBForSync(insertQuery);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upload counterpart of the edited sync, with the same delete-then-insert batch aimed at
        /// the sync database.
        /// </summary>
        public void Sync_UpForEditedTransactions(XElement transXele)
        {
            List<DynamicSyncData> tablesList = GetTransTableList();
            if (tablesList != null && tablesList.Count > 0)
            {
                String transIdsString = this.GetTransIdStringByGivenXElement(transXele);
                if (!String.IsNullOrEmpty(transIdsString))
                {
                    foreach (DynamicSyncData data in tablesList)
                    {
                        string queryForGetting = PrepareGettingQuery(data.TableName, transIdsString);

                        // The client side is the source here. An empty result sends a lone delete
                        // to the sync database, and a filled one sends the transactional batch
                        // built below.
                        DataTable resultTable = new GetDataBaseResult().GetDataTableByQueryForClient(queryForGetting);
                        if (resultTable != null && resultTable.Rows.Count == 0)
                            new GetDataBaseResult().GetResultFromDBForSync("Delete from dbo." + data.TableName + " Where TransId in (" + transIdsString + ")");
                        if (resultTable != null && resultTable.Rows.Count > 0)
                        {
                            string postQuery = string.Empty;
                            // The batch has the same structure as the edited download: delete and
                            // insert under xact_abort, with dates kept to the millisecond.
                            postQuery = "set xact_abort on" + Environment.NewLine + "begin tran" + Environment.NewLine;
                            postQuery += "Delete from dbo." + data.TableName + " Where TransId in (" + transIdsString + ")" + Environment.NewLine;
                            postQuery += "insert into dbo." + data.TableName + " Values" + Environment.NewLine;

                            if (resultTable.Columns[0].ToString().Equals("EntityId"))
                                resultTable.Columns.RemoveAt(0);

                            for (int i = 0; i < resultTable.Rows.Count; i++)
                            {
                                postQuery += "(";
                                for (int j = 0; j < resultTable.Columns.Count; j++)
                                {
                                    if (resultTable.Rows[i][j] == DBNull.Value)
                                        postQuery += "NULL";
                                    else if (resultTable.Rows[i][j] is DateTime)
                                        postQuery += this.GetStringValueForPostingNew(((DateTime)resultTable.Rows[i][j]).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                                    else
                                        postQuery += this.GetStringValueForPostingNew(Convert.ToString(resultTable.Rows[i][j], CultureInfo.InvariantCulture));

                                    if (j != (resultTable.Columns.Count - 1))
                                        postQuery += ", ";
                                }
                                if (i == (resultTable.Rows.Count - 1))
                                    postQuery += ")";
                                else if ((i + 1) % 1000 == 0)
                                    postQuery += ")" + Environment.NewLine + "insert into dbo." + data.TableName + " Values" + Environment.NewLine;
                                else
                                    postQuery += ")," + Environment.NewLine;
                            }
                            postQuery += Environment.NewLine + "commit tran";
                            //It is in TableAdapter
                            new GetDataBaseResult().GetResultFromDBForSync(postQuery);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty text, from no tables or no ids, means nothing is sent to the client.
        /// </summary>
        public void Sync_DownForDeletedVouchers(XElement delTransXele)
        {
            String deleteQuery = this.Sync_DelQueryForDeletedVouchers(delTransXele);
            if (!String.IsNullOrEmpty(deleteQuery))
            {
                new GetDataBaseResult().ExecuteQueryFromDBForClient(deleteQuery);
            }
        }

        /// <summary>
        /// Builds the same delete text as the download and sends it to the sync database instead.
        /// </summary>
        public void Sync_UploadForDeletedVouchers(XElement delTransXele)
        {
            String deleteQuery = this.Sync_DelQueryForDeletedVouchers(delTransXele);
            if (!String.IsNullOrEmpty(deleteQuery))
            {
                new GetDataBaseResult().GetResultFromDBForSync(deleteQuery);
            }
        }

        /// <summary>
        /// Builds one delete per transaction table for all given TransIds. It returns empty when
        /// there are no tables or no ids, and callers then send nothing.
        /// </summary>
        private string Sync_DelQueryForDeletedVouchers(XElement delTransXele)
        {
            String deleteQuery = string.Empty;
            // Both delete directions share this list from the sync database, so a table registered
            // only on the client is never cleaned.
            List<DynamicSyncData> tablesList = GetTransTableList();
            if (tablesList != null && tablesList.Count > 0)
            {
                String transIdsString = this.GetDelTransIdStringByGivenXElement(delTransXele);
                if (!String.IsNullOrEmpty(transIdsString))
                {
                    foreach (DynamicSyncData data in tablesList)
                    {
                        // The statements are joined by newlines into one text, with no transaction
                        // around them. For example, tables A and B with ids 4 and 9 give two
                        // deletes, each with TransId in (4, 9).
                        deleteQuery += "delete from dbo." + data.TableName + " " + Environment.NewLine +
                                        "Where TransId in (" + transIdsString + ")" + Environment.NewLine;
                            
                    }
                }
            }
            return deleteQuery;
        }

        /// <summary>
        /// Reads TransId from each direct child of the element. A child without that attribute
        /// throws a NullReferenceException from Value.
        /// </summary>
        private String GetDelTransIdStringByGivenXElement(XElement transXele)
        {
            String transIdStr = string.Empty;
            // Deleted vouchers carry TransId on direct children, whereas new and edited vouchers
            // nest it under VoucherData.
            List<XElement> transList = transXele.Elements().ToList();
            // ToList never returns null, so only the count check matters. With no children the
            // result is empty and callers skip the sync.
            if (transList != null && transList.Count > 0)
            {
                int i = 0;
                foreach (XElement element in transList)
                {
                    i++;
                    if (transList.Count == i)
                    {
                        // The last id gets no trailing separator. For example, 4, 9 and 12 give
                        // "4, 9, 12".
                        transIdStr += GetSafeTransId(element.Attribute("TransId").Value);
                    }
                    else
                    {
                        transIdStr += GetSafeTransId(element.Attribute("TransId").Value) + ", ";
                    }
                }
            }
            return transIdStr;
        }

        private String GetTransIdStringByGivenXElement(XElement transXele)
        {
            String transIdStr = string.Empty;
            // Walks two levels: the VoucherData children of each child of transXele. VoucherData
            // elements placed directly under transXele are not found.
            List<XElement> transList = transXele.Elements().Elements("VoucherData").ToList();
            if (transList != null && transList.Count > 0)
            {
                int i = 0;
                foreach (XElement element in transList)
                {
                    i++;
                    if (transList.Count == i)
                    {
                        // For elements with TransId 4, x and 12 the result is "4, NULL, 12",
                        // because GetSafeTransId turns the non-numeric one into NULL.
                        transIdStr += GetSafeTransId(element.Attribute("TransId").Value);
                    }
                    else
                    {
                        transIdStr += GetSafeTransId(element.Attribute("TransId").Value) + ", ";
                    }
                }
            }
            return transIdStr;
        }

        /// <summary>
        /// A value that is not numeric becomes NULL. "TransId in (NULL)" matches no row, so it has
        /// no effect while keeping the list well-formed.
        /// </summary>
        private string GetSafeTransId(String value)
        {
            long transId;
            // long.TryParse accepts a sign and surrounding spaces but rejects decimals and text.
            // Re-printing the parsed value drops leading zeros, so " 007" becomes "7".
            if (long.TryParse(value, out transId))
                return transId.ToString();
            // A missing TransId attribute does not reach here, because Value on a null attribute
            // throws first.
            return "NULL";
        }



        /// <summary>
        /// Only TableName is read. The same table list drives down, up and delete syncs, so every
        /// listed table needs a TransId column.
        /// </summary>
        private List<DynamicSyncData> GetTransTableList()
        {
            List<DynamicSyncData> list = new List<DynamicSyncData>();
            // Queried from the sync database for both directions, so only tables registered there
            // take part.
            string result = new GetDataBaseResult().GetResultFromDBForSync(this.PrepareGettingQueryofSyncTransTables());
            if (!String.IsNullOrEmpty(result))
            {
                // Each FusilTransTablesData row must carry a TableName attribute, or Value throws
                // while the list is being built.
                XElement xele = XElement.Parse(result);
                foreach (XElement element in xele.Elements())
                {
                    DynamicSyncData syncData = new DynamicSyncData();
                    syncData.TableName = element.Attribute("TableName").Value;

                    list.Add(syncData);
                }
            }
            // An empty database result gives an empty list, never null. Callers then skip all
            // work.
            return list;
        }

        private string PrepareGettingQueryofSyncTransTables()
        {
            // There is no filter, so every registered table takes part. FOR XML RAW gives one
            // element per row under a FusilTransTables root, which GetTransTableList parses.
            string query = " Select TableName from dbo.FusilTransTables" + Environment.NewLine +
                           " For XML RAW('FusilTransTablesData'),ROOT('FusilTransTables')";
            return query;
        }

        /// <summary>
        /// The condition must be a non-empty, comma-separated numeric list, because "in ()" is
        /// invalid T-SQL.
        /// </summary>
        private string PrepareGettingQuery(string tableName, string condition)
        {
            // SELECT * returns the table's own column order, and the positional VALUES lists built
            // from the result rely on that order.
            string query = "Select * from dbo." + tableName + Environment.NewLine +
                            "Where TransId in (" + condition + ")";
            return query;
        }

        private string GetStringValueForPosting(String value)
        {
            // Wraps the value without escaping, so callers go through GetStringValueForPostingNew
            // to have quotes doubled first.
            return "'" + value + "'";
        }

        private string GetStringValueForPostingNew(String value)
        {
            // For example, a cell holding It's is sent as 'It''s', which SQL Server reads back as
            // the original text.
            if (value.Contains("'"))
            {
                value = value.Replace("'", "''");
            }

            return this.GetStringValueForPosting(value);
        }
    }

   
}
