/*
 * Runs a sales-return screen on top of the shared sales master transaction. Save, update and
 * delete each join helper-built SQL text into one batch and run it with a single
 * ExecuteQueryFromDB call, where an empty result string means success. Pressing the header "Fill"
 * button, or Return on the Fill field, looks up returnable barcodes for the against-invoice number
 * and shows them in a modal window. That window's OK handler copies the checked rows into the body
 * grid, records their source trans ids and recalculates totals. A later save writes one
 * FLinkedData row for each distinct recorded id, so the links exist only if the window is used
 * before saving.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.Others;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZensaTro.Transactions
{
    public class SMSalesReturnsUC : SMSalesMasterTransaction
    {
        /// <summary>
        /// Built once in the constructor and passed to the query builders for save, update and
        /// delete.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList = null;
        /// <summary>
        /// Set when the barcode window opens so the OK handler can read that window's grid. It
        /// still refers to the window after the using block has disposed it.
        /// </summary>
        SMDuplicateBarcodesWin duplicateBarcodeUC = null;
        public SMSalesReturnsUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // Holds the design-level functionality first, with any entries from _configData
            // appended after it.
            screenFunctionalityList = new SMSRDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
            // Each screen instance starts with an empty list. The OK handler clears and refills
            // it, and the save step removes duplicates before writing links.
            dupBarcodeTransIdList = new List<long>();      
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override LandevelMenuItemData FMData
        {
            get
            {
                return base.FMData;
            }
            set
            {
                base.FMData = value;
            }
        }

        #region ValidTransaction
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            { return true; }

            return false;
        }

        /// <summary>
        /// For cash bills the balance must be positive; non-cash bills pass. For example, Cash true
        /// with BalanceValue 0 gives false. Both checks read _configData's header.
        /// </summary>
        private bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
            bool isCash = _configData._headerData.GetBooleanTValue(FCols.Cash.ToString());
            if (isCash)
            {
                return ValidateBalanceValue(configData);
            }
            return true;
        }

        private bool ValidateBalanceValue(FTransFeaturesData configData)
        {
            decimal balValue = _configData._headerData.GetDecimalTValue(FCols.BalanceValue.ToString());
            if (balValue > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Save Transaction
        /// <summary>
        /// Returns 1 whether or not the save succeeded. The screen is cleared only when SaveProcess
        /// reports success.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string queryResult = SavingTransaction();
                // A null result means CheckTransId rejected the id and nothing ran. An empty
                // string means the batch ran without error. Any other text is the database error,
                // and the user sees the generic error box.
                if (queryResult != null && string.IsNullOrEmpty(queryResult))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    return false;
                }
            }
            return false;
        }

        public override string SavingTransaction()
        {
            string transCommonQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // Nothing runs unless the helper accepts the current trans id; in that case the method
            // returns null.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                // The batch holds three parts in this order: the common header/body query, the
                // current-stock update, then the linked-invoice inserts. All of it goes to the
                // database as one text.
                StringBuilder transQueryStr = new StringBuilder();
                transQueryStr.AppendLine(transCommonQuery);
                transQueryStr.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));
                transQueryStr.AppendLine(PrepareFLinkedDataTableQuery(_viewModel._transId));
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(transQueryStr.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // Authorization status is set only after a successful run, and only when
                    // postings are enabled (WithoutPostings is 0). The amount passed is the
                    // header's BillValue.
                    if (FMData.WithoutPostings == 0)
                    {
                        decimal balance = _configData._headerData.GetDecimalTValue(FCols.BillValue.ToString());

                        TransAuthHelper triggerObj;
                        triggerObj = new TransAuthHelper();
                        triggerObj.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, balance);
                    }
                }
                return result;
            }
            return null;
        }

        private string PrepareFLinkedDataTableQuery(long transId)
        {
            StringBuilder queriesStr = new StringBuilder();
            // With a null or empty list the result is an empty string, so the save batch just gets
            // a blank line.
            if ((dupBarcodeTransIdList != null) && (dupBarcodeTransIdList.Count > 0))
            {
                // Duplicates are removed in place, so the stored list changes as well. For
                // example, ids [5, 5, 9] become [5, 9] and give two INSERT statements, each
                // pairing the current trans id with one linked id.
                dupBarcodeTransIdList = dupBarcodeTransIdList.Distinct().ToList();
                for (int i = 0; i < dupBarcodeTransIdList.Count; i++)
                {
                    Dictionary<string, object> valuesDict = new Dictionary<string, object>();
                    valuesDict.Add("TransId", _viewModel._transId);
                    valuesDict.Add("LinkedId", dupBarcodeTransIdList[i]);

                    ZendaVan.BriroRen.TransHelper.PrepareQueryHelper transHelper;
                    transHelper = new ZendaVan.BriroRen.TransHelper.PrepareQueryHelper();
                    queriesStr.AppendLine(transHelper.PrepareInsertQuery(FTables.FLinkedData.ToString(), valuesDict));
                }
            }
            return queriesStr.ToString();
        }
        #endregion

        #region Update Transaction
        /// <summary>
        /// Always returns 0. The transaction is refreshed only when UpdateProcess succeeds.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        private bool UpdateProcess()
        {
            // Runs only while an existing transaction is open for editing (edit id above 0) and it
            // validates. Otherwise it returns false with no message.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder queriesStr = new StringBuilder();
                    // The stock-ledger backup comes first in the batch, ahead of the update query
                    // and the edit-time stock recalculation.
                    queriesStr.AppendLine(new SMCurrentStockHelper().SMStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    queriesStr.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    queriesStr.AppendLine(new SMCurrentStockHelper().SMCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string queryResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(queriesStr.ToString());
                    if (string.IsNullOrEmpty(queryResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    // A non-empty result is treated as failure. The user sees the error box and
                    // the method falls through to return false.
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            // Printing happens only after a successful update. The print step is given
            // MessageBoxResult.OK, so it goes ahead without asking. The screen is refreshed
            // afterwards.
            if (UpdateProcess())
            {
                LandevelTransPrintProcess printTransaction;
                printTransaction = new LandevelTransPrintProcess();
                printTransaction.PrintTransactionProcess(FMData, _configData, (int)MessageBoxResult.OK);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion

        #region Delete Transaction
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete helper looks up the voucher from the header's VoucherNo and writes the found
        /// id into _viewModel._transId through the out parameter. FLinkedData is named as an extra
        /// table so the delete also covers the links written at save time.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] tableNames = new string[] { FTables.FLinkedData.ToString() };
            FTransDeleteHelper transDelete = new FTransDeleteHelper();
            V2DeleteTransWindow deleteWindow = transDelete.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            // With no id found, nothing is deleted and 0 is returned. Otherwise the stock-restore
            // query is built and handed, along with the chosen voucher series and number, to
            // DeleteMechanism, whose result is returned.
            if (_viewModel._transId > 0)
            {
                string stkAdjLedgerDelQuery = new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                return transDelete.DeleteMechanism(this, tableNames, _configData, _viewModel._transId, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherNo.ToString()).ToString(), screenFunctionalityList, stkAdjLedgerDelQuery, showWindow);
            }
            return 0;
        }
        #endregion

        #region Button Process
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if(columnData != null)
            {
                BFD Body = _fdh.GetBFD(FTabs.FHBody.ToString(), _configData);

                // Only header fields (address starting with "H") are checked, and only the column
                // named "Fill" has handling here. The base ButtonProcess runs in every case
                // afterwards.
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Fill":
                            AgainstInvNoFillButtonProcess();
                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        private void AgainstInvNoFillButtonProcess()
        {
            DuplicateBarcodeWindowProcess();
        }
        #endregion

        #region Textbox PreviewKeyDown
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            // Only the Return key is handled, and the method returns 0 whatever the key. Return on
            // AgainstInvNo only shows a hint. Return on Fill starts the same lookup as the Fill
            // button.
            if (e.Key == Key.Return)
            {
                if (columnData.ColumnName.Equals(FCols.AgainstInvNo.ToString()))
                    new CustomMessageBox(MessageType.Info, "Accepts only invoice(VoucherNo).").ShowDialog();
                else if (columnData.ColumnName.Equals(FCols.Fill.ToString()))
                    AgainstInvNoFillButtonProcess();
            }
            return 0;
        }
        #endregion

        #region DuplicateBarcodeWindowProcess
        private void DuplicateBarcodeWindowProcess()
        {
            string queryStr; DataTable dtReports;
            GetLandevelQueiresHelper queriesObj = new GetLandevelQueiresHelper();
            // The lookup query is fetched by menu item id. Its placeholders are filled from the
            // current header, which includes the against-invoice number.
            queryStr = queriesObj.GetLandevelQueriesData(CYRARELQueriesEnum.GetDupBarcodes.ToString(), FMData.MenuItemId);
            dtReports = queriesObj.ReplaceValuesAndExecuteQuery(queryStr, _configData._headerData, null);
            if (dtReports != null && dtReports.Rows.Count > 0)
            {
                // The window is built from the header's warehouse id and against-invoice number.
                // Its grid is filled before it is shown.
                using (SMDuplicateBarcodesWin duplicateBarcodeWindow = new SMDuplicateBarcodesWin(_configData._headerData.GetCMDTValue(FCols.Warehouse.ToString()).Id, _configData._headerData.GetStringTValue(FCols.AgainstInvNo.ToString()), _configData._headerData))
                {
                    duplicateBarcodeUC = duplicateBarcodeWindow;
                    BFD bodyFD = _fdh.GetBFD(FTabs.FHFullData.ToString(), duplicateBarcodeUC._configData);
                    new SMHelper().BodyFillingProcessByBarcode(dtReports, bodyFD, duplicateBarcodeUC._configData, new SMSchemesTypes(0));
                    // The OK handler is attached before ShowDialog. Because the dialog is modal,
                    // the handler runs while this method is still inside the using block.
                    duplicateBarcodeWindow.cwin._ButtonOkClickEvent += DupBarwin__ButtonOkClickEvent;
                    duplicateBarcodeWindow.cwin.ShowDialog();
                }
            }
            else
            {
                // No rows back from the query means the invoice gave nothing to return.
                new CustomMessageBox(MessageType.Info, "Invalid voucher (or) already returned once.").ShowDialog();
            }
        }

        /// <summary>
        /// Copies the rows ticked in the barcode window into this screen's body, replacing whatever
        /// was there.
        /// </summary>
        private void DupBarwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (duplicateBarcodeUC != null)
            {
                BFD bodyFBD = _fdh.GetBFD(FTabs.FHFullData.ToString(), duplicateBarcodeUC._configData);
                List<FTransDynamicData> tempDicData = _dexph.GetBodyDataSource(bodyFBD).ToList();

                if (tempDicData != null && tempDicData.Count > 0)
                {
                    // Only rows with CheckColumn ticked are taken.
                    List<FTransDynamicData> selectedDicData = tempDicData.Where(x => x.GetBooleanTValue(UnHoldEnum.CheckColumn.ToString())).ToList();

                    if (!(selectedDicData.Count < 1))
                    {
                        BFD bodyFD = _fdh.GetBFD(FTabs.FHBody.ToString(), _configData);
                        // The body grid and the link list are both cleared first, so a second Fill
                        // replaces the earlier selection instead of adding to it.
                        _dexph.ClearBodyDataSource(bodyFD);
                        dupBarcodeTransIdList.Clear();
                        for (int i = 0; i < selectedDicData.Count; i++)
                        {
                            dupBarcodeTransIdList.Add(selectedDicData[i].GetLongTValue("TransId"));
                            FTransDynamicData newRowData;
                            FV2DesignerHelper FV2DesignerHelper;
                            FV2DesignerHelper = new FV2DesignerHelper();
                            // Each new row starts as the default dictionary built from the barcode
                            // grid's columns.
                            newRowData = new FTransDynamicData(FV2DesignerHelper.GetDefaultDictionary(_dexph.GetBodyDict(bodyFBD)));
                            // Values are copied for keys the new row already has. Of the other
                            // keys, only Qty is added, as an int member.
                            for (int item = 0; item < selectedDicData[i]._MyDict.Count; item++)
                            {
                                string key = selectedDicData[i]._MyDict.ElementAt(item).Key;
                                if (newRowData._MyDict.ContainsKey(key))
                                    newRowData.AssignKeyValue(key, selectedDicData[i].GetTValue(key));
                                else
                                {
                                    if (key.Equals(FCols.Qty.ToString()))
                                    {
                                        newRowData.AddMemberToDict(key, FDataTypes.IntValue.ToString(), selectedDicData[i].GetTValue(key));
                                    }
                                }
                            }
                            // Stores Quantity back as the value read through the decimal getter.
                            newRowData.AssignKeyValue(FCols.Quantity.ToString(), newRowData.GetDecimalTValue(FCols.Quantity.ToString()));
                            // DBTransId keeps the source transaction id on the row itself,
                            // alongside dupBarcodeTransIdList.
                            newRowData.AddMemberToDict("DBTransId", FDataTypes.LongValue.ToString(), selectedDicData[i].GetLongTValue("TransId"));

                            SMCalculationHelper SMCalculationHelper;
                            SMCalculationHelper = new SMCalculationHelper();
                            // Barcode-scan calculations fill in the row's figures against the
                            // current header before the row is added to the grid.
                            SMCalculationHelper.SMBarcodeScanCalculations(newRowData, _configData._headerData, false, true, true, false);
                            _dexph.AddItemsToSource(bodyFD, newRowData);

                            // Bill value and balance are recalculated after each row is added, so
                            // the totals are current once the loop ends.
                            _smCalHelper.CalculateBVBfrRoundoff(bodyFD, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);

                            // Customer details come from the first selected row, and only when its
                            // CustomerId is positive. Otherwise the header's customer is left as
                            // it was.
                            if (selectedDicData[0].GetIntTValue(SMColsNames.CustomerId.ToString()) > 0)
                            {
                                _configData._headerData.AssignKeyValue(SMColsNames.CustomerId.ToString(), selectedDicData[0].GetIntTValue(SMColsNames.CustomerId.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustName.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustName.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustMobileNo.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustMobileNo.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustEmail.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustEmail.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustAddress1.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustAddress1.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustAddress2.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustAddress2.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustAddress3.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustAddress3.ToString()));
                                _configData._headerData.AssignKeyValue(SMColsNames.CustGSTN.ToString(), selectedDicData[0].GetStringTValue(SMColsNames.CustGSTN.ToString()));
                            }
                        }
                        // After copying, the window is closed and AgainstInvNo is blanked, so the
                        // next Fill needs a new invoice number.
                        duplicateBarcodeUC.cwin.Close();
                        _configData._headerData.AssignKeyValue(FCols.AgainstInvNo.ToString(), string.Empty);
                    }
                    else
                    {
                        // The OK press found no ticked rows. The window stays open and the body is
                        // left unchanged.
                        new CustomMessageBox(MessageType.Info, "Please select one product.").ShowDialog();
                    }
                }
            }
        }
        #endregion
    }
}
