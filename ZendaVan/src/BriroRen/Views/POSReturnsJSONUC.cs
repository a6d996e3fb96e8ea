/*
 * Lets a user return goods against an earlier sales bill. Entering a bill number in the header's
 * InvoiceNo box, or pressing Fill, first checks that the bill was not returned before and was not
 * a finance or without-inventory sale. It then loads the bill's header, its inventory lines into
 * the B1 tab and its composite parts into the B2 tab. Edits to header choices, row Qty, Rate and
 * discounts run chained recalculations through _viewModel._fsh, and most paths end by recomputing
 * BillValue from the Net of B1 rows. Saving validates, then sends the transaction query,
 * FCompositeProducts rows and FStockLedger rows as one batch and clears the screen on success. All
 * entry state lives in _viewModel and _configData, which the constructor builds in a fixed order
 * and every handler reads and modifies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Several interface members here return fixed values (0, 1 or true) whatever happens inside
    /// them, so callers cannot treat these return values as success codes; only SaveProcess reports
    /// success or failure, and it does so internally.
    /// </summary>
    public class POSReturnsJSONUC : UserControl, IFusilTransaction, ITransactionControls, IMenuItem
    {
        #region CommonDataMembers

        /// <summary>
        /// Gives access to the grid panel and grid, the helper objects reached as _fsh, _dh, _th,
        /// _helper and _valHel, the manual voucher fields and _transId, which the save, delete and
        /// reprint paths read and write.
        /// </summary>
        TransDynamicViewModel _viewModel;

        /// <summary>
        /// Screen configuration plus live entry data: _headerData is the header row read by nearly
        /// every handler, body tabs are fetched from it by tab name through
        /// GetTransBodyFeaturesData, and SendSMS decides whether an SMS follows a successful save.
        /// </summary>
        TransFeaturesData _configData;

        /// <summary>
        /// Order matters: the system columns come first, screen configuration is applied over them,
        /// and the grid is built before Design lays out header and body.
        /// </summary>
        public POSReturnsJSONUC(FusilMenuItemData fmData)
        {
            this.FMData = fmData;

            // EHASRDesign is given this control and supplies the system-defined columns that form
            // the first _configData.
            EHASRDesign configClass = new EHASRDesign(this);

            _configData = configClass.GetSystemDefinedColumns();

            // The view model needs FMData, so the property is assigned before this line;
            // ApplyScreenConfiguraion then takes the system columns and returns the merged
            // configuration, which replaces _configData.
            _viewModel = new TransDynamicViewModel(this, FMData);

            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);

            _viewModel.MainGridProcess();

            Design();

            // The default round-off account is set only after Design has built the header data,
            // because Design replaces _configData._headerData with the object returned by the
            // header design step.
            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);

            // Screen loading is deferred to the WPF Loaded event, so it runs once the control is
            // in the visual tree rather than during construction.
            this.Loaded += POSReturnsJSONUC_Loaded;
        }

        /// <summary>
        /// This constructor leaves the view model and configuration unset; it is for configuration
        /// use only.
        /// </summary>
        public POSReturnsJSONUC(bool forConfiguration)
        {

        }

        /// <summary>
        /// WPF can raise Loaded again when the control is removed and added back, and each time
        /// ScreenLoadingProcess runs again with the current _configData.
        /// </summary>
        void POSReturnsJSONUC_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        private void Design()
        {
            // Content is set to the panel first; the header and body design steps then work on
            // mainGrid, and both return values are written back, so later code must use the fields
            // rather than earlier references.
            this.Content = _viewModel.mainGridPanel;

            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);

            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #endregion

        #region IFusilTransaction Members

        /// <summary>
        /// Set by the first constructor and passed to the print, reprint, refresh, clear, report,
        /// delete, view and manual voucher helpers, and the source of LockDays.
        /// </summary>
        public FusilMenuItemData FMData
        {
            get;
            set;
        }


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

        public int SaveTransaction()
        {
            // This returns 1 whether or not the save succeeded. The screen is cleared only on
            // success, so a failed entry stays for correction.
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

        /// <summary>
        /// Opens the print design for this menu item in Preview mode with the current
        /// configuration; nothing is saved first.
        /// </summary>
        public void PrintDesignTransaction()
        {
            _viewModel._th.PrintDesignProcess(FMData, FusilPrintMode.Preview, _configData);
        }

        public bool PrintTransaction()
        {
            // Printing happens only after a successful save, and it happens before clearing so the
            // print reads the saved values.
            if (SaveProcess())
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        public bool ReprintTransaction()
        {
            // A fresh TransReprintProcess is created per call, so no reprint state is kept between
            // calls.
            TransReprintProcess reprintProcess = new TransReprintProcess();

            long transId = reprintProcess.ReprintTransactionProcess(this.FMData, _configData);

            // A positive id means a voucher was chosen. Composites are reloaded before printing so
            // B2 matches the chosen voucher.
            if (transId > 0)
            {
                ViewCalCulation(new TransViewProcess(), transId);
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                // Clearing after the reprint empties header and body, so the reprinted voucher
                // does not stay on screen for editing or a second save.
                ClearProcess();
            }

            return true;
        }


        public bool ConfigureTransaction()
        {
            // Passes the menu item, the value 1 and the current configuration to the
            // group-filtering configuration step.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        public bool ValidTransaction()
        {
            return true;
        }

        public void RefreshTransaction()
        {
            // Refresh and clear do not touch the entry data here; they hand only the menu item to
            // _th.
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
            // The result code is 0 whatever DeleteTransactionProcess finds or does.
            DeleteTransactionProcess();
            return 0;
        }

        public int GenerateStatementOfTransaction()
        {
            // A new GenerateStatementHelper is built per call and given only the menu item.
            GenerateStatementHelper report = new GenerateStatementHelper();
            report.GetTransactionToReportData(FMData);
            return 0;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            // Returns 1 even when the manual voucher dialog is closed without save or print.
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            // lockDays is copied from the menu item, and the returned date is the header's Date
            // member as it stands now.
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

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

        #endregion

        #region ITransactionControls Members

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            // The first letter of the address selects header ("H") or body ("B") data.
            if (columnData.Address.StartsWith("H"))
            {
                // Header dates are stored in the header data, while body dates below go into the
                // row that owns the picker.
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                TransDynamicData rowData;

                // The row is found from the control that raised the event; a null result, such as
                // a control outside any row, skips the update.
                rowData = _viewModel._dh.GetRowDataByControls(sender);

                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);

                }
            }

            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            // A null columnData does nothing and the method returns 0; only header columns are
            // examined.
            if (columnData != null)
            {
                // Enter in the InvoiceNo header box loads that invoice; the Fill button does the
                // same.
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "InvoiceNo":
                            // GetAgainstBillData acts only on the Return key, so typing other keys
                            // in the InvoiceNo box passes through unchanged.
                            GetAgainstBillData(columnData, e);
                            break;
                    }
                }
            }

            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                // Header formulas are recomputed over the header column list before any row is
                // touched.
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));

                TransBodyFeaturesData bfd;

                // B1 is fetched by its tab name, whichever header field lost focus.
                bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                // A header change can affect every line's formulas, so all B1 rows are recomputed
                // before the bill value.
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    _viewModel._fsh.FormulaCalculation(bfd.dgBody._bodyDataSource[i], bfd.bodyColsList.ToArray());
                }

                CalculateBillValue(bfd);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                TransBodyFeaturesData bfd;
                // The body tab is looked up from the column's address, so this branch serves
                // whichever body tab the control belongs to.
                bfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);

                TransDynamicData rowData;

                // A null row skips the per-row recalculation, but the summary refresh and
                // BillValue below still run for the tab.
                rowData = _viewModel._dh.GetRowDataByControls(sender);

                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                        case "Rate":
                            // The quantity check runs first, so every amount below is computed
                            // from the possibly zeroed Qty.
                            BalanceQtyAndQtyValidaion(rowData);
                            _viewModel._fsh.GetGrossValue(rowData);
                            _viewModel._fsh.GetDiscValue(rowData);
                            // The order matters because each step reads the value set by the one
                            // before: gross, then discount value, then after-discount amount, then
                            // tax rates, then taxes.
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetPurchaseProductTaxes(rowData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // A discount rate change leaves gross untouched and recomputes from the
                        // discount value onward.
                        case "DiscRate":
                            _viewModel._fsh.GetDiscValue(rowData);
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // An edited discount amount is kept as typed; only the amounts after it
                        // are recomputed.
                        case "Disc":
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }
                    // Whatever column changed, the configured row formulas and then the configured
                    // functions run last, so they see the amounts just recomputed; a column not in
                    // the switch runs only these two steps.
                    _viewModel._fsh.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());

                    _viewModel._helper.FunctionCalculation(bfd.bodyColsList.ToArray(), columnData, rowData);
                }

                // The tab's summary is refreshed before BillValue is calculated.
                _viewModel._dh.UpdateSummaryData(bfd);
                CalculateBillValue(bfd);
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
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            // Branch or Location changes pass the column and configuration to the
                            // branch, location and storage bin loading step.
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;
                        case "Date":
                        case "PriceList":
                        case "TaxClass":
                            // Date, price list and tax class changes rerun the gross-to-tax chain
                            // on every B1 row, then the summary and BillValue, through
                            // HeaderAndBodyCalculation.
                            HeaderAndBodyCalculation();
                            break;
                        case "SalesAccount":
                            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
                            break;
                        case "Product":
                            // A Product chosen in the header is calculated on the header data
                            // itself: base unit, then rates with the header serving as both row
                            // and header, then the gross-to-tax chain. This branch calls
                            // GetSalesProductTaxes, while the row paths call
                            // GetPurchaseProductTaxes.
                            _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetGrossValue(_configData._headerData);
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        case "RoundoffType":

                            TransBodyFeaturesData bfd;

                            // A round-off type change recomputes only BillValue from the B1 rows;
                            // row amounts are not recalculated.
                            bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                            CalculateBillValue(bfd);
                            break;
                    }
                    // Configured header functions run after every header selection change,
                    // including columns that have no case in the switch.
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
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
                    switch (columnData.ColumnName)
                    {
                        case "Fill":
                            // Fill reads the InvoiceNo header value, so it loads the same bill
                            // that pressing Enter in that box would.
                            GetButtonClickProcess("InvoiceNo");
                            break;
                        case "BA":
                            BAButtonProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    TransDynamicData rowData;

                    rowData = _viewModel._dh.GetRowDataByControls(sender);

                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                // DALDEFEN on a body row starts barcode selection for that row;
                                // rows not found from the sender are ignored.
                                DALDEFENButtonClickProcess(rowData, columnData);
                                break;
                        }
                    }
                }
            }
            return 0;
        }

        private void BAButtonProcess()
        {
            // Builds BillsAdjustment over the header data with the AgainstBill pending type and
            // the Party column name; the using block disposes it as soon as the constructor
            // returns.
            using (BillsAdjustment ba = new BillsAdjustment(_configData._headerData, false, (int)TalleTor.LandevelEnums.PendingType.AgainstBill, FColumnNames.Party.ToString()))
            {
            }
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    case "Inclusive":
                        // Inclusive is passed to the after-discount and tax steps, so toggling it
                        // recomputes every B1 row, the summary and BillValue. The column name is
                        // matched whatever tab the check box belongs to.
                        HeaderAndBodyCalculation();
                        break;
                }
            }
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // The row commit is handled by _dh with the grid, the event arguments and the tab.
            _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                // Only CustomMenuItem senders are handled; any other sender type gives null from
                // the as cast and is ignored.
                CustomMenuItem mItem = sender as CustomMenuItem;

                if (mItem != null)
                {
                    // Branches are chosen by the menu item's Header text, so a caption other than
                    // exactly Delete or Insert does nothing.
                    if (mItem.Header.Equals("Delete"))
                    {
                        // _dh removes the row and returns it; its RNo is then used to drop the
                        // matching B2 parts, and a null return skips that cleanup.
                        TransDynamicData deletedRow = _viewModel._dh.RowDeleteProcess(mItem, _configData);

                        RowDeleteProcess(deletedRow);
                    }
                    else if (mItem.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
            return 0;
        }

        #endregion

        #region - Row - Delete & Insert Process -

        /// <summary>
        /// Removing a B1 line also removes every B2 composite row whose RefRNo equals that line's
        /// RNo, so no parts are left without their parent.
        /// </summary>
        private void RowDeleteProcess(TransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                int refRno = deletedRow.GetIntResultOfMember(FColumnNames.RNo.ToString());

                TransBodyFeaturesData bfd;

                bfd = _viewModel._dh.GetTransBodyFeaturesData("B2", _configData);

                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    TransDynamicData[] filtedArray;

                    // Matches are copied to an array before removal, so removing from
                    // _bodyDataSource does not disturb the enumeration. For example, deleting a
                    // line with RNo 2 while B2 holds RefRNo 1, 2, 2 removes the two rows with
                    // RefRNo 2 and keeps the first.
                    filtedArray = bfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(refRno)).ToArray();

                    if (filtedArray != null && filtedArray.Count() > 0)
                    {
                        for (int i = 0; i < filtedArray.Count(); i++)
                        {
                            bfd.dgBody._bodyDataSource.Remove(filtedArray[i]);
                        }
                    }
                }
            }
        }

        private void RowInsertProcess()
        {

        }

        #endregion

        #region - Calculations -

        private void BalanceQtyAndQtyValidaion(TransDynamicData rowData)
        {
            // A return cannot exceed what was invoiced. If Qty is above InvQty, Qty is reset to
            // zero rather than capped. For example, InvQty 3 and Qty 5 gives Qty 0.
            if (rowData.GetDecimalResultOfMember(FColumnNames.InvQty.ToString()) < rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()))
            {
                rowData.AssignKeyValue(FColumnNames.Qty.ToString(), decimal.Zero);
            }
        }

        /// <summary>
        /// Unlike HeaderAndBodyCalculation, this starts with GetProductRates using the header data,
        /// then runs the same gross, discount, after-discount and tax steps.
        /// </summary>
        private void BodyCalculation(TransDynamicData rowData)
        {
            _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(rowData);
            _viewModel._fsh.GetDiscValue(rowData);
            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetPurchaseProductTaxes(rowData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        }

        /// <summary>
        /// With no B1 rows the sum is 0, so BillValue becomes the round-off of 0. CalculateRoundoff
        /// is given the BillValue column name, the summed Net and the header data.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            // BillValue is the sum of Net over all B1 rows, passed through the header's round-off.
            // For example, Net values 10.40 and 5.35 give 15.75 before round-off.
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
        }

        /// <summary>
        /// Runs BodyCalculation, rates included, on every B1 row and refreshes the summary;
        /// BillValue is not recomputed here.
        /// </summary>
        private void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfd;

            bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                BodyCalculation(bfd.dgBody._bodyDataSource[i]);
            }

            _viewModel._dh.UpdateSummaryData(bfd);
        }

        /// <summary>
        /// Reruns the gross-to-tax chain on every B1 row without calling GetProductRates, then
        /// refreshes the summary and BillValue.
        /// </summary>
        private void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfd;

            bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetGrossValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetPurchaseProductTaxes(bfd.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }

            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        #endregion

        #region - Fill Against Bill Process -

        private void GetAgainstBillData(TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            // Key.Return is the Enter key in WPF; the column name is passed on as the header
            // member to read the bill number from.
            if (Key.Return == e.Key)
            {
                GetButtonClickProcess(columnData.ColumnName);
            }
        }

        private void GetButtonClickProcess(string columnName)
        {
            long transId;

            // The typed number is trimmed and looked up as a voucher series number; a result of 0
            // or below means no such bill and shows the invalid bill message.
            transId = _viewModel._th.GetVoucherTransIdByVSNo(_configData._headerData.GetStringResultForPosting(columnName).Trim());

            if (transId > 0)
            {
                // A failed validation shows its own message and leaves the screen as it was,
                // because the body is cleared only after validation passes.
                if (FillValidation(transId))
                {
                    // The body is cleared before filling. Composites are filled last because they
                    // look up their parent line by RNo among the B1 rows that BodyColumnsFilling
                    // has just loaded.
                    _viewModel._dh.BodyClearProcess(_configData);

                    HeaderColumnsFilling(transId);

                    BodyColumnsFilling(transId);

                    CompositeProductsFilling(transId);
                }
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "Invalid Bill Number.").ShowDialog();
            }
        }

        private bool FillValidation(long transId)
        {
            // The already-returned check runs before the finance and non-inventory check, so only
            // one message is shown, and the linked message wins.
            if (VerifyLinkedTransaction(transId).Equals(0))
            {
                if (VerifyTransactionNonInventoryPosting(transId).Equals(0))
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "Finance and Without inventory sales can't be Return.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "Invoice once returned can't be returned again.").ShowDialog();
            }
            return false;
        }


        public int VerifyLinkedTransaction(long transId)
        {
            // The helper returns the query's single value as text, which is parsed here into 1 or
            // 0.
            int requiredValue = 0;

            // The query yields 1 when any FLinkedData row has this id as LinkedId, otherwise 0.
            string sqlQry = " Select ISNULL((Select top 1 1 from " + FTables.FLinkedData.ToString() +
                            " Where " + FTableColumns.LinkedId.ToString() + " = " + transId.ToString() + "),0) as Value";

            string result = new GetDataBaseResultHelper().GetResultFromDB(sqlQry);

            // An empty or non-numeric result leaves requiredValue at 0, which the caller treats as
            // not linked.
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out requiredValue);

                return requiredValue;
            }
            else
                return requiredValue;
        }

        public int VerifyTransactionNonInventoryPosting(long transId)
        {
            // IsFinance is tested before WOI, but either flag gives 1. A TransId with no row in
            // DALDEFENSalesHeader gives 0, so it passes this check.
            int requiredValue = 0;

            // The query yields 1 when the sales header is marked IsFinance or WOI, otherwise 0.
            string sqlQry = @"  If exists(select TransId from dbo.DALDEFENSalesHeader where TransId=" + transId.ToString() + " and IsFinance=1)  select 1  else if exists(select TransId from dbo.DALDEFENSalesHeader where TransId=" + transId.ToString() + " and WOI=1)  select 1  else select 0 ";

            string result = new GetDataBaseResultHelper().GetResultFromDB(sqlQry);

            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out requiredValue);

                return requiredValue;

            }
            else
            {
                return requiredValue;
            }
        }

        private void HeaderColumnsFilling(long transId)
        {
            // Joins DALDEFENHeader to FHeader on TransId and aliases each column to the header
            // member it fills, such as ContraAccId as SalesAccount; AgainstTransId carries the
            // source bill's TransId. RefBillDate uses SQL Server style 105, which gives dd-mm-yyyy
            // text.
            string sqlQry = @"Select a.TransId as AgainstTransId,b.BranchId as Branch,a.LocationId as Location,a.BinId as StorageBin,b.AccountId as Party,
a.ContraAccId as SalesAccount,a.PriceListId as PriceList,b.TaxClassId as TaxClass,b.ExecutiveId as Executive,b.RefBillNo as RefBillNo,
CONVERT(VARCHAR(10), b.RefBillDate, 105) as RefBillDate,a.BillValue as BillValue,a.Inclusive as Inclusive
 from dbo.DALDEFENHeader a join dbo.FHeader b on a.TransId = b.TransId  where a.TransId IN (" + transId.ToString() + ")";

            DataTable dt;

            dt = new GetDataBaseResultHelper().GetDataTableByQuery(sqlQry);

            CustomPendingsSetoffHelper cpsHelper = new CustomPendingsSetoffHelper();

            // The query result and the configuration go to
            // CustomPendingsSetoffHelper.HeaderFillingValues, which receives the whole DataTable.
            cpsHelper.HeaderFillingValues(dt, _configData);

            // The round-off account is set again after the fill, because the filled SalesAccount
            // can differ from the one present before.
            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
        }

        private void BodyColumnsFilling(long transId)
        {
            TransBodyFeaturesData bfd;

            bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // Each source line is loaded with Qty equal to InvQty, so the whole bill is returned
            // unless the user lowers Qty, and BalanceQtyAndQtyValidaion stops any Qty above
            // InvQty. The join keeps only products whose base unit has IsNonInventory 0.
            string sqlQry = @"Select a.TransId as AgainstTransId,dbo.VoucherSeriesNo(c.TransId) as PendingVNo,CONVERT(nvarchar(10), a.Date,105) as PendingVNoDate,
c.RNo as RNo,c.ProductId as Product,c.Qty as InvQty,c.Qty as Qty,c.NLC as NLC,
c.MRP as MRP, c.Rate as Rate,c.DiscRate as DiscRate,c.Disc as Disc,c.AV as AV,c.SGSTRate as SGSTRate, c.CGSTRate as CGSTRate,
c.IGSTRate as IGSTRate,c.Narration as Narration,bu.IsNonInventory,bu.IsSerialNoProduct
From dbo.FHeader a join dbo.FProducts c on a.TransId = c.TransId 
join dbo.MstBaseUnit bu on c.ProductId = bu.MstId and  bu.IsNonInventory = 0 where a.TransId IN(" + transId.ToString() + ")";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sqlQry);

            // New rows are built from _bodyDict, so these keys must exist before filling or the
            // rows will lack the serial flag and barcode ids.
            if (!bfd.dgBody._bodyDict.ContainsKey(FColumnNames.IsSerialNoProduct.ToString()))
            {
                bfd.dgBody._bodyDict.Add(FColumnNames.IsSerialNoProduct.ToString(), 0);
            }

            if (!bfd.dgBody._bodyDict.ContainsKey(FColumnNames.BarcodeIds.ToString()))
            {
                bfd.dgBody._bodyDict.Add(FColumnNames.BarcodeIds.ToString(), string.Empty);
            }

            TransViewProcess viewProcess;

            viewProcess = new TransViewProcess();

            // The source transId, the header data and the value 0 are passed to
            // BodyFillingByColumnName together with the query result and B1.
            viewProcess.BodyFillingByColumnName(dt, bfd, transId, _configData._headerData, 0);

            // Taxes use the tax class just copied into the header by HeaderColumnsFilling, so
            // header filling must come first.
            TaxCalculation(bfd);

            // The summary is refreshed after TaxCalculation, so it reflects the taxed rows.
            _viewModel._dh.UpdateSummaryData(bfd);
        }

        private void CompositeProductsFilling(long transId)
        {
            TransBodyFeaturesData mainBfd;

            mainBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            TransBodyFeaturesData subBfd;

            subBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            // B2 is emptied before refilling so composites from a previous invoice do not stay
            // behind.
            subBfd.dgBody._bodyDataSource.Clear();

            TransViewProcess viewProcess;

            viewProcess = new TransViewProcess();

            DataTable dt;

            // Composite rows are read from FCompositeProducts for the source bill's transId.
            dt = viewProcess.GetDataTableByTableName(FTables.FCompositeProducts.ToString(), transId);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                TransDynamicData rowData;

                rowData = new TransDynamicData(subBfd.dgBody._bodyDict);

                // Defaults of 0 are set first, so a row still carries RefRNo and RNo when the
                // table gives no value.
                rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);

                if (dt.Rows[i]["PRNo"] != null)
                {
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), dt.Rows[i]["PRNo"]);
                }

                TransDynamicData[] foundedArray;
                // The composite row takes its product from the B1 line whose RNo equals its PRNo.
                // If no line matches, Product is left unset.
                foundedArray = mainBfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RNo.ToString()).Equals(rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()))).ToArray();

                if (foundedArray != null && foundedArray.Count() > 0)
                {
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), foundedArray[0].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                }

                // CompositeProductId is turned into master data through the view process before it
                // is stored on the row.
                if (dt.Rows[i]["CompositeProductId"] != null)
                    rowData.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), viewProcess.GetCommonMstData(dt.Rows[i]["CompositeProductId"].ToString()));

                if (dt.Rows[i]["Qty"] != null)
                    rowData.AssignKeyValue(FColumnNames.Qty.ToString(), dt.Rows[i]["Qty"]);

                if (dt.Rows[i]["RNo"] != null)
                {
                    int compRno;

                    // RNo is unboxed straight to int, so the column must come back as an int for
                    // the cast to succeed.
                    compRno = (int)dt.Rows[i]["RNo"];

                    rowData.AssignKeyValue(FColumnNames.RNo.ToString(), compRno);

                    string bCodes = string.Empty;

                    string bCodesIds = string.Empty;

                    GetBarcodesInfo barcodesInfo = new GetBarcodesInfo();

                    // Barcode names and ids are fetched separately with the same key, the source
                    // transId, the parent RefRNo and this composite RNo, each with 0 as the last
                    // argument.
                    bCodes = barcodesInfo.GetCompositBarcodesString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), compRno, 0);

                    rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), bCodes);

                    barcodesInfo = new GetBarcodesInfo();

                    bCodesIds = barcodesInfo.GetCompositBarcodesIdsString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), compRno, 0);

                    if (!string.IsNullOrEmpty(bCodesIds))
                    {
                        List<CommonMstData> barcodeList = new List<CommonMstData>();

                        // Ids and barcode names are paired by position. Ids with no name at the
                        // same index are dropped. For example, ids "5,6,7" with names "A,B" give
                        // two entries.
                        string[] barcodeInputArray = bCodesIds.Split(',');

                        for (int j = 0; j < barcodeInputArray.Count(); j++)
                        {
                            if (!string.IsNullOrEmpty(bCodes))
                            {
                                string[] barcodeArray = bCodes.Split(',');

                                if (barcodeArray.Count() > j)
                                {
                                    // Convert.ToInt64 needs each id piece to be numeric text, or
                                    // it throws.
                                    barcodeList.Add(new CommonMstData(Convert.ToInt64(barcodeInputArray[j]), barcodeArray[j]));
                                }
                            }
                        }

                        rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodeList);
                    }
                }

                // Every table row is added to B2 in table order, whether or not a parent line
                // matched.
                subBfd.dgBody._bodyDataSource.Add(rowData);
            }

            // The B2 summary is refreshed once, after all rows are added.
            _viewModel._dh.UpdateSummaryData(subBfd);
        }
        #endregion



        #region - Calculation -

        private void TaxCalculation(TransBodyFeaturesData bfd)
        {
            // The header's tax class is applied to the whole tab in one call, whereas row edits
            // tax one row at a time.
            _viewModel._fsh.SalesTaxClassCalculation(bfd, _configData._headerData);
        }

        #endregion

        #region - Save & Validation Process -

        private bool SaveProcess()
        {
            // A failed TransactionValidation returns false at once, without building any query.
            if (TransactionValidation())
            {
                string transQry;

                // GetTransCommonQuery builds the query from the whole configuration and the menu
                // item, including any manual voucher values set on the view model.
                transQry = _viewModel.GetTransCommonQuery(_configData, FMData);

                // GetTransCommonQuery is expected to set _transId. When it stays at 0 nothing is
                // executed; a line is appended to the log file and the save reports failure.
                if (_viewModel._transId > 0)
                {
                    StringBuilder dbQry = new StringBuilder();

                    dbQry.AppendLine(transQry);

                    // The header and body query, the composite rows and the ledger lines are sent
                    // as one batch in this order.
                    dbQry.AppendLine(CompositeProductsBodyQuery(_viewModel._transId));

                    // The stock ledger lines are built after _transId is known, because every
                    // insert embeds it.
                    dbQry.AppendLine(BarcodeUpdationInDB());

                    string Result = new GetDataBaseResultHelper().ExecuteQueryFromDB(dbQry.ToString());
                    // An empty result from the batch is the success signal; any returned text is
                    // treated as failure.
                    if (string.IsNullOrEmpty(Result))
                    {
                        // The post-save message and the optional SMS run only after the batch
                        // reports success.
                        _viewModel.GetMsgAfterSave(_configData);

                        if (_configData.SendSMS)
                            new SMSHelper().AdvSMSProcess(FMData, _configData);

                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Incomplete, "Please check the entered values.").ShowDialog();
                    }
                }
                else
                {
                    // The log file is appended in the application's base directory, with the
                    // current time and the _transId value that was read.
                    using (System.IO.StreamWriter w = System.IO.File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                    {
                        w.WriteLine(DateTime.Now + "\t" + "TransId : " + _viewModel._transId.ToString() + "\n" + "TransId Getting Failed in Sales Invoice Screen.");
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the FStockLedger inserts for the whole B1 tab, choosing per row by
        /// IsSerialNoProduct: 1 writes one line per chosen barcode, 4 writes lines for the row's B2
        /// composite parts, and any other value writes one plain product line.
        /// </summary>
        private string BarcodeUpdationInDB()
        {
            StringBuilder stockLedDBQryStr = new StringBuilder();


            TransBodyFeaturesData bfd;

            bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // An empty B1 returns an empty string, which SaveProcess still appends to the batch as
            // an empty line.
            if (bfd.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    // Stock-ledger PRNo is the row's 1-based position in B1, not its stored RNo,
                    // except for composite rows, which use the stored RNo their B2 parts refer to.
                    // Reordering or deleting rows before save shifts which parent a ledger row
                    // points to. For example, the third grid row writes PRNo 3.
                    int refRno = i + 1;
                    if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1))
                    {
                        stockLedDBQryStr.Append(UpdateSerialNoQtyInDataBase(bfd.dgBody._bodyDataSource[i], refRno, _viewModel._transId));
                    }
                    else if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                    {
                        stockLedDBQryStr.Append(UpdateCompositeQtyInDataBase(bfd.dgBody._bodyDataSource[i], bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RNo.ToString()), _viewModel._transId));
                    }
                    else
                    {
                        long barId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember("Product").Id;

                        // A plain product gets one ledger line with RNo fixed at 1. Its BarcodeId
                        // is the product's Id and InputQty is the full Qty, because a return
                        // brings stock back in.
                        stockLedDBQryStr.AppendLine(@"Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + _viewModel._transId.ToString() + ",1," + refRno.ToString() + "," + barId.ToString() + "," + bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + ",0,0)");
                    }
                }
            }

            return stockLedDBQryStr.ToString();
        }

        private string UpdateSerialNoQtyInDataBase(TransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder stockLedDBQryStr = new StringBuilder();

            List<CommonMstData> barcodeList = new List<CommonMstData>();

            // Anything other than a List<CommonMstData> under BarcodesList is ignored and the
            // empty default list is kept.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }

            #region Select Sales Bacods

            // For example, PRNo 2 with barcode ids 11 and 12 writes (RNo 1, PRNo 2, BarcodeId 11)
            // and (RNo 2, PRNo 2, BarcodeId 12), each with InputQty 1.
            for (int j = 0; j < barcodeList.Count(); j++)
            {
                int branRno = j + 1;

                // A serial-number product gets one ledger line per chosen barcode, each with
                // InputQty 1. RNo numbers the barcodes 1..n under the parent PRNo. An empty
                // barcode list writes nothing for the row.
                stockLedDBQryStr.AppendLine(@"Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + branRno.ToString() + "," + refRno.ToString() + "," + barcodeList[j].Id.ToString() + ",1,0,0)");
            }

            #endregion

            return stockLedDBQryStr.ToString();
        }

        /// <summary>
        /// rno is the parent B1 row's stored RNo, matched against each B2 row's RefRNo.
        /// </summary>
        private string UpdateCompositeQtyInDataBase(TransDynamicData transDynamicData, int rno, long transId)
        {
            StringBuilder stockLedDBQryStr = new StringBuilder();

            TransBodyFeaturesData compositeFeat;

            compositeFeat = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            int relCRno = 0;

            // For example, if B2 rows in order have RefRNo 3, 5, 3, the two rows for parent 3 get
            // CRNo 1 and 2, and the row for parent 5 is skipped here.
            for (int i = 0; i < compositeFeat.dgBody._bodyDataSource.Count(); i++)
            {
                if (compositeFeat.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rno))
                {
                    // CRNo counts only the B2 rows that belong to this parent, starting at 1, in
                    // grid order.
                    relCRno++;
                    stockLedDBQryStr.AppendLine(UpdateCompositeBarcodeDataRowWiseInDataBase(compositeFeat.dgBody._bodyDataSource[i], rno, relCRno, transId));
                }
            }

            return stockLedDBQryStr.ToString();
        }

        /// <summary>
        /// Rows with a missing, mistyped or empty BarcodesList write nothing. For example, parent
        /// 3, CRNo 2 and two barcodes give lines keyed (PRNo 3, CRNo 2, RNo 1) and (PRNo 3, CRNo 2,
        /// RNo 2).
        /// </summary>
        private string UpdateCompositeBarcodeDataRowWiseInDataBase(TransDynamicData rowData, int refRno, int cRNo, long transId)
        {
            StringBuilder stockLedDBQryStr = new StringBuilder();

            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;

                if (barcodeList != null && barcodeList.Count > 0)
                {
                    for (int j = 0; j < barcodeList.Count(); j++)
                    {
                        int branRno = j + 1;

                        // Each composite barcode becomes its own ledger line with InputQty 1,
                        // keyed by parent PRNo, composite CRNo and barcode RNo.
                        stockLedDBQryStr.AppendLine(@"Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + branRno.ToString() + "," + refRno.ToString() + "," + cRNo.ToString() + "," + barcodeList[j].Id.ToString() + ",1,0,0)");
                    }
                }
            }
            return stockLedDBQryStr.ToString();
        }

        /// <summary>
        /// Checks run in order header, body, balance, barcodes and stop at the first failure. This
        /// method shows no message for header or body failures; the balance and barcode failures
        /// show their own messages.
        /// </summary>
        public bool TransactionValidation()
        {
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    if (ValidateTransactionRequiredFields(_configData))
                    {
                        if (BarcodeValidation())
                        {
                            return true;
                        }
                        else
                        {
                            new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "Mismatch of Qty and Barcodes.").ShowDialog();
                        }
                    }
                    else
                    {
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "There is no balance for financing/credit bill.").ShowDialog();
                    }
                }
            }
            return false;
        }

        private bool BarcodeValidation()
        {
            TransBodyFeaturesData bfd;

            bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            FusilBarcodeHelper fpsHelper;

            fpsHelper = new FusilBarcodeHelper();

            // Only the B1 tab is passed to FusilBarcodeHelper; B2 parts are not checked here.
            if (fpsHelper.BarcodeValidationWhileSave(bfd))
            {
                return true;
            }
            else
                return false;
        }

        private bool ValidateTransactionRequiredFields(TransFeaturesData configData)
        {
            // Finance or CB bills need a positive BalanceTotal. A zero or negative balance blocks
            // the save with the financing message.
            if (_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else if (_configData._headerData.GetBoolResultOfMember(FColumnNames.CB.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else
                return true;
        }

        private bool ValidateBalanceValue(TransFeaturesData configData)
        {
            // For example, BalanceTotal 0.00 fails and blocks the save, while 0.01 passes.
            if (_configData._headerData.GetDecimalResultOfMember(FColumnNames.BalanceTotal.ToString()) > decimal.Zero)
            {
                return true;
            }
            else
                return false;
        }

        private void ClearProcess()
        {
            // The header is cleared first and then the body, both through the same configuration
            // object.
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);

            _viewModel._dh.BodyClearProcess(_configData);
        }

        #region - Composite Query Insert Process -

        private string CompositeProductsBodyQuery(long transId)
        {
            StringBuilder stockLedDBQryStr = new StringBuilder();

            // B2 rows are read as they stand at save time, and each insert uses the transId
            // assigned by GetTransCommonQuery.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            List<CommonMstData> productList;

            // Products are made distinct by Id. Rows are then matched by Id, so every row of a
            // product is written once under its entry returned here.
            productList = bfd.dgBody._bodyDataSource.Select(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString())).GroupBy(x => x.Id).Select(g => g.First()).ToList();

            if (productList != null && productList.Count > 0)
            {
                for (int p = 0; p < productList.Count; p++)
                {
                    // j restarts at 1 for each distinct product, so composite rows get RNo 1..n
                    // within their product. For example, parts of product A get RNo 1, 2, 3 and
                    // parts of product B get RNo 1, 2, in the same transaction.
                    for (int i = 0, j = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                    {
                        if (bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(productList[p].Id))
                        {
                            j++;

                            int prno;

                            // PRNo is the row's RefRNo, the stored RNo of its parent line, so it
                            // matches the PRNo that the composite ledger lines use for the same
                            // parent.
                            prno = bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RefRNo.ToString());

                            stockLedDBQryStr.AppendLine(@" Insert into dbo." + FTables.FCompositeProducts.ToString() + " (TransId,RNo,PRNo,CompositeProductId,Qty) values  ( " + transId.ToString() + " , " + j.ToString() + "," + prno + "," + bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.ToString() + "," + bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + ")");
                        }
                    }
                }
            }

            return stockLedDBQryStr.ToString();
        }

        #endregion



        #endregion

        #region - Barcode Process -

        /// <summary>
        /// Checks run in order barcode flag, Product, then Qty; each failure shows one message and
        /// stops before any dialog opens.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            // IsSerialNoProduct 1 opens single-product barcode selection and 4 opens composite
            // selection. Other positive values pass the checks but open nothing.
            if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()) > 0)
            {
                if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
                {
                    // At least one unit is needed before barcodes can be picked.
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= decimal.One)
                    {
                        switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                        {
                            case 1:
                                DALDEFENBtnProductProcess(rowData);
                                break;
                            case 4:
                                DALDEFENBtnCompositeProductProcess(rowData);
                                break;
                        }
                    }
                    else
                    {
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "Qty should not be less than One.").ShowDialog();
                    }
                }
                else
                {
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "Product Should not be empty.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Send, "This is not a barcode product.").ShowDialog();
            }
        }

        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            // The row's current BarcodesList, or an empty list, is passed to DALDEFENSalesDesign
            // together with the product id, the header's StorageBin id and the Qty column name.
            List<CommonMstData> barcodeList = new List<CommonMstData>();

            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }

            DALDEFENSalesDesign _salesDesgin;

            _salesDesgin = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodeList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), false);

            // Only an OK result writes back; the joined names and the dialog's list are both
            // stored, so the Barcodes text and BarcodesList stay in step.
            if (_salesDesgin.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(_salesDesgin.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), _salesDesgin.barcodesList);
            }
        }

        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string Barcodes = string.Empty;

            for (int i = 0; i < barcodeList.Count(); i++)
            {
                // The names are joined with commas and no trailing comma. For example, A and B
                // give "A,B", and an empty list gives an empty string.
                if (i == barcodeList.Count() - 1)
                {
                    Barcodes += barcodeList[i].Name;
                }
                else
                {
                    Barcodes = Barcodes + barcodeList[i].Name + ",";
                }
            }
            return Barcodes;
        }

        private void DALDEFENBtnCompositeProductProcess(TransDynamicData rowData)
        {
            TransBodyFeaturesData mainBfd;

            mainBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            List<TransDynamicData> fBfdList;

            // fBfdList holds the B2 rows whose Product Id equals this row's Product Id, that is,
            // the composite parts of this line.
            fBfdList = mainBfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();

            List<CommonMstData> barcodeList;

            barcodeList = new List<CommonMstData>();

            if (fBfdList != null && fBfdList.Count() > 0)
            {
                for (int i = 0; i < fBfdList.Count(); i++)
                {
                    if (fBfdList[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && fBfdList[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        // Barcodes already chosen on those parts are gathered into one list that
                        // is passed to the dialog.
                        barcodeList.AddRange(fBfdList[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>);
                    }

                    // The row's own barcode list is used only while nothing has been collected
                    // from the matching B2 rows.
                    if (barcodeList.Count() == 0)
                    {
                        if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                        }
                    }
                }
            }

            long stoId;

            // The header's StorageBin Id is converted to long for the dialog.
            stoId = Convert.ToInt64(_configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id);

            DALDEFENSalesCompositeProductsDesign _salesComDesgin;

            // The dialog gets the row, its parts, the gathered barcodes and the storage bin id.
            _salesComDesgin = new DALDEFENSalesCompositeProductsDesign(rowData, fBfdList, barcodeList, stoId, false);

            if (_salesComDesgin.cwin.OKClicked)
            {
                TransBodyFeaturesData bfd;

                bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    string barcodes = string.Empty;

                    for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                    {
                        List<TransDynamicData> _tempBfd;

                        // Each B2 row is matched to the dialog's result rows by CompositeProduct
                        // Id; only rows whose Product also equals this row's Product are changed,
                        // so parts of other lines are left alone.
                        _tempBfd = _salesComDesgin._daldefenBodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.Equals(bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id)).ToList();

                        if (_tempBfd != null && _tempBfd.Count() > 0 && bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id))
                        {
                            // Each composite part of this bundle takes the parent row's Qty.
                            bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));

                            bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Barcodes.ToString(), _tempBfd[0].GetStringResultOfMember(FColumnNames.Barcodes.ToString()));

                            List<CommonMstData> barcodeLists;

                            barcodeLists = _tempBfd[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;

                            // The barcode list is replaced only on rows that already hold a list;
                            // rows without one keep no list.
                            if (bfd.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bfd.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                            {
                                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.BarcodesList.ToString(), barcodeLists);
                            }
                        }

                        if (!string.IsNullOrEmpty(barcodes))
                            barcodes = barcodes + "," + bfd.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                        else
                            barcodes += bfd.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                    }

                    // The B2 summary is refreshed once, after every part has been updated.
                    _viewModel._dh.UpdateSummaryData(bfd);
                }
            }
        }

        #endregion

        #region - ManualVoucher Process -

        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mVoucher = new ManualVoucherJSON("Manual Voucher", FMData);
            // The _data flags below are read only after ShowDialog returns.
            mVoucher.cwin.ShowDialog();

            if (mVoucher._data.saveClicked || mVoucher._data.printClicked)
            {
                // Series, number and the manual flag are set on the view model before
                // SaveTransaction or PrintTransaction runs.
                _viewModel.manualVoucherSeries = mVoucher._data.VoucherSeries;

                _viewModel.manualVoucherNo = mVoucher._data.VoucherNo;
                _viewModel.manualVoucher = true;

                // A voucher number of 0 skips saving. The manual flags are reset afterwards either
                // way, so the next save uses normal numbering.
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (mVoucher._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (mVoucher._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }

                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        #endregion

        #region - Delete Process -

        private void DeleteTransactionProcess()
        {
            string[] undoQuery = new string[] { FTables.FStockLedger.ToString() };

            // The chosen transaction id comes back through the out parameter into
            // _viewModel._transId, and 0 means nothing was chosen.
            NewDeleteTransactionWindow deleteWin = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);

            if (_viewModel._transId > 0)
            {
                ConditionsCheckHelper checkHelp;

                checkHelp = new ConditionsCheckHelper();

                // The chosen transaction id is passed to CheckPendingsExecuted.
                if (checkHelp.CheckPendingsExecuted(_viewModel._transId))
                {
                }
            }
        }
        #endregion

        #region - View Process -

        private void ViewTransactionProcess()
        {
            TransViewProcess viewProcess;

            viewProcess = new TransViewProcess();

            long transId;

            // ViewTransactionProcess returns the chosen voucher's id, and a value of 0 or below
            // means none was chosen; only then is B2 rebuilt for that id.
            transId = viewProcess.ViewTransactionProcess(FMData, _configData);

            if (transId > 0)
            {
                ViewCalCulation(viewProcess, transId);
            }
        }

        private void ViewCalCulation(TransViewProcess vp, long transId)
        {
            // The same view process object is passed on, so B2 is read through it.
            CompositeProductsFilling(vp, transId);
        }

        /// <summary>
        /// This matches the fill-time composite loader, but it refreshes the summary through _th.
        /// </summary>
        private void CompositeProductsFilling(TransViewProcess vp, long transId)
        {
            TransBodyFeaturesData mainBfd;

            mainBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            TransBodyFeaturesData subBfd;

            subBfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

            // B2 is emptied first so parts of the voucher shown before do not remain.
            subBfd.dgBody._bodyDataSource.Clear();

            DataTable dt;

            dt = vp.GetDataTableByTableName(FTables.FCompositeProducts.ToString(), transId);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                TransDynamicData rowData;

                rowData = new TransDynamicData(subBfd.dgBody._bodyDict);

                rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);

                if (dt.Rows[i]["PRNo"] != null)
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), dt.Rows[i]["PRNo"]);

                TransDynamicData[] foundedArray;

                // The parent is looked up by RNo among B1 rows, so B1 must already hold the viewed
                // voucher's lines before this runs.
                foundedArray = mainBfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RNo.ToString()).Equals(rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()))).ToArray();

                if (foundedArray != null && foundedArray.Count() > 0)
                {
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), foundedArray[0].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                }

                if (dt.Rows[i]["CompositeProductId"] != null)
                    rowData.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), vp.GetCommonMstData(dt.Rows[i]["CompositeProductId"].ToString()));

                if (dt.Rows[i]["Qty"] != null)
                    rowData.AssignKeyValue(FColumnNames.Qty.ToString(), dt.Rows[i]["Qty"]);

                if (dt.Rows[i]["RNo"] != null)
                {
                    int compRno;

                    // RNo is unboxed to int, so the column value must be an int.
                    compRno = (int)dt.Rows[i]["RNo"];

                    rowData.AssignKeyValue(FColumnNames.RNo.ToString(), compRno);

                    string bCodes = string.Empty;

                    string bCodesIds = string.Empty;

                    GetBarcodesInfo barcodesInfo = new GetBarcodesInfo();

                    bCodes = barcodesInfo.GetCompositBarcodesString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), compRno, 0);

                    rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), bCodes);

                    barcodesInfo = new GetBarcodesInfo();

                    bCodesIds = barcodesInfo.GetCompositBarcodesIdsString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), compRno, 0);

                    if (!string.IsNullOrEmpty(bCodesIds))
                    {
                        List<CommonMstData> barcodeList = new List<CommonMstData>();

                        // For example, ids "5,6" with names "A,B" give the entries (5, A) and (6,
                        // B).
                        string[] barcodeInputArray = bCodesIds.Split(',');

                        for (int j = 0; j < barcodeInputArray.Count(); j++)
                        {
                            if (!string.IsNullOrEmpty(bCodes))
                            {
                                string[] barcodeArray = bCodes.Split(',');

                                if (barcodeArray.Count() > j)
                                {
                                    barcodeList.Add(new CommonMstData(Convert.ToInt64(barcodeInputArray[j]), barcodeArray[j]));
                                }
                            }
                        }

                        rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodeList);
                    }
                }

                subBfd.dgBody._bodyDataSource.Add(rowData);
            }

            _viewModel._th.UpdateSummaryData(subBfd);
        }

        #endregion

        #region - Tools Process -
        #endregion
    }
}
