/*
 * Runs the purchase voucher screen's save, print, update and delete actions, its barcode buttons
 * and its barcode entry, on top of the shared purchase transaction base. Saving and updating both
 * pass ValidTransaction and RefBillNoValidation before any SQL runs. The voucher SQL and the
 * current stock statements are sent to the database in one call. The screen functionality list
 * built in the constructor is shared by the save, update and delete query builders. Print and
 * barcode actions save or update first and print only after that succeeds, then clear or reload
 * the screen.
 */
using BribeVo.BarcodePrinting;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class CYRARELPurchaseVoucherUC : CYRARELPurchaseMasterTransaction
    {
        /// <summary>
        /// Functionality entries from this screen's design, followed by any extra entries from the
        /// configuration; passed to the save, update and delete query builders.
        /// </summary>
        private List<GarlaRex.Helpers.ScreenLevelFunctionalityData> screenFunctionalityList;

        public CYRARELPurchaseVoucherUC(FusilMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;

            // Design entries come first and configuration entries are appended after them, so both
            // sets reach the query builders; a null configuration list leaves only the design
            // entries.
            screenFunctionalityList = new RGFPVDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // Turns off Tab key navigation inside the configured tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override FusilMenuItemData FMData { get => base.FMData; set => base.FMData = value; }

        /// <summary>
        /// Base checks run first; the barcode check runs only if they pass, and it uses the Id of
        /// the branch selected in the header.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                long strCMDTId = _configData._headerData.GetCMDTValue(FCols.BranchId.ToString()).Id;

                CYRARELTransHelper _dh = new CYRARELTransHelper();
                if (_dh.PurchaseBarcodeValidation(_configData, strCMDTId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the reference bill number may be used. The duplicate check applies
        /// only when the login option forbids duplicates for one party, a reference bill number is
        /// entered and a party account is in the header; otherwise it returns true. The query
        /// yields 0 when no other header for that account has the same number and 1 when one
        /// exists.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool ret = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase &&
                !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.RefBillNo.ToString())) &&
                _configData._headerData._MyDict.ContainsKey(FCols.TransAccountId.ToString()))
            {
                // When editing, the transaction being edited is excluded, so saving it again with
                // its own number is not counted as a duplicate.
                if (_configData._editTransDetails._EditTransId > 0)
                {
                    // Single quotes in the number are doubled, so a value such as AB'12 becomes
                    // AB''12 and stays inside the SQL string literal.
                    string query = "if Exists( select * from dbo.FHeader h where h.AccountId = " + _configData._headerData.GetCMDTValue(FCols.TransAccountId.ToString()).Id.ToString() + " and h.TransId != " + _configData._editTransDetails._EditTransId.ToString() + " and h.RefBillNo = '" + _configData._headerData.GetStringTValue(FCols.RefBillNo.ToString()).Replace("'", "''") + "') select 1 else select 0";
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    // In this edit branch an empty result leaves ret false, so the update is
                    // refused; the new-voucher branch below treats an empty result as allowed.
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result == "0") ret = true;
                        else ret = false;
                    }
                }
                else
                {
                    string query = "if Exists( select * from dbo.FHeader h  where h.AccountId = " + _configData._headerData.GetCMDTValue(FCols.TransAccountId.ToString()).Id.ToString() + " and h.RefBillNo = '" + _configData._headerData.GetStringTValue(FCols.RefBillNo.ToString()).Replace("'", "''") + "') select 1 else select 0";
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result == "0") ret = true;
                        else ret = false;
                    }
                    else ret = true;
                }
            }
            else ret = true;
            return ret;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded; failures are reported to the user inside
        /// SaveProcess. The screen is cleared only after a successful save.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// Builds the common voucher query and, only if CheckTransId accepts the transaction id,
        /// appends the current stock update for that id and runs both in one call. Returns the
        /// database helper's status text, or null when the id check fails.
        /// </summary>
        public override string SavingTransaction()
        {
            string strQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sbquery = new StringBuilder();
                sbquery.AppendLine(strQuery);
                sbquery.AppendLine(new CYRARELCurrentStockHelper().RGFFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sbquery.ToString());
            }
            return null;
        }

        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                if (RefBillNoValidation())
                {
                    string queryStatus = SavingTransaction();
                    // Only an empty status counts as success: null means SavingTransaction did not
                    // run the query, and any other text is treated as an error.
                    if (queryStatus != null && string.IsNullOrEmpty(queryStatus))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Prints only when the save succeeded and the saved id, series and number pass
        /// CheckTransIdBeforePrint; returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    FusilTransPrintProcess _printDesign = new FusilTransPrintProcess();
                    _printDesign.PrintTransactionProcess(FMData, _configData, 1);

                    TransClearProcess();
                }
            }
            return true;
        }
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Runs only when a saved transaction is open for editing. The stock ledger backup comes
        /// before the update query that changes the voucher, and the current stock update for the
        /// edited transaction follows it; all three go to the database in one call.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    if (RefBillNoValidation())
                    {
                        StringBuilder sbquery = new StringBuilder();
                        sbquery.AppendLine(new CYRARELCurrentStockHelper().CYRARELStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                        sbquery.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                        sbquery.AppendLine(new CYRARELCurrentStockHelper().CYRARELCurrentStockUpdationQueryInEditNew(_configData._editTransDetails._EditTransId));
                        string queryStatus = new GetDataBaseResultHelper().ExecuteQueryFromDB(sbquery.ToString());
                        if (string.IsNullOrEmpty(queryStatus))
                        {
                            _viewModel.GetMsgAfterUpdate(_configData, FMData);
                            return true;
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                        }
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
        /// Prints after a successful update and then reloads the screen; returns 0 in every case.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess _printDesign = new FusilTransPrintProcess();
                _printDesign.PrintTransactionProcess(FMData, _configData, 1);

                RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete helper returns the transaction id through the out parameter, which is stored
        /// in the view model. Deletion goes on only for a positive id whose input barcodes pass
        /// DeleteTransactionValidationForInputBarcodes; the stock query is then passed to
        /// DeleteMechanism as extra SQL to run with the delete. A positive id that fails the
        /// barcode check shows a message and returns 0.
        /// </summary>
        public override int DeleteTransactionProcess(List<GarlaRex.Helpers.ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] tables = null;

            FTransDeleteHelper _helper = new FTransDeleteHelper();
            var returnDefault = _helper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherSeries.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                CYRARELTransHelper _dh = new CYRARELTransHelper();
                if (_dh.DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    StringBuilder strManualQuery = new StringBuilder();
                    strManualQuery.AppendLine(new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(_viewModel._transId));

                    return _helper.DeleteMechanism(this, tables, _configData, _viewModel._transId, returnDefault.VoucherSeries, returnDefault.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherSeries.ToString()).ToString(), screenFunctionalityList, strManualQuery.ToString(), showWindow);
                }
                new CustomMessageBox(MessageType.Information, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }
    
        /// <summary>
        /// Allows removing a grid row only when CheckBarcodesExecutedWhileDeleteRow returns true;
        /// otherwise the user is told why and false blocks the deletion.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            CYRARELTransHelper _dh = new CYRARELTransHelper();
            if (_dh.CheckBarcodesExecutedWhileDeleteRow(rowData))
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
        /// Handles the header button column named BC, whose address starts with H, and the BCPrint
        /// column in the B1 body grid; the base handler then runs for every button, including
        /// these.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD _bfd = _fdh.GetBFD(FTabs.Body1.ToString(), _configData);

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
        /// Prints barcodes for the clicked row only, by passing a one-item list together with the
        /// header data.
        /// </summary>
        private void BCPrintProcess(TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            List<FTransDynamicData> _printData = new List<FTransDynamicData>();
            _printData.Add(rowData);

            BFD _bfd = _fdh.GetBFD(FTabs.Body1.ToString(), _configData);
            new BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, _printData);
        }

        /// <summary>
        /// Saves the voucher before printing its barcodes: an open edit goes through UpdateProcess,
        /// a new voucher through ImportSaving when the import save button is visible, and through
        /// SaveProcess otherwise. Barcodes for the body grid's data source are printed only after a
        /// successful save.
        /// </summary>
        private void BCButtonProcess()
        {
            bool _isImport = false;
            bool _hasSaved = false;
            if (_configData._editTransDetails._EditTransId > 0) _hasSaved = UpdateProcess();
            else
            {
                _isImport = ImportSaveButtonVisibilityCheck(FMData);
                if (_isImport)
                {
                    int ret = ImportSaving(false);
                    if (ret == (int)BoolEnum.True) _hasSaved = true;
                }
                else
                {
                    _hasSaved = SaveProcess();
                }
            }

            if (_hasSaved)
            {
                BFD _bfd = _fdh.GetBFD(FTabs.Body1.ToString(), _configData);
                new BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, (IEnumerable<object>)_dexph.GetBodyDataSource(_bfd));
                // An edited or imported voucher is reloaded; a plain new voucher is cleared for
                // the next entry.
                if (_configData._editTransDetails._EditTransId > 0 | _isImport)
                    RefreshTransaction();
                else
                    TransClearProcess();
            }
        }

        /// <summary>
        /// True only when the main window's first layout child is a transaction window whose import
        /// save button is visible; a null menu item, missing window, empty layout or other child
        /// type returns false.
        /// </summary>
        private bool ImportSaveButtonVisibilityCheck(FusilMenuItemData FMData)
        {
            if (FMData != null)
            {
                var _mainWindow = new MainWindowPanelHelper().GetMainWindow();
                if (_mainWindow != null)
                {
                    if (_mainWindow.LayoutRoot.Children.Count > 0)
                    {
                        var _transWindow = _mainWindow.LayoutRoot.Children[0] as FTransWindow;
                        if (_transWindow != null)
                        {
                            if (_transWindow.btnImportSave.Visibility == System.Windows.Visibility.Visible) return true;
                            else return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// On Enter in the barcode or product name cell, the entered value is processed into the
        /// grid, the cell is emptied for the next scan, and totals are recalculated in order: the
        /// value before round-off first, then the bill value and balance. Other keys and columns do
        /// nothing here, and 0 is returned in every case.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.ColumnName.Equals(FCols.BarcodeOrProductName.ToString()))
                    {
                        CYRARELHelper _cyraRelHelper = new CYRARELHelper();
                        _cyraRelHelper.ProductBarcodeProcessWithoutBin(_configData);
                        var _bfd = _fdh.GetBFD(FTabs.Body1.ToString(), _configData);
                        rowData.AssignKeyValue(FCols.BarcodeOrProductName.ToString(), string.Empty);
                        _cyrarelCalHelper.CalculateBVBfrRoundoff(_bfd, _configData);
                        _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                    }
                }
            }
            return 0;
        }
    }
}
