/*
 * A WPF control for entering sales orders of medicines, whose layout and columns come from
 * configuration data. Nearly all work is handed to a TransDynamicViewModel and its helper objects.
 * The constructor must build things in order: system columns, then the view model, the screen
 * configuration, the main grid, the header and body design, and finally the default round-off
 * account. Screen loading waits for the Loaded event. Control events and toolbar commands all end
 * here. Edits recompute row values, body summaries, the rounded bill value and the balance, all
 * held in the shared _configData._headerData and in the rows of body tab B1.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views.Designs;

namespace ZendaVan.BriroRen.Views.Sales
{
    /// <summary>
    /// Implements the menu, transaction and control-event interfaces, so the hosting shell can call
    /// the toolbar commands and forward each dynamic control's events here.
    /// </summary>
    public class MedicinesOrdersJSON : UserControl, IMenuItem, ILandevelTransaction, ITransactionControls
    {
        /// <summary>
        /// Only the constructor that takes menu data assigns this. It owns the main grid and the
        /// helpers used by every handler: _dh for design and data, _fsh for sales calculations, _th
        /// for transaction actions, _valHel for validation and _helper for configured functions.
        /// </summary>
        private TransDynamicViewModel _viewModel;

        /// <summary>
        /// First set to the system-defined columns from HSPMODesign, then replaced by the copy the
        /// view model returns with the screen configuration applied. Its _headerData holds header
        /// values keyed by column-name strings, and Design replaces that object too.
        /// </summary>
        private TransFeaturesData _configData;

        /// <summary>
        /// FMData must be set before the view model is created from it. Design needs the grid that
        /// MainGridProcess builds. The round-off default is set only after Design has swapped in
        /// the header data produced by the header design.
        /// </summary>
        public MedicinesOrdersJSON(LandevelMenuItemData fmData)
        {
            //************* 1 ***************
            this.FMData = fmData;
            //************* 2 ***************
            _configData = new HSPMODesign(this).GetSystemDefinedColumns();
            //************* 3 ***************
            _viewModel = new TransDynamicViewModel(this, FMData);
            //************* 4 ***************
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            //************* 5 ***************
            _viewModel.MainGridProcess();
            //************* 6 ***************
            Design();
            // Writes the default round-off account into the header data that Design has just
            // produced. Called any earlier, the value would land in the object that Design
            // replaces.
            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
            //************* 7 ***************
            this.Loaded += MedicinesOrdersJSON_Loaded;
        }

        public MedicinesOrdersJSON(bool forConfiguration)
        {
        }

        /// <summary>
        /// WPF can raise Loaded more than once if the control leaves and re-enters the visual tree,
        /// so ScreenLoadingProcess runs on each such load.
        /// </summary>
        private void MedicinesOrdersJSON_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        /// <summary>
        /// Menu item data passed to printing, deleting, reprinting, refreshing and statement
        /// generation; it also supplies LockDays in GettingTransactionDate.
        /// </summary>
        public LandevelMenuItemData FMData
        {
            get;
            set;
        }

        /// <summary>
        /// Content is set to the panel first. The header design returns a replacement header-data
        /// object, and the body design returns the grid that replaces mainGrid, so both results
        /// must be assigned back.
        /// </summary>
        private void Design()
        {
            this.Content = _viewModel.mainGridPanel;
            //************* 1 ***************
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid,
                _configData._headerData);
            //************* 2 ***************
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #region IMenuItem Members

        public int TransID
        {
            get;
            set;
        }

        public string TransName
        {
            get;
            set;
        }

        #endregion IMenuItem Members

        #region ILandevelTransaction Members

        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is cleared only after
        /// SaveProcess reports success.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                ClearProcess();
            }
            return 1;
        }

        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
        }

        public void PrintDesignTransaction()
        {
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.Print, _configData);
        }

        /// <summary>
        /// Prints only after a successful save and then clears the screen; it returns true even
        /// when validation or saving failed.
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

        public bool ReprintTransaction()
        {
            TransReprintProcess trp = new TransReprintProcess();
            // The screen is printed and cleared only when this returns a positive row count; a
            // count of zero leaves the screen as it is.
            var rowCount = trp.ReprintTransactionProcess(FMData, _configData);
            if (rowCount > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        public bool ValidTransaction()
        {
            return true;
        }

        public void RefreshTransaction()
        {
            // Refresh and clear hand off to the transaction helper's new-menu calls rather than
            // ClearProcess.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        public void ClearTransaction()
        {
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        public int CancelTransaction()
        {
            return 0;
        }

        public int DeleteTransaction()
        {
            DeleteTransactionProcess();
            return 0;
        }

        public int GenerateStatementOfTransaction()
        {
            GenerateStatementHelper generate = new GenerateStatementHelper();
            generate.GetTransactionToReportData(this.FMData);
            return 0;
        }

        public void ViewTransaction()
        {
            TransViewProcess trp = new TransViewProcess();
            var rowCount = trp.ViewTransactionProcess(FMData, _configData);
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Gives the caller the menu's lock days together with the header Date value, so the two
        /// can be checked against each other.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        #endregion ILandevelTransaction Members

        #region ITransactionControls Members

        //******* NEw functions for Import Sales Transaction *********//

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

        /******** Done For Import Sales Transaction **********/

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            // Columns whose address starts with H belong to the header and those starting with B
            // to a body tab. The date is also stored in yyyymmdd form in the header dictionary.
            if (columnData.Address.StartsWith(FTabs.H.ToString()))
            {
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData tbfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    // A new header Date reruns the date-dependent calculations for the B1 rows and
                    // the header products, then the bill value.
                    case "Date":
                        _viewModel._fsh.PurchaseDateSelectionCalculation(tbfd, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        CalculateBillValue(tbfd);
                        break;
                }
            }
            else if (columnData.Address.StartsWith(FTabs.B.ToString()))
            {
                // For a body date the row is found from the control that raised the event; if no
                // row is found, nothing is stored.
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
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
            // A header edit reruns the header formulas, then every B1 row's formulas, because rows
            // can depend on header values; the bill value follows.
            if (columnData.Address.StartsWith(FTabs.H.ToString()))
            {
                //************************** For Formula ************************
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                //************************** For Body Column Summary ************************
                TransBodyFeaturesData tbfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int i = 0; i < tbfd.dgBody._bodyDataSource.Count(); i++)
                {
                    _viewModel._fsh.FormulaCalculation(tbfd.dgBody._bodyDataSource[i], tbfd.bodyColsList.ToArray());
                }
                CalculateBillValue(tbfd);
            }
            else if (columnData.Address.StartsWith(FTabs.B.ToString()))
            {
                // Body edits look up the tab by the column's own address rather than always using
                // B1.
                TransBodyFeaturesData tbfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);

                //************** For Calculations Row Wise ***************//
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                if (rowData != null)
                {
                    // Each case starts at its column's place in the chain: rates, gross, discount
                    // value, after-discount, product taxes, tax amounts. Product runs the whole
                    // chain, Qty and Rate start at gross, DiscRate at the discount value, and Disc
                    // only at after-discount. Later steps read what earlier steps wrote.
                    switch (columnData.ColumnName)
                    {
                        case "Product":
                            BodyCalculation(rowData);
                            break;

                        case "Qty":
                        case "Rate":
                            //************************* Calculation For Individual Row ********************
                            _viewModel._fsh.GetGrossValue(rowData);
                            _viewModel._fsh.GetDiscValue(rowData);
                            // The header Inclusive flag goes to both the after-discount and the
                            // tax steps, so both handle the row the same way.
                            _viewModel._fsh.GetAfterDiscCalculation(rowData,
                                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(rowData,
                                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;

                        case "DiscRate":
                            _viewModel._fsh.GetDiscValue(rowData);
                            _viewModel._fsh.GetAfterDiscCalculation(rowData,
                                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(rowData,
                                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;

                        case "Disc":
                            _viewModel._fsh.GetAfterDiscCalculation(rowData,
                                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(rowData,
                                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }
                    // Row formulas and configured functions run after the built-in chain, so they
                    // see the updated values, whatever column was edited.
                    _viewModel._fsh.FormulaCalculation(rowData, tbfd.bodyColsList.ToArray());
                    //*********** For Execute Function *************
                    _viewModel._helper.FunctionCalculation(tbfd.bodyColsList.ToArray(), columnData, rowData);
                }
                // Summaries and the bill value are refreshed even when no row was found for the
                // sender.
                _viewModel._dh.UpdateSummaryData(tbfd);
                CalculateBillValue(tbfd);
            }
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // Fetched for B1 before the header or body branch is chosen, so the price-list and
                // tax-class recalculations act on B1 rows.
                TransBodyFeaturesData tbfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            // A change of branch or location reloads the dependent storage-bin
                            // choices.
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;

                        case "PriceList":
                            _viewModel._fsh.PriceListCalculation(tbfd, _configData._headerData);
                            break;

                        case "TaxClass":
                            _viewModel._fsh.SalesTaxClassCalculation(tbfd, _configData._headerData);
                            break;

                        case "SalesAccount":
                            // A new sales account sets the default round-off account again.
                            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
                            break;

                        case "RoundoffType":
                            // Fetches the same B1 tab data as tbfd above.
                            TransBodyFeaturesData tbfd1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                            CalculateBillValue(tbfd1);
                            break;
                    }
                    // Configured header functions run after any header combo change, including
                    // columns with no case above.
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    ComboBox _cb = sender as ComboBox;
                    TransDynamicData rowData = null;
                    if (_cb != null)
                        rowData = _cb.DataContext as TransDynamicData;

                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Product":
                                // Recomputes only the row; summaries and the bill value are not
                                // refreshed in this path.
                                BodyCalculation(rowData);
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
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    // A header button reruns the header formulas over the header column list.
                    _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                }
            }
            if (columnData.DataType.Equals(FDataTypes.Button.ToString()))
            {
                // Any column of Button data type recomputes the balance from the current bill
                // value and payments.
                BalanceCalculation();
            }
            return 0;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            // Toggling Inclusive changes how every row's after-discount and tax
                            // values are worked out, so all B1 rows are recomputed.
                            HeaderAndBodyCalculation();
                            break;
                    }
                }
            }
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        #endregion ITransactionControls Members

        #region IExtendWindow Members

        public int MenuItemClickEvent(object sender)
        {
            // Context-menu clicks from the body grid arrive through this method.
            MenuItemClickeventProcess(sender);
            return 0;
        }

        #endregion IExtendWindow Members

        #region Save Process

        private bool SaveProcess()
        {
            TransBodyFeaturesData tbf = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // Runs the row-edit-ending handling on B1, with no grid and no event arguments, before
            // validation and saving read the body rows.
            _viewModel._dh.RowEditEndingProcess(null, null, tbf);

            if (TransactionValidation())
            {
                string result = SavingTransaction();
                // An empty or null result from the query helper means success; any other string
                // shows a generic error and returns false. A failed validation returns false
                // without showing a message here.
                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData);
                    return true;
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                    cmb.ShowDialog();
                }
            }
            return false;
        }

        public bool TransactionValidation()
        {
            // The body is validated only when the header passes.
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }
            return false;
        }

        private string SavingTransaction()
        {
            System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();

            // The whole transaction is saved as one query text that the view model builds from the
            // configuration and menu data.
            string mainTransQuery = _viewModel.GetTransCommonQuery(_configData, FMData);
            sbQuery.AppendLine(mainTransQuery);
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sbQuery.ToString());
        }

        #endregion Save Process

        #region Clear Process

        private void ClearProcess()
        {
            // The header is cleared before the body.
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        #endregion Clear Process

        #region Void transaction

        private void DeleteTransactionProcess()
        {
            // The header date goes in as DateTime.ToString() in the current culture, and the
            // transaction id comes back through an out parameter into the view model.
            _viewModel._th.DeleteTransactionProcess(
                _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(),
                FMData, out _viewModel._transId);
        }

        #endregion Void transaction

        #region ManualVoucher

        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mv = new ManualVoucherJSON("Manual Voucher", FMData);
            // The voucher dialog is modal, so its flags and values are final when ShowDialog
            // returns.
            mv.cwin.ShowDialog();
            if (mv._data.saveClicked || mv._data.printClicked)
            {
                _viewModel.manualVoucherSeries = mv._data.VoucherSeries;
                _viewModel.manualVoucherNo = mv._data.VoucherNo;
                _viewModel.manualVoucher = true;
                // Saving or printing happens only with a positive voucher number; if both flags
                // are set, saving wins.
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (mv._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (mv._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }

                // Reset on every path after the dialog, so the manual series and number apply only
                // to this one save or print.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        #endregion ManualVoucher

        #region Calculations

        /// <summary>
        /// This Function is calculation of Inclusive and Exclusive
        /// </summary>
        private void HeaderAndBodyCalculation()
        {
            // Runs the Qty/Rate chain on every B1 row without reloading product rates, so rates
            // already entered stay. Summaries and the bill value are then refreshed once.
            TransBodyFeaturesData tbfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < tbfd.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetGrossValue(tbfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetDiscValue(tbfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(tbfd.dgBody._bodyDataSource[i],
                    _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetSalesProductTaxes(tbfd.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(tbfd.dgBody._bodyDataSource[i],
                    _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            _viewModel._dh.UpdateSummaryData(tbfd);
            CalculateBillValue(tbfd);
        }

        private void BodyCalculation(TransDynamicData rowData)
        {
            // Product rates are read first, using header data, because every later step depends on
            // the rate.
            _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(rowData);
            _viewModel._fsh.GetDiscValue(rowData);
            _viewModel._fsh.GetAfterDiscCalculation(rowData,
                _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(rowData,
                  _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        }

        /// <summary>
        /// This function is for calculate BillValue and Balance when Body is Updated
        /// </summary>
        /// <param name="bfd"></param>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            // Sums the Net of all body rows and passes the total to round-off, which stores the
            // result as BillValue in the header; for example, rows netting 10.40 and 20.35 give
            // 30.75. An empty body gives 0.
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(),
                bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())),
                _configData._headerData);
            BalanceCalculation();
        }

        private void BalanceCalculation()
        {
            // Balance is bill value minus payments; for example, a BillValue of 500 with 200 paid
            // stores 300. An overpayment gives a negative BalanceTotal.
            decimal balance = _configData._headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString()) -
                            _configData._headerData.GetDecimalResultOfMember(FColumnNames.Payments.ToString());
            _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), balance);
        }

        #endregion Calculations

        #region Context Menu

        private void MenuItemClickeventProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cMI = sender as CustomMenuItem;
                if (cMI != null)
                {
                    // Header values are matched against the exact strings "Delete" and "Insert";
                    // other menu items and senders that are not CustomMenuItem are ignored.
                    if (cMI.Header.Equals("Delete"))
                    {
                        _viewModel._dh.RowDeleteProcess(cMI, _configData);
                    }
                    else if (cMI.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
        }

        private void RowInsertProcess()
        {
        }

        #endregion Context Menu
    }
}
