using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZendaVan.FusilDesigner
{
    /// <summary>
    /// Being a struct, every copy carries its own copy of the four helper fields below. Other
    /// helpers, such as the row reader and the database result reader, are created fresh inside
    /// each call instead of being held here.
    /// </summary>
    public struct FusilQueryHelper
    {
        /// <summary>
        /// Used only to turn a column list into the list of table names that the header and body
        /// inserts loop over.
        /// </summary>
        TransViewHelper _tvh;
        /// <summary>
        /// Converts a stored value into its posting form according to its data type. Every header,
        /// body and other-table value passes through it before it goes into a dictionary.
        /// </summary>
        GetValuesOfDict _gvd;
        /// <summary>
        /// Supplies body definitions by screen address and body row counts to most methods. The
        /// hold-stock path creates its own FusilDesignerHelper instances instead of using this
        /// field.
        /// </summary>
        FusilDesignerHelper _fdh;
        /// <summary>
        /// Turns a table name and a column dictionary into insert or update text, and formats
        /// strings for posting. Every statement this struct returns, apart from a few hand-built
        /// ones, comes from this helper.
        /// </summary>
        BriroRen.TransHelper.PrepareQueryHelper _pqh;

        /// <summary>
        /// Inserts one row per table referenced by header columns, each keyed by TransId.
        /// </summary>
        public string HeaderQueryPreparation(FTransFeaturesData configData, long transId)
        {
            StringBuilder sb = new StringBuilder();
            // Each table named by the header columns gets its own insert, so a header whose
            // columns map to two tables produces two statements for the same TransId.
            string[] tablesList = _tvh.GetTablesList(null, configData.HeaderColsList);
            if (tablesList != null && tablesList.Count() > 0)
            {
                for (int i = 0; i < tablesList.Count(); i++)
                {
                    // Statements are joined with Append, not AppendLine, so any separation between
                    // them comes from the text PrepareInsertQuery returns.
                    sb.Append(HeaderQueryPreparation(configData, tablesList[i], transId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Collects the header values mapped to this table, skipping empty values, and keeps the
        /// first value mapped to each column.
        /// </summary>
        private string HeaderQueryPreparation(FTransFeaturesData configData, string tableName, long transId)
        {
            // Table names are matched with string Equals, which is ordinal and case-sensitive, so
            // "Sales" and "sales" count as different tables.
            List<TransColumnPropertiesData> additionList = configData.HeaderColsList.Where(x => x.TableName.Equals(tableName)).ToList();
            Dictionary<string, object> vals = new Dictionary<string, object>();
            // TransId goes in before any configured column. A header column whose table column is
            // also named TransId is then skipped by the ContainsKey check, so the transaction id
            // always wins.
            vals.Add("TransId", transId);
            if (additionList.Count > 0)
            {
                for (int i = 0; i < additionList.Count; i++)
                {
                    // Columns without a table or table column name cannot be placed in an insert
                    // and are passed over.
                    if(!string.IsNullOrEmpty(additionList[i].TableName)&& !string.IsNullOrEmpty(additionList[i].TableColumnName))
                    {
                        // The value is looked up by the screen column name and written under the
                        // table column name. For example, a screen column "Party" mapped to table
                        // column "PartyId" posts the Party field's value as PartyId.
                        FTransValuesData val = configData._headerData.GetValue(additionList[i].ColumnName);
                        // A missing field or a null value leaves the column out of the insert
                        // entirely, instead of writing a null.
                        if (val != null && val.TValue != null)
                        {
                            object dValue = _gvd.GetValueForPosting(val.DataType, val.TValue);
                            // When two header columns map to the same table column, the first one
                            // in HeaderColsList wins and later ones are ignored.
                            if (!vals.ContainsKey(additionList[i].TableColumnName))
                                vals.Add(additionList[i].TableColumnName, dValue);
                        }
                    }
                    
                }
            }
            // Linked columns can belong to any header column, including one mapped to another
            // table. Only the linked entries whose own TableName matches this table are collected
            // below.
            List<TransColumnPropertiesData> linkedList = configData.HeaderColsList.Where(x => x.LinkedColumnsList != null && x.LinkedColumnsList.Count > 0).ToList();
            if (linkedList != null && linkedList.Count() > 0)
            {
                List<TransColumnPropertiesData> tempLinkedList = new List<TransColumnPropertiesData>();
                for (int i = 0; i < linkedList.Count; i++)
                {
                    // Each pass adds that linked column's matches to the list used below.
                    tempLinkedList.AddRange(linkedList[i].LinkedColumnsList.Where(x => x.TableName.Equals(tableName)));
                }
                if (tempLinkedList != null && tempLinkedList.Count() > 0)
                {
                    for (int i = 0; i < tempLinkedList.Count(); i++)
                    {
                        if (!string.IsNullOrEmpty(tempLinkedList[i].TableName) && !string.IsNullOrEmpty(tempLinkedList[i].TableColumnName))
                        {
                            // A linked entry is read from the header by its own ColumnName, not by
                            // the name of the header column that owns it.
                            FTransValuesData val = configData._headerData.GetValue(tempLinkedList[i].ColumnName);
                            if (val != null && val.TValue != null)
                            {
                                object dValue = _gvd.GetValueForPosting(val.DataType, val.TValue);
                                // Direct mappings are added before linked ones, so a linked entry
                                // that targets an already filled table column is dropped.
                                if (!vals.ContainsKey(tempLinkedList[i].TableColumnName))
                                    vals.Add(tempLinkedList[i].TableColumnName, dValue);
                            }
                        }
                    }
                }

            }


            // An insert is returned even when vals holds only TransId, that is, when no column of
            // this table had a value.
            return _pqh.PrepareInsertQuery(tableName, vals);
        }

        /// <summary>
        /// Inserts every body row that passes the body key, one batch per table, numbering rows by
        /// grid position plus one.
        /// </summary>
        public string BodyQueryPreparation(long transId, FTransFeaturesData configData)
        {
            StringBuilder sb = new StringBuilder();
            // Each body definition is handled independently. A transaction with two bodies writing
            // to the same table gets two separate batch inserts.
            foreach (BFD bfd in configData.BfdList)
            {
                // A body with no rows contributes nothing, and its tables are not even listed.
                int rows = _fdh.GetRowsCountOfBody(bfd);
                if (rows > 0)
                {
                    string[] tablesList = _tvh.GetTablesList(null, bfd.bodyColsList);
                    if (tablesList != null)
                    {
                        // Rows are read again for every table, so a body spread over three tables
                        // reads each grid row three times.
                        for (int i = 0; i < tablesList.Count(); i++)
                        {
                            List<Dictionary<string, object>> valsList = new List<Dictionary<string, object>>();
                            for (int t = 0; t < rows; t++)
                            {
                                // A new row reader is created for each row, and the row is fetched
                                // by its zero-based grid index t.
                                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                // Rows that are missing or fail the body key are skipped, but
                                // numbering still uses the grid index. If row 2 of 3 fails, the
                                // posted RNo values are 1 and 3.
                                if (rowData != null && KeyCondition(bfd.Key, rowData))
                                {
                                    // Each qualifying row becomes one dictionary, and all of them
                                    // go to one batch insert for this table.
                                    valsList.Add(RowWisePrepareQuery(transId, bfd.bodyColsList, t + 1, rowData, tablesList[i]));
                                }
                            }
                            // A table with no qualifying rows produces no statement at all, not an
                            // empty insert.
                            if (valsList.Count() > 0)
                            {
                                sb.AppendLine(_pqh.PrepareInsertQueryForCollection(tablesList[i], valsList));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns one row's column values for one table. If no body column maps to tableName, the
        /// dictionary stays empty and holds neither TransId nor RNo.
        /// </summary>
        private Dictionary<string, object> RowWisePrepareQuery(long transId, List<TransColumnPropertiesData> colsList, int rno, FTransDynamicData rowData, string tableName)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            List<TransColumnPropertiesData> additionList = colsList.Where(x => x.TableName.Equals(tableName)).ToList();

            if (additionList.Count > 0)
            {
                // TransId and RNo are added before the configured columns, so a configured column
                // with either name is ignored by the ContainsKey check below.
                vals.Add("TransId", transId);
                vals.Add("RNo", rno);
                for (int i = 0; i < additionList.Count; i++)
                {
                    if (!string.IsNullOrEmpty(additionList[i].TableName) && !string.IsNullOrEmpty(additionList[i].TableColumnName))
                    {
                        // The row value is looked up by screen column name and posted under the
                        // table column name, as in the header path.
                        FTransValuesData val = rowData.GetValue(additionList[i].ColumnName);
                        if (val != null && val.TValue != null)
                        {
                            object dValue = _gvd.GetValueForPosting(val.DataType, val.TValue);
                            // The first body column mapped to a table column wins, and later
                            // duplicates are dropped.
                            if (!vals.ContainsKey(additionList[i].TableColumnName))
                                vals.Add(additionList[i].TableColumnName, dValue);
                        }
                    }

                }
            }


            return vals;
        }

        /// <summary>
        /// Child body rows get RNo set to the parent row and PRNo set to their own position.
        /// </summary>
        public string BodyButtonQueryPreparation(long transId, FTransFeaturesData configData, int bodyrno)
        {
            // Follows the same per-body, per-table, per-row walk as BodyQueryPreparation, but
            // builds child rows for a body row's button screen.
            StringBuilder sb = new StringBuilder();
            foreach (BFD bfd in configData.BfdList)
            {
                int rows = _fdh.GetRowsCountOfBody(bfd);
                if (rows > 0)
                {
                    string[] tablesList = _tvh.GetTablesList(null, bfd.bodyColsList);
                    if (tablesList != null)
                    {
                        for (int i = 0; i < tablesList.Count(); i++)
                        {
                            List<Dictionary<string, object>> valsList = new List<Dictionary<string, object>>();
                            for (int t = 0; t < rows; t++)
                            {
                                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                // The child body's own key decides which child rows are posted.
                                // Skipped rows still use up their grid position as PRNo.
                                if (rowData != null && KeyCondition(bfd.Key, rowData))
                                {
                                    // The parent position bodyrno fills the rno parameter, and the
                                    // child's grid position t + 1 fills prno. Every child row of
                                    // one parent therefore shares RNo and has a distinct PRNo.
                                    valsList.Add(BodyButtonRowWisePrepareQuery(transId, bfd.bodyColsList, bodyrno, t + 1, rowData, tablesList[i]));
                                }
                            }
                            if (valsList.Count() > 0)
                            {
                                sb.AppendLine(_pqh.PrepareInsertQueryForCollection(tablesList[i], valsList));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// rno carries the parent row number and prno the child position. For parent row 2 with
        /// three child rows, the dictionaries get RNo 2 with PRNo 1, 2 and 3.
        /// </summary>
        private Dictionary<string, object> BodyButtonRowWisePrepareQuery(long transId, List<TransColumnPropertiesData> colsList, int rno, int prno, FTransDynamicData rowData, string tableName)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            List<TransColumnPropertiesData> additionList = colsList.Where(x => x.TableName.Equals(tableName)).ToList();

            if (additionList.Count > 0)
            {
                vals.Add("TransId", transId);
                vals.Add("RNo", rno);
                // PRNo is added with the fixed keys, so a configured column named PRNo is ignored
                // here as well.
                vals.Add("PRNo", prno);
                for (int i = 0; i < additionList.Count; i++)
                {
                    if (!string.IsNullOrEmpty(additionList[i].TableName) && !string.IsNullOrEmpty(additionList[i].TableColumnName))
                    {
                        FTransValuesData val = rowData.GetValue(additionList[i].ColumnName);
                        if (val != null && val.TValue != null)
                        {
                            object dValue = _gvd.GetValueForPosting(val.DataType, val.TValue);
                            if (!vals.ContainsKey(additionList[i].TableColumnName))
                                vals.Add(additionList[i].TableColumnName, dValue);
                        }
                    }

                }
            }
            return vals;
        }

        /// <summary>
        /// Builds pending entries for a new transaction: first header-level ones with RNo 1, then
        /// one per qualifying body row. Ids continue from the branch's current maximum, and the
        /// last id used comes back through retPendingId so the caller can carry on from it. The
        /// branch falls back to VSBranch when Branch is 0.
        /// </summary>
        public string PendingQueryPreparation(long transId, int menuItemId, out long retPendingId, FTransFeaturesData configData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            // The branch is read as a master record from the header Branch field. Its Id is 0 when
            // no branch is chosen, which triggers the fallback below.
            long branchId = configData._headerData.GetCMDTValue(FColumnNames.Branch.ToString()).Id;
            if (branchId == 0)
                branchId = configData._headerData.GetCMDTValue(FCols.VSBranch.ToString()).Id;
            // Pending ids are read when the statements are built, so another save in the same
            // branch before these run could take the same ids.
            long pendingID = new BriroRen.TransHelper.VSDisplayHelper().GetMaxPendingId(branchId);
            // Header-level pendings come from screen entries whose address starts with "H" and
            // that carry at least one pending configuration.
            List<ScreenLevelFunctionalityData> screenLevelPendingsData = screenFunctionalityList.Where(x => x.address.StartsWith("H") && x._screenLevelPendingsList.Count() > 0).ToList();
            if (screenLevelPendingsData != null && screenLevelPendingsData.Count() > 0)
            {
                for (int i = 0; i < screenLevelPendingsData.Count(); i++)
                {
                    if (screenLevelPendingsData[i]._screenLevelPendingsList.Count() > 0)
                    {
                        for (int p = 0; p < screenLevelPendingsData[i]._screenLevelPendingsList.Count(); p++)
                        {
                            TransPendingsData pData = screenLevelPendingsData[i]._screenLevelPendingsList[p];
                            // PendingValue names the field that holds the amount. An entry without
                            // it is skipped before any value is read.
                            if (!string.IsNullOrEmpty(pData.PendingValue))
                            {
                                // The amount is read from the header, and the key and the
                                // condition below are also tested against the header.
                                decimal pVal = configData._headerData.GetDecimalTValue(pData.PendingValue);
                                if (KeyCondition(pData.Key, configData._headerData))
                                {
                                    if (CheckCondition(pData.Condition, pData.ConditionValue, pVal))
                                    {
                                        // A zero value never creates a pending entry. A negative
                                        // value is stored as its absolute value in
                                        // PreparePendingQuery.
                                        if (pVal != 0)
                                            sb.AppendLine(PreparePendingQuery(transId, ++pendingID, pData, 1, pVal, configData._headerData, configData._headerData, menuItemId));
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // Body-level pendings follow after all header ones, so their ids are always higher
            // than every header pending id from the same call.
            List<ScreenLevelFunctionalityData> screenLevelBodyPendingsData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelPendingsList.Count() > 0).ToList();
            if (screenLevelBodyPendingsData != null && screenLevelBodyPendingsData.Count() > 0)
            {
                for (int i = 0; i < screenLevelBodyPendingsData.Count(); i++)
                {
                    // The body definition is found from the screen entry's address, so each "B"
                    // address is handled against its own grid.
                    BFD bfd = _fdh.GetBFD(screenLevelBodyPendingsData[i].address, configData);
                    // Pending configurations form the outer loop and rows the inner one, so ids
                    // are grouped by configuration. With two configurations over three rows, the
                    // first takes max+1 to max+3 and the second max+4 to max+6.
                    for (int p = 0; p < screenLevelBodyPendingsData[i]._screenLevelPendingsList.Count(); p++)
                    {
                        TransPendingsData pData = screenLevelBodyPendingsData[i]._screenLevelPendingsList[p];
                        if (!string.IsNullOrEmpty(pData.PendingValue))
                        {
                            int rows = _fdh.GetRowsCountOfBody(bfd);
                            if (rows > 0)
                            {
                                // heldRno restarts at 0 for every pending configuration, so
                                // generated row numbers are worked out again for each
                                // configuration.
                                int heldRno = 0;
                                for (int t = 0; t < rows; t++)
                                {
                                    FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                    if (rowData != null)
                                    {
                                        // A row that was saved before has its number in the Rno
                                        // field, and that number is used unchanged as the
                                        // pending's RNo.
                                        int rno = rowData.GetIntTValue(FCols.Rno.ToString());
                                        // Rows without a stored Rno get numbers continuing after
                                        // the previous generated one, which heldRno carries
                                        // forward.
                                        if (rno == 0)
                                        {
                                            rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, heldRno);
                                            heldRno = rno;
                                        }
                                        // The amount comes from the row's own field, even though
                                        // the key test below uses the header.
                                        decimal pVal = rowData.GetDecimalTValue(pData.PendingValue);
                                        // The key is tested against the header here, not against
                                        // the row.
                                        if (KeyCondition(pData.Key, configData._headerData))
                                        {
                                            if (CheckCondition(pData.Condition, pData.ConditionValue, pVal))
                                            {
                                                if (pVal != 0)
                                                    sb.AppendLine(PreparePendingQuery(transId, ++pendingID, pData, rno, pVal, rowData, configData._headerData, menuItemId));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // If nothing was written, retPendingId equals the maximum read at the start, so a
            // caller continuing from it reuses no id.
            retPendingId = pendingID;
            return sb.ToString();
        }

        /// <summary>
        /// On update only body pendings are built, and only for rows with no stored Rno, meaning
        /// newly added rows. Header pendings and existing rows are left as they were.
        /// </summary>
        public string PendingQueryPreparationInTransactionUpdation(long transId, int menuItemId, out long retPendingId, FTransFeaturesData configData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            long branchId = configData._headerData.GetCMDTValue(FColumnNames.Branch.ToString()).Id;
            if (branchId == 0)
                branchId = configData._headerData.GetCMDTValue(FCols.VSBranch.ToString()).Id;
            // The starting id is read once from the database for the whole call, exactly as in the
            // new-entry version.
            long pendingID = new BriroRen.TransHelper.VSDisplayHelper().GetMaxPendingId(branchId);
            
            // Only body screen entries are read. There is no header pass on update.
            List<ScreenLevelFunctionalityData> screenLevelBodyPendingsData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelPendingsList.Count() > 0).ToList();
            if (screenLevelBodyPendingsData != null && screenLevelBodyPendingsData.Count() > 0)
            {
                for (int i = 0; i < screenLevelBodyPendingsData.Count(); i++)
                {
                    BFD bfd = _fdh.GetBFD(screenLevelBodyPendingsData[i].address, configData);
                    for (int p = 0; p < screenLevelBodyPendingsData[i]._screenLevelPendingsList.Count(); p++)
                    {
                        TransPendingsData pData = screenLevelBodyPendingsData[i]._screenLevelPendingsList[p];
                        if (!string.IsNullOrEmpty(pData.PendingValue))
                        {
                            int rows = _fdh.GetRowsCountOfBody(bfd);
                            if (rows > 0)
                            {
                                int heldRno = 0;
                                for (int t = 0; t < rows; t++)
                                {
                                    FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                    if (rowData != null)
                                    {
                                        int rno = rowData.GetIntTValue(FCols.Rno.ToString());
                                        // A stored Rno of 0 marks a row added during this edit.
                                        // Only such rows go through the amount, key and condition
                                        // checks.
                                        if (rno == 0)
                                        {
                                            // The generated number is based on heldRno, which may
                                            // come from a stored row's number, as set below.
                                            rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, heldRno);
                                            decimal pVal = rowData.GetDecimalTValue(pData.PendingValue);
                                            if (KeyCondition(pData.Key, configData._headerData))
                                            {
                                                if (CheckCondition(pData.Condition, pData.ConditionValue, pVal))
                                                {
                                                    if (pVal != 0)
                                                        sb.AppendLine(PreparePendingQuery(transId, ++pendingID, pData, rno, pVal, rowData, configData._headerData, menuItemId));
                                                }
                                            }
                                        }
                                        // heldRno is set after the if, so a saved row passes its
                                        // stored Rno forward too. After saved rows 1 and 2, a new
                                        // row is numbered from 2, unlike the new-entry path, which
                                        // carries forward only generated numbers.
                                        heldRno = rno;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            retPendingId = pendingID;
            return sb.ToString();
        }

        /// <summary>
        /// A row passes when no key is set. With a key set, the key value must be present, must not
        /// be blank text, and must pass CheckTValue. Otherwise the row is skipped.
        /// </summary>
        public bool KeyCondition(string key, FTransDynamicData rowData)
        {
            // An empty key means the data has no gate, and every row passes.
            if (!string.IsNullOrEmpty(key))
            {
                FTransValuesData keyval = rowData.GetValue(key);
                // A value that exists but prints as empty text counts as absent and fails at once.
                if (keyval != null && keyval.TValue != null && !string.IsNullOrEmpty(keyval.TValue.ToString()))
                {
                    // CheckTValue decides on the present value. If it rejects it, control falls
                    // through to the final false.
                    if (rowData.CheckTValue(keyval))
                    {
                        return true;
                    }
                }
                else
                    return false;
            }
            else
                return true;
            return false;
        }

        /// <summary>
        /// Compares numerically; text that does not parse counts as 0. An unknown condition name
        /// fails, and an empty condition passes. For example "GreaterThan" with limit 0 admits only
        /// positive values.
        /// </summary>
        private bool CheckCondition(string condition, string conValue, object pVal)
        {
            // An empty condition returns true before either value is parsed.
            if (!string.IsNullOrEmpty(condition))
            {
                decimal pord = 0;
                // pVal is printed and parsed again, and a failed parse leaves pord at 0. A decimal
                // printed and parsed in the same culture returns its own value.
                decimal.TryParse(pVal.ToString(), out pord);
                decimal conValueCheck = 0;
                // A ConditionValue that is not a number counts as 0, so "LessThan" with a limit of
                // "abc" admits only negative values.
                decimal.TryParse(conValue, out conValueCheck);
                switch (condition)
                {
                    case "GreaterThan":
                        // The comparison is strict. A value equal to the limit, such as 5 against
                        // 5, fails both "GreaterThan" and "LessThan".
                        if (pord > conValueCheck)
                            return true;
                        break;
                    case "LessThan":
                        if (pord < conValueCheck)
                            return true;
                        break;
                    // Any other condition name, including a different casing of the two known
                    // ones, reaches the final false, so the pending is not written.
                    default:
                        break;
                }
            }
            else
                return true;
            return false;
        }

        /// <summary>
        /// Every pending row records where it came from (TransId, RNo, MenuItemId) and a new
        /// PendingId. Branch, base, item and target branch each default to 0 when not configured.
        /// </summary>
        private string PreparePendingQuery(long transId, long pendingId, TransPendingsData pData, int rno, decimal pVal, FTransDynamicData rowData, FTransDynamicData headerData, int menuItemId)
        {
            // The pending type is copied from configuration as it is and written as PendingTypeId.
            int pendingType = pData.PendingType;
            // For header pendings the caller passes the header as rowData too, so every lookup
            // below reads the header whatever the address says.
            long pendingBranch = GetPendingBranchId(pData, rowData, headerData);
            long pendingBase = GetPendingBaseId(pData, rowData, headerData);
            long pendingItem = 0;
            // The item is read only from rowData. With no PendingItem configured, PendingItemId is
            // written as 0.
            if (!string.IsNullOrEmpty(pData.PendingItem))
                pendingItem = rowData.GetCMDTValue(pData.PendingItem).Id;
            long pendingToBranch = GetPendingToBranchId(pData, rowData, headerData);

            // Every pending insert has the same ten columns, with zeros where nothing is
            // configured, so the statements differ only in their values.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add("TransId", transId);
            vals.Add("RNo", rno);
            vals.Add("MenuItemId", menuItemId);
            vals.Add("PendingId", pendingId);
            vals.Add("PendingTypeId", pendingType);
            vals.Add("PendingBranchId", pendingBranch);
            vals.Add("PendingBaseId", pendingBase);
            vals.Add("PendingItemId", pendingItem);
            vals.Add("PendingValue", Math.Abs(pVal));
            vals.Add("PendingToBranchId", pendingToBranch);
            // The table name is the enum member's name, as produced by ToString.
            return _pqh.PrepareInsertQuery(FTables.Pending.ToString(), vals);
        }

        /// <summary>
        /// With no PendingBranch field configured the result is 0. An address starting with "H"
        /// reads the header, any other non-empty address reads the row, and an empty address falls
        /// back to the header.
        /// </summary>
        private long GetPendingBranchId(TransPendingsData pData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            long pendingBranch = 0;
            if (!string.IsNullOrEmpty(pData.PendingBranch))
            {
                if (!string.IsNullOrEmpty(pData.PendingBranchAddress))
                {
                    if (pData.PendingBranchAddress.StartsWith("H"))
                        pendingBranch = headerData.GetCMDTValue(pData.PendingBranch).Id;
                    else
                        pendingBranch = rowData.GetCMDTValue(pData.PendingBranch).Id;
                }
                else
                    pendingBranch = headerData.GetCMDTValue(pData.PendingBranch).Id;
            }
            return pendingBranch;
        }

        /// <summary>
        /// Applies the same header, row and fallback rule as the branch lookup, to the PendingBase
        /// field.
        /// </summary>
        private long GetPendingBaseId(TransPendingsData pData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            long pendingBase = 0;
            if (!string.IsNullOrEmpty(pData.PendingBase))
            {
                if (!string.IsNullOrEmpty(pData.PendingBaseAddress))
                {
                    if (pData.PendingBaseAddress.StartsWith("H"))
                        pendingBase = headerData.GetCMDTValue(pData.PendingBase).Id;
                    else
                        pendingBase = rowData.GetCMDTValue(pData.PendingBase).Id;
                }
                else
                {
                    pendingBase = headerData.GetCMDTValue(pData.PendingBase).Id;
                }
            }

            return pendingBase;
        }

        /// <summary>
        /// Applies the same rule again to the PendingToBranch field. Header pendings read every
        /// field from the header, because both arguments are the same object.
        /// </summary>
        private long GetPendingToBranchId(TransPendingsData pData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            long pendingToBranch = 0;
            if (!string.IsNullOrEmpty(pData.PendingToBranch))
            {
                if (!string.IsNullOrEmpty(pData.PendingToBranchAddress))
                {
                    if (pData.PendingToBranchAddress.StartsWith("H"))
                        pendingToBranch = headerData.GetCMDTValue(pData.PendingToBranch).Id;
                    else
                        pendingToBranch = rowData.GetCMDTValue(pData.PendingToBranch).Id;
                }
                else
                    pendingToBranch = headerData.GetCMDTValue(pData.PendingToBranch).Id;
            }
            return pendingToBranch;
        }

        /// <summary>
        /// Writes one set-off row per qualifying body row and configured set-off, recording which
        /// pending id it reduces and by how much.
        /// </summary>
        internal string PendingSetoffQueryPreparation(long _transId, FTransFeaturesData configData, int menuItemId, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            // Set-offs are taken only from body screen entries. Header-level set-off configuration
            // is not read here.
            List<ScreenLevelFunctionalityData> screenLevelBodyPendingsSetoffData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelPendingsSetoffList.Count() > 0).ToList();
            if (screenLevelBodyPendingsSetoffData != null && screenLevelBodyPendingsSetoffData.Count() > 0)
            {
                for (int i = 0; i < screenLevelBodyPendingsSetoffData.Count(); i++)
                {
                    if (screenLevelBodyPendingsSetoffData[i]._screenLevelPendingsSetoffList.Count() > 0)
                    {
                        for (int p = 0; p < screenLevelBodyPendingsSetoffData[i]._screenLevelPendingsSetoffList.Count(); p++)
                        {
                            // The body definition and its row count are fetched again for each
                            // set-off configuration, and every configuration walks all rows.
                            BFD bfd = _fdh.GetBFD(screenLevelBodyPendingsSetoffData[i].address, configData);
                            int rows = _fdh.GetRowsCountOfBody(bfd);
                            // heldRno restarts for each set-off configuration, so generated row
                            // numbers repeat across configurations.
                            int heldRno = 0;
                            for (int t = 0; t < rows; t++)
                            {
                                // The configuration does not depend on t. It is read again for
                                // every row but is the same each time.
                                TransPendingsSettoffData pData = screenLevelBodyPendingsSetoffData[i]._screenLevelPendingsSetoffList[p];
                                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                if (rowData != null)
                                {
                                    int rno = rowData.GetIntTValue(FCols.Rno.ToString());
                                    if (rno == 0)
                                    {
                                        rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, heldRno);
                                        heldRno = rno;
                                    }

                                    // Unlike pendings, the set-off key is tested against the row
                                    // itself, so each row can qualify or not on its own values.
                                    if (KeyCondition(pData.Key, rowData))
                                    {
                                        // PendingId names the row field that holds the id of the
                                        // pending being reduced.
                                        FTransValuesData val = rowData.GetValue(pData.PendingId);
                                        // Only a missing field skips the row. A field holding no
                                        // id still produces a set-off row, with PendingId 0 from
                                        // the parse.
                                        if (val != null)
                                        {
                                            long pidval = 0;
                                            // The pending id may be held as a plain number or as a
                                            // master record; when the number reads as 0 the master
                                            // record's Id is used.
                                            if (rowData.GetLongTValue(val) == 0)
                                            {
                                                if (val.TValue is CommonMstData)
                                                {
                                                    CommonMstData cm = val.TValue as CommonMstData;
                                                    pidval = cm.Id;
                                                }
                                                else
                                                    pidval = rowData.GetLongTValue(val);
                                            }
                                            else
                                                pidval = rowData.GetLongTValue(val);
                                            Dictionary<string, object> vals = new Dictionary<string, object>();
                                            vals.Add("TransId", _transId);
                                            vals.Add("RNo", rno);
                                            vals.Add("MenuItemId", menuItemId);
                                            vals.Add("PendingId", pidval);
                                            // Unlike pending amounts, the set-off value keeps its
                                            // sign and is written even when it is 0.
                                            vals.Add("PendingSetoffValue", rowData.GetDecimalTValue(pData.PendingSetoffValue));
                                            sb.AppendLine(_pqh.PrepareInsertQuery(FTables.PendingSetoff.ToString(), vals));
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Header lines come before body lines. AppendLine adds a line break after each part even
        /// when that part is empty.
        /// </summary>
        public string LedgerQueryPreparationInTransactionUpdation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FHeaderLedgerQueryPreparationInTransactionUpdation(transId, configData, headerData, fmData, screenFunctionalityList));
            sb.AppendLine(FBodyLedgerQueryPreparationInTransactionUpdation(transId, configData, headerData, fmData, screenFunctionalityList));
            return sb.ToString();
        }

        /// <summary>
        /// On update, every qualifying header ledger line becomes a pair of update statements with
        /// RNo 1, never an insert.
        /// </summary>
        private string FHeaderLedgerQueryPreparationInTransactionUpdation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenLevelLedgerData = screenFunctionalityList.Where(x => x.address.StartsWith("H") && x._screenLevelLedgerList.Count() > 0).ToList();
            if (screenLevelLedgerData != null && screenLevelLedgerData.Count() > 0)
            {
                for (int i = 0; i < screenLevelLedgerData.Count(); i++)
                {
                    if (screenLevelLedgerData[i]._screenLevelLedgerList.Count() > 0)
                    {
                        for (int p = 0; p < screenLevelLedgerData[i]._screenLevelLedgerList.Count(); p++)
                        {
                            // The optional guard field on the header must accept the line before
                            // its amount is even checked.
                            if (CheckKeyValidationForLeder(headerData, screenLevelLedgerData[i]._screenLevelLedgerList[p].KeyValidate))
                            {
                                // Only a key value of exactly 0 is skipped, so negative header
                                // amounts are updated in their ordinary form.
                                if (!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key) && headerData.GetDecimalTValue(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key) != 0)
                                {
                                    // The header is passed as both header and row, so every
                                    // configured field is read from the header whatever its tab
                                    // name.
                                    sb.AppendLine(GetLedgerUpdationQuery(screenLevelLedgerData[i]._screenLevelLedgerList[p], headerData, transId, headerData, 1, fmData));
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// On update, a row with no stored Rno is a newly added row and gets inserted ledger lines.
        /// A row that already has an Rno gets its existing lines updated. Both use the grid
        /// position plus one as RNo.
        /// </summary>
        private string FBodyLedgerQueryPreparationInTransactionUpdation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenLevelLedgerData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelLedgerList.Count() > 0).ToList();
            if (screenLevelLedgerData != null && screenLevelLedgerData.Count() > 0)
            {
                for (int i = 0; i < screenLevelLedgerData.Count(); i++)
                {
                    BFD bfd = _fdh.GetBFD(screenLevelLedgerData[i].address, configData);
                    if (screenLevelLedgerData[i]._screenLevelLedgerList.Count() > 0)
                    {
                        // A body with no rows posts nothing here, so an edit that empties a body
                        // changes none of its stored ledger lines.
                        int rows = _fdh.GetRowsCountOfBody(bfd);
                        if (rows > 0)
                        {
                            // heldRno carries the last number forward across rows, both generated
                            // numbers and stored ones.
                            int heldRno = 0;
                            for (int t = 0; t < rows; t++)
                            {
                                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                if (rowData != null)
                                {
                                    int rno = rowData.GetIntTValue(FCols.Rno.ToString());
                                    if (rno == 0)
                                    {
                                        // The computed rno only feeds heldRno; the insert itself
                                        // below uses t + 1.
                                        rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, heldRno);                                        
                                        #region Ledger Prepare Query
                                        for (int p = 0; p < screenLevelLedgerData[i]._screenLevelLedgerList.Count(); p++)
                                        {                                            
                                            // Any non-zero key value posts. New rows added during
                                            // an edit use the ordinary pair even when the amount
                                            // is negative, unlike FBodyLedgerQueryPreparation.
                                            if (!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key) && rowData.GetDecimalTValue(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key) != 0)
                                            {
                                                sb.AppendLine(GetLedgerQuery(screenLevelLedgerData[i]._screenLevelLedgerList[p], headerData, transId, rowData, t + 1, fmData));
                                            }
                                        }
                                        #endregion 
                                    }
                                    else
                                    {
                                        // Rows that were saved before have their existing ledger
                                        // pairs rewritten in place, one pair of updates per
                                        // configured line.
                                        for (int n = 0; n < screenLevelLedgerData[i]._screenLevelLedgerList.Count(); n++)
                                        {
                                            if (!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelLedgerList[n].Key) && rowData.GetDecimalTValue(screenLevelLedgerData[i]._screenLevelLedgerList[n].Key) != 0)
                                            {
                                                // The update is matched on RNo t + 1, so a stored
                                                // row is found only if its grid position has not
                                                // changed since it was saved.
                                                sb.AppendLine(GetLedgerUpdationQuery(screenLevelLedgerData[i]._screenLevelLedgerList[n], headerData, transId, rowData, t+1, fmData));
                                            }
                                        }
                                    }
                                    heldRno = rno;                                    
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Header lines come before body lines, and each part is followed by a line break even when
        /// it is empty.
        /// </summary>
        public string LedgerQueryPreparation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FHeaderLedgerQueryPreparation(transId, configData, headerData, fmData, screenFunctionalityList));
            sb.AppendLine(FBodyLedgerQueryPreparation(transId, configData, headerData, fmData, screenFunctionalityList));
            return sb.ToString();
        }

        /// <summary>
        /// Header ledger lines for a new entry, all posted with RNo 1 and read entirely from the
        /// header.
        /// </summary>
        private string FHeaderLedgerQueryPreparation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenLevelLedgerData = screenFunctionalityList.Where(x => x.address.StartsWith("H") && x._screenLevelLedgerList.Count() > 0).ToList();
            if (screenLevelLedgerData != null && screenLevelLedgerData.Count() > 0)
            {
                for (int i = 0; i < screenLevelLedgerData.Count(); i++)
                {
                    if (screenLevelLedgerData[i]._screenLevelLedgerList.Count() > 0)
                    {
                        for (int p = 0; p < screenLevelLedgerData[i]._screenLevelLedgerList.Count(); p++)
                        {
                            // The guard field is checked first, so a line rejected by its guard is
                            // skipped whatever its amount.
                            if (CheckKeyValidationForLeder(headerData, screenLevelLedgerData[i]._screenLevelLedgerList[p].KeyValidate))
                            {
                                // Any non-zero key amount posts, including a negative one, through
                                // the ordinary pair. The exchange form is used only for body rows.
                                if(!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key) && headerData.GetDecimalTValue(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key) != 0)
                                {
                                    // Several header ledger configurations all use RNo 1, so their
                                    // pairs are told apart only by account and TabId.
                                    sb.AppendLine(GetLedgerQuery(screenLevelLedgerData[i]._screenLevelLedgerList[p], headerData, transId, headerData, 1, fmData));
                                }
                            }                           
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// A ledger line may be guarded by a header field. The line posts unless that field exists
        /// and CheckTValue rejects it; a missing guard or missing field allows posting.
        /// </summary>
        private bool CheckKeyValidationForLeder(FTransDynamicData headerData, string member)
        {
            if (!string.IsNullOrEmpty(member))
            {
                // The guard names a header field. GetValue returning null, meaning the field does
                // not exist, lets the line post.
                FTransValuesData val = headerData.GetValue(member);
                if( val != null)
                    return headerData.CheckTValue(val);
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Posts body ledger lines for new entries. A positive key value uses the normal pair, a
        /// negative one uses the exchange form, and zero writes nothing. The row number is the grid
        /// position plus one.
        /// </summary>
        private string FBodyLedgerQueryPreparation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenLevelLedgerData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelLedgerList.Count() > 0).ToList();
            if (screenLevelLedgerData != null && screenLevelLedgerData.Count() > 0)
            {
                for (int i = 0; i < screenLevelLedgerData.Count(); i++)
                {
                    // The body definition comes from the screen entry's address, so ledger
                    // settings apply to the body they were configured on.
                    BFD bfd = _fdh.GetBFD(screenLevelLedgerData[i].address, configData);
                    if (screenLevelLedgerData[i]._screenLevelLedgerList.Count() > 0)
                    {
                        int rows = _fdh.GetRowsCountOfBody(bfd);
                        if (rows > 0)
                        {
                            // Unlike the update path, no Rno is read. Every row is treated as new
                            // and numbered by its grid position.
                            for (int t = 0; t < rows; t++)
                            {
                                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                if (rowData != null)
                                {
                                    #region Ledger Prepare Query
                                    for (int p = 0; p < screenLevelLedgerData[i]._screenLevelLedgerList.Count(); p++)
                                    {
                                        // The key amount is read before the key name is checked.
                                        // An empty key is then ignored, whatever the read
                                        // returned.
                                        decimal val = rowData.GetDecimalTValue(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key);
                                        if (!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelLedgerList[p].Key))
                                        {
                                            // A positive amount posts the configured debit and
                                            // credit as they are.
                                            if (val > 0)
                                            {
                                                sb.AppendLine(GetLedgerQuery(screenLevelLedgerData[i]._screenLevelLedgerList[p], headerData, transId, rowData, t + 1, fmData));
                                            }
                                            else if (val < 0)
                                            {
                                                // A negative amount routes to the exchange form,
                                                // which turns negative sides into positive amounts
                                                // on the opposite side.
                                                sb.AppendLine(GetLedgerQueryForExchange(screenLevelLedgerData[i]._screenLevelLedgerList[p], headerData, transId, rowData, t + 1, fmData));
                                            }
                                        }
                                    }
                                    #endregion 
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Used for body rows whose key value is negative. A negative side is turned into a
        /// positive amount on the opposite side before the balancing pair is written: debit -50
        /// with credit 0 becomes debit 0 and credit 50. If both sides are negative, the second
        /// check reverses the first.
        /// </summary>
        private string GetLedgerQueryForExchange(FTransLedgerData lData, FTransDynamicData headerData, long _transId, FTransDynamicData rowData, int rno, FusilMenuItemData fmData)
        {
            long accountId = GetLedgerAccount(lData, headerData, rowData);
            long contraAccountId = GetLedgerContraAccount(lData, headerData, rowData);
            decimal debit = GetDebitValue(lData, headerData, rowData);
            decimal credit = GetCreditValue(lData, headerData, rowData);
            // Checks the debit first. If both sides start negative, this step sets credit and the
            // next step overwrites it: debit -30 and credit -20 end as debit 20 and credit 0.
            if(debit < 0)
            {
                credit = Math.Abs(debit);
                debit = 0;
            }
            if(credit < 0)
            {
                debit = Math.Abs(credit);
                credit = 0;
            }
            // Both rows of the pair share one TabId, taken from the ledger configuration.
            int tabId = GetTabId(lData);
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(LedgerTableColumns.TransId.ToString(), _transId);
            vals.Add(LedgerTableColumns.RNo.ToString(), rno);
            vals.Add(LedgerTableColumns.AccountId.ToString(), accountId);
            vals.Add(LedgerTableColumns.ContraAccountId.ToString(), contraAccountId);
            vals.Add(LedgerTableColumns.Debit.ToString(), debit);
            vals.Add(LedgerTableColumns.Credit.ToString(), credit);
            vals.Add(LedgerTableColumns.TabId.ToString(), tabId);
            // The mirror row swaps accounts and sides, so the pair balances just as in
            // GetLedgerQuery, with no negative amounts on either row.
            Dictionary<string, object> vals2 = new Dictionary<string, object>();
            vals2.Add(LedgerTableColumns.TransId.ToString(), _transId);
            vals2.Add(LedgerTableColumns.RNo.ToString(), rno);
            vals2.Add(LedgerTableColumns.AccountId.ToString(), contraAccountId);
            vals2.Add(LedgerTableColumns.ContraAccountId.ToString(), accountId);
            vals2.Add(LedgerTableColumns.Debit.ToString(), credit);
            vals2.Add(LedgerTableColumns.Credit.ToString(), debit);
            vals2.Add(LedgerTableColumns.TabId.ToString(), tabId);
            List<Dictionary<string, object>> valsList = new List<Dictionary<string, object>>();
            valsList.Add(vals);
            valsList.Add(vals2);
            // Both rows of the pair go out as one batch insert into the ledger table.
            return _pqh.PrepareInsertQueryForCollection(FTables.FLedger.ToString(), valsList);
        }

        /// <summary>
        /// Writes one ledger amount as two rows. The second row swaps account with contra account
        /// and debit with credit, so every posting balances; for example debit 100 on account A
        /// against B also writes credit 100 on B against A.
        /// </summary>
        private string GetLedgerQuery(FTransLedgerData lData, FTransDynamicData headerData, long _transId, FTransDynamicData rowData, int rno, FusilMenuItemData fmData)
        {
            long accountId = GetLedgerAccount(lData, headerData, rowData);
            long contraAccountId = GetLedgerContraAccount(lData, headerData, rowData);
            // Amounts are taken as read. A line whose debit and credit both read 0 is still
            // written as a pair of zero rows if its key was non-zero.
            decimal debit = GetDebitValue(lData, headerData, rowData);
            decimal credit = GetCreditValue(lData, headerData, rowData);
            int tabId = GetTabId(lData);
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(LedgerTableColumns.TransId.ToString(), _transId);
            vals.Add(LedgerTableColumns.RNo.ToString(), rno);
            vals.Add(LedgerTableColumns.AccountId.ToString(), accountId);
            vals.Add(LedgerTableColumns.ContraAccountId.ToString(), contraAccountId);
            vals.Add(LedgerTableColumns.Debit.ToString(), debit);
            vals.Add(LedgerTableColumns.Credit.ToString(), credit);
            vals.Add(LedgerTableColumns.TabId.ToString(), tabId);
            Dictionary<string, object> vals2 = new Dictionary<string, object>();
            vals2.Add(LedgerTableColumns.TransId.ToString(), _transId);
            vals2.Add(LedgerTableColumns.RNo.ToString(), rno);
            vals2.Add(LedgerTableColumns.AccountId.ToString(), contraAccountId);
            vals2.Add(LedgerTableColumns.ContraAccountId.ToString(), accountId);
            vals2.Add(LedgerTableColumns.Debit.ToString(), credit);
            vals2.Add(LedgerTableColumns.Credit.ToString(), debit);
            vals2.Add(LedgerTableColumns.TabId.ToString(), tabId);
            List<Dictionary<string, object>> valsList = new List<Dictionary<string, object>>();
            valsList.Add(vals);
            valsList.Add(vals2);
            // The pair is written as one collection insert, so both rows share TransId and RNo.
            return _pqh.PrepareInsertQueryForCollection(FTables.FLedger.ToString(), valsList);
        }
        
        /// <summary>
        /// Updates both halves of an existing double-entry pair in place instead of inserting. Each
        /// half is located by the account it held before the edit, taken from TEditValue, so both
        /// old accounts must be correct or the update matches no rows. The second half swaps
        /// accounts and swaps debit with credit, so the pair stays balanced.
        /// </summary>
        private string GetLedgerUpdationQuery(FTransLedgerData lData, FTransDynamicData headerData, long _transId, FTransDynamicData rowData, int rno, FusilMenuItemData fmData)
        {
            StringBuilder sbb = new StringBuilder();
            long accountId = GetLedgerAccount(lData, headerData, rowData);
            // The old account comes from TEditValue, and the new one from the current value. If
            // the account was not changed, both are the same id.
            long oldAccountId = GetLedgerOldAccount(lData, headerData, rowData);
            long contraAccountId = GetLedgerContraAccount(lData, headerData, rowData);
            long oldContraAccountId = GetLedgerOldContraAccount(lData, headerData, rowData);
            decimal debit = GetDebitValue(lData, headerData, rowData);
            decimal credit = GetCreditValue(lData, headerData, rowData);            
            int tabId = GetTabId(lData);
            // TransId and RNo are left out of the set list because they are unchanged and appear
            // in the where clause.
            Dictionary<string, object> vals = new Dictionary<string, object>();            
            vals.Add(LedgerTableColumns.AccountId.ToString(), accountId);
            vals.Add(LedgerTableColumns.ContraAccountId.ToString(), contraAccountId);
            vals.Add(LedgerTableColumns.Debit.ToString(), debit);
            vals.Add(LedgerTableColumns.Credit.ToString(), credit);            
            vals.Add(LedgerTableColumns.TabId.ToString(), tabId);
            Dictionary<string, object> vals2 = new Dictionary<string, object>();            
            vals2.Add(LedgerTableColumns.AccountId.ToString(), contraAccountId);
            vals2.Add(LedgerTableColumns.ContraAccountId.ToString(), accountId);
            vals2.Add(LedgerTableColumns.Debit.ToString(), credit);
            vals2.Add(LedgerTableColumns.Credit.ToString(), debit);            
            vals2.Add(LedgerTableColumns.TabId.ToString(), tabId);
            // Ids and row numbers are numeric here, so the where clause is built by concatenation.
            string whrClause = " where TransId = " + _transId.ToString() + " and RNo = " + rno.ToString() + " and AccountId = " + oldAccountId.ToString();            
            // The first update finds the row that held the old account on this transaction and
            // row, and rewrites it with the current account, contra account and amounts.
            sbb.AppendLine(_pqh.PrepareUpdateQuery(FTables.FLedger.ToString(), vals, whrClause));
            string whrClause2 = " where TransId = " + _transId.ToString() + " and RNo = " + rno.ToString() + " and AccountId = " + oldContraAccountId.ToString();            
            // The second update finds the mirror row by the old contra account, because that row
            // stored the contra account in its AccountId column.
            sbb.AppendLine(_pqh.PrepareUpdateQuery (FTables.FLedger.ToString(), vals2, whrClause2));
            return sbb.ToString();
        }

        /// <summary>
        /// Same mapping for ledger lines through LedgerTabIds: empty gives 0, and an unknown name
        /// throws.
        /// </summary>
        private int GetTabId(FTransLedgerData lData)
        {
            // An empty TabId gives 0, so the ledger rows are written with TabId 0.
            int tabId = 0;
            if (!string.IsNullOrEmpty(lData.TabId))
            {
                 // Enum.Parse is case-sensitive here and also accepts a numeric string, so "3"
                 // maps to the member with value 3, or to 3 itself if no member has that value.
                 tabId = (int)Enum.Parse(typeof(LedgerTabIds), lData.TabId);
                return tabId;
            }
            return tabId;
        }

        /// <summary>
        /// Amounts are read from the header when no tab name is configured or the tab name starts
        /// with "H", and from the row otherwise. A blank field name gives 0.
        /// </summary>
        private decimal GetDebitValue(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // The debit field is optional, and with no Debit name the debit is 0.
            decimal debit = 0;
            if (!string.IsNullOrEmpty(lData.Debit))
            {
                if (!string.IsNullOrEmpty(lData.DebitTabName))
                {
                    // StartsWith("H") is case-sensitive, so a tab name "h1" reads the row, not the
                    // header.
                    if (lData.DebitTabName.StartsWith("H"))
                        debit = headerData.GetDecimalTValue(lData.Debit);
                    else
                        debit = rowData.GetDecimalTValue(lData.Debit);
                }
                else
                {
                    debit = headerData.GetDecimalTValue(lData.Debit);
                }
            }
            return debit;
        }

        /// <summary>
        /// Follows the same header-or-row rule as the debit. With no Credit name the credit is 0.
        /// </summary>
        private decimal GetCreditValue(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal credit = 0;
            if (!string.IsNullOrEmpty(lData.Credit))
            {
                if (!string.IsNullOrEmpty(lData.CreditTabName))
                {
                    if (lData.CreditTabName.StartsWith("H"))
                        credit = headerData.GetDecimalTValue(lData.Credit);
                    else
                        credit = rowData.GetDecimalTValue(lData.Credit);
                }
                else
                {
                    credit = headerData.GetDecimalTValue(lData.Credit);
                }
            }
            return credit;
        }

        /// <summary>
        /// Reads the narration text by the same tab rule as the amounts, and returns an empty
        /// string when no Narration field is configured.
        /// </summary>
        private string GetNarrationValue(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            string narration = string.Empty;
            if (!string.IsNullOrEmpty(lData.Narration))
            {
                if (!string.IsNullOrEmpty(lData.NarrationTabName))
                {
                    if (lData.NarrationTabName.StartsWith("H"))
                        narration = headerData.GetStringTValue(lData.Narration).ToString(); 
                    else
                        narration = rowData.GetStringTValue(lData.Narration).ToString(); 
                }
                else
                {
                    narration = headerData.GetStringTValue(lData.Narration).ToString(); 
                }
            }
            return narration;
        }

        /// <summary>
        /// Both branches read the same field, so an empty Date name is passed to the lookup as
        /// well.
        /// </summary>
        private string GetLedgerDate(FTransLedgerData lData, FTransDynamicData headerData)
        {
            if (!string.IsNullOrEmpty(lData.Date))
            {
                // The date comes back as text in the form given by GetDateyyyyMMddTValue, read
                // from the header only.
                return headerData.GetDateyyyyMMddTValue(lData.Date);
            }
            return headerData.GetDateyyyyMMddTValue(lData.Date);
        }

        /// <summary>
        /// The ledger branch comes from a header master record only. With no BranchId field
        /// configured the result is 0.
        /// </summary>
        private long GetLedgerBranch(FTransLedgerData lData, FTransDynamicData headerData)
        {
            if (!string.IsNullOrEmpty(lData.BranchId))
            {
                return headerData.GetCMDTValue(lData.BranchId).Id;
            }
            return 0;
        }

        /// <summary>
        /// Accepts either a master record or a plain numeric value, trying the master id first and
        /// parsing the raw value when that id is 0. With nothing configured the account is 0.
        /// </summary>
        private long GetLedgerAccount(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // The result is 0 when no AccountId field is configured. Otherwise the tab name picks
            // the header or the row, and an empty tab name means the header.
            long accountId = 0;
            if (!string.IsNullOrEmpty(lData.AccountId))
            {
                if (!string.IsNullOrEmpty(lData.AccountIdTabName))
                {
                    if (lData.AccountIdTabName.StartsWith("H"))
                    {
                        // A master record gives its Id directly.
                        accountId = headerData.GetCMDTValue(lData.AccountId).Id;
                        if (accountId == 0)
                        {
                            long tempAccountId = 0;
                            // When the field holds a plain value, its text is parsed. For example,
                            // a raw "57" gives 57, while text that does not parse leaves 0.
                            long.TryParse(headerData.GetTValue(lData.AccountId).ToString(), out tempAccountId);
                            accountId = tempAccountId;
                        }
                    }
                    else
                    {
                        // Row accounts follow the same two-step reading: master record Id first,
                        // then the raw value parsed.
                        accountId = rowData.GetCMDTValue(lData.AccountId).Id;
                        if (accountId == 0)
                        {
                            long tempAccountId = 0;
                            long.TryParse(rowData.GetTValue(lData.AccountId).ToString(), out tempAccountId);
                            accountId = tempAccountId;
                        }
                    }
                }
                else
                {
                    // With no tab name the account is read from the header by the same two steps.
                    accountId = headerData.GetCMDTValue(lData.AccountId).Id;
                    if (accountId == 0)
                    {
                        long tempAccountId = 0;
                        long.TryParse(headerData.GetTValue(lData.AccountId).ToString(), out tempAccountId);
                        accountId = tempAccountId;
                    }
                }
            }
            return accountId;
        }

        /// <summary>
        /// Returns the account held before editing, from TEditValue, which is needed to find ledger
        /// rows already stored. When TEditValue is null and not a master record, the else branch
        /// calls ToString on null and throws.
        /// </summary>
        private long GetLedgerOldAccount(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // Mirrors GetLedgerAccount's choice of header or row, but reads TEditValue, the value
            // before editing, instead of the current value.
            long accountId = 0;
            if (!string.IsNullOrEmpty(lData.AccountId))
            {
                if (!string.IsNullOrEmpty(lData.AccountIdTabName))
                {
                    if (lData.AccountIdTabName.StartsWith("H"))
                    {
                        FTransValuesData oldData = headerData.GetValue(lData.AccountId);
                        // A master record held as the old value gives its Id, which is printed and
                        // parsed back, so the id comes through unchanged.
                        if(oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                        {
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out accountId);
                        }
                        else
                        {
                            // A field that does not exist leaves the old account at 0, and the
                            // update pair then matches ledger rows stored with account 0.
                            if(oldData != null)
                            long.TryParse(oldData.TEditValue.ToString(), out accountId);
                        }
                    }
                    else
                    {
                        FTransValuesData oldData = rowData.GetValue(lData.AccountId);
                        if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                        {
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out accountId);
                        }
                        else
                        {
                            if (oldData != null)
                            long.TryParse(oldData.TEditValue.ToString(), out accountId);
                        }
                    }
                }
                else
                {
                    FTransValuesData oldData = headerData.GetValue(lData.AccountId);
                    if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                    {
                        long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out accountId);
                    }
                    else
                    {
                        if (oldData != null)
                        long.TryParse(oldData.TEditValue.ToString(), out accountId);
                    }
                }
            }
            return accountId;
        }

        /// <summary>
        /// Resolves the contra account exactly as GetLedgerAccount resolves the account: master
        /// record Id first, and when that is 0, the raw value parsed.
        /// </summary>
        private long GetLedgerContraAccount(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            long contraAccountId = 0;
            if (!string.IsNullOrEmpty(lData.ContraAccountId))
            {
                if (!string.IsNullOrEmpty(lData.ContraAccountIdTabName))
                {
                    if (lData.ContraAccountIdTabName.StartsWith("H"))
                    {
                        // With a header tab name the contra account is read from the header, by
                        // the same two steps as for the account.
                        contraAccountId = headerData.GetCMDTValue(lData.ContraAccountId).Id;
                        if (contraAccountId == 0)
                        {
                            long tempAccountId = 0;
                            long.TryParse(headerData.GetTValue(lData.ContraAccountId).ToString(), out tempAccountId);
                            contraAccountId = tempAccountId;
                        }
                    }                       
                    else
                    {
                        // With any other tab name the contra account is read from the row.
                        contraAccountId = rowData.GetCMDTValue(lData.ContraAccountId).Id;
                        if (contraAccountId == 0)
                        {
                            long tempAccountId = 0;
                            long.TryParse(rowData.GetTValue(lData.ContraAccountId).ToString(), out tempAccountId);
                            contraAccountId = tempAccountId;
                        }
                    }                        
                }
                else
                {
                    contraAccountId = headerData.GetCMDTValue(lData.ContraAccountId).Id;
                    if (contraAccountId == 0)
                    {
                        long tempAccountId = 0;
                        long.TryParse(headerData.GetTValue(lData.ContraAccountId).ToString(), out tempAccountId);
                        contraAccountId = tempAccountId;
                    }
                }

            }
            return contraAccountId;
        }

        /// <summary>
        /// Contra-side counterpart of the old-account lookup, with the same TEditValue rules.
        /// </summary>
        private long GetLedgerOldContraAccount(FTransLedgerData lData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // Returns 0 when no ContraAccountId field is configured. The second ledger update then
            // looks for mirror rows stored with account 0.
            long oldcontraAccountId = 0;
            if (!string.IsNullOrEmpty(lData.ContraAccountId))
            {
                if (!string.IsNullOrEmpty(lData.ContraAccountIdTabName))
                {
                    if (lData.ContraAccountIdTabName.StartsWith("H"))
                    {
                        FTransValuesData oldData = headerData.GetValue(lData.ContraAccountId);
                        if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                        {
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out oldcontraAccountId);
                        }
                        else
                        {
                            if(oldData != null)
                            long.TryParse(oldData.TEditValue.ToString(), out oldcontraAccountId);
                        }
                    }
                    else
                    {
                        FTransValuesData oldData = rowData.GetValue(lData.ContraAccountId);
                        if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                        {
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out oldcontraAccountId);
                        }
                        else
                        {
                            if (oldData != null)
                            long.TryParse(oldData.TEditValue.ToString(), out oldcontraAccountId);
                        }
                    }
                }
                else
                {
                    FTransValuesData oldData = headerData.GetValue(lData.ContraAccountId);
                    if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                    {
                        long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out oldcontraAccountId);
                    }
                    else
                    {
                        if (oldData != null)
                        long.TryParse(oldData.TEditValue.ToString(), out oldcontraAccountId);
                    }
                }
            }
            return oldcontraAccountId;
        }
        
        /// <summary>
        /// Posts sub-screens opened from list buttons. Header buttons post a full child set:
        /// header, body, set-offs, ledger and stock. Body buttons post only child body rows, tagged
        /// with the parent row position (1-based) as RNo.
        /// </summary>
        public string ButtonsQueryPreparation(FTransFeaturesData configData, long transId, FTransDynamicData headerData, FusilMenuItemData fmData)
        {
            StringBuilder sb = new StringBuilder();
            // Body buttons are looked for only in the main body, addressed as B1. Other bodies'
            // list columns are not scanned.
            BFD mainBFD = _fdh.GetBFD(FTabs.B1.ToString(), configData);
            // A header column counts as a button when its data type is List and it points at
            // another tab through OtherTabId.
            List<TransColumnPropertiesData> colData = configData.HeaderColsList.Where(x => x.DataType.Equals(FDataTypes.List.ToString()) && x.OtherTabId > 0).ToList();
            List<TransColumnPropertiesData> bodyData = mainBFD.bodyColsList.Where(x => x.DataType.Equals(FDataTypes.List.ToString()) && x.OtherTabId > 0).ToList();
            if (colData != null && colData.Count() > 0)
            {
                for (int i = 0; i < colData.Count(); i++)
                {
                    // Only a value that is a complete child feature set is posted. A null or any
                    // other object means the button's screen was never filled, and it is skipped.
                    if (configData._headerData.GetTValue(colData[i].ColumnName) != null && configData._headerData.GetTValue(colData[i].ColumnName) is FTransFeaturesData)
                    {
                        FTransFeaturesData childFeatureData = (FTransFeaturesData)configData._headerData.GetTValue(colData[i].ColumnName);
                        // The child is posted under the parent's TransId. Pendings are not built
                        // for children, but set-offs, ledger and stock are.
                        sb.AppendLine(HeaderQueryPreparation(childFeatureData, transId));
                        sb.AppendLine(BodyQueryPreparation(transId, childFeatureData));
                        sb.AppendLine(PendingSetoffQueryPreparation(transId, childFeatureData, fmData.MenuItemId, childFeatureData.screenFunctionalityList));
                        // The child's body rows are read through childFeatureData, while the
                        // parent's headerData is passed as the header for ledger and stock values.
                        sb.AppendLine(LedgerQueryPreparation(transId, childFeatureData, headerData, fmData, childFeatureData.screenFunctionalityList));
                        sb.AppendLine(StockLedgerQueryPreparation(transId, childFeatureData, headerData, fmData, childFeatureData.screenFunctionalityList));
                    }
                }
            }
            if (bodyData != null && bodyData.Count() > 0)
            {
                for (int i = 0; i < bodyData.Count(); i++)
                {
                    // The main body's row source is read once per button column, and every row is
                    // checked for a filled child screen.
                    ObservableCollection<FTransDynamicData> rowList = new FIDevExpHelper().GetBodyDataSource(mainBFD);                    
                    for (int t = 0; t < rowList.Count(); t++)
                    {
                        if (rowList[t].GetTValue(bodyData[i].ColumnName) != null && rowList[t].GetTValue(bodyData[i].ColumnName) is FTransFeaturesData)
                        {
                            FTransFeaturesData childFeaturesData = (FTransFeaturesData)rowList[t].GetTValue(bodyData[i].ColumnName);
                            // A row's child rows are posted with its grid position plus one as
                            // RNo, whether or not that row passed any key.
                            sb.AppendLine(BodyButtonQueryPreparation(transId, childFeaturesData, t + 1));
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Stock is posted only from bodies. Header-level stock settings are not read.
        /// </summary>
        public string StockLedgerQueryPreparation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData FMData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetStockLedgerQueryForBody(transId, configData, headerData, FMData, screenFunctionalityList));
            return sb.ToString();
        }

        /// <summary>
        /// Stock posting is delegated by module name; modules not listed here post no stock. After
        /// the configured lines of each body, rows deleted in the grid are reversed through the
        /// same module helper.
        /// </summary>
        private string GetStockLedgerQueryForBody(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            // Selects body screen entries that have stock settings. The module switch below runs
            // for each of them.
            List<ScreenLevelFunctionalityData> screenLevelLedgerData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelStockLedgerList.Count() > 0).ToList();
            if (screenLevelLedgerData != null && screenLevelLedgerData.Count() > 0)
            {
                for (int i = 0; i < screenLevelLedgerData.Count(); i++)
                {
                    BFD bfd = _fdh.GetBFD(screenLevelLedgerData[i].address, configData);
                    if (screenLevelLedgerData[i]._screenLevelStockLedgerList.Count() > 0)
                    {
                        int rows = _fdh.GetRowsCountOfBody(bfd);
                        if (rows > 0)
                        {
                            // Each stock configuration is passed the whole body and its row count,
                            // and the module helper walks the rows itself.
                            for (int t = 0; t < screenLevelLedgerData[i]._screenLevelStockLedgerList.Count(); t++)
                            {
                                // A configuration without a Key is skipped completely, including
                                // for modules that would otherwise post it.
                                if (!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelStockLedgerList[t].Key))
                                {
                                    // Module names are compared exactly. "FI Finance" and "FI
                                    // Accounting" share the same helper, and any other module
                                    // posts nothing.
                                    switch (fmData.Module)
                                    {
                                        case "FI Finance":
                                        case "FI Accounting":
                                            sb.AppendLine(new FIAccountingStockLederQuery().FIAccountingStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows));
                                            break;
                                        case "CYRAREL":
                                            sb.AppendLine(new CYRARELStockLederBarcodeQuery().CYRARELStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows));
                                            break;
                                        case "DALDEFEN":
                                            // This module's helper also receives the whole feature
                                            // set, unlike the others.
                                            sb.AppendLine(new DALDEFENStockLederBarcodeQuery().DALDEFENStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows, configData));
                                            break;
                                        case "FI Jewellery":
                                            sb.AppendLine(new JwlStockLederBarcodeQuery().JwlStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows));
                                            break;
                                        case "FI Super Market":
                                            sb.AppendLine(new SMStockLederBarcodeQuery().SMStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows));
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // Runs for every body screen with stock settings, even one with no rows, so
                    // deletions from a body emptied by editing are still posted.
                    switch (fmData.Module)
                    {
                        // Deleted-row reversal uses the same module names as posting, so a module
                        // not listed here gets no reversal.
                        case "FI Finance":
                        case "FI Accounting":
                            sb.AppendLine(new FIAccountingStockLederQuery().DeletedRowsPrepareStockLedgerAndCurrentStockQuery(bfd, transId));
                            break;
                        case "CYRAREL":
                            sb.AppendLine(new CYRARELStockLederBarcodeQuery().DeletedRowsPrepareStockLedgerAndCurrentStockQuery(bfd, transId));
                            break;
                        case "DALDEFEN":
                            sb.AppendLine(new DALDEFENStockLederBarcodeQuery().DeletedRowsPrepareStockLedgerAndCurrentStockQuery(bfd, transId));
                            break;
                        case "FI Jewellery":
                            sb.AppendLine(new JwlStockLederBarcodeQuery().DeletedRowsPrepareStockLedgerAndCurrentStockQuery(bfd, transId));
                            break;
                        case "FI Super Market":
                            sb.AppendLine(new SMStockLederBarcodeQuery().DeletedRowsPrepareStockLedgerAndCurrentStockQuery(bfd, transId));
                            break;
                        default:
                            break;
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// When a condition is fully configured, the row's value is compared as text, so "1" and
        /// "1.0" differ. A missing setting means the row always passes.
        /// </summary>
        public bool ConditionCheckProcess(FTransStockLedgerData slData, FTransDynamicData rowData)
        {
            // All three settings must be present. If any one is empty, the row passes without
            // being read.
            if (!string.IsNullOrEmpty(slData.ConditionName) && !string.IsNullOrEmpty(slData.ConditionValue) && !string.IsNullOrEmpty(slData.Condition))
            {
                // The row value is turned into text and compared as text, so a number is matched
                // against ConditionValue as it prints.
                string rVal = rowData.GetTValue(slData.ConditionName).ToString();
                return CheckStockLedgerCondition(slData.Condition, slData.ConditionValue, rVal);
            }
            else
                return true;
        }

        /// <summary>
        /// Only "Equal" and "NotEqual" are known. Any other non-empty condition makes the row fail,
        /// and an empty one lets it pass.
        /// </summary>
        private bool CheckStockLedgerCondition(string condition, string conValue, string result)
        {
            if (!string.IsNullOrEmpty(condition))
            {                
                switch (condition)
                {
                    case "Equal":
                        // String Equals is ordinal and case-sensitive, so "Yes" does not equal
                        // "yes".
                        if (conValue.Equals(result))
                            return true;
                        break;
                    case "NotEqual":
                        if (!conValue.Equals(result))
                            return true;
                        break;                
                    default:
                        break;
                }
            }
            else
                return true;
            return false;
        }

        private string GetStockLedgerQuery(FTransStockLedgerData slData, FTransDynamicData headerData, long transId, FTransDynamicData rowData, int rno)
        {
            // Just forwards to the single-row stock ledger builder.
            return WithoutBarcodeInventoryPreparation(slData, headerData, transId, rowData, rno);
        }

        /// <summary>
        /// Hold stock is taken from the same body stock settings as the stock ledger, but is
        /// written to module-specific hold tables.
        /// </summary>
        public string HoldStockQueryPreparation(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData FMData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetHoldStockQueryForBody(transId, configData, headerData, FMData, screenFunctionalityList));
            return sb.ToString();
        }

        /// <summary>
        /// Only the CYRAREL and FI Super Market modules post held stock.
        /// </summary>
        private string GetHoldStockQueryForBody(long transId, FTransFeaturesData configData, FTransDynamicData headerData, FusilMenuItemData fmData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenLevelLedgerData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelStockLedgerList.Count() > 0).ToList();
            if (screenLevelLedgerData != null && screenLevelLedgerData.Count() > 0)
            {
                for (int i = 0; i < screenLevelLedgerData.Count(); i++)
                {
                    // Creates new FusilDesignerHelper instances for the lookup and the row count,
                    // instead of using the shared field.
                    BFD bfd = new FusilDesignerHelper().GetBFD(screenLevelLedgerData[i].address, configData);
                    if (screenLevelLedgerData[i]._screenLevelStockLedgerList.Count() > 0)
                    {
                        // A body with no rows posts no held stock. Unlike the stock ledger path,
                        // there is no deleted-row step.
                        int rows = new FusilDesignerHelper().GetRowsCountOfBody(bfd);
                        if (rows > 0)
                        {
                            for (int t = 0; t < screenLevelLedgerData[i]._screenLevelStockLedgerList.Count(); t++)
                            {
                                if (!string.IsNullOrEmpty(screenLevelLedgerData[i]._screenLevelStockLedgerList[t].Key))
                                {
                                    // Only the two listed modules write held stock, and any other
                                    // module name produces nothing.
                                    switch (fmData.Module)
                                    {
                                        case "CYRAREL":
                                            sb.AppendLine(new CYRARELStockLederBarcodeQuery().CYRARELHoldStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows));
                                            break;
                                        case "FI Super Market":
                                            sb.AppendLine(new SMStockLederBarcodeQuery().SMHoldStockQueryPreparation(screenLevelLedgerData[i]._screenLevelStockLedgerList[t], transId, bfd, headerData, rows));
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        public string WithoutBarcodeInventoryPreparation(FTransStockLedgerData slData, FTransDynamicData headerData, long transId, FTransDynamicData rowData, int rno)
        {
            long barcodeId = GetBarcodeId(slData, headerData, rowData);
            long binId = GetBinId(slData, headerData, rowData);
            decimal inputQty = GetInputQty(slData, headerData, rowData);
            decimal outputQty = GetOutputQty(slData, headerData, rowData);
            int tabId = GetStockLedgerTabId(slData);
            // PRNo repeats the row number and CRNo is 0. Row 4 is written as RNo 4, PRNo 4 and
            // CRNo 0.
            int prNo = rno;
            int crNo = 0;

            // Both quantities are written as read, so a row can carry input and output quantities
            // at the same time.
            return PrepareStockLedgerQuery(transId, rno, prNo, crNo, barcodeId, inputQty, outputQty, tabId, binId);
        }

        internal string PrepareStockLedgerQuery(long transId, int rno, int prNo, int crNo, long barcodeId, decimal inputQty, decimal outputQty, int tabId, long binId)
        {
            // Writes one stock ledger row with nine columns, all passed in by the caller.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FStockLedgerTableColumns.TransId.ToString(), transId);
            vals.Add(FStockLedgerTableColumns.RNo.ToString(), rno);
            vals.Add(FStockLedgerTableColumns.PRNo.ToString(), prNo);
            vals.Add(FStockLedgerTableColumns.CRNo.ToString(), crNo);
            vals.Add(FStockLedgerTableColumns.BarcodeId.ToString(), barcodeId);
            vals.Add(FStockLedgerTableColumns.InputQty.ToString(), inputQty);
            vals.Add(FStockLedgerTableColumns.OutputQty.ToString(), outputQty);
            vals.Add(FStockLedgerTableColumns.TabId.ToString(), tabId);
            vals.Add(FStockLedgerTableColumns.BinId.ToString(), binId);
            return _pqh.PrepareInsertQuery(FTables.FStockLedger.ToString(), vals);
        }

        internal string PrepareHoldStockQuery(long transId, int rno, int prNo, int crNo, long barcodeId, decimal inputQty, decimal outputQty, int tabId, long binId)
        {
            // Has the same nine columns as the stock ledger insert, written to the CYRAREL hold
            // table.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FStockLedgerTableColumns.TransId.ToString(), transId);
            vals.Add(FStockLedgerTableColumns.RNo.ToString(), rno);
            vals.Add(FStockLedgerTableColumns.PRNo.ToString(), prNo);
            vals.Add(FStockLedgerTableColumns.CRNo.ToString(), crNo);
            vals.Add(FStockLedgerTableColumns.BarcodeId.ToString(), barcodeId);
            vals.Add(FStockLedgerTableColumns.InputQty.ToString(), inputQty);
            vals.Add(FStockLedgerTableColumns.OutputQty.ToString(), outputQty);
            vals.Add(FStockLedgerTableColumns.TabId.ToString(), tabId);
            vals.Add(FStockLedgerTableColumns.BinId.ToString(), binId);
            return _pqh.PrepareInsertQuery(FTables.CYRARELHoldStock.ToString(), vals);
        }

        internal string PrepareSMHoldStockQuery(long transId, int rno, int prNo, int crNo, long barcodeId, decimal inputQty, decimal outputQty, int tabId, long binId)
        {
            // Has the same nine columns again, written to the super market hold table.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FStockLedgerTableColumns.TransId.ToString(), transId);
            vals.Add(FStockLedgerTableColumns.RNo.ToString(), rno);
            vals.Add(FStockLedgerTableColumns.PRNo.ToString(), prNo);
            vals.Add(FStockLedgerTableColumns.CRNo.ToString(), crNo);
            vals.Add(FStockLedgerTableColumns.BarcodeId.ToString(), barcodeId);
            vals.Add(FStockLedgerTableColumns.InputQty.ToString(), inputQty);
            vals.Add(FStockLedgerTableColumns.OutputQty.ToString(), outputQty);
            vals.Add(FStockLedgerTableColumns.TabId.ToString(), tabId);
            vals.Add(FStockLedgerTableColumns.BinId.ToString(), binId);
            return _pqh.PrepareInsertQuery(FTables.SMHoldStock.ToString(), vals);
        }

        /// <summary>
        /// Maps the configured tab name to its StockLedgerTabIds value; an empty name gives 0. A
        /// name that is not in the enum makes Enum.Parse throw.
        /// </summary>
        internal int GetStockLedgerTabId(FTransStockLedgerData slData)
        {
            // The enum here is StockLedgerTabIds, separate from the LedgerTabIds used for money
            // ledger lines.
            int tabId = 0;
            if(!string.IsNullOrEmpty(slData.TabId))
            {
                tabId = (int)Enum.Parse(typeof(StockLedgerTabIds),slData.TabId);
                return tabId;
            }
            return tabId;
        }

        internal decimal GetInputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal value = 0;
            // An unconfigured input quantity is 0. A configured one follows the tab rule: "H"
            // reads the header, any other name reads the row, and an empty name reads the header.
            if (!string.IsNullOrEmpty(slData.InputQty))
            {
                if (!string.IsNullOrEmpty(slData.InputQtyTabName))
                {
                    if(slData.InputQtyTabName.StartsWith("H"))
                        value = headerData.GetDecimalTValue(slData.InputQty);
                    else
                        value = rowData.GetDecimalTValue(slData.InputQty);
                }
                else
                {
                    value = headerData.GetDecimalTValue(slData.InputQty);
                }
            }
            return value;
        }

        internal decimal GetOutputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal value = 0;
            // The output quantity follows the same rule as the input quantity, and an unconfigured
            // output quantity is 0.
            if (!string.IsNullOrEmpty(slData.OutputQty))
            {
                if (!string.IsNullOrEmpty(slData.OutputQtyTabName))
                {
                    if (slData.OutputQtyTabName.StartsWith("H"))
                        value = headerData.GetDecimalTValue(slData.OutputQty);
                    else
                        value = rowData.GetDecimalTValue(slData.OutputQty);
                }
                else
                {
                    value = headerData.GetDecimalTValue(slData.OutputQty);
                }
            }
            return value;
        }

        internal long GetBarcodeId(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // BarcodeIdTabName is not null-checked here, unlike the other tab-name lookups, so a
            // configured BarcodeId needs a tab name.
            long value = 0;
            if (!string.IsNullOrEmpty(slData.BarcodeId))
            {
                // A tab name starting with "H" reads the barcode from the header. Any other tab
                // name reads it from the row.
                if (slData.BarcodeIdTabName.StartsWith("H"))
                {
                    value = headerData.GetCMDTValue(slData.BarcodeId).Id;
                    // When the field does not hold a master record, its raw value is parsed as a
                    // number; text that does not parse leaves 0.
                    if(value == 0)
                    {
                        long tempVal = 0;
                        long.TryParse(headerData.GetTValue(slData.BarcodeId).ToString(), out tempVal);
                        value = tempVal;
                    }
                }
                else
                {
                    // Row barcodes use the same reading: master record Id first, then the raw
                    // value parsed.
                    value = rowData.GetCMDTValue(slData.BarcodeId).Id;
                    if (value == 0)
                    {
                        long tempVal = 0;
                        long.TryParse(rowData.GetTValue(slData.BarcodeId).ToString(), out tempVal);
                        value = tempVal;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Resolves the bin for a stock line. With no bin configured it falls back to the header
        /// StorageBin, trying the FCols key first and then the FColumnNames key.
        /// </summary>
        internal long GetBinId(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            long value = 0;
            if (!string.IsNullOrEmpty(slData.BinId))
            {
                // Unlike the barcode, a configured bin with an empty tab name falls back to the
                // header instead of needing a tab name.
                if (!string.IsNullOrEmpty(slData.BinIdTabName))
                {
                    if (slData.BinIdTabName.StartsWith("H"))
                        value = headerData.GetCMDTValue(slData.BinId).Id;
                    else
                        value = rowData.GetCMDTValue(slData.BinId).Id;
                }
                else
                {
                    value = headerData.GetCMDTValue(slData.BinId).Id;
                }
            }
            else
            {
                // _MyDict is checked directly, so the FCols key is used whenever it is present,
                // even when it holds no value.
                if (headerData._MyDict.ContainsKey(FCols.StorageBin.ToString()))
                    value = headerData.GetCMDTValue(FCols.StorageBin.ToString()).Id;
                else
                    value = headerData.GetCMDTValue(FColumnNames.StorageBin.ToString()).Id;
            }
            return value;
        }

        /// <summary>
        /// Reads the bin as it was before editing, from TEditValue, so that update statements can
        /// find the stored row. An unset or unparsable old value gives 0.
        /// </summary>
        internal long GetOldBinValue(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // Follows the same choice of header or row as GetBinId, but has no StorageBin
            // fallback. With no BinId configured the old bin is 0.
            long value = 0;
            if (!string.IsNullOrEmpty(slData.BinId))
            {
                if (!string.IsNullOrEmpty(slData.BinIdTabName))
                {
                    if (slData.BinIdTabName.StartsWith("H"))
                    {
                        FTransValuesData oldData = headerData.GetValue(slData.BinId);
                        if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                        {
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out value);
                        }
                        else
                        {
                            if(oldData != null)
                            long.TryParse(oldData.TEditValue.ToString(), out value);
                        }
                    }
                    else
                    {
                        FTransValuesData oldData = rowData.GetValue(slData.BinId);
                        if (oldData != null && oldData.TEditValue != null && oldData.TEditValue is CommonMstData)
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out value);
                        else
                        {
                            if(oldData != null)
                            long.TryParse(oldData.TEditValue.ToString(), out value);
                        }                            
                    }
                }
                else
                {
                    FTransValuesData oldData = headerData.GetValue(slData.BinId);
                    // In this branch a null TEditValue is checked before ToString, so an unset old
                    // value gives 0 here.
                    if(oldData != null && oldData.TEditValue != null)
                    {
                        if (oldData.TEditValue is CommonMstData)
                            long.TryParse((oldData.TEditValue as CommonMstData).Id.ToString(), out value);
                        else
                            long.TryParse(oldData.TEditValue.ToString(), out value);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// A value that is present but is not a List of CommonMstData becomes null through the "as"
        /// cast, so callers can receive null as well as an empty list. With no list configured, the
        /// row's Barcodes column is used.
        /// </summary>
        internal List<CommonMstData> GetBarcodeList(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            // Starts as an empty list, so a missing or null field returns empty, not null.
            List<CommonMstData> value = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(slData.BarcodeList))
            {
                // A configured BarcodeList needs a tab name. "H" reads the header, and any other
                // name reads the row.
                if (slData.BarcodeListTabName.StartsWith("H"))
                {
                    object barcodesOb = headerData.GetTValue(slData.BarcodeList);
                    if (barcodesOb != null)
                    {
                        value = barcodesOb as List<CommonMstData>;
                    }
                }
                else
                {
                    object barcodesOb = rowData.GetTValue(slData.BarcodeList);
                    if (barcodesOb != null)
                    {
                        value = barcodesOb as List<CommonMstData>;
                    }
                }
            }
            else
            {
                // With no list configured, the row's Barcodes column is used, whatever the tab
                // setting.
                object barcodesOb = rowData.GetTValue(FCols.Barcodes.ToString());
                if (barcodesOb != null)
                {
                    value = barcodesOb as List<CommonMstData>;
                }
            }
            return value;
        }

        internal string OtherTablesPostingsQueryPreparation(long transId, FTransFeaturesData configData,FTransDynamicData headerData, FusilMenuItemData FMData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            // A null or empty functionality list gives an empty string without either pass
            // running.
            if(screenFunctionalityList != null && screenFunctionalityList.Count() > 0)
            {
                sb.AppendLine(OtherTablesHeaderQueryPreparation(transId,configData, screenFunctionalityList));
                sb.AppendLine(OtherTablesBodyQueryPreparation(transId,configData, screenFunctionalityList));
            }
            return sb.ToString();
        }

        private string OtherTablesHeaderQueryPreparation(long transId, FTransFeaturesData configData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            // Header screen entries with other-table postings produce one insert per configured
            // table, using the header values alone.
            List<ScreenLevelFunctionalityData> screenLevelOtherTablesPostingsData = screenFunctionalityList.Where(x => x.address.StartsWith("H") && x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();
            if (screenLevelOtherTablesPostingsData != null && screenLevelOtherTablesPostingsData.Count() > 0)
            {
                for (int i = 0; i < screenLevelOtherTablesPostingsData.Count(); i++)
                {
                    if (screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        for (int p = 0; p < screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList.Count(); p++)
                        {
                            // A posting needs a table name and at least one column, or it is
                            // skipped.
                            if (!string.IsNullOrEmpty(screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableName) && screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableColumnsList.Count > 0)
                            {
                                List<FOtherTablesColsList> tableColumnsList = screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableColumnsList;
                                // The header is passed as both lookup sources, and RNo is 0 for
                                // header-level rows.
                                if (tableColumnsList != null && tableColumnsList.Count > 0)
                                    sb.AppendLine(PrepareQuery(tableColumnsList, transId, configData._headerData, configData._headerData, screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableName, 0));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one row for a configured table. TransId and RNo columns get the transaction
        /// values. A Value of "RNo" takes the row number. Other values are looked up first in
        /// headerData, then in rowData. If found in neither, the Value text itself is stored as a
        /// constant, and a field that exists with no value is left out.
        /// </summary>
        public string PrepareQuery(List<FOtherTablesColsList> TableColumnsList, long transId, FTransDynamicData headerData, FTransDynamicData rowData, string tableName, int rno)
        {
            // Each configured column adds at most one entry. Two columns with the same ColumnName
            // make Dictionary.Add throw ArgumentException.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            for (int u = 0; u < TableColumnsList.Count(); u++)
            {
                // A column named exactly TransId or RNo always receives the transaction id or the
                // row number, whatever its configured Value says.
                if (TableColumnsList[u].ColumnName.Equals("TransId"))
                {
                    vals.Add("TransId", transId);
                }
                else if (TableColumnsList[u].ColumnName.Equals("RNo"))
                {
                    vals.Add("RNo", rno);
                }
                else
                {
                    // The Value "RNo" lets any column, under any name, carry the row number. For
                    // body rows that is the grid position plus one.
                    if (TableColumnsList[u].Value.Equals("RNo"))
                    {
                        vals.Add(TableColumnsList[u].ColumnName, rno);
                    }
                    else
                    {
                        // headerData is searched first. Body callers pass the row in this slot, so
                        // for them a row field wins over a header field of the same name.
                        FTransValuesData tValue = headerData.GetValue(TableColumnsList[u].Value);
                        if (tValue == null)
                            tValue = rowData.GetValue(TableColumnsList[u].Value);
                        if (tValue != null && tValue.TValue != null)
                        {
                            // A found value is converted by its data type, as in the header and
                            // body inserts.
                            object value = _gvd.GetValueForPosting(tValue.DataType, tValue.TValue);
                            vals.Add(TableColumnsList[u].ColumnName, value);
                        }
                        // Only a lookup that found nothing treats Value as a constant. For
                        // example, Value "Cash" with no field named Cash stores the text "Cash".
                        if(tValue == null)
                        {
                            if (!string.IsNullOrEmpty(TableColumnsList[u].Value))
                                vals.Add(TableColumnsList[u].ColumnName, TableColumnsList[u].Value);
                        }
                    }
                }
            }
            // The insert is built even when vals is empty, which happens when every lookup found a
            // field with no value.
            return _pqh.PrepareInsertQuery(tableName, vals);
        }

        private string OtherTablesBodyQueryPreparation(long transId, FTransFeaturesData configData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            // Body screen entries produce one insert per qualifying row for each configured table.
            List<ScreenLevelFunctionalityData> screenLevelOtherTablesPostingsData = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();
            if (screenLevelOtherTablesPostingsData != null && screenLevelOtherTablesPostingsData.Count() > 0)
            {
                for (int i = 0; i < screenLevelOtherTablesPostingsData.Count(); i++)
                {
                    BFD bfd = _fdh.GetBFD(screenLevelOtherTablesPostingsData[i].address, configData);
                    if (screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        int rows = _fdh.GetRowsCountOfBody(bfd);
                        if (rows > 0)
                        {
                            // Rows are visited by grid position, and their RNo is that position
                            // plus one, not a stored Rno.
                            for (int t = 0; t < rows; t++)
                            {
                                FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, t);
                                if (rowData != null)
                                {
                                    for (int p = 0; p < screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList.Count(); p++)
                                    {
                                        if (!string.IsNullOrEmpty(screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableName) && screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableColumnsList.Count > 0)
                                        {
                                            List<FOtherTablesColsList> tableColumnsList = screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableColumnsList;
                                            if (tableColumnsList != null && tableColumnsList.Count > 0)
                                            {
                                                // The body's own key, not a posting-specific one,
                                                // decides which rows post to every configured table
                                                // of this screen.
                                                if (KeyCondition(bfd.Key, rowData))
                                                {
                                                    // The row and header arguments are swapped on
                                                    // purpose, so lookups try the row first.
                                                    sb.AppendLine(PrepareQuery(tableColumnsList, transId, rowData, configData._headerData, screenLevelOtherTablesPostingsData[i]._screenLevelOtherTablesPostingsList[p].TableName, t + 1));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Text values pass through GetStringValueForPosting before insertion; numeric ids are
        /// added as they are.
        /// </summary>
        internal string InsertFusilBarcodeMst(long barcodeId, string barcode, long productId)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FTableColumns.BarcodeId.ToString(), barcodeId);
            // The barcode text is formatted for posting, while the two ids are added as numbers.
            vals.Add(FTableColumns.Barcode.ToString(), _pqh.GetStringValueForPosting(barcode));
            vals.Add(FTableColumns.ProductId.ToString(), productId);
            return _pqh.PrepareInsertQuery(FTables.FBarcodeMst.ToString(), vals);
        }

        internal string InsertFusilBarcodeSeries(long barcodeId, string bs, string bn)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FTableColumns.BarcodeId.ToString(), barcodeId);
            vals.Add(FTableColumns.BS.ToString(), _pqh.GetStringValueForPosting(bs));
            // BN is added as passed, while BS goes through GetStringValueForPosting.
            vals.Add(FTableColumns.BN.ToString(), bn);
            return _pqh.PrepareInsertQuery(FTables.FBarcodeSeries.ToString(), vals);
        }

        internal string InsertBarcodeAttributes(long barcodeMstId, FTransDynamicData rowData)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FTableColumns.BarcodeId.ToString(), barcodeMstId);
            // Each attribute id is the Id of a master record in a fixed row column, so the columns
            // read are always the same, whatever the configuration.
            vals.Add(FTableColumns.BrandId.ToString(), rowData.GetCMDTValue(FCols.Barcodebrand.ToString()).Id);
            vals.Add(FTableColumns.CategoryId.ToString(), rowData.GetCMDTValue(FCols.Barcodecategory.ToString()).Id);
            vals.Add(FTableColumns.SubCategoryId.ToString(), rowData.GetCMDTValue(FCols.BarcodesubCategory.ToString()).Id);
            vals.Add(FTableColumns.TypeId.ToString(), rowData.GetCMDTValue(FCols.Barcodetype.ToString()).Id);
            vals.Add(FTableColumns.ColourId.ToString(), rowData.GetCMDTValue(FCols.Barcodecolour.ToString()).Id);
            vals.Add(FTableColumns.SizeId.ToString(), rowData.GetCMDTValue(FCols.Barcodesize.ToString()).Id);
            // The three free-text attributes are formatted for posting, unlike the ids above.
            vals.Add(FTableColumns.PartNo.ToString(), _pqh.GetStringValueForPosting(rowData.GetStringTValue(FCols.Barcodepartno.ToString())));
            vals.Add(FTableColumns.StyleNo.ToString(), _pqh.GetStringValueForPosting(rowData.GetStringTValue(FCols.BarcodestyleNo.ToString())));
            vals.Add(FTableColumns.DesignNo.ToString(), _pqh.GetStringValueForPosting(rowData.GetStringTValue(FCols.BarcodedesignNo.ToString())));
            return _pqh.PrepareInsertQuery(FTables.FBAttributes.ToString(), vals);
        }

        internal string InsertBarcodeRates(long barcodeMstId, FTransDynamicData rowData, DateTime date)
        {
            // Argument order matters: Rate, DiscRate and Disc fill the purchase rate and purchase
            // discount slots, after MRP, RSP and the two RSP discount values. The date is printed
            // as yyyy-MM-dd and becomes EFD.
            return PrepareFBRatesQuery(barcodeMstId.ToString(), date.ToString("yyyy-MM-dd"), rowData.GetDecimalTValue(FCols.BarcodeMRP.ToString()), rowData.GetDecimalTValue(FCols.BarcodeRSP.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString()));
        }

        public string PrepareFBRatesQuery(string barcodeId, string efd, decimal mrp, decimal rsp,decimal rspDiscRate, decimal rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            // barcodeId arrives as text and is added without string formatting, while EFD is
            // formatted for posting.
            vals.Add(FTableColumns.BarcodeId.ToString(), barcodeId);
            vals.Add(FTableColumns.MRP.ToString(), mrp);
            vals.Add(FTableColumns.RSP.ToString(), rsp);
            vals.Add(FTableColumns.RSPDiscRate.ToString(), rspDiscRate);
            vals.Add(FTableColumns.RSPDisc.ToString(), rspDisc);
            vals.Add(FTableColumns.PRate.ToString(), prate);
            vals.Add(FTableColumns.PDiscRate.ToString(), pDiscRate);
            vals.Add(FTableColumns.PDisc.ToString(), pDisc);
            vals.Add(FTableColumns.PDiscPerQty.ToString(), pDiscPerQty);
            vals.Add(FTableColumns.PCost.ToString(), pCost);
            vals.Add(FTableColumns.EFD.ToString(), _pqh.GetStringValueForPosting(efd));
            return _pqh.PrepareInsertQuery(FTables.FBRates.ToString(), vals);
        }

        internal string InsertBarcodeToken(long barcodeMstId, FTransDynamicData rowData, DateTime date)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FTableColumns.BarcodeId.ToString(), barcodeMstId);
            // The effective date is printed as yyyy-MM-dd and formatted for posting, and the token
            // rate and amount are read from the row.
            vals.Add(FTableColumns.EFD.ToString(), _pqh.GetStringValueForPosting(date.ToString("yyyy-MM-dd")));
            vals.Add(FTableColumns.TokenRate.ToString(), rowData.GetDecimalTValue(FTableColumns.TokenRate.ToString()));
            vals.Add(FTableColumns.TokenAmt.ToString(), rowData.GetDecimalTValue(FTableColumns.TokenAmt.ToString()));
            return _pqh.PrepareInsertQuery(FTables.FBToken.ToString(), vals);
        }

        /// <summary>
        /// WSP rates are written only when the login option is on; otherwise the result is an empty
        /// string.
        /// </summary>
        internal string InsertBarcodeWSP(long barcodeMstId, FTransDynamicData rowData, DateTime date)
        {
            // The option is read at call time, so a change to it affects the next barcode saved.
            if (LoginUserOptions.EnableWSP)
            {
                Dictionary<string, object> vals = new Dictionary<string, object>();
                vals.Add(FTableColumns.BarcodeId.ToString(), barcodeMstId);
                vals.Add(FTableColumns.EFD.ToString(), _pqh.GetStringValueForPosting(date.ToString("yyyy-MM-dd")));
                vals.Add(FTableColumns.WSP.ToString(), rowData.GetDecimalTValue(FTableColumns.WSP.ToString()));
                return _pqh.PrepareInsertQuery(FTables.FBWSP.ToString(), vals);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Adhoc stock fills the RSP discount slots from DiscRate and Disc, the purchase slots from
        /// PRate, PDiscRate and PDisc, and uses PRate as the cost.
        /// </summary>
        internal string InsertBarcodeRatesForAdhocStock(long barcodeMstId, FTransDynamicData rowData, DateTime date)
        {
            // MRP comes from the barcode column, but RSP comes from the plain RSP column, not
            // BarcodeRSP as in InsertBarcodeRates.
            return PrepareFBRatesQuery(barcodeMstId.ToString(), date.ToString("yyyy-MM-dd"), rowData.GetDecimalTValue(FCols.BarcodeMRP.ToString()), rowData.GetDecimalTValue(FCols.RSP.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()), rowData.GetDecimalTValue(FTableColumns.PRate.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.PDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PRate.ToString()));
        }

        /// <summary>
        /// Returns the highest barcode master id, or 100 when the table is empty through ISNULL. If
        /// the result does not parse, 0 is returned.
        /// </summary>
        public long GetMaxBarcodeMstId()
        {
            long value = 0;
            // ISNULL returns the default of 100 when the table has no rows, and Max returns the
            // current highest id otherwise. A caller adds to this value itself.
            string query = "select ISNULL(Max(BarcodeId),'100') from dbo." + FTables.FBarcodeMst.ToString();
            string maxarcodeMstString = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(maxarcodeMstString))
            {
                // An empty result leaves 0, and so does text that does not parse as a whole
                // number.
                long.TryParse(maxarcodeMstString, out value);
            }
            return value;
        }

        /// <summary>
        /// Takes the maximum Barcode within the highest EntityId group, defaulting to 100000. Max
        /// runs over the column as stored, so when Barcode is text the order is textual and "99"
        /// sorts above "100".
        /// </summary>
        public long GetMaxBarcode()
        {
            long value = 0;
            // Groups rows by EntityId, orders the groups from the highest EntityId down and keeps
            // the first, so only that entity's barcodes are searched.
            string query = "select top(1) ISNULL(Max(Barcode),'100000') from dbo." + FTables.FBarcodeMst.ToString() + " Group by EntityId order by EntityId desc";
            string maxarcodeString = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(maxarcodeString))
            {
                long.TryParse(maxarcodeString, out value);
            }
            return value;
        }

        /// <summary>
        /// Returns the id of the barcode whose text matches after trimming, or 0 when none matches.
        /// Single quotes are doubled before the value is embedded in the literal. Only the first
        /// result is used, and a null barcode throws on Trim.
        /// </summary>
        public int BarcodeExists(string barcode)
        {
            int barcodeId = 0;
            // The barcode is trimmed before matching, so " ABC " finds a stored "ABC", but a
            // stored value with surrounding spaces is not found.
            string query = " select BarcodeId as BarcodeId from dbo." + FTables.FBarcodeMst.ToString() + " Where Barcode ='" + barcode.Trim().Replace("'", "''") + "' ";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                // A result that does not fit in an int, or does not parse, gives 0, the same as no
                // match.
                int.TryParse(result, out barcodeId);
            }
            return barcodeId;
        }

        /// <summary>
        /// Builds the statement that moves current stock for one barcode and bin. "Insert" always
        /// adds a new row with qty as given. Any other value reads the stored Qty first: when a row
        /// exists, "In" adds and anything else subtracts, for example stored 10 with qty 3 gives 13
        /// for "In" and 7 otherwise. When no row exists, a row is inserted with qty negated for
        /// "Out", so a first issue of 3 stores -3.
        /// </summary>
        public string CurrentStockQueryPreparation(decimal qty, long barcodeId,long binId, string insertOrUpdate, string inOrOut)
        {
            StringBuilder sb = new StringBuilder();
            // The mode is compared exactly, so "insert" in lower case takes the update branch.
            if (insertOrUpdate.Equals("Insert"))
            {
                Dictionary<string, object> vals = new Dictionary<string, object>();
                vals.Add("BarcodeId", barcodeId);
                vals.Add("Qty", qty);
                vals.Add("BinId", binId);
                sb.AppendLine(_pqh.PrepareInsertQuery(FTables.FCurrentStock.ToString(), vals));
            }
            else
            {
                // The stored quantity is read when the statement is prepared, not when it runs.
                // Two updates for the same barcode and bin prepared in one batch both start from
                // the same stored value.
                string query = " Select Qty from dbo." + FTables.FCurrentStock.ToString() + " Where BarcodeId = " + barcodeId.ToString()+" and BinId = "+ binId.ToString();
                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                decimal finalQty = 0;
                // An empty result means no row exists for this barcode and bin, and a first row is
                // inserted below.
                if (!string.IsNullOrEmpty(result))
                {
                    decimal oldQty = 0;
                    // A stored quantity that does not parse counts as 0, so the update writes plus
                    // or minus qty.
                    decimal.TryParse(result, out oldQty);
                    if (inOrOut.Equals("In"))
                        finalQty = oldQty + qty;
                    else
                        finalQty = oldQty - qty;
                    // The new quantity is written as a literal, so the update sets an absolute
                    // value instead of adding in SQL.
                    sb.AppendLine(" Update dbo." + FTables.FCurrentStock.ToString() + " set Qty = " + finalQty.ToString() + " Where BarcodeId = " + barcodeId.ToString() + " and BinId = " + binId.ToString());
                    // A row whose quantity reaches zero is removed. This delete matches on
                    // BarcodeId only, so a zero row in any bin of that barcode goes.
                    sb.AppendLine("Delete From " + FTables.FCurrentStock.ToString() + " Where Qty = 0 and BarcodeId = " + barcodeId.ToString());
                }
                else
                {
                    // Only the exact string "Out" negates here, whereas the update branch above
                    // subtracts for anything other than "In".
                    if(inOrOut.Equals("Out"))
                        qty = -(qty);
                    // The first row for a barcode and bin starts at qty, or at -qty for an "Out"
                    // movement.
                    Dictionary<string, object> vals = new Dictionary<string, object>();
                    vals.Add("BarcodeId", barcodeId);
                    vals.Add("Qty", qty);
                    vals.Add("BinId", binId);
                    sb.AppendLine(_pqh.PrepareInsertQuery(FTables.FCurrentStock.ToString(), vals));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rewrites the quantities and bin of an existing stock ledger row. The row is found by its
        /// old bin, so oldBin must be the bin stored before the edit, or nothing matches.
        /// </summary>
        internal string PrepareStockLedgerUpdateQuery(long transId, int rno, int prNo, int crNo, long barcodeId, decimal inputQty, decimal outputQty, int tabId, long binId,long oldBin)
        {
            // Only the quantities and the bin are rewritten. TransId, RNo, PRNo and BarcodeId
            // serve to find the row.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add(FStockLedgerTableColumns.InputQty.ToString(), inputQty);
            vals.Add(FStockLedgerTableColumns.OutputQty.ToString(), outputQty);
            vals.Add(FStockLedgerTableColumns.BinId.ToString(), binId);
            // The where clause joins "And" to the preceding number with no space, as in "RNo =
            // 3And PRNo"; the text relies on this being accepted as written.
            return _pqh.PrepareUpdateQuery(FTables.FStockLedger.ToString(), vals, " Where TransId =" + transId.ToString() + "And RNo = " + rno.ToString() + "And PRNo = " + prNo.ToString() + "And BarcodeId = " + barcodeId.ToString() + " and BinId = " + oldBin.ToString());
        }

        /// <summary>
        /// The barcode id list is checked and normalised first, because it is concatenated straight
        /// into six delete statements. The child tables (series, attributes, rates, token, WSP) are
        /// deleted before FBarcodeMst so that rows referencing a barcode go before the master row.
        /// </summary>
        public string PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(string barcodeId)
        {
           // The list is checked before any text is built, so a bad id throws instead of returning
           // a partial query.
           barcodeId = FormatIdList(barcodeId);
           // The six deletes form one text block separated by line breaks, and all of them use the
           // same normalised IN list.
           string query = " delete from dbo.FBarcodeSeries Where BarcodeId IN(" + barcodeId + ")" + Environment.NewLine
           + " delete from dbo.FBarcodeAttributes Where BarcodeId IN(" + barcodeId + ")" + Environment.NewLine
           + " delete from dbo.FBRates Where BarcodeId IN(" + barcodeId + ")" + Environment.NewLine
           + " delete from dbo.FBToken Where BarcodeId IN(" + barcodeId + ")" + Environment.NewLine
           + " delete from dbo.FBWSP Where BarcodeId IN(" + barcodeId + ")" + Environment.NewLine
           + " delete from dbo.FBarcodeMst Where BarcodeId IN(" + barcodeId + ")";
            return query;
        }

        /// <summary>
        /// Normalises a comma separated id list before it is pasted into IN(...) clauses, for
        /// example " 12, 7 " becomes "12,7". Any part that is not a whole number throws, so no raw
        /// text reaches the delete statements. A null list throws ArgumentNullException, and an
        /// empty string throws ArgumentException because its single part does not parse.
        /// </summary>
        private static string FormatIdList(string ids)
        {
            // The parameter name in the exception is barcodeId, which is the name the public
            // caller used.
            if (ids == null)
                throw new ArgumentNullException("barcodeId");
            // Splits on commas only. An extra comma, as in "1,,2", leaves an empty part that fails
            // to parse and throws.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                long id;
                // NumberStyles.Integer allows surrounding white space and a leading sign, so " -5"
                // passes. The invariant culture keeps parsing the same on every machine.
                if (!long.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    throw new ArgumentException("Barcode ids must be a comma separated list of numbers.", "barcodeId");
                // Each id is printed back in invariant form, so "+007" becomes "7".
                parts[i] = id.ToString(CultureInfo.InvariantCulture);
            }
            // Parts are rejoined with commas and no spaces, ready to place inside IN(...).
            return string.Join(",", parts);
        }

    }
}
