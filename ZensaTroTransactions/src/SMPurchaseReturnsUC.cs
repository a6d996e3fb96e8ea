/*
 * Drives a purchase-return entry screen. Save, update, print and delete each run validation first.
 * They then build one combined SQL batch, made of the transaction query plus the current-stock
 * queries, execute it and treat an empty result as success. The constructor merges the screen's
 * design functionality with any configured entries, and that merged list goes to every query
 * builder and to delete. Enter on the PCAlreadyDelBarcode column, or the header Fill button, loads
 * rows matching the header values into a duplicate-barcode dialog. Confirming that dialog replaces
 * the body rows with the selected ones, records their transaction ids, recalculates bill values
 * and copies customer details into the header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BribeVo.BarcodePrinting;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.Others;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using System.Data.SqlClient;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMPurchaseReturnsUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Design functionality for this screen, extended in the constructor with the configured
        /// list, and shared by the save, update and delete query builders.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        /// <summary>
        /// Dialog for picking duplicate barcodes. It is assigned before the dialog is shown so the
        /// OK handler can read its sub-body rows and close it, and it stays assigned after the
        /// dialog closes.
        /// </summary>
        SMDuplicateBarcodesWin duplicateBarcodeUC;
        public SMPurchaseReturnsUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // Relies on _configData already being set by the base constructor. Design entries come
            // first and configured entries are appended after them.
            screenFunctionalityList = new SMPRDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Starts empty. The duplicate-barcode OK handler appends one transaction id per
            // selected row, and nothing in this class clears it.
            dupBarcodeTransIdList = new List<long>();

            // Disables Tab-key navigation inside the configured tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override FusilMenuItemData FMData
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

        /// <summary>
        /// Adds no checks of its own, so the result is exactly the base validation.
        /// </summary>
        public override bool ValidTransaction()
        {
            //Header validations will be called here
            if (base.ValidTransaction())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not saving succeeded. Only a successful save clears the screen, so
        /// after a failure the entered data stays for correction.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                base.TransClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// The common query and the current-stock update for _viewModel._transId are sent as one
        /// batch, and the helper's string result is returned as is. Null means the id check failed
        /// and nothing was executed.
        /// </summary>
        public override string SavingTransaction()
        {
            string transQry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sbQry = new StringBuilder();
                sbQry.AppendLine(transQry);
                sbQry.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sbQry.ToString());
            }
            return null;
        }

        /// <summary>
        /// Runs validation, then saving, then the after-save message. It returns true only when the
        /// batch returned an empty string.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string daWres = SavingTransaction();
                // Only an empty result is treated as success. A failed id check returns null and
                // keeps the entered data on the screen.
                if (daWres != null && daWres.Length == 0)
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Prints only after a successful save and before the screen is cleared, so the print still
        /// sees the saved data. Returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                FusilTransPrintProcess fp = new FusilTransPrintProcess();
                fp.PrintTransactionProcess(FMData, _configData, 1);
                base.TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Reloads the transaction only after a successful update and returns 0 either way.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Runs only in edit mode, when the edit id is above 0, and after validation passes. One
        /// batch backs up the stock ledger, then applies the update query, then recalculates
        /// current stock, in that order. Unlike save, both a null and an empty result count as
        /// success here.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {

                    StringBuilder sbQry = new StringBuilder();
                    sbQry.AppendLine(new SMCurrentStockHelper().SMStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sbQry.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sbQry.AppendLine(new SMCurrentStockHelper().SMCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string res = new GetDataBaseResultHelper().ExecuteQueryFromDB(sbQry.ToString());
                    if (string.IsNullOrEmpty(res))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow as UpdateTransaction, with printing between the successful update and the
        /// refresh.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess p = new FusilTransPrintProcess();
                p.PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// The helper decides whether the row's barcodes still allow deletion. On refusal the user
        /// is told and the row stays in the body.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            SMTransHelper helper = new SMTransHelper();
            if (helper.CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "You cannot delete row because barcodes executed.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Hands deletion to the base process with the merged functionality list and returns its
        /// result.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            return DeleteTransactionProcess(screenFunctionalityList, showWindow);
        }

        #region Modify
        /// <summary>
        /// The modify helper works on the row first, with this screen and its config, and then the
        /// base applies its own modify handling to the same row.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new SMModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
        #endregion Modify

        #region TextBox Process

        /// <summary>
        /// Handles only Enter. On the SchemePromoCodeEntered column it shows a hint, and on the
        /// PCAlreadyDelBarcode column it opens the duplicate-barcode picker. Always returns 0.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData.ColumnName.Equals(FCols.SchemePromoCodeEntered.ToString())) new CustomMessageBox(MessageType.Information, "Accepts only invoice(VoucherNo).").ShowDialog();
                else if (columnData.ColumnName.Equals(FCols.PCAlreadyDelBarcode.ToString()))
                {
                    AgainstInvNoFillButtonProcess();
                }
            }
            return 0;
        }

        /// <summary>
        /// Shared entry point for the Enter key and the header Fill button.
        /// </summary>
        private void AgainstInvNoFillButtonProcess()
        {
            DuplicateBarcodeWindowProcess();
        }
        #endregion TextBox Process

        #region Button Process

        /// <summary>
        /// Only header buttons, those whose address starts with H, are checked, and only Fill is
        /// handled. The base handler always runs afterwards and receives the header data in place
        /// of the clicked row.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfdDt = new FusilDesignerHelper().GetBFD(FTabs.Body.ToString(), _configData);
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

        /// <summary>
        /// Requires a value in PCAlreadyDelBarcode. The configured fill query for this menu item
        /// runs with header values substituted. When it returns rows, a dialog is built for the
        /// header customer and promo code, its sub-body is filled by barcode and it is shown
        /// modally with the OK handler attached. No rows gives the invalid voucher message.
        /// </summary>
        private void DuplicateBarcodeWindowProcess()
        {
            if (!string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.PCAlreadyDelBarcode.ToString())))
            {
                string vouQry = new GetFusilQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.Fill_SM_DuplicateBarcode.ToString(), FMData.MenuItemId);
                DataTable vouTbl = new GetFusilQueiresHelper().ReplaceValuesAndExecuteQuery(vouQry, _configData._headerData, null);
                if (vouTbl != null && vouTbl.Rows.Count > 0)
                {
                    using (SMDuplicateBarcodesWin dupWin = new SMDuplicateBarcodesWin(_configData._headerData.GetCMDTValue(FCols.Customer.ToString()).Id, _configData._headerData.GetStringTValue(FCols.SchemePromoCodeEntered.ToString()), _configData._headerData))
                    {
                        // Stored in the field so DupBarwin__ButtonOkClickEvent, raised while
                        // ShowDialog is blocking, can reach the dialog's configuration.
                        duplicateBarcodeUC = dupWin;
                        BFD bdf = _fdh.GetBFD(FTabs.SubBody.ToString(), duplicateBarcodeUC._configData);
                        // The barcode fill into the dialog's sub-body is given a scheme type of 0.
                        new SMHelper().BodyFillingProcessByBarcode(vouTbl, bdf, duplicateBarcodeUC._configData, new SMSchemesTypes(0));
                        duplicateBarcodeUC.cwin._ButtonOkClickEvent += DupBarwin__ButtonOkClickEvent;
                        duplicateBarcodeUC.cwin.ShowDialog();
                    }
                }
                else new CustomMessageBox(MessageType.Information, "Invalid voucher.").ShowDialog();
            }
            else new CustomMessageBox(MessageType.Information, "Please enter invoice no.").ShowDialog();
        }

        /// <summary>
        /// Runs on the dialog's OK button. It reads the sub-body rows and keeps those with IsSelect
        /// set. If none is selected it warns and returns, leaving the dialog open.
        /// </summary>
        private void DupBarwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (duplicateBarcodeUC != null)
            {
                BFD bfdDt = _fdh.GetBFD(FTabs.SubBody.ToString(), duplicateBarcodeUC._configData);
                List<FTransDynamicData> bodyDtList = _dexph.GetBodyDataSource(bfdDt).ToList();
                if (bodyDtList != null && bodyDtList.Count > 0)
                {
                    List<FTransDynamicData> rowDtList = bodyDtList.Where(x => x.GetBooleanTValue(UnHoldEnum.IsSelect.ToString())).ToList();
                    if (rowDtList.Count < 1)
                    {
                        new CustomMessageBox(MessageType.Information, "Please select one product.").ShowDialog();
                        return;
                    }
                    BFD bfdTransTypes = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    // Existing body rows are cleared before the selected rows are added, so
                    // confirming replaces the body rather than appending to it.
                    _dexph.ClearBodyDataSource(bfdTransTypes);
                    for (int k = 0; k < rowDtList.Count; k++)
                    {
                        dupBarcodeTransIdList.Add(rowDtList[k].GetLongTValue("TransId"));
                        // Each new row starts from default values for the dialog's sub-body
                        // columns. Source columns missing from that set are dropped, except
                        // SchemeName, which is added as a string.
                        FTransDynamicData rowData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfdDt)));

                        for (int i = 0; i < rowDtList[k]._MyDict.Count; i++)
                        {
                            string colName = rowDtList[k]._MyDict.ElementAt(i).Key;
                            //if colname present in defaultDict then assign value to row data dict
                            if (rowData._MyDict.ContainsKey(colName)) rowData.AssignKeyValue(colName, rowDtList[k].GetTValue(colName));
                            else
                            {
                                if (colName.Equals(FCols.SchemeName.ToString()))
                                {
                                    rowData.AddMemberToDict(colName, FDataTypes.TString.ToString(), rowDtList[k].GetTValue(colName));
                                }
                            }
                        }
                        rowData.AssignKeyValue(FCols.BarcodeQuantity.ToString(), rowData.GetDecimalTValue(FCols.BarcodeQuantity.ToString()));
                        // Keeps the source row's transaction id on the new row under DBTransId.
                        rowData.AddMemberToDict("DBTransId", FDataTypes.TLong.ToString(), rowDtList[k].GetLongTValue("TransId"));
                        // Scan calculations run on each row before it is added. Round-off and bill
                        // value are recomputed after every addition, so the totals are current
                        // once the last row is in.
                        new SMCalculationHelper().SMBarcodeScanCalculations(rowData, _configData._headerData, false, true, true, false);
                        _dexph.AddItemsToSource(bfdTransTypes, rowData);
                        _smCalHelper.CalculateBVBfrRoundoff(bfdTransTypes, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        // Customer details always come from the first selected row and are copied
                        // only when its CustomerId is above 0. The loop repeats the same copy for
                        // every row.
                        if (rowDtList[0].GetIntTValue(SMColsNames.CustomerId.ToString()) > 0)
                        {
                            _configData._headerData.AssignKeyValue(SMColsNames.CustomerId.ToString(), rowDtList[0].GetIntTValue(SMColsNames.CustomerId.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustName.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustName.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustMobileNo.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustMobileNo.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustEmail.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustEmail.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustAddress1.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustAddress1.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustAddress2.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustAddress2.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustAddress3.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustAddress3.ToString()));
                            _configData._headerData.AssignKeyValue(SMColsNames.CustGSTN.ToString(), rowDtList[0].GetStringTValue(SMColsNames.CustGSTN.ToString()));
                        }
                    }
                    // The dialog is closed only after all rows are added, and the header promo
                    // code is then emptied.
                    duplicateBarcodeUC.cwin.Close();
                    _configData._headerData.AssignKeyValue(FCols.SchemePromoCodeEntered.ToString(), string.Empty);
                }
            }

        }

        #endregion Button Process
    }
}
