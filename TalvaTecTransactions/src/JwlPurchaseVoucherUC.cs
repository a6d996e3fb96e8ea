/*
 * Handles the jewellery purchase voucher screen. It saves, updates, prints, deletes and
 * barcode-prints a voucher, and adds current-stock SQL to each database write. Save and update
 * both run ValidTransaction and then RefBillNoValidation before any SQL is built, and show a
 * warning box when either the bill check or the execution fails. SavingTransaction and
 * UpdateProcess each join the transaction query with stock queries in one StringBuilder and send
 * it as a single batch, where an empty returned string counts as success. The barcode header
 * button picks save, import-save or update by mode, prints every body row's barcodes, then clears
 * or refreshes the screen.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalvaTec.Transactions;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZendaVan.BriroRen.Helpers;
using Constants = TalleTor.Constants;

namespace TalvaTec.Transactions
{
    public class JwlPurchaseVoucherUC : JwlPurchaseMasterTransaction
    {
        /// <summary>
        /// Functionality entries from JwlPVDesign, followed by any extra entries from the
        /// configuration. The list is passed to the query builders for save, update and delete.
        /// </summary>
        List<GarlaRex.Helpers.ScreenLevelFunctionalityData> screenFunctionalityList;
        public JwlPurchaseVoucherUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            screenFunctionalityList = new JwlPVDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // KeyboardNavigationMode.None on the transaction tab control stops the Tab key from
            // moving focus within that container.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }


        /// <summary>
        /// Pass-through to the base property with no added logic.
        /// </summary>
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

        /// <summary>
        /// Both checks must pass: first the base validation, then the barcode check for the Id of
        /// the PTerms header value. A failure in either returns false.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if (new JwlTransHelper().PurchaseBarcodeValidation(_configData, _configData._headerData.GetCMDTValue(FCols.PTerms.ToString()).Id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true without any database call when the duplicate-number option is off, the ref
        /// bill number is empty, or the header has no PAccount key. Otherwise the result comes from
        /// the database lookup below.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool validation = false;
            if (Constants.LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_configData._headerData.GetStringTValue(FCols.AccountsRefBillNo.ToString())) && _configData._headerData._MyDict.ContainsKey(FCols.PAccount.ToString()))
            {
                // When editing, the lookup excludes the voucher's own TransId, so re-saving an
                // unchanged number is not a duplicate. In this branch an empty database result
                // leaves validation false.
                if (_configData._editTransDetails._EditTransId > 0)
                {
                    // Single quotes are doubled for the SQL literal, so A'1 is sent as 'A''1'. The
                    // query yields "1" when a matching header exists and "0" when none does.
                    string query = "if Exists( select * from dbo.FHeader h where h.AccountId = " + _configData._headerData.GetCMDTValue(FCols.PAccount.ToString()).Id.ToString() + " and h.TransId != " + _configData._editTransDetails._EditTransId.ToString() + " and h.RefBillNo = '" + _configData._headerData.GetStringTValue(FCols.AccountsRefBillNo.ToString()).Replace("'", "''") + "') select 1 else select 0";
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result == "0")
                            validation = true;
                        else
                            validation = false;
                    }
                }
                else
                {
                    // For a new voucher, any header of this party with the same number is a
                    // duplicate. An empty result is treated as passing.
                    string query = "if Exists( select * from dbo.FHeader h  where h.AccountId = " + _configData._headerData.GetCMDTValue(FCols.PAccount.ToString()).Id.ToString() + " and h.RefBillNo = '" + _configData._headerData.GetStringTValue(FCols.AccountsRefBillNo.ToString()).Replace("'", "''") + "') select 1 else select 0";
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result == "0")
                            validation = true;
                        else
                            validation = false;
                    }
                    else
                        validation = true;
                }
            }
            else
                validation = true;

            return validation;
        }

        /// <summary>
        /// Clears the screen only after a successful save, but returns 1 whatever the outcome.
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
        /// Returns null without touching the database when CheckTransId fails for the view model's
        /// trans id. Otherwise the common transaction query and the current-stock update for that
        /// id run together as one batch, and the string the executor returns is passed back.
        /// </summary>
        public override string SavingTransaction()
        {
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder stb = new StringBuilder();
                stb.AppendLine(query);
                stb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(stb.ToString());
            }
            else
                return null;

        }

        /// <summary>
        /// Runs ValidTransaction, then the duplicate bill check, then the save. Success needs the
        /// result to be exactly an empty string. Null (trans id check failed) or any returned text
        /// shows the "check values" warning, and a duplicate shows the ref bill warning.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                if (RefBillNoValidation())
                {
                    string result = SavingTransaction();
                    if (result != null && string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    else
                        new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please check the entered values.").ShowDialog();
                }
                else
                {
                    new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Same Ref Bill Number exists for the party " + "\n" + "please give another Ref Bill Number.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Prints in Print_After_Save mode and clears the screen only when SaveProcess succeeds;
        /// always returns true.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, eFormReportMode.Print_After_Save);
                TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Refreshes rather than clears after a successful update, so the edited voucher stays
        /// loaded; always returns 0.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Works only in edit mode (_EditTransId &gt; 0). Otherwise it returns false without
        /// validating or showing any message.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {

                if (ValidTransaction())
                {
                    if (RefBillNoValidation())
                    {
                        // The batch has a fixed order: the stock ledger backup for the edited id,
                        // then the prepared update query, then the current-stock update for edit.
                        // All three go to the database in one call.
                        StringBuilder stb = new StringBuilder();
                        stb.AppendLine(new JwlCurrentStockHelper().JwlStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                        stb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                        stb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));

                        string resultQry = new GetDataBaseResultHelper().ExecuteQueryFromDB(stb.ToString());
                        // An empty result means the batch ran without returning a message.
                        if (string.IsNullOrEmpty(resultQry))
                        {
                            _viewModel.GetMsgAfterUpdate(_configData, FMData);
                            return true;
                        }
                        else
                            new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please check the entered values.").ShowDialog();
                    }
                    else
                    {
                        new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Same Ref Bill Number exists for the party " + "\n" + "please give another Ref Bill Number.").ShowDialog();
                    }
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, eFormReportMode.Print_After_Save);
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the process below with this screen's functionality list. The process's
        /// result is dropped and 0 is returned.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete helper shows or skips its voucher selection, depending on showWindow, and
        /// writes the chosen id into _viewModel._transId through the out parameter. Nothing is
        /// deleted unless that id is positive and the barcode check for it passes.
        /// </summary>
        public override int DeleteTransactionProcess(List<GarlaRex.Helpers.ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] barcodesList = null;
            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
            V2DeleteTransWindow v2DelWindow = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherPrefix.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                if (new JwlTransHelper().DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    StringBuilder stb = new StringBuilder();
                    // The current-stock delete query goes to DeleteMechanism as extra SQL,
                    // together with the voucher series and number read from the delete window.
                    stb.AppendLine(new JwlCurrentStockHelper().JwlUpdateFcurrentStockQueryInDelete(_viewModel._transId));

                    return deleteHelper.DeleteMechanism(this, barcodesList, _configData,
                           _viewModel._transId, v2DelWindow.VoucherSeries, v2DelWindow.VoucherNo, FMData,
                           _configData._headerData.GetStringTValue(FCols.VoucherPrefix.ToString()).ToString(), screenFunctionalityList, stb.ToString(), showWindow);
                }
                else
                    new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }

        /// <summary>
        /// A body row may be removed only when the barcode helper's check for it passes. Otherwise
        /// an error box explains why and false is returned.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            if (new JwlTransHelper().CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
                new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "You cannot delete row because barcodes executed.").ShowDialog();
            return false;
        }

        /// <summary>
        /// Header buttons are matched by an Address starting with "H", and body buttons by Address
        /// exactly "B1" with a row present. Whatever is handled here, base.ButtonProcess is still
        /// called and its result returned.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))//for Header fields
                {
                    switch (columnData.ColumnName)
                    {
                        case "BC":
                            BCButtonProcess();
                            break;
                    }
                }
                else if (columnData.Address.Equals("B1"))//for Body fields
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            // Prints barcodes for the clicked row only, wrapped in a one-item
                            // list.
                            case "BCPrint":
                                BCPrintProcess(columnData, rowData);
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

        private void BCPrintProcess(TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            List<FTransDynamicData> rowDataList = new List<FTransDynamicData>();
            rowDataList.Add(rowData);
            BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
            new BribeVo.BarcodePrinting.BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, rowDataList);
        }

        /// <summary>
        /// Chooses the save path by mode. Editing runs an update. When the main window's
        /// import-save button is visible it runs ImportSaving, which counts as success only when it
        /// returns 1. Otherwise it runs a normal save.
        /// </summary>
        private void BCButtonProcess()
        {
            bool boolVal = false;
            bool validate = false;
            if (_configData._editTransDetails._EditTransId > 0)
                validate = UpdateProcess();
            else
            {
                boolVal = ImportSaveButtonVisibilityCheck(FMData);
                if (boolVal)
                {
                    int result = ImportSaving(false);
                    if (result == 1)
                        validate = true;
                }
                else
                {
                    validate = SaveProcess();
                }
            }

            // Barcodes for all body rows are printed only after the data was stored. Edit and
            // import modes then refresh the screen, while a normal new save clears it.
            if (validate)
            {
                BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
                new BribeVo.BarcodePrinting.BarcodePrintHelper().BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, _dexph.GetBodyDataSource(bfd));
                if (_configData._editTransDetails._EditTransId > 0 | boolVal)
                    RefreshTransaction();
                else
                    TransClearProcess();
            }
        }

        /// <summary>
        /// Reads the first child of the main window's LayoutRoot as an FTransWindow and returns
        /// whether its btnImportSave is Visible. A null FMData, no main window, no children, or a
        /// first child of another type all give false.
        /// </summary>
        bool ImportSaveButtonVisibilityCheck(LandevelMenuItemData FMData)
        {
            if (FMData != null)
            {
                MainWindowPanel mainWindow = new MainWindowPanelHelper().GetMainWindow();
                if (mainWindow != null)
                {
                    if (mainWindow.LayoutRoot.Children.Count > 0)
                    {
                        FTransWindow transWindow = mainWindow.LayoutRoot.Children[0] as FTransWindow;
                        if (transWindow != null)
                        {
                            if (transWindow.btnImportSave.Visibility == Visibility.Visible)
                                return true;
                            else
                                return false;
                        }
                    }
                }
            }
            return false;
        }
    }
}
