/*
 * Drives the sales returns screen: along with saving, updating, printing and deleting through
 * batched query text, it lets the user pull a row from an earlier transaction by duplicate
 * barcode. Pressing Enter in the DuplicateBarCodes column, once a bin is chosen, runs a stored
 * query and shows the matches in a modal JwlSRDuplicateBarcodesUC dialog. Its OK handler copies
 * the one selected row into this screen's product grid, fills customer fields in the header and
 * records the source TransId in dupBarcodeTransIdList. On save, each distinct id in that list
 * becomes an FTransLinkedData row for the new transaction.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalvaTec.Transactions.InfinityJwlHelpers;
using TalvaTec.Transactions.JwlOtherTabs;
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

namespace TalvaTec.Transactions.Sales
{
    public class JwlSalesReturnsUC : JwlSalesMasterTransaction
    {
        #region Validation and Save

        /// <summary>
        /// Holds the JwlSRDesign entries plus any configured screen entries; it is passed to the
        /// save query, the edit query and the delete process.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        /// <summary>
        /// Holds the dialog opened by DuplicateBarcodeWindowProcess, so the OK handler, which
        /// receives only sender and event args, can reach the dialog's grid data.
        /// </summary>
        JwlSRDuplicateBarcodesUC duplicateBarcodeUC;
        public JwlSalesReturnsUC(LandevelMenuItemData fmData) : base(fmData)
        {
            this.FMData = fmData;
            screenFunctionalityList = new TalvaTec.Transactions.InfinityJwlDesigns.JwlSRDesign(this).Functionality(_configData);
            if(_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            //keyboard nevigation
            _configData.tabControl.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.None);
            // Starts empty for each new screen; the OK handler adds source transaction ids to it,
            // and PrepareFLinkedDataTableQuery reads them on save.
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
        public override bool ValidTransaction()
        {
            // Both the base checks and this screen's own rule must pass.
            if (base.ValidTransaction() && ValidateTransactionRequiredFields(_configData))
                return true;
            else
                return false;
        }
        bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
            // The balance rule applies only when IsCreditCloser is set in the header; otherwise
            // this check passes.
            if (_configData._headerData.GetBooleanTValue(FCols.IsCreditCloser.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            return true;
        }

        bool ValidateBalanceValue(FTransFeaturesData configData)
        {
            // AdvanceLeft must be strictly above zero: 0.01 passes, while 0 or a negative amount
            // fails the whole validation, with no message from this method.
            if (_configData._headerData.GetDecimalTValue(FCols.AdvanceLeft.ToString()) > 0)
            {
                return true;
            }
            return false;
        }

        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                this.TransClearProcess();
            }
            // Returns 1 whatever SaveProcess reports.
            return 1;
        }

        public bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                string result = this.SavingTransaction();
                // Only an empty string means the batch ran; null from a failed id check and any
                // error text both show the error box.
                if (result != null && string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(this._configData, FMData);

                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override string SavingTransaction()
        {
            string query = this._viewModel.GetFTransCommonQuery(this._configData, FMData, screenFunctionalityList);
            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(query);
                sb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQuery(this._viewModel._transId));
                // The linked data inserts go in the same batch as the transaction and stock
                // queries, so all run in the one ExecuteQueryFromDB call. With no
                // duplicate-barcode ids, this line adds only a blank line.
                sb.AppendLine(PrepareFLinkedDataTableQuery(this._viewModel._transId));
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The authorization status is written only after the batch succeeds and only
                    // when the menu item's WithoutPostings is 0, using the ApprovalStatus from the
                    // header.
                    if (FMData.WithoutPostings == 0)
                    {
                        decimal _approvalStatus = _configData._headerData.GetDecimalTValue(FCols.ApprovalStatus.ToString());
                        TransAuthHelper tah = new TransAuthHelper();
                        tah.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, _approvalStatus);
                    }
                }
                // Error text from the batch is passed on unchanged, so SaveProcess shows its error
                // box for it.
                return result;
            }
            return null;
        }

        string PrepareFLinkedDataTableQuery(long transId)
        {
            StringBuilder sb = new StringBuilder();
            if (dupBarcodeTransIdList != null && dupBarcodeTransIdList.Count > 0)
            {
                // Duplicate ids are dropped first: ids 12, 12 and 15 give two insert statements,
                // one pairing the new TransId with 12 and one with 15.
                dupBarcodeTransIdList = dupBarcodeTransIdList.Distinct().ToList();
                for (int i = 0; i < dupBarcodeTransIdList.Count; i++)
                {
                    var dict = new Dictionary<string, object>();
                    // TransId is taken from _viewModel._transId, the same id that
                    // SavingTransaction passes in as transId.
                    dict.Add((FCols.TransId.ToString()), this._viewModel._transId);
                    dict.Add((JwlColNames.LinkedId.ToString()), dupBarcodeTransIdList[i]);
                    sb.AppendLine(new ZendaVan.BriroRen.TransHelper.PrepareQueryHelper().PrepareInsertQuery((FTables.FTransLinkedData.ToString()), dict));
                }
            }
            return sb.ToString();
        }

        public override int UpdateTransaction()
        {
            if (this.UpdateProcess())
            {
                this.RefreshTransaction();
            }
            return 0;
        }

        bool UpdateProcess()
        {
            // An _EditTransId of zero or less means no transaction is open for editing; false is
            // returned without validating.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (this.ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // The batch order is the stock ledger backup for the edited id, then the
                    // transaction update, then the stock update for edit, all executed together.
                    sb.AppendLine(new JwlCurrentStockHelper().JwlStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this.screenFunctionalityList, FMData));
                    sb.AppendLine(new ZendaVan.BriroRen.JwlCurrentStockHelper().JwlCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(result))
                    {
                        this._viewModel.GetMsgAfterUpdate(this._configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (this.UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, this._configData, 1);
                this.RefreshTransaction();
            }
            return 0;
        }
        public override int DeleteTransaction(bool showWindow)
        {
            // Callers always get 0; the result of DeleteTransactionProcess is not passed on.
            this.DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] tables = { FTables.FTransLinkedData.ToString() };
            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
            // The helper puts the id to delete into _viewModel._transId through the out parameter,
            // and DeleteMechanism runs only when that id is above 0.
            var result = deleteHelper.DeleteTransactionProcess(this._configData._headerData.GetStringTValue(FCols.FMPrefix.ToString()), FMData, out _viewModel._transId, showWindow);
            if (this._viewModel._transId > 0)
            {
                string query2 = new JwlCurrentStockHelper().JwlUpdateFcurrentStockQueryInDelete(this._viewModel._transId);
                // The stock query for the deleted id, the voucher series and number from the first
                // step, and the FTransLinkedData table list all go to DeleteMechanism, whose
                // result is returned.
                return deleteHelper.DeleteMechanism(this, tables, this._configData, this._viewModel._transId, result.VoucherSeries, result.VoucherNo,
                    FMData, _configData._headerData.GetStringTValue(FCols.FMPrefix.ToString()), screenFunctionalityList, query2, showWindow);
            }
            return 0;
        }
        #endregion

        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            // Only Enter in the DuplicateBarCodes cell opens the lookup, and only when the
            // header's BinId has an Id above zero; with no bin, a warning is shown instead.
            if (e.Key == Key.Return)
            {
                if (columnData.ColumnName.Equals(FCols.DuplicateBarCodes.ToString()))
                {
                    if(_configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id > 0)
                    {
                        DuplicateBarcodeWindowProcess();
                    }
                    else
                        new CustomMessageBox(MessageType.warning, "Please select Bin.").ShowDialog();

                }
            }
            // The bill value and balance are recalculated for every key that reaches here, not
            // only Enter, before the base handler runs.
            _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        void DuplicateBarcodeWindowProcess()
        {
            var qh = new GetLandevelQueiresHelper();
            // The query text is looked up by the JwlGetDuplicateBarcodeData name under the
            // JwlSalesOrderReturnUC menu item id, and header values are put into it before it
            // runs.
            var query = qh.GetLandevelQueriesData((nameof(CYRARELQueriesEnum.JwlGetDuplicateBarcodeData)), (int)MenuItemId.JwlSalesOrderReturnUC);
            DataTable dt2 = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(query, _configData._headerData, null);
            // A null table or zero rows means no match for the entered barcode, and the user gets
            // the invalid voucher warning.
            if (dt2 != null && dt2.Rows.Count > 0)
            {
                // The dialog is built from the header's LocationId, the typed barcode text and the
                // header itself. It is disposed when the using block ends, after the modal dialog
                // closes.
                using (JwlSRDuplicateBarcodesUC ucAddItem =
                        new JwlSRDuplicateBarcodesUC(_configData._headerData.GetCMDTValue(FCols.LocationId.ToString()).Id,
                        _configData._headerData.GetStringTValue(FCols.DuplicateBarCodes.ToString()),_configData._headerData)
                        )
                {
                    duplicateBarcodeUC = ucAddItem;
                    BFD bfd = _fdh.GetBFD(FTabs.FTransProducts.ToString(), ucAddItem._configData);
                    // The matching rows are filled into the dialog's product grid, not this
                    // screen's, so the user can choose among them.
                    new JwlSIBarcodeAddingProcess(this, null).BodyFillingProcessByBarcode(dt2, bfd, ucAddItem._configData);
                    // The handler is subscribed before ShowDialog because OK is clicked while the
                    // modal dialog is still open.
                    ucAddItem.cwin._ButtonOkClickEvent += DupBarwin__ButtonOkClickEvent;
                    ucAddItem.cwin.ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.warning, "Invalid voucher.").ShowDialog();
            }
        }

        private void DupBarwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            // If no dialog has been opened yet there is nothing to read, so the handler does
            // nothing.
            if (duplicateBarcodeUC != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.FTransProducts.ToString(), duplicateBarcodeUC._configData);
                List<FTransDynamicData> _sourceBody = _dexph.GetBodyDataSource(bfd).ToList();
                if (_sourceBody != null && _sourceBody.Count > 0)
                {
                    // Only rows flagged IsSelected count. Exactly one is required; none or several
                    // bring up the select-one-product warning, and the dialog stays open.
                    var selectedBody = _sourceBody.Where(x => x.GetBooleanTValue(UnHoldEnum.IsSelected.ToString())).ToList();
                    if (selectedBody.Count == 1)
                    {
                        BFD currentbfd = _fdh.GetBFD(FTabs.FSITransProducts.ToString(), _configData);
                        // Because selectedBody holds a single row, this loop runs once, and index
                        // 0 and i refer to the same row.
                        for (int i = 0; i < selectedBody.Count; i++)
                        {
                            // The source TransId is remembered so the next save links it to the
                            // new transaction through FTransLinkedData.
                            dupBarcodeTransIdList.Add(selectedBody[0].GetLongTValue(FCols.TransId.ToString()));
                            // A fresh row with default values is built from the dialog grid's
                            // column dictionary, then overwritten with the selected row's values.
                            FTransDynamicData bodyDict = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                            for (int j = 0; j < selectedBody[i]._MyDict.Count; j++)
                            {
                                string propName = selectedBody[i]._MyDict.ElementAt(j).Key;
                                // Values whose names the new row already has are copied. Of the
                                // rest, only WeighingMcId is added, typed as CMD, and all other
                                // extra fields are dropped.
                                if (bodyDict._MyDict.ContainsKey(propName))
                                    bodyDict.AssignKeyValue(propName, selectedBody[i].GetTValue(propName));
                                else
                                {
                                    if (propName.Equals(FCols.WeighingMcId.ToString()))
                                    {
                                        bodyDict.AddMemberToDict(propName, FDataTypes.CMD.ToString(), selectedBody[i].GetTValue(propName));
                                    }
                                }
                            }
                            // GrossWt is written back as the decimal value read from it, before
                            // the calculations use it.
                            bodyDict.AssignKeyValue(FCols.GrossWt.ToString(), bodyDict.GetDecimalTValue(FCols.GrossWt.ToString()));
                            // DBTransId keeps the source transaction id on the new row itself.
                            bodyDict.AddMemberToDict("DBTransId", FDataTypes.Long.ToString(), selectedBody[0].GetLongTValue(FCols.TransId.ToString()));
                            // The row is calculated against the header before it joins the
                            // FSITransProducts grid. The bill totals are computed afterwards:
                            // first the value before roundoff from the grid, then the full bill
                            // value.
                            new JwlCalculationHelper().JwlCalculations(bodyDict, _configData._headerData, true, true);
                            _dexph.AddItemsToSource(currentbfd, bodyDict);
                            _jwlCalHelper.CalculateBVBfrRoundoff(currentbfd, _configData);
                            _jwlCalHelper.CalculateBV(_configData);
                            // Customer details are copied into the header only when the selected
                            // row has a CustomerId above zero; otherwise the header's customer
                            // stays as it was.
                            if (selectedBody[0].GetIntTValue(JwlColNames.CustomerId.ToString()) > 0)
                            {
                                _configData._headerData.AssignKeyValue(JwlColNames.CustomerId.ToString(), selectedBody[0].GetIntTValue(JwlColNames.CustomerId.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustName.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustName.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustMobileNo.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustMobileNo.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustEmail.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustEmail.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustAddress1.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustAddress1.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustAddress2.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustAddress2.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustAddress3.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustAddress3.ToString()));
                                _configData._headerData.AssignKeyValue(JwlColNames.CustGSTN.ToString(), selectedBody[0].GetStringTValue(JwlColNames.CustGSTN.ToString()));
                            }
                        }
                        // The dialog is closed and DuplicateBarCodes is cleared only after a
                        // successful pick, so the header no longer holds the used barcode text.
                        duplicateBarcodeUC.cwin.Close();
                        _configData._headerData.AssignKeyValue(FCols.DuplicateBarCodes.ToString(), string.Empty);
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.warning, "Please select one product.").ShowDialog();
                    }
                }
            }
        }
    }
}
