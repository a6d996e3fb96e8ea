/*
 * Drives a purchase-voucher entry screen with the same save, update, print and delete flow as the
 * return screen, plus extra checks. Validation adds a purchase barcode check keyed by the header
 * FormType id. Save and update also refuse a reference bill number that the same account already
 * uses. Saving sends the transaction query and the current-stock update as one batch, and adds a
 * PLU rate update when item-wise rates are enabled and the header GP flag is set. The header BC
 * button saves or updates and then prints barcodes for all body rows, BCPrint prints a single row,
 * and Enter on the barcode column adds a product and recalculates bill totals.
 */
using BribeVo.BarcodePrinting;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMPurchaseVouchersUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Design functionality plus any configured entries, passed to every query builder and to
        /// the delete process.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public SMPurchaseVouchersUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // Uses _configData set by the base constructor. Configured entries are appended after
            // the design ones.
            screenFunctionalityList = new SMPVDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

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

        #region Save+Update
        /// <summary>
        /// Base header validation runs first. The purchase barcode check runs only if that passes,
        /// and it receives the FormType id.
        /// </summary>
        public override bool ValidTransaction()
        {
            //Header validations will be called here
            if (base.ValidTransaction())
            {
                //For BarcodeNotPresent(BNP) exists only once per voucher
                long cmd = _configData._headerData.GetCMDTValue(FCols.FormType.ToString()).Id;
                SMTransHelper helper = new SMTransHelper();
                if (helper.PurchaseBarcodeValidation(_configData, cmd))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the user option is off, RefBillNo is empty or the header has no
        /// Account entry. Otherwise the database is asked whether another header for the same
        /// account has this number. Result 0 passes and anything else fails. An empty result passes
        /// for a new voucher but leaves false in edit mode, so the update is refused.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool res = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.RefBillNo.ToString())) && _configData._headerData._MyDict.ContainsKey(FCols.Account.ToString()))
            {
                // Doubling single quotes keeps the value a single SQL string literal, for example
                // AB'12 becomes AB''12.
                string refBillNo = _configData._headerData.GetStringTValue(FCols.RefBillNo.ToString()).Replace("'", "''");
                if (_configData._editTransDetails._EditTransId > 0)
                {
                    // The TransId filter leaves out the voucher being edited, so keeping its own
                    // number unchanged still returns 0.
                    string cntQry = "if Exists( select * from dbo.FHeader h where h.AccountId = " + _configData._headerData.GetCMDTValue(FCols.Account.ToString()).Id.ToString() + " and h.TransId != " + _configData._editTransDetails._EditTransId.ToString() + " and h.RefBillNo = '" + refBillNo + "') select 1 else select 0";
                    string cntRefBillNo = new GetDataBaseResultHelper().GetResultFromDB(cntQry);
                    if (!string.IsNullOrEmpty(cntRefBillNo))
                    {
                        if (cntRefBillNo == "0") res = true;
                        else res = false;
                    }
                }
                else
                {
                    // For a new voucher every header of the account is searched, with no
                    // transaction excluded.
                    string cntQry = "if Exists( select * from dbo.FHeader h  where h.AccountId = " + _configData._headerData.GetCMDTValue(FCols.Account.ToString()).Id.ToString() + " and h.RefBillNo = '" + refBillNo + "') select 1 else select 0";
                    string cntRefBillNo = new GetDataBaseResultHelper().GetResultFromDB(cntQry);
                    if (!string.IsNullOrEmpty(cntRefBillNo))
                    {
                        if (cntRefBillNo == "0") res = true;
                        else res = false;
                    }
                    else res = true;
                }
            }
            else res = true;

            return res;
        }

        /// <summary>
        /// Returns 1 whether or not saving succeeded. Only a successful save clears the screen.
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
        /// Builds the same batch as the return screen, and adds the PLU update only when
        /// EnableItemWiseRateInSM is on and the header GP flag is true. Null means the id check
        /// failed and no query ran.
        /// </summary>
        public override string SavingTransaction()
        {
            string transQry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sbQry = new StringBuilder();
                sbQry.AppendLine(transQry);
                sbQry.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));
                if (LoginUserOptions.EnableItemWiseRateInSM && _configData._headerData.GetBooleanTValue(SMColsNames.GP.ToString())) sbQry.AppendLine(new SMCurrentStockHelper().PurchaseRatesWisePLUUpdationInPV(_viewModel._transId, FMData.MenuItemId, LoginUserSession._userId, _configData._headerData));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sbQry.ToString());
            }
            return null;
        }

        /// <summary>
        /// Checks run in this order: validation, then the reference bill number, then saving. Each
        /// failure shows its own message and returns false.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                if (RefBillNoValidation())
                {
                    string daWres = SavingTransaction();
                    // As on the return screen, a null result, from a failed transaction id check,
                    // counts as failure here and shows the error.
                    if (daWres != null && string.IsNullOrEmpty(daWres))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    else new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Prints only after a successful save and before clearing. Returns true in every case.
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
        /// Runs only in edit mode and repeats the reference bill check used by save. It then sends
        /// one batch of ledger backup, update query and current-stock recalculation, in that order.
        /// A null or empty result counts as success.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    if (RefBillNoValidation())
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
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.").ShowDialog();
                    }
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
        /// Returns 0 whatever the delete process returned.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The helper shows the delete window when asked and sets _viewModel._transId through its
        /// out parameter. For an id above 0, deletion goes ahead only if the input barcodes pass
        /// the helper's validation. The current-stock delete query and the window's voucher series
        /// and number are then handed to DeleteMechanism, with null for the extra queries.
        /// </summary>
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] additionalQueries = null;
            FTransDeleteHelper fdHelper = new FTransDeleteHelper();
            V2DeleteTransWindow traDeleteWindow = fdHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherTypeEnteredInInt.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                SMTransHelper helper = new SMTransHelper();
                if (helper.DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    StringBuilder sbQry = new StringBuilder();
                    sbQry.AppendLine(new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId));
                    return fdHelper.DeleteMechanism(this, additionalQueries, _configData, _viewModel._transId, traDeleteWindow.VoucherSeries, traDeleteWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherTypeEnteredInInt.ToString()).ToString(), screenFunctionalityList, sbQry.ToString(), showWindow);
                }
                else new CustomMessageBox(MessageType.Information, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }

        /// <summary>
        /// The helper decides whether the row's barcodes still allow deletion. On refusal the user
        /// is told and the row stays.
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
        #endregion Save+Update

        #region Process
        /// <summary>
        /// Header BC saves or updates and then prints. The body B1 BCPrint button prints the
        /// clicked row and needs a row. The base handler always runs afterwards with the clicked
        /// row.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfdDt = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BC":
                            BCButtonProcess();
                            break;
                    }
                }
                else if (columnData.Address.Equals("B1"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "BCPrint":
                                BCPrintProcess(columnData, rowData);
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Wraps the single row in a list so the shared printing helper prints only that row's
        /// barcodes.
        /// </summary>
        private void BCPrintProcess(TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            List<FTransDynamicData> _rowDataList = new List<FTransDynamicData>();
            _rowDataList.Add(rowData);
            BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            new BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, _rowDataList);
        }

        /// <summary>
        /// In edit mode this updates. Otherwise, when the main window's Import Save button is
        /// visible, it saves through ImportSaving and treats 1 as success, and if not it uses
        /// SaveProcess. On success, barcodes for every body row are printed before the screen is
        /// reset, so the rows are still in the body. The screen is refreshed after an edit or
        /// import save and cleared after a normal save.
        /// </summary>
        private void BCButtonProcess()
        {
            bool val = false;
            bool res = false;
            if (_configData._editTransDetails._EditTransId > 0)
                res = UpdateProcess();
            else
            {
                val = ImportSaveButtonVisibilityCheck(FMData);
                if (val)
                {
                    int res1 = ImportSaving(false);
                    if (res1 == 1) res = true;
                }
                else
                {
                    res = SaveProcess();
                }
            }
            if (res)
            {
                BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                new BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, _dexph.GetBodyDataSource(bfd));
                if (_configData._editTransDetails._EditTransId > 0 || val) RefreshTransaction();
                else TransClearProcess();
            }
        }

        /// <summary>
        /// Looks only at the first child of the main window's layout root. Returns true only when
        /// that child is an FTransWindow whose btnImportSave is visible, and false if any part is
        /// missing.
        /// </summary>
        private bool ImportSaveButtonVisibilityCheck(FusilMenuItemData FMData)
        {
            if (FMData != null)
            {
                MainWindowPanel mainWindow = new MainWindowPanelHelper().GetMainWindow();
                if (mainWindow != null)
                {
                    if (mainWindow.LayoutRoot.Children.Count > 0)
                    {
                        FTransWindow VfwFormTransWindow = mainWindow.LayoutRoot.Children[0] as FTransWindow;
                        if (VfwFormTransWindow != null)
                        {
                            if (VfwFormTransWindow.btnImportSave.Visibility == Visibility.Visible) return true;
                            return false;
                        }
                    }
                }
            }
            return false;
        }
        #endregion Process

        #region TextBox Process

        /// <summary>
        /// Enter on the Barcode column adds the product through the helper. It then empties that
        /// row's barcode cell and recalculates round-off and bill value. Always returns 0.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.ColumnName.Equals(FCols.Barcode.ToString()))
                    {
                        new SMHelper().ProductBarcodeProcessWithBin(_configData);
                        BFD bfdTransTypes = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                        rowData.AssignKeyValue(FCols.Barcode.ToString(), string.Empty);
                        _smCalHelper.CalculateBVBfrRoundoff(bfdTransTypes, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                    }
                }
            }
            return 0;
        }
        #endregion TextBox Process
    }
}
