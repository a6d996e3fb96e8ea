using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// The transaction screens' common steps: voucher lookups, the table lists of a screen, the
    /// delete, body row counts and totals, and the refresh of the screen.
    /// </summary>
    public class TransHelpers
    {
        public TransHelpers()
        {
        }

        public TransHelpers(int mode)
        {
        }

        /// <summary>
        /// The transaction id of the voucher, 0 when there is none the user may open.
        /// </summary>
        public long VoucherTransIdGetting(string voucherSeries, int voucherNo, int menuItemId)
        {
            return new TransValidationHelper().GivenIdIsValid(voucherSeries, voucherNo, menuItemId);
        }

        public long GetVoucherTransIdByVSNo(string vsno)
        {
            return new LandevelDesignerHelper().GetVoucherTransIdByVSNo(vsno);
        }

        public string VoucherTimeGetting(long transId)
        {
            XElement condDoc = new XElement("Voucher", new XElement("VoucherData", new XAttribute("TransId", transId)));
            return new DataConnHelper().GetResultFromDataBase(SPName.spTransHelpers.ToString(), condDoc, TransType.VoucherTimeGetting.ToString());
        }

        public string GetVoucherSeriesNoWithCharacter(string voucherSeries, int voucherNo)
        {
            return new VoucherSeriesNoDisplayHelper().GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);
        }

        public void GetLastVoucherSeriesNo(FusilMenuItemData fmData)
        {
            new VoucherHelper().GetLastVoucherSeriesNo(fmData);
        }

        public string GetMstNameById(string id)
        {
            return new GetMstListHelper().GetMstNameById(id);
        }

        public bool MessageBox(MessageType msgType, string content, string yes, string no)
        {
            return new MSGHelper().MessageBox(msgType, content, yes, no);
        }

        public void NewMenuCallingWhenRefreshTransaction(FusilMenuItemData fmData)
        {
            new ConfigurationHelper().NewMenuCallingWhenRefreshTransaction(fmData);
        }

        /// <summary>
        /// Deletes the voucher as StockTransfersJSON does: one batch, in one
        /// database transaction, that first runs the caller's other queries (the stock reversals
        /// read the voucher's ledger rows), then deletes the transaction's rows from each table in
        /// order (Voucher last). The transaction id goes in as a parameter; an empty result means
        /// the delete went through.
        /// </summary>
        public string DeleteProcess(string[] tables, long transId, string otherQueries, FusilMenuItemData fmData, string voucherSeries, int voucherNo)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("declare @DeleteTransId bigint = @input.value('(/Delete/@TransId)[1]', 'bigint')");
            sb.AppendLine(otherQueries ?? string.Empty);
            foreach (string table in tables.Where(t => !string.IsNullOrEmpty(t)))
                sb.AppendLine("delete from dbo." + table + " where TransId = @DeleteTransId");
            return new GetDataBaseResultHelper().ExecuteQueryWithXML(new XElement("Delete", new XAttribute("TransId", transId)), sb.ToString());
        }

        public int NewMenuCallingWhenClearTransaction(FusilMenuItemData fmData)
        {
            return new ConfigurationHelper().NewMenuCallingWhenClearTransaction(fmData);
        }

        /// <summary>
        /// Opens the print designer on the screen's header values and, per body grid, the values
        /// of its first row (named "Body1" for B1 and by tab name), as LandevelTransPrintProcess
        /// does for the designer screens.
        /// </summary>
        public void PrintDesignProcess(FusilMenuItemData fmData, LandevelPrintMode printMode, TransFeaturesData configData)
        {
            LandevelAdvPrintHelper printhelp = new LandevelAdvPrintHelper(fmData);
            printhelp.selectedPrintMode = printMode.ToString();
            List<PrivoLia.PrintingDataObjects> dictList = new List<PrivoLia.PrintingDataObjects>();
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
            {
                object bodyDict = bfd.dgBody != null && bfd.dgBody._bodyDataSource != null && bfd.dgBody._bodyDataSource.Count > 0
                    ? bfd.dgBody._bodyDataSource[0]._MyDict : new Dictionary<string, object>();
                if (bfd.address.Equals(FTabs.B1.ToString()))
                    dictList.Add(new PrivoLia.PrintingDataObjects() { Name = "Body1", Obj = bodyDict });
                dictList.Add(new PrivoLia.PrintingDataObjects() { Name = bfd.TabName, Obj = bodyDict });
            }
            printhelp.PrintDesignProcess(configData._headerData._MyDict, dictList, new Dictionary<string, object>());
        }

        /// <summary>
        /// Prints the transaction on screen with the menu item's print formats: the header values
        /// and the rows of each body grid (without the grid's trailing blank row).
        /// </summary>
        public bool PrintTransactionProcess(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            List<PrivoLia.PrintingDataObjects> dictList = new List<PrivoLia.PrintingDataObjects>();
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
            {
                List<object> rows = bfd.dgBody._bodyDataSource.Take(GetRowsCountOfBody(bfd)).Cast<object>().ToList();
                if (bfd.address.Equals(FTabs.B1.ToString()))
                    dictList.Add(new PrivoLia.PrintingDataObjects() { Name = "Body1", ObjList = rows });
                dictList.Add(new PrivoLia.PrintingDataObjects() { Name = bfd.TabName, ObjList = rows });
            }
            return new AdvPrintHelper(fmData).PrintProcessForAll(configData._headerData._MyDict, dictList, new Dictionary<string, object>(), 1);
        }

        /// <summary>
        /// Opens the transaction configuration of the screen that shows configData (the user
        /// control that holds its tab control); mode 1 (Configuration) hides Save As.
        /// </summary>
        public void ConfigurationInTransactionsForGroupFiltering(FusilMenuItemData fmData, int mode, TransFeaturesData configData)
        {
            System.Windows.DependencyObject element = configData.tabControl;
            while (element != null && !(element is System.Windows.Controls.UserControl))
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            if (element == null)
                return;
            if (mode == (int)TransUIDesignModeEnum.Configuration)
                new ConfigurationHelper().ConfigurationInTransactions(fmData, (System.Windows.Controls.UserControl)element);
            else
                new ConfigurationHelper().ConfigurationInTransactions(fmData, (System.Windows.Controls.UserControl)element, mode);
        }

        /// <summary>
        /// Asks for the voucher to delete; transId is its transaction id, 0 when none was chosen or
        /// the user may not open it. The caller deletes.
        /// </summary>
        public NewDeleteTransactionWindow DeleteTransactionProcess(string date, FusilMenuItemData fmData, out long transId)
        {
            transId = 0;
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(date, fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                transId = VoucherTransIdGetting(win.VoucherSeries, win.VoucherNo, fmData.MenuItemId);
            return win;
        }

        /// <summary>
        /// A header Branch change reloads the Location combo with the branch's locations; a Branch
        /// or Location change reloads the StorageBin combo with the location's bins (emptied when
        /// none is chosen).
        /// </summary>
        public void HeaderBranchLocationStorageBinLoadingProcess(TalleTor.DataModel.TransColumnPropertiesData columnData, TransFeaturesData configData)
        {
            BranchLocationStorageBinLoading(columnData.ColumnName, FColumnNames.Branch.ToString(), FColumnNames.Location.ToString(), FColumnNames.StorageBin.ToString(), configData);
        }

        public void HeaderToBranchToLocationToStorageBinLoadingProcess(TalleTor.DataModel.TransColumnPropertiesData columnData, TransFeaturesData configData)
        {
            BranchLocationStorageBinLoading(columnData.ColumnName, FColumnNames.ToBranch.ToString(), FColumnNames.ToLocation.ToString(), FColumnNames.ToStorageBin.ToString(), configData);
        }

        private void BranchLocationStorageBinLoading(string changedCol, string branchCol, string locationCol, string binCol, TransFeaturesData configData)
        {
            OtherFunHelper ofh = new OtherFunHelper();
            TalleTor.DataModel.TransColumnPropertiesData[] cols = ofh.GetHeaderColumnsList(configData);
            if (changedCol.Equals(branchCol))
            {
                var branch = configData._headerData.GetCommonMstDataResultOfMember(branchCol);
                AssignComboItems(ofh.GetControlByColumnName(cols, locationCol), branch != null && branch.Id > 0
                    ? new GetMstListHelper().GetLocationsListToARequiredBranch(branch.Id) : null);
            }
            var location = configData._headerData.GetCommonMstDataResultOfMember(locationCol);
            AssignComboItems(ofh.GetControlByColumnName(cols, binCol), location != null && location.Id > 0
                ? new GetMstListHelper().GetStorageBinsListToARequiredLocation(location.Id) : null);
        }

        private static void AssignComboItems(object control, System.Collections.IEnumerable items)
        {
            System.Windows.Controls.ComboBox combo = control as System.Windows.Controls.ComboBox;
            if (combo != null)
                combo.ItemsSource = items;
        }

        /// <summary>
        /// The body rows, without the blank row the grid keeps at its end.
        /// </summary>
        public int GetRowsCountOfBody(TransBodyFeaturesData bfd)
        {
            int count = bfd.dgBody._bodyDataSource.Count();
            return bfd.DontRequiredDefaultRow == 1 ? count : count - 1;
        }

        public void UpdateSummaryData(TransBodyFeaturesData bfd)
        {
            bfd.dgBody.UpdateSummaryData(bfd);
        }

        /// <summary>
        /// tables with the header tables of the screen added, each once.
        /// </summary>
        public string[] GetHeaderTablesList(string[] tables, TransFeaturesData configData)
        {
            return AddTables(tables, configData.TransHeaderColsList.SelectMany(h => h.headerColsList));
        }

        public string[] GetBodyTables(string[] tables, TransBodyFeaturesData bfd)
        {
            return AddTables(tables, bfd.bodyColsList);
        }

        private string[] AddTables(string[] tables, IEnumerable<TalleTor.DataModel.TransColumnPropertiesData> cols)
        {
            return AddTables(tables, cols.Where(c => !string.IsNullOrEmpty(c.TableName)).Select(c => c.TableName));
        }

        /// <summary>
        /// The tables of the screen: header tables, then body tables, then Pending and
        /// PendingSetoff when a header or body posts pendings or set-offs.
        /// </summary>
        public string[] TablesList(TransFeaturesData configData)
        {
            string[] tables = GetHeaderTablesList(new string[0], configData);
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
                tables = GetBodyTables(tables, bfd);
            List<ScreenLevelFunctionalityData> postings = ScreenPostings(configData);
            if (postings.Any(x => x._screenLevelPendingsList.Count > 0))
                tables = CheckTablesAndAddToList(new[] { FTables.Pending.ToString() }, tables);
            if (postings.Any(x => x._screenLevelPendingsSetoffList.Count > 0))
                tables = CheckTablesAndAddToList(new[] { FTables.PendingSetoff.ToString() }, tables);
            return tables;
        }

        /// <summary>
        /// Adds the tables of the sub-windows that the screen's buttons hold (a header button's
        /// window in the header values, a B1 button's in each row); ledgerTables gives the Ledger
        /// table when one of those windows posts ledger entries.
        /// </summary>
        public string[] GetButtonsTablesList(TransFeaturesData configData, string[] tables, out string[] ledgerTables)
        {
            ledgerTables = new string[] { "" };
            foreach (TransFeaturesData child in ButtonWindows(configData).Select(b => b.Item2))
            {
                tables = CheckTablesAndAddToList(TablesList(child), tables);
                if (GetLedgerTable(child, new string[0]).Length > 0)
                    ledgerTables = new[] { FTables.Ledger.ToString() };
            }
            return tables;
        }

        /// <summary>
        /// tables with the given table names added, each once.
        /// </summary>
        public string[] CheckTablesAndAddToList(string[] tableNames, string[] tables)
        {
            return AddTables(tables, (tableNames ?? new string[0]).Where(t => !string.IsNullOrEmpty(t)));
        }

        /// <summary>
        /// tables with the Ledger table added when a header or body of the screen posts ledger entries.
        /// </summary>
        public string[] GetLedgerTable(TransFeaturesData configData, string[] tables)
        {
            bool ledger = configData.TransHeaderColsList.Any(h => h._screenLevelLedgerList.Count > 0) || configData.TransBodyColsList.Any(b => b._screenLevelLedgerList.Count > 0);
            return ledger ? CheckTablesAndAddToList(new[] { FTables.Ledger.ToString() }, tables) : (tables ?? new string[0]);
        }

        public string[] GetButtonLedgerTablesList(string[] buttonLedgerTables, string[] tables)
        {
            return CheckTablesAndAddToList(buttonLedgerTables, tables);
        }

        private string[] AddTables(string[] tables, IEnumerable<string> names)
        {
            return (tables ?? new string[0]).Concat(names).Distinct().ToArray();
        }

        #region Save Query

        /// <summary>
        /// One insert per table that the header columns (and their linked columns) are posted to,
        /// keyed by TransId; a column takes the first value given for it and empty values are left out.
        /// </summary>
        public string UserRequiredColumnsHeaderQueryPreparation(TransFeaturesData configData, long transId)
        {
            List<TalleTor.DataModel.TransColumnPropertiesData> cols = configData.TransHeaderColsList.SelectMany(h => h.headerColsList).ToList();
            cols.AddRange(cols.Where(c => c.LinkedColumnsList != null).SelectMany(c => c.LinkedColumnsList).ToList());
            StringBuilder sb = new StringBuilder();
            foreach (string table in GetTableNames(cols))
            {
                Dictionary<string, object> vals = new Dictionary<string, object>();
                vals.Add("TransId", transId);
                AddColumnValues(vals, cols, table, configData._headerData);
                sb.Append(new PrepareQueryHelper().PrepareInsertQuery(table, vals));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every body row that passes its tab's key, numbered by its place in the grid (RNo), one
        /// insert per table of the tab.
        /// </summary>
        public string GetBodyQueryPreparation(long transId, TransFeaturesData configData)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList)
                sb.Append(BodyRowsQuery(transId, bfd, null));
            return sb.ToString();
        }

        private string BodyRowsQuery(long transId, TransBodyFeaturesData bfd, int? parentRno)
        {
            StringBuilder sb = new StringBuilder();
            int rows = GetRowsCountOfBody(bfd);
            foreach (string table in GetTableNames(bfd.bodyColsList))
            {
                List<Dictionary<string, object>> valsList = new List<Dictionary<string, object>>();
                for (int t = 0; t < rows; t++)
                {
                    TransDynamicData rowData = bfd.dgBody._bodyDataSource[t];
                    if (!KeyCondition(bfd.Key, rowData))
                        continue;
                    Dictionary<string, object> vals = new Dictionary<string, object>();
                    vals.Add("TransId", transId);
                    vals.Add("RNo", parentRno ?? t + 1);
                    if (parentRno != null)
                        vals.Add("PRNo", t + 1);
                    AddColumnValues(vals, bfd.bodyColsList, table, rowData);
                    valsList.Add(vals);
                }
                if (valsList.Count > 0)
                    sb.AppendLine(new PrepareQueryHelper().PrepareInsertQueryForCollection(table, valsList));
            }
            return sb.ToString();
        }

        private static IEnumerable<string> GetTableNames(IEnumerable<TalleTor.DataModel.TransColumnPropertiesData> cols)
        {
            return cols.Where(c => !string.IsNullOrEmpty(c.TableName)).Select(c => c.TableName).Distinct();
        }

        private static void AddColumnValues(Dictionary<string, object> vals, IEnumerable<TalleTor.DataModel.TransColumnPropertiesData> cols, string table, TransDynamicData rowData)
        {
            foreach (TalleTor.DataModel.TransColumnPropertiesData col in cols.Where(c => table.Equals(c.TableName) && !string.IsNullOrEmpty(c.TableColumnName)))
            {
                object value = rowData.GetObjectResultOfMember(col.ColumnName);
                if (value != null && !vals.ContainsKey(col.TableColumnName))
                    vals.Add(col.TableColumnName, new GetValuesOfDict().GetValueForPosting(col.DataType, value));
            }
        }

        /// <summary>
        /// A row passes when no key is set, or when the key holds a chosen master, a non-zero number
        /// or other non-empty text.
        /// </summary>
        public bool KeyCondition(string key, TransDynamicData rowData)
        {
            if (string.IsNullOrEmpty(key))
                return true;
            object value = rowData.GetObjectResultOfMember(key);
            if (value is PrivoLia.CommonMstData)
                return ((PrivoLia.CommonMstData)value).Id > 0;
            decimal number;
            return value != null && !string.IsNullOrEmpty(value.ToString()) && (!decimal.TryParse(value.ToString(), out number) || number != 0);
        }

        /// <summary>
        /// The pendings of the screen whose pending type is an inventory one (its Description
        /// is not the financial category): header ones with RNo 1, then one per body row; ids go on
        /// from pendingId, and the last one used comes back in retPendingId.
        /// </summary>
        public string InventoryPendingsQueryPreparation(long transId, long pendingId, out long retPendingId, TransFeaturesData configData, int menuItemId)
        {
            return PendingsQueryPreparation(transId, pendingId, out retPendingId, configData, menuItemId, ScreenPostings(configData), false);
        }

        public string FinancialPendingsQueryPreparation(long transId, long pendingId, out long retPendingId, TransFeaturesData configData, int menuItemId)
        {
            return PendingsQueryPreparation(transId, pendingId, out retPendingId, configData, menuItemId, ScreenPostings(configData), true);
        }

        /// <summary>
        /// As InventoryPendingsQueryPreparation, with the pendings of the screen's functionality list.
        /// </summary>
        public string FInventoryPendingsQueryPreparation(long transId, long pendingId, out long retPendingId, TransFeaturesData configData, int menuItemId, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            return PendingsQueryPreparation(transId, pendingId, out retPendingId, configData, menuItemId, screenFunctionalityList, false);
        }

        public string FFinancialPendingsQueryPreparation(long transId, long pendingId, out long retPendingId, TransFeaturesData configData, int menuItemId, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            return PendingsQueryPreparation(transId, pendingId, out retPendingId, configData, menuItemId, screenFunctionalityList, true);
        }

        /// <summary>
        /// The pendings and set-offs that the header groups and body tabs carry, in the form of the
        /// screen's functionality list (header addresses start with H, body ones with B).
        /// </summary>
        private static List<ScreenLevelFunctionalityData> ScreenPostings(TransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = configData.TransHeaderColsList.Select(h => new ScreenLevelFunctionalityData(0)
            { address = h.address, _screenLevelPendingsList = h._screenLevelPendingsList ?? new List<TransPendingsData>() }).ToList();
            list.AddRange(configData.TransBodyColsList.Select(b => new ScreenLevelFunctionalityData(0)
            { address = b.address, _screenLevelPendingsList = b._screenLevelPendingsList ?? new List<TransPendingsData>(), _screenLevelPendingsSetoffList = b._screenLevelPendingsSetoffList ?? new List<TransPendingsSettoffData>() }));
            return list;
        }

        private static bool IsFinancialPending(TransPendingsData pData)
        {
            return LoginUserSession.GetEnumDescription((PendingType)pData.PendingType) == ((int)ZendaVan.BriroRen.Tool.FPendingCategories.FinancialPendings).ToString();
        }

        private string PendingsQueryPreparation(long transId, long pendingId, out long retPendingId, TransFeaturesData configData, int menuItemId, List<ScreenLevelFunctionalityData> postings, bool financial)
        {
            StringBuilder sb = new StringBuilder();
            TransDynamicData headerData = configData._headerData;
            foreach (ScreenLevelFunctionalityData sfd in postings.Where(x => x.address.StartsWith("H")))
            {
                foreach (TransPendingsData pData in sfd._screenLevelPendingsList.Where(p => IsFinancialPending(p) == financial && !string.IsNullOrEmpty(p.PendingValue)))
                {
                    decimal pVal = headerData.GetDecimalResultOfMember(pData.PendingValue);
                    if (KeyCondition(pData.Key, headerData) && CheckCondition(pData.Condition, pData.ConditionValue, pVal) && pVal != 0)
                        sb.AppendLine(PreparePendingQuery(transId, ++pendingId, pData, 1, pVal, headerData, headerData, menuItemId));
                }
            }
            foreach (ScreenLevelFunctionalityData sfd in postings.Where(x => x.address.StartsWith("B")))
            {
                TransBodyFeaturesData bfd = new OtherFunHelper().GetTransBodyFeaturesData(sfd.address, configData);
                int rows = GetRowsCountOfBody(bfd);
                foreach (TransPendingsData pData in sfd._screenLevelPendingsList.Where(p => IsFinancialPending(p) == financial && !string.IsNullOrEmpty(p.PendingValue)))
                {
                    for (int t = 0; t < rows; t++)
                    {
                        TransDynamicData rowData = bfd.dgBody._bodyDataSource[t];
                        decimal pVal = rowData.GetDecimalResultOfMember(pData.PendingValue);
                        if (KeyCondition(pData.Key, rowData) && CheckCondition(pData.Condition, pData.ConditionValue, pVal) && pVal != 0)
                            sb.AppendLine(PreparePendingQuery(transId, ++pendingId, pData, t + 1, pVal, rowData, headerData, menuItemId));
                    }
                }
            }
            retPendingId = pendingId;
            return sb.ToString();
        }

        /// <summary>
        /// An empty condition passes; "GreaterThan" and "LessThan" compare with the condition value
        /// (text that is no number counts as 0); any other condition fails.
        /// </summary>
        private static bool CheckCondition(string condition, string conValue, decimal pVal)
        {
            if (string.IsNullOrEmpty(condition))
                return true;
            decimal limit;
            decimal.TryParse(conValue, out limit);
            return (condition == "GreaterThan" && pVal > limit) || (condition == "LessThan" && pVal < limit);
        }

        /// <summary>
        /// One Pending row; the value is stored without its sign, branch, base, item and target
        /// branch are read from the row or the header as their address says (0 when not set).
        /// </summary>
        private string PreparePendingQuery(long transId, long pendingId, TransPendingsData pData, int rno, decimal pVal, TransDynamicData rowData, TransDynamicData headerData, int menuItemId)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add("TransId", transId);
            vals.Add("RNo", rno);
            vals.Add("MenuItemId", menuItemId);
            vals.Add("PendingId", pendingId);
            vals.Add("PendingTypeId", pData.PendingType);
            vals.Add("PendingBranchId", GetPendingMstId(pData.PendingBranch, pData.PendingBranchAddress, rowData, headerData));
            vals.Add("PendingBaseId", GetPendingMstId(pData.PendingBase, pData.PendingBaseAddress, rowData, headerData));
            vals.Add("PendingItemId", string.IsNullOrEmpty(pData.PendingItem) ? 0 : rowData.GetCommonMstDataResultOfMember(pData.PendingItem).Id);
            vals.Add("PendingValue", Math.Abs(pVal));
            vals.Add("PendingToBranchId", GetPendingMstId(pData.PendingToBranch, pData.PendingToBranchAddress, rowData, headerData));
            return new PrepareQueryHelper().PrepareInsertQuery(FTables.Pending.ToString(), vals);
        }

        private static long GetPendingMstId(string member, string address, TransDynamicData rowData, TransDynamicData headerData)
        {
            if (string.IsNullOrEmpty(member))
                return 0;
            TransDynamicData data = string.IsNullOrEmpty(address) || address.StartsWith("H") ? headerData : rowData;
            return data.GetCommonMstDataResultOfMember(member).Id;
        }

        /// <summary>
        /// One PendingSetoff row per body row (passing the set-off's key) and set-off of the body
        /// tabs: the pending id it reduces (a number or a chosen master) and by how much.
        /// </summary>
        public string GetPendingSetoffQuery(long transId, TransFeaturesData configData, int menuItemId)
        {
            return FGetPendingSetoffQuery(transId, configData, menuItemId, ScreenPostings(configData));
        }

        public string FGetPendingSetoffQuery(long transId, TransFeaturesData configData, int menuItemId, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ScreenLevelFunctionalityData sfd in screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelPendingsSetoffList.Count > 0))
            {
                TransBodyFeaturesData bfd = new OtherFunHelper().GetTransBodyFeaturesData(sfd.address, configData);
                int rows = GetRowsCountOfBody(bfd);
                foreach (TransPendingsSettoffData pData in sfd._screenLevelPendingsSetoffList)
                {
                    for (int t = 0; t < rows; t++)
                    {
                        TransDynamicData rowData = bfd.dgBody._bodyDataSource[t];
                        object pending = rowData.GetObjectResultOfMember(pData.PendingId);
                        if (!KeyCondition(pData.Key, rowData) || pending == null)
                            continue;
                        long pendingId = rowData.GetLongResultOfMember(pData.PendingId);
                        if (pendingId == 0 && pending is PrivoLia.CommonMstData)
                            pendingId = ((PrivoLia.CommonMstData)pending).Id;
                        Dictionary<string, object> vals = new Dictionary<string, object>();
                        vals.Add("TransId", transId);
                        vals.Add("RNo", t + 1);
                        vals.Add("MenuItemId", menuItemId);
                        vals.Add("PendingId", pendingId);
                        vals.Add("PendingSetoffValue", rowData.GetDecimalResultOfMember(pData.PendingSetoffValue));
                        sb.AppendLine(new PrepareQueryHelper().PrepareInsertQuery(FTables.PendingSetoff.ToString(), vals));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The sub-windows of the screen's buttons: a header button's window is kept in the header
        /// values under its column name, a B1 button's in each row (Item1: the row number, 0 for
        /// the header).
        /// </summary>
        private List<Tuple<int, TransFeaturesData>> ButtonWindows(TransFeaturesData configData, IEnumerable<TalleTor.DataModel.TransColumnPropertiesData> headerCols = null)
        {
            List<Tuple<int, TransFeaturesData>> windows = new List<Tuple<int, TransFeaturesData>>();
            foreach (TalleTor.DataModel.TransColumnPropertiesData col in (headerCols ?? configData.TransHeaderColsList.SelectMany(h => h.headerColsList)).Where(IsWindowButton))
            {
                object value = configData._headerData.GetObjectResultOfMember(col.ColumnName);
                if (value is TransFeaturesData)
                    windows.Add(Tuple.Create(0, (TransFeaturesData)value));
            }
            foreach (TransBodyFeaturesData bfd in configData.TransBodyColsList.Where(b => b.address == FTabs.B1.ToString()))
            {
                int rows = GetRowsCountOfBody(bfd);
                foreach (TalleTor.DataModel.TransColumnPropertiesData col in bfd.bodyColsList.Where(IsWindowButton))
                {
                    for (int t = 0; t < rows; t++)
                    {
                        object value = bfd.dgBody._bodyDataSource[t].GetObjectResultOfMember(col.ColumnName);
                        if (value is TransFeaturesData)
                            windows.Add(Tuple.Create(t + 1, (TransFeaturesData)value));
                    }
                }
            }
            return windows;
        }

        private static bool IsWindowButton(TalleTor.DataModel.TransColumnPropertiesData col)
        {
            return col.OtherTabId > 0 && col.DataType == FDataTypes.Button.ToString();
        }

        /// <summary>
        /// Posts the sub-windows of the screen's buttons: a header button's window its header and
        /// body rows, a body button's window its rows under the parent row (RNo) with their own
        /// number (PRNo).
        /// </summary>
        public string ButtonsQueryPreparation(TransFeaturesData configData, long transId)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Tuple<int, TransFeaturesData> window in ButtonWindows(configData))
            {
                if (window.Item1 == 0)
                {
                    sb.AppendLine(UserRequiredColumnsHeaderQueryPreparation(window.Item2, transId));
                    sb.AppendLine(GetBodyQueryPreparation(transId, window.Item2));
                }
                else
                {
                    foreach (TransBodyFeaturesData bfd in window.Item2.TransBodyColsList)
                        sb.AppendLine(BodyRowsQuery(transId, bfd, window.Item1));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// As above; a header button's window also posts its pending set-offs and ledger entries
        /// (dated and branched by the screen's header).
        /// </summary>
        public string ButtonsQueryPreparation(TransFeaturesData configData, long transId, TransDynamicData headerData, TalleTor.DataModel.TransColumnPropertiesData[] headerCols, FusilMenuItemData fmData)
        {
            StringBuilder sb = new StringBuilder(ButtonsQueryPreparation(configData, transId));
            foreach (TransFeaturesData child in ButtonWindows(configData, headerCols).Where(w => w.Item1 == 0).Select(w => w.Item2))
            {
                sb.AppendLine(GetPendingSetoffQuery(transId, child, fmData.MenuItemId));
                sb.AppendLine(new TransLedgerHelper().GetLedgerQueryPreparation(transId, child, headerData, fmData));
            }
            return sb.ToString();
        }

        #endregion
    }
}
