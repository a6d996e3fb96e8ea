/*
 * Drives an old-gold credit voucher transaction screen on top of the shared sales master
 * transaction, covering save, print, edit, update and delete. Save and print both run SaveProcess,
 * which first applies row-edit-ending processing to every body grid, then validates base, header
 * and body in that order, then executes a generated query. Edit mode is marked by a positive
 * _EditTransId in _configData._editTransDetails, and UpdateProcess and the read-only and
 * button-hiding steps check that value. Most state lives in the inherited _configData, _viewModel
 * and FMData, plus the screenFunctionalityList built in the constructor.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;

namespace TalvaTec.Transactions
{
    public class JwlOldGoldCreditVoucherUC : JwlSalesMasterTransaction
    {
        /// <summary>
        /// Feature list handed to the save, update and delete query builders, so it has to be
        /// filled before any of those run.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList { get; set; }
        public JwlOldGoldCreditVoucherUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // The list starts from the voucher design's own functionality; any extra entries
            // already on _configData are then appended after it.
            screenFunctionalityList = new JwlOGCVDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                this.screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Turns off Tab-key cycling on the screen's tab control.
            System.Windows.Input.KeyboardNavigation.SetTabNavigation(_configData.tabControl, System.Windows.Input.KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }
        /// <summary>
        /// Returns true only when the main window exists, its LayoutRoot has a first child that is
        /// an FTransWindow, and that window's import-save button is Visible; any failure along the
        /// way gives false.
        /// </summary>
        private bool ImportSaveButtonVisibilityCheck(LandevelMenuItemData FMData)
        {
            if (FMData != null)
            {
                MainWindowPanel p = new MainWindowPanelHelper().GetMainWindow();
                if (p != null)
                {
                    if (p.LayoutRoot.Children.Count > 0)
                    {
                        FTransWindow v = p.LayoutRoot.Children[0] as FTransWindow;
                        if (v != null)
                        {
                            if (v.btnImportSave.Visibility == Visibility.Visible) return true;
                            else return false;
                        }
                    }
                }
            }
            return false;
        }
        public override LandevelMenuItemData FMData { get => base.FMData; set => base.FMData = value; }
        /// <summary>
        /// Each check runs only if the previous one passed, so a base failure skips header and body
        /// validation entirely.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                LandevelTransValidationHelper p = new LandevelTransValidationHelper();
                if (p.HeaderValidation(_configData,_configData._headerData))
                {
                    p = new LandevelTransValidationHelper();
                    if (p.BodyValidation(_configData))
                    {                       
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; the form is cleared only after a successful
        /// save.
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
        /// Runs the query only when _fdh.CheckTransId accepts the current transaction id; otherwise
        /// it returns null, which SaveProcess treats as a failure.
        /// </summary>
        public override string SavingTransaction()
        {
            string qry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                var s = new System.Text.StringBuilder();
                s.AppendLine(qry);
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(s.ToString());
            }
            return null;
        }
        public bool SaveProcess()
        {
            // Row-end processing runs before validation so that the validators see the processed
            // row values.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                string Msg = SavingTransaction();
                // A save counts as successful only when the database returns an empty string; null
                // (transaction id rejected) or any text shows the error box.
                if (Msg != null && string.IsNullOrEmpty(Msg))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }

            }
            return false;
        }
        /// <summary>
        /// Calls the designer's row-edit-ending logic once per body grid in BfdList, with null
        /// sender and event args.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                new LandevelTransDesigner(this).RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }
        /// <summary>
        /// Prints with the OldGoldReceipt layout only after a successful save, then clears the
        /// form; it returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                LandevelTransPrintProcess tp = new LandevelTransPrintProcess();
                tp.PrintTransactionProcess(FMData, _configData, (int)LandevelPrintType.OldGoldReceipt);
                TransClearProcess();
            }
            return true;
        }
        /// <summary>
        /// The edit window supplies the chosen transaction id through the out parameter, and the
        /// edit goes ahead only when no pending of that voucher has been set off.
        /// </summary>
        public override void EditTransaction(bool showWindow)
        {
            using (LandevelTransEditProcess e = new LandevelTransEditProcess())
            {
                long editTransId = 0;
                GarlaRex.V2EditTransWindow win = e.EditTransactionProcess(FMData, _configData, this, out editTransId, showWindow);
                if (CheckPendingsExecuted(editTransId) == 0)
                {
                    // The old id is kept so it can be put back if the user declines or validation
                    // fails, leaving the earlier edit state unchanged.
                    long previousEditTransId = _configData._editTransDetails._EditTransId;
                    _configData._editTransDetails._EditTransId = editTransId;
                    if (_configData._editTransDetails._EditTransId > 0)
                    {
                        TransHelpers th = new TransHelpers();
                        if (th.MessageBox(MessageType.Question, "Transaction edit will take time. are you sure want to edit the transaction?", "Yes", "No"))
                        {
                            if (ValidateEditTranaction(_configData._editTransDetails._EditTransId))
                            {
                                e.DoEdit(FMData, _configData, this, _configData._editTransDetails._EditTransId, win.VoucherSeries, win.VoucherNo);
                                // editPosibilities from the edit process decides which inventory
                                // and financial columns become read-only below.
                                _configData._editTransDetails.EditCatogery = e.editPosibilities;
                            }
                            else
                                _configData._editTransDetails._EditTransId = previousEditTransId;
                        }
                        else
                            _configData._editTransDetails._EditTransId = previousEditTransId;
                    }
                }

            }
            // Runs even when the edit was cancelled, as long as an earlier edit id is still set.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (!string.IsNullOrEmpty(_configData._editTransDetails.EditCatogery))
                {
                    for (int i = 0; i < _configData.HeaderColsList.Count(); i++)
                    {
                        new FV2DesignerHelper().MakeReadOnlyInventoryAndFinancialColumns(_configData.HeaderColsList[i], _configData._headerData, _configData._editTransDetails.EditCatogery);
                    }

                    new FIDevExpHelper().ReadOnlyDevExpBody(_configData);
                }
                VisibilityCollapseButtonActionsInEditMode();
            }
        }
        /// <summary>
        /// In edit mode, hides header buttons whose Tag holds pendings set-off or custom filling
        /// data, so those actions cannot be run again on an existing voucher.
        /// </summary>
        private void VisibilityCollapseButtonActionsInEditMode()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                var barcode = _configData.HeaderColsList.Where(x => x.DataType.Equals(FDataTypes.ControlButton.ToString())).ToList();
                if (barcode != null)
                {
                    for (int i = 0; i < barcode.Count; i++)
                    {
                        if (barcode[i].Tag != null && barcode[i].Tag is LandevelCustomPendingsSetoffData || barcode[i].Tag is LandevelCustomFillingData)
                        {
                            if (barcode[i].Element is Button)
                                (barcode[i].Element as Button).Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the PendingTypeId of the first row found for a voucher that has a pending listed
        /// in PendingSetoff, after showing a message; it returns 0 when there is no such row or the
        /// query gives no table.
        /// </summary>
        private int CheckPendingsExecuted(long transId)
        {
            string cmd = " Select distinct PendingTypeId as PendingTypeId,dbo.VoucherSeriesNo(v.TransId) VSNo From dbo.Pending p Join dbo.Voucher v ON p.TransId = v.TransId " +
                " Where v.TransId IN(" + transId + ") And p.PendingId IN (Select ps.PendingId From dbo.PendingSetoff ps) ";
            DataTable datatable = new GetDataBaseResultHelper().GetDataTableByQuery(cmd);
            if (datatable != null && datatable.Rows.Count > 0)
            {
                int typeId = Convert.ToInt32(datatable.Rows[0]["PendingTypeId"]);
                var msg = new CustomMessageBox(MessageType.Question, "Given voucher Pendings Executed \n you can not delete the transaction.");
                msg.ShowDialog();
                return typeId;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Always returns 0; the screen is refreshed only when the update succeeded.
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
        /// Works only in edit mode, meaning a positive _EditTransId. Unlike SaveProcess, a null
        /// database result also counts as success here, because only IsNullOrEmpty is tested.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    var sb = new System.Text.StringBuilder();

                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));

                    string Msg = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(Msg))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();

                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same flow as UpdateTransaction, but it prints the OldGoldReceipt between the successful
        /// update and the refresh.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess tp = new LandevelTransPrintProcess();
                tp.PrintTransactionProcess(FMData, _configData, (int)LandevelPrintType.OldGoldReceipt);
                RefreshTransaction();
            }
            return 0;
        }
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            // OldGoldCreditVoucherTypeDetails is the only table passed to the delete mechanism by
            // name.
            string[] stables = new string[] { FTables.OldGoldCreditVoucherTypeDetails.ToString() };
            FTransDeleteHelper _td = new FTransDeleteHelper();
            // The helper writes the chosen transaction id into _viewModel._transId, and a positive
            // id is what allows the delete to go ahead.
            var win = _td.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherPrefix.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                return _td.DeleteMechanism(this, stables, _configData, _viewModel._transId, win.VoucherSeries, win.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherPrefix.ToString()).ToString(), screenFunctionalityList, null, showWindow);
            }
            else
                return 0;
        }

        /// <summary>
        /// A row may be deleted only when the helper confirms its barcodes are not executed;
        /// otherwise the user is told why and false is returned.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            JwlTransHelper h = new JwlTransHelper();
            if (h.CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Question, "You cannot delete row because barcodes executed.").ShowDialog();
            }
            return false;
        }
  
        /// <summary>
        /// Header buttons are recognised by an address starting with "H" and body buttons by the
        /// address "B1". Both switches have only a default case, so every click ends in the base
        /// ButtonProcess.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.OldGoldCreditVoucher.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    string btnName = columnData.ColumnName;
                    switch (btnName)
                    {
                        default:
                            break;
                    }
                }
                else if (columnData.Address.Equals("B1"))
                {
                    if (rowData != null)
                    {
                        string btnName = columnData.ColumnName;
                        switch (btnName)
                        {
                            default:
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

    }
}
