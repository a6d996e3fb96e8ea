/*
 * A WPF user control for a sales-order transaction screen that implements the transaction,
 * control-event, menu and import interfaces by delegating to a TransDynamicViewModel built in the
 * constructor. The constructor reads the column configuration, lets the view model apply the menu
 * item's screen configuration to it, and then builds the layout. The Loaded handler runs the
 * screen-loading step with that same configuration. Control events branch on whether the column's
 * Address starts with "H", which works on the header data, or "B", which works on a body row, and
 * recompute row values, the bill value and the balance in a fixed order. Saving validates the
 * header and then the body, runs one query built by the view model, and clears the screen only on
 * success; printing and manual vouchers go through that same save path.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using GarlaRex;
using System;
using TalleTor.Helpers;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Rules;
using ZendaVan.BriroRen.TransHelper;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Tool;
using ZendaVan.DataModel;
using Microsoft.SqlServer.Dac;
using FensaLia;
using BrivaVio;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Every handler shares the view model and configuration fields, so an instance is usable only
    /// when built through the LandevelMenuItemData constructor.
    /// </summary>
    public class SalesOrdersJSONUC : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem, ILandevelImport
    {
        /// <summary>
        /// Exposes the grid panel, the helper objects, the transaction id and the manual-voucher
        /// fields that the methods below read and write; it is created once in the main
        /// constructor.
        /// </summary>
        TransDynamicViewModel _viewModel;

        /// <summary>
        /// Column and screen configuration. Its _headerData holds the header values that the
        /// calculations share, such as Date, Inclusive, BillValue, Payments and BalanceTotal.
        /// </summary>
        GarlaRex.Helpers.TransFeaturesData _configData;

        public SalesOrdersJSONUC(LandevelMenuItemData fmData)
        {
            FMData = fmData;

            // System-defined columns are read first so the view model can lay the menu item's
            // screen configuration over them; the object it returns replaces the first reference.
            _configData = new BRITEZODesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            // This must run before Design, because Design reads mainGridPanel and mainGrid from
            // the view model.
            _viewModel.MainGridProcess();
            Design();

            // Loading work waits for WPF to raise Loaded rather than running during construction.
            this.Loaded += SalesOrdersJSONUC_Loaded;
        }

        /// <summary>
        /// Sets nothing, so _viewModel, _configData and FMData stay null; the transaction and event
        /// methods that do any work read at least one of them.
        /// </summary>
        public SalesOrdersJSONUC(bool forConfiguration)
        {
        }

        private void SalesOrdersJSONUC_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        #region ILandevelTransaction Implementation

        public LandevelMenuItemData FMData { get; set; }

        #region Design Transaction

        /// <summary>
        /// Sets the view model's panel as content, builds the header and stores the returned header
        /// data back in _configData, and then builds the body into mainGrid, which it assigns back
        /// to the view model.
        /// </summary>
        private void Design()
        {
            this.Content = _viewModel.mainGridPanel;
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid,
                _configData._headerData);
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #endregion Design Transaction

        public int TransID { get; set; }

        public string TransName { get; set; }

        #region Save Transaction

        /// <summary>
        /// Returns 1 whether or not the save succeeded. The screen is cleared only when SaveProcess
        /// reports success, so a failed save keeps the entered values for correction.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                ClearProcess();
            }
            return 1;
        }

        private bool SaveProcess()
        {
            // Ends any row edit still in progress on the B1 body, passing a null grid and null
            // event args, so that values still being typed take part in validation and in the
            // saved query.
            TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            _viewModel._dh.RowEditEndingProcess(null, null, bodyData);
            if (ValidTransaction())
            {
                // A null or empty result from the database call counts as success. Any other
                // string counts as failure, and the user sees only the generic message, not that
                // string.
                string result = SavingTransaction();
                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData);
                    // An SMS is sent only after a successful save, and only when the
                    // configuration's SendSMS flag is set.
                    if (_configData.SendSMS)
                        new SMSHelper().AdvSMSProcess(FMData, _configData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Critical,
                        "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Body validation is skipped when header validation fails; both must pass for the method
        /// to return true.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData) )
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The whole save is a single query string from the view model, run in one call. The
        /// StringBuilder only adds a trailing line break to it.
        /// </summary>
        private string SavingTransaction()
        {
            StringBuilder sb = new StringBuilder();
            string sqlResult = _viewModel.GetTransCommonQuery(_configData, FMData);
            sb.AppendLine(sqlResult);
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
        }

        /// <summary>
        /// Clears the header values first, then the body.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        #endregion Save Transaction

        #region Update Transaction

        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
        }

        #endregion Update Transaction

        #region Print Transaction

        /// <summary>
        /// Opens print design mode without saving anything.
        /// </summary>
        public void PrintDesignTransaction()
        {
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.Design, _configData);
        }

        /// <summary>
        /// Prints and clears only after a successful save. It returns true even when nothing was
        /// saved or printed.
        /// </summary>
        public bool PrintTransaction()
        {
            if (SaveProcess())
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Asks TransReprintProcess for a transaction id. A positive id leads to printing and
        /// clearing, and zero or a negative id skips both.
        /// </summary>
        public bool ReprintTransaction()
        {
            TransReprintProcess _th = new TransReprintProcess();
            long _transId = _th.ReprintTransactionProcess(FMData, _configData);
            if (_transId > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        #endregion Print Transaction

        #region Configure Transaction

        public bool ConfigureTransaction()
        {
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);

            return true;
        }

        #endregion Configure Transaction

        #region Refresh Transaction

        public void RefreshTransaction()
        {
            // Refresh, like Clear below, hands only FMData to the view model and does not call the
            // local ClearProcess.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        #endregion Refresh Transaction

        #region Clear Transaction

        public void ClearTransaction()
        {
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        #endregion Clear Transaction

        #region Cancel Transaction

        public int CancelTransaction()
        {
            return 0;
        }

        #endregion Cancel Transaction

        #region Delete Transaction

        public int DeleteTransaction()
        {
            DeleteTransactionProcess();
            return 0;
        }

        /// <summary>
        /// The header Date is converted with DateTime.ToString, so it is in the current culture's
        /// default format. The returned id is written straight into _viewModel._transId through the
        /// out parameter.
        /// </summary>
        private void DeleteTransactionProcess()
        {
            string[] filterParams = null;
            var win = _viewModel._th.DeleteTransactionProcess(
                _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(),
                FMData, out _viewModel._transId);
            if (_viewModel._transId > 0)
            {
            }
        }

        #endregion Delete Transaction

        #region Generate Statement Of Transaction

        /// <summary>
        /// Passes the menu data to GenerateStatementHelper and returns 0.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            GenerateStatementHelper helper = new GenerateStatementHelper();
            helper.GetTransactionToReportData(FMData);
            return 0;
        }

        #endregion Generate Statement Of Transaction

        #region View Transaction

        public void ViewTransaction()
        {
            // Calls TransViewProcess with the current menu data and configuration.
            TransViewProcess _th = new TransViewProcess();
            long _transId = _th.ViewTransactionProcess(FMData, _configData);
        }

        #endregion View Transaction

        #region Manual Voucher Transaction

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Shows the voucher window modally. If Save or Print was clicked, it sets the chosen
        /// series and number on the view model and turns manualVoucher on for the length of that
        /// save or print call.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mvWindow = new ManualVoucherJSON("Manual Voucher", FMData);
            mvWindow.cwin.ShowDialog();
            if (mvWindow._data.saveClicked || mvWindow._data.printClicked)
            {
                _viewModel.manualVoucherSeries = mvWindow._data.VoucherSeries;
                _viewModel.manualVoucherNo = mvWindow._data.VoucherNo;
                _viewModel.manualVoucher = true;
                // A voucher number of 0 or less skips both saving and printing, but the fields are
                // still reset below.
                if (_viewModel.manualVoucherNo > 0)
                {
                    // If both flags are set, Save takes precedence over Print.
                    if (mvWindow._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (mvWindow._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }
                // The reset runs after the save or print returns, whatever its outcome, so later
                // calls start with manualVoucher false and a number of 0.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        #endregion Manual Voucher Transaction

        #region Getting Transaction Date To User To Define

        /// <summary>
        /// Returns the header Date and passes out the menu item's LockDays.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        #endregion Getting Transaction Date To User To Define

        #region Import Transaction

        /// <summary>
        /// The import members return 0 and do nothing else.
        /// </summary>
        public int ImportTransaction()
        {
            return 0;
        }

        public int ImportSaveTransaction()
        {
            return 0;
        }

        public int ImportCalculateTransaction()
        {
            return 0;
        }

        #endregion Import Transaction

        #endregion ILandevelTransaction Implementation

        #region ITransactionControls Implementation

        /// <summary>
        /// For a header column, the date is recorded in the header data. A change to Date then
        /// reruns the date-dependent calculations before the bill value, because CalculateBillValue
        /// sums the rows' Net values as they stand after those calls. For a body column, the date
        /// is recorded on the row found from the sending control, and nothing is recorded if no row
        /// is found.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData _bdData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        _viewModel._fsh.PurchaseDateSelectionCalculation(_bdData, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        CalculateBillValue(_bdData);
                        break;
                }
            }
            else if (columnData.Address.StartsWith("B"))
            {
                TransDynamicData bodyRow = _viewModel._dh.GetRowDataByControls(sender);
                if (bodyRow != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(bodyRow, columnData);
                }
            }
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // A header edit can affect any row, so formulas are rerun for the header and then for
            // every B1 row before the bill value is recomputed.
            if (columnData.Address.StartsWith("H"))
            {
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                TransBodyFeaturesData bData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int i = 0; i < bData.dgBody._bodyDataSource.Count(); i++)
                {
                    _viewModel._fsh.FormulaCalculation(bData.dgBody._bodyDataSource[i], bData.bodyColsList.ToArray());
                }
                CalculateBillValue(bData);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // Body features are looked up by the column's own Address, so this path serves
                // whichever body tab raised the event, and CalculateBillValue sums only that tab's
                // rows.
                TransBodyFeaturesData bfData = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);

                TransDynamicData bodyRow = _viewModel._dh.GetRowDataByControls(sender);

                if (bodyRow != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // A new product reloads the rates and reruns the whole row chain through
                        // BodyCalculation.
                        case "Product":
                            BodyCalculation(bodyRow);
                            break;
                        // Qty and Rate changes skip the rate lookup but recompute gross, discount,
                        // the after-discount value, product taxes and tax amounts. The header
                        // Inclusive flag is passed to the after-discount and tax steps.
                        case "Qty":
                        case "Rate":
                            _viewModel._fsh.GetGrossValue(bodyRow);
                            _viewModel._fsh.GetDiscValue(bodyRow);
                            _viewModel._fsh.GetAfterDiscCalculation(bodyRow, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(bodyRow, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(bodyRow, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // The discount is recomputed from the new rate, but product taxes are not
                        // fetched again.
                        case "DiscRate":
                            _viewModel._fsh.GetDiscValue(bodyRow);
                            _viewModel._fsh.GetAfterDiscCalculation(bodyRow, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(bodyRow, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // An edited Disc value is left as entered, because GetDiscValue is not
                        // called; only the after-discount value and taxes are recomputed.
                        case "Disc":
                            _viewModel._fsh.GetAfterDiscCalculation(bodyRow, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(bodyRow, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }
                    // Configured formulas and functions run after the fixed chain for every
                    // column, so they see the updated values.
                    _viewModel._fsh.FormulaCalculation(bodyRow, bfData.bodyColsList.ToArray());
                    _viewModel._helper.FunctionCalculation(bfData.bodyColsList.ToArray(), columnData, bodyRow);
                }
                // The summary and bill value are updated even when no row was found for the
                // sender.
                _viewModel._dh.UpdateSummaryData(bfData);
                CalculateBillValue(bfData);
            }
            return 0;
        }

        /// <summary>
        /// Reruns BodyCalculation, including the rate lookup, for each B1 row and updates the
        /// summary. Unlike HeaderAndBodyCalculation, it does not recompute the bill value.
        /// </summary>
        void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bfData.dgBody._bodyDataSource.Count(); i++)
            {
                BodyCalculation(bfData.dgBody._bodyDataSource[i]);
            }
            _viewModel._dh.UpdateSummaryData(bfData);
        }

        /// <summary>
        /// Recomputes every B1 row without reloading rates, then updates the summary and the bill
        /// value. It is used when Inclusive changes, because that flag is passed to the
        /// after-discount and tax steps.
        /// </summary>
        void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bfData.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetGrossValue(bfData.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetDiscValue(bfData.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(bfData.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetSalesProductTaxes(bfData.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bfData.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            _viewModel._dh.UpdateSummaryData(bfData);
            CalculateBillValue(bfData);
        }

        /// <summary>
        /// Runs the whole row chain in order: rates, gross, discount, after-discount value, product
        /// taxes, tax amounts. The partial chains in LostKeyboardFocus start part-way along this
        /// same order.
        /// </summary>
        void BodyCalculation(TransDynamicData rowData)
        {
            _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(rowData);
            _viewModel._fsh.GetDiscValue(rowData);
            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        }

        /// <summary>
        /// Sums Net over every row of the given tab, and an empty tab sums to 0. The sum goes to
        /// CalculateRoundoff for BillValue along with the header data; for example, rows with Net
        /// 100.40 and 49.35 pass 149.75.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(),
                bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())),
                _configData._headerData);

            // The balance must come after this step, because it reads BillValue.
            BalanceCalculation();
        }

        /// <summary>
        /// BalanceTotal is BillValue minus Payments, so 150 and 60 give 90. A payment larger than
        /// the bill gives a negative balance.
        /// </summary>
        private void BalanceCalculation()
        {
            decimal bal = _configData._headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString()) -
                _configData._headerData.GetDecimalResultOfMember(FColumnNames.Payments.ToString());
            _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), bal);
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Null column data does nothing. Header columns dispatch by name, and body columns are
        /// handled only when the Address is exactly B1.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                TransBodyFeaturesData bfData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;
                        case "PriceList":
                            _viewModel._fsh.PriceListCalculation(bfData, _configData._headerData);
                            break;
                        case "TaxClass":
                            _viewModel._fsh.SalesTaxClassCalculation(bfData, _configData._headerData);
                            break;
                        // A change of round-off type needs no row recomputation, only the bill
                        // value and the balance.
                        case "RoundoffType":
                            TransBodyFeaturesData bfData1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                            CalculateBillValue(bfData1);
                            break;
                    }
                    // Runs for every header column, including those the switch does not list.
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData),
                       columnData, _configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    // The row comes from the combo's DataContext. A sender that is not a ComboBox,
                    // or a DataContext that is not a TransDynamicData, leaves nothing to do.
                    ComboBox cmbSelec = sender as ComboBox;
                    TransDynamicData row = null;
                    if (cmbSelec != null)
                        row = cmbSelec.DataContext as TransDynamicData;
                    if (row != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Product":
                                // Only a Product change triggers recomputation. Unlike
                                // LostKeyboardFocus, this path updates neither the summary nor the
                                // bill value.
                                BodyCalculation(row);
                                break;
                        }
                    }
                }
            }
            return 0;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    // A header button with OtherTabId 1 opens the payments window, and the header
                    // formulas rerun after any header button.
                    switch (columnData.OtherTabId)
                    {
                        case 1:
                            PaymentsProcess();
                            break;
                    }
                    _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                }
            }
            // Any button whose DataType is Forms, header or body, recomputes BalanceTotal from the
            // current BillValue and Payments.
            if (columnData != null && columnData.DataType.Equals(FDataTypes.Forms.ToString()))
            {
                BalanceCalculation();
            }
            return 0;
        }

        private void PaymentsProcess()
        {
            // Constructs PaymentsUI with the header data and 2, and disposes it when the block
            // ends.
            using (PaymentsUI pUI = new PaymentsUI(_configData._headerData, 2))
            {

            }
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // Only the Inclusive header checkbox triggers work, and it recomputes
                        // every B1 row along with the totals.
                        case "Inclusive":
                            HeaderAndBodyCalculation();
                            break;
                    }

                }
            }
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e,
            TransBodyFeaturesData bfd)
        {
            // Passes the grid, the event args and the tab features to the view model to end the
            // row edit.
            _viewModel._dh.RowEditEndingProcess(dg, e, bfd);

            return 0;
        }

        #endregion ITransactionControls Implementation

        /// <summary>
        /// Menu clicks return 0 and do nothing else.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            return 0;
        }

        #region ILandevelImport Implementation

        public int ImportColumns()
        {
            return 0;
        }

        public int GSF()
        {
            return 0;
        }

        public int BrowseAndImport(CustomWindow win)
        {
            return 0;
        }

        #endregion ILandevelImport Implementation
    }
}
