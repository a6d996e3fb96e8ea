/*
 * Runs a WPF sales entry screen whose rows carry weights, carats, stone charges and gold rates, on
 * top of the LandevelBaseTrans hooks. The constructor builds _configData and designs the header
 * and body grids from it, then fetches gold rates. After that the base class calls the overrides
 * here as the user edits cells, presses buttons, saves, updates, prints, deletes, views or
 * imports. Most edit hooks end with the same chain on the shared _configData: row amounts, then
 * the bill value before roundoff over a body tab, then bill value and balance in the header. Save
 * and print flush pending row edits, validate header then body, run one generated query and clear
 * the screen on success.
 */
#region NameSpaces
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalvaTec.Transactions.InfinityJwlHelpers;
using TalvaTec.Transactions.JwlOtherTabs;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace TalvaTec.Transactions
{
    /// <summary>
    /// Screen state lives in _configData (header data plus one BFD per body tab) and in the fields
    /// below, which several hooks read and reassign instead of passing values between them.
    /// </summary>
    public class JwlSalesMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Validation helper used by ValidTransaction; ImportDesignProcess replaces it with a new
        /// instance.
        /// </summary>
        LandevelTransValidationHelper _valHel;        
        /// <summary>
        /// Root grid that the designer fills; Design replaces it with the grid returned by
        /// BodyDesignProcess, and ImportDesignProcess recreates it.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Panel wrapping mainGrid that Design sets as the control's Content.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Calculation helper behind every recalculation chain in this class: row amounts, row
        /// jewellery calculations, bill value before roundoff, bill value and balance.
        /// </summary>
        public JwlCalculationHelper _jwlCalHelper;
        public LandevelTransProcess _oth;
        LandevelTransDesigner _dh;
        /// <summary>
        /// View model that receives the transaction id chosen for deletion, the manual voucher
        /// outputs and the import features data (_ifd) used when import rows are calculated and
        /// saved.
        /// </summary>
        internal FTransViewModel _viewModel;
        internal FIDevExpHelper _dexph;
        Dictionary<string, string> RateConversionList;
        FTransDynamicData copyRowData;
        /// <summary>
        /// Transaction ids that MenuItemClicksProcess removes when a row is deleted; while this is
        /// null, deleting a row skips that removal.
        /// </summary>
        public List<long> dupBarcodeTransIdList;
        /// <summary>
        /// Gold rate dictionary passed into rate lookups and to the Add helper; the header Date
        /// field refreshes it when it loses focus.
        /// </summary>
        Dictionary<long, decimal> goldRatesDictList;
        /// <summary>
        /// The order below matters: the designer reads _configData, so the column configuration and
        /// the role configuration are applied before MainGridProcess and Design. Gold rates are
        /// fetched only after the layout exists.
        /// </summary>
        public JwlSalesMasterTransaction(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);           
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            // Starts from an empty features object (argument 0); each later step returns the
            // object that replaces it.
            _configData = new FTransFeaturesData(0);
            _configData = new JwlScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            // Layers the configuration for this menu item and the logged-in user's role over the
            // transaction columns built on the line above.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            // The panel must exist before Design assigns it to Content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // The current dictionary goes in and the returned one replaces it.
            goldRatesDictList = _jwlCalHelper.GoldRateGettingProcessByDate(_configData, goldRatesDictList);
            // Screen loading waits for the control's Loaded event rather than running in the
            // constructor.
            this.Loaded += new RoutedEventHandler(BaseTransaction_Loaded);
        }
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Receives the configuration, the edit transaction id (from _editTransDetails), the
            // viewClicked flag, the menu data and this screen.
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }
        /// <summary>
        /// Sets Content to the panel first, then designs the header and the body; the body design
        /// returns the grid that becomes mainGrid.
        /// </summary>
        private void Design()
        {
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }
        /// <summary>
        /// Handles only CustomMenuItem senders whose Header equals "Delete" or "Modify" exactly.
        /// Delete returns the removed row's data. Modify and every other case return null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem miItem = sender as CustomMenuItem;
                if (miItem != null)
                {
                    if (miItem.Header.Equals("Delete"))
                    {
                        // The removed row no longer counts, so the body total before roundoff is
                        // recomputed first and then the header bill value and balance.
                        var data = _dh.RowDeleteProcess(miItem, _configData, this);
                        var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        // Drops the deleted row's DBTransId from the list. A missing or unparsable
                        // value leaves dbTransId at 0. List.Remove removes only the first matching
                        // entry and returns false when there is none.
                        if (dupBarcodeTransIdList != null)
                        {
                            if (data != null)
                            {
                                var cp = data.GetTValue("DBTransId");
                                if (cp != null)
                                {
                                    long dbTransId = 0;
                                    long.TryParse(cp.ToString(), out dbTransId);
                                    dupBarcodeTransIdList.Remove(dbTransId);
                                }
                            }
                        }
                        return data;
                    }
                    else if (miItem.Header.Equals("Modify"))
                    {
                        // The modified row data is not returned; control falls through to return
                        // null.
                        var data = _dh.RowModifyProcess(miItem, _configData, this);
                    }
                }
            }
            return null;
        }
        #region Properties
        /// <summary>
        /// Menu item data for this screen, assigned in the constructor and read by nearly every
        /// hook.
        /// </summary>
        public override LandevelMenuItemData FMData { get; set; }        
        #endregion
        #region Save Transaction
        /// <summary>
        /// The base result is ignored. Body validation runs only when header validation passes, and
        /// true comes back only when both pass.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is cleared only after a
        /// successful save.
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
        /// Returns false without saving when FMData.UserTransaction is false, when validation
        /// fails, or when SavingTransaction returns non-empty error text (an error box is shown in
        /// that last case).
        /// </summary>
        public bool SaveProcess()
        {
            // Pending row edits are committed on every tab before validation and query building
            // read the body data.
            RowEditEndingProcessBeforeSave();
            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    // An empty or null string means the query ran without error.
                    string errorValue = SavingTransaction();
                    if (string.IsNullOrEmpty(errorValue))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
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
        /// Calls the row-edit-ending step on every tab in BfdList with null sender and null
        /// arguments.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }
        /// <summary>
        /// Builds the transaction query through the view model from the configuration, the menu
        /// data and the screen functionality list, then executes it. The returned string is error
        /// text; SaveProcess treats empty as success.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder loopQueries = new StringBuilder();
            string voucherHeaderQueries = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            loopQueries.AppendLine(voucherHeaderQueries);
            var cv = new GetDataBaseResultHelper().ExecuteQueryFromDB(loopQueries.ToString());
            return cv;
        }
        /// <summary>
        /// Virtual so that derived screens can extend it; header values are cleared before body
        /// values.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        #endregion
        #region Edit Transaction
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }
        #endregion
        #region Update Transaction
        /// <summary>
        /// Always returns 0; the base refresh runs only when the update succeeded.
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
        /// A screen not opened for editing (_EditTransId 0 or less) returns false without
        /// validating. errorValue holds the prepared update query and queryEx holds the execution
        /// result, which is empty on success.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string errorValue = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);
                    var queryEx = new GetDataBaseResultHelper().ExecuteQueryFromDB(errorValue);
                    if (string.IsNullOrEmpty(queryEx))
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
        #endregion
        #region Update Print
        /// <summary>
        /// Prints with mode 1 only after a successful update, then refreshes.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }
        #endregion
        #region PrintPreview Transaction
        /// <summary>
        /// Opens the print design in Preview mode for this screen and its current configuration.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelPrintMode.Preview, _configData);
        }
        #endregion        
        #region Print Transaction
        /// <summary>
        /// Prints with mode 1 and clears the screen only when the save succeeded; returns true
        /// either way.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                TransClearProcess();
            }
            return true;
        }        
        #endregion
        #region Reprint Transaction
        /// <summary>
        /// A result above 0 means a transaction was loaded for reprint; it is then printed with
        /// mode 2 and the screen is cleared.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long result = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (result > 0)
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }
        #endregion
        #region Cancel Transaction
        /// <summary>
        /// Returns 1 with no further processing.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }
        #endregion
        #region Delete Transaction
        /// <summary>
        /// Always returns 0, whatever DeleteTransactionProcess returns.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// The delete helper writes the chosen transaction id into _viewModel._transId through its
        /// out parameter. Only a positive id proceeds. DeleteMechanism then receives the voucher
        /// series and number from the returned window, a null query array and the stock update
        /// query built for that id.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] queries = null;
            var deleteHelper = new FTransDeleteHelper();
            // The header VoucherDate is passed as its string value.
            V2DeleteTransWindow deleteWin = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherDate.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                // Builds the current-stock update query for the transaction being deleted so that
                // it is handed to DeleteMechanism along with the delete.
                string jwlUpdateFcurrentStockInDelQuery = new JwlCurrentStockHelper().JwlUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                return deleteHelper.DeleteMechanism(this, queries, _configData, _viewModel._transId, deleteWin.VoucherSeries, deleteWin.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherDate.ToString()).ToString(), screenFunctionalityList, jwlUpdateFcurrentStockInDelQuery, showWindow);
            }
            return 0;
        }
        #endregion
        #region View Transaction
        /// <summary>
        /// The view process object is disposed at the end of the using block, before the base
        /// ViewTransaction runs. Its result is not used.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess viewObj = new LandevelTransViewProcess(this))
            {
                var result = viewObj.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }
        #endregion
        #region ManualVoucher        
        /// <summary>
        /// The out parameters store the manual voucher series, number and flag in the view model.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        #endregion
        #region Configure
        /// <summary>
        /// Opens the configuration process for this screen and always returns true.
        /// </summary>
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);
            return true;
        }
        #endregion
        #region GettingTransactionDate
        /// <summary>
        /// Lock days come from the menu data and the date from the header VoucherDate.
        /// Convert.ToDateTime returns DateTime.MinValue for a null value.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.VoucherDate.ToString()));
        }
        #endregion
        #region DatePickerSelectedDateChanged
        /// <summary>
        /// Returns 0 for any column without calling the base implementation.
        /// </summary>
        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {

            }
            else if (columnData.Address.StartsWith("B"))
            {

            }
            return 0;
        }
        #endregion        
        #region LostKeyboardFocus
        /// <summary>
        /// An Address starting with "H" is a header field and one starting with "B" is a body cell.
        /// Each case reruns only the part of the calculation chain that the field affects, and the
        /// base result is returned in every path, including a null columnData.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                // The main body tab is fetched once for all header cases; the totals steps below
                // sum over it.
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    // A new date needs fresh rates: the dictionary is refetched, the rate for the
                    // selected metal type is set, every row is recalculated with the third flag
                    // true, and only then are totals recomputed from the updated rows.
                    case "Date":
                        goldRatesDictList = _jwlCalHelper.GoldRateGettingProcessByDate(_configData, goldRatesDictList);
                        _jwlCalHelper.GoldRateGettingProcessForSelectedMetalTypeId(_configData, goldRatesDictList);
                        _jwlCalHelper.JwlCalculationsForGoldRateAllRows(bfd, _configData._headerData, goldRatesDictList, false, false, true);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    // Fills the ToLocation choices from the branch that was just picked.
                    case "STToBranch":
                        _fdh.GetLocationsByBranch(columnData.ColumnName, JwlColNames.ToLocation.ToString(), _configData._headerData);
                        break;
                    // Fills the LinkedId choices with the bins of the chosen location.
                    case "ToLocation":
                        _fdh.GetBinsByLocation(columnData.ColumnName, JwlColNames.LinkedId.ToString(), _configData._headerData);
                        break;
                    // Recalculates every row and the header row with both flags false, then
                    // totals; TaxClassId below differs only in passing true as the first flag.
                    case "PriceListId":
                        _jwlCalHelper.JwlCalculationsForAllRows(bfd, _configData._headerData, false, false);
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    case "TaxClassId":
                        _jwlCalHelper.JwlCalculationsForAllRows(bfd, _configData._headerData, true, false);
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, true, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    // Only the header row is recalculated, with both flags true; body totals are
                    // not refreshed here.
                    case "HProduct":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, true, true);
                        break;
                    // Quantity, rate and discount fields in the header recalculate only the header
                    // row, with both flags false.
                    case "HQty":
                    case "HRate":
                    case "HDiscRate":
                    case "HDisc":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        break;
                    // Runs the product alias lookup, then recomputes amounts for the current row.
                    case "ProductAlias":
                        _fdh.ProductAliasProcess(_configData);
                        _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                        break;
                    // Only totals are recomputed; no row calculation runs.
                    case "RoundoffTypeId":
                        var BFDPop = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    // Recalculates the given row with both flags false and leaves totals
                    // unchanged.
                    case "BVBfrRoundoff":
                        _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                        break;
                    // Sets the rate for the new metal type from the existing dictionary, without
                    // refetching rates as the Date case does.
                    case "HMetalTypeId":
                        _jwlCalHelper.GoldRateGettingProcessForSelectedMetalTypeId(_configData, goldRatesDictList);
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                // The tab is looked up by the cell's own address, so the totals step sums the tab
                // that was edited.
                var bfd = _fdh.GetBFD(columnData.Address, _configData);
                if (rowData != null)
                {
                    // Each listed column runs the full chain: amounts, row calculation, then tab
                    // and header totals. Other body columns trigger no recalculation.
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                        case "Rate":
                        case "Weight":
                        case "GivenPercentage":
                        case "WstPercentage":
                        case "WstGrams":
                        case "MakingCharges":
                        case "Carat":
                        case "StonesCharges":
                        case "TotalWeight":
                        case "TotalAmount":
                            _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                            _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                            _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        #endregion        
        #region ButtonProcess
        /// <summary>
        /// Header buttons are dispatched by column name. A body button is handled only when Address
        /// equals the Body tab name exactly, and then only for StonesDetails with a row. The base
        /// ButtonProcess receives the header data, not rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            bool baseResult = true;
            if (columnData != null)
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            AddButtonClickProcess(columnData);
                            break;
                        case "SRAdd":
                            AddButtonClickProcessForSR(columnData);
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "BA":
                            BAButtonProcess();
                            break;
                        case "Pay":
                            PaymentsProcess();
                            break;
                        case "PC":
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, FCols.BillTo.ToString());
                            break;
                        case "CV":
                            CreditVoucherProcess();
                            break;
                        case "SP":
                            BtnSearchPanel();
                            break;
                        case "GetPendingOrders":
                            // The base call is made here, ahead of loading the pending rows'
                            // sub-values, because the next step reads the body rows that exist
                            // after it. baseResult is set to false so the base is not called a
                            // second time, and 0 is returned.
                            base.ButtonProcess(sender, columnData, _configData._headerData);
                            GettingBodyButtonSubValuesFromPendings();
                            baseResult = false;
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.Body.ToString()))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            // The stones window is created and disposed over the row, then the row
                            // and the totals are recalculated.
                            case "StonesDetails":
                                StoneDetailsButtonClickProcess(rowData);
                                _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                                _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                        }
                    }
                }
            }
            if (baseResult)
                return base.ButtonProcess(sender, columnData, _configData._headerData);
            else
                return 0;
        }
        /// <summary>
        /// For each body row that has a StonesDetails key, reads its AgainestTransId id and
        /// PendingRNo. For every visible Text column that has an OtherTabId, it builds that
        /// sub-tab's configuration and reloads the sub-grid from JwlStonesDetails rows with the
        /// same RNo and TransId. It then stores the sub-configuration in the row's cell, carries
        /// the sub-tab totals into the row and recalculates.
        /// </summary>
        private void GettingBodyButtonSubValuesFromPendings()
        {
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);    
            ObservableCollection<FTransDynamicData> _bodyDataSource = _dexph.GetBodyDataSource(bfd);
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                for (int i = 0; i < _bodyDataSource.Count; i++)
                {
                    if (_bodyDataSource[i]._MyDict.ContainsKey(JwlColNames.StonesDetails.ToString()))
                    {
                        long transId = _bodyDataSource[i].GetCMDTValue("AgainestTransId").Id;
                        int rNo = _bodyDataSource[i].GetIntTValue("PendingRNo");
                        // Only columns that are of Text type, have an OtherTabId above 0 and are
                        // not hidden open sub-windows.
                        var colsList = bfd.bodyColsList.Where(y => (y.DataType.Equals(FDataTypes.Text.ToString()) && y.OtherTabId > 0) && !y.IsHidden).ToArray();
                        if (colsList != null && colsList.Count() > 0)
                        {
                            for (int j = 0; j < colsList.Count(); j++)
                            {
                                FTransFeaturesData dsource = new FTransFeaturesData(0);
                                if (this != null)
                                    dsource = GetSubWindowsConfigData(this, colsList[j].OtherTabId);
                                for (int l = 0; l < dsource.BfdList.Count; l++)
                                {
                                    // Each sub-tab grid is recreated and emptied before rows are
                                    // added, so only rows from this query appear in it.
                                    new FIDevExpHelper().RecreateDevExpBodyForButtons(dsource.BfdList[l], this);
                                    new FIDevExpHelper().ClearBodyDataSource(dsource.BfdList[l]);
                                    var colsDictionary = new FIDevExpHelper().GetBodyDict(dsource.BfdList[l]);
                                    // A dictionary with fewer than 2 columns is filled through
                                    // AddColumnsToDictionary before default rows are built from
                                    // it.
                                    if (colsDictionary.Count < 2)
                                        new LandevelTransViewProcess(this).AddColumnsToDictionary(dsource.BfdList[l], colsDictionary);
                                    var newbfd = new LandevelDesignerHelper().GetBFD(colsList[j].Address, dsource);
                                    // The Qty column is aliased StonesQty because each value is
                                    // copied into the new row under its result column name.
                                    var query = "select StoneId,Qty as StonesQty,Carat,StonesWeight,StonesAmount,StonesCharges from dbo.JwlStonesDetails where RNo = " + rNo + " and TransId = " + transId;
                                    var dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {                                            
                                        for (int di = 0; di < dt.Rows.Count; di++)
                                        {
                                            // Each new row starts from the default dictionary of
                                            // the sub-tab's columns plus a numeric Particulars of
                                            // 0, then takes every column of the query row by name.
                                            FTransDynamicData newRowData = new FTransDynamicData((new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(newbfd))));
                                            newRowData.AddMemberToDict(FCols.Particulars.ToString(), FDataTypes.Numeric.ToString(), 0);
                                            for (int k = 0; k < dt.Columns.Count; k++)
                                            {
                                                var col = dt.Columns[k];
                                                newRowData.AssignKeyValue(col.ColumnName, dt.Rows[di][col]);
                                            }
                                            _dexph.AddItemsToSource(newbfd, newRowData);
                                        }
                                        // The parent row's cell now holds the whole
                                        // sub-configuration, rows included.
                                        _bodyDataSource[i].AssignKeyValue(colsList[j].ColumnName, dsource);
                                        if (_dexph.GetBodyDataSource(dsource.BfdList[l]).Count() > 0)
                                        {
                                            // When DontRequiredDefaultRow is 0 and the sub-tab has
                                            // rows, one more row is appended: the result of
                                            // DataGridRowEditEnding, or a default row from
                                            // colsDictionary when that result is null.
                                            if (dsource.BfdList[l].DontRequiredDefaultRow == 0)
                                            {
                                                FTransDynamicData rData = null;
                                                if (this != null)
                                                {
                                                    rData = this.DataGridRowEditEnding(dsource.BfdList[l].dgBody, null, dsource.BfdList[l]);
                                                    if (rData != null)
                                                        _dexph.AddItemsToSource(dsource.BfdList[l], rData);
                                                    else
                                                        _dexph.AddItemsToSource(dsource.BfdList[l], new FTransDynamicData((new FV2DesignerHelper().GetDefaultDictionary(colsDictionary))));
                                                }
                                            }
                                        }
                                        // The sub-tab summary is updated first, so that
                                        // CarryForwordTotals copies current totals into the parent
                                        // row before the parent row and the bill totals are
                                        // recalculated.
                                        _dexph.UpdateBodySummaryData(dsource.BfdList[l]);
                                        new LandevelFormulaAndFunctionProcess().CarryForwordTotals(dsource.BfdList.ToArray(), _bodyDataSource[i]);
                                        _jwlCalHelper.CalculateAmounts(_bodyDataSource[i], _configData._headerData);
                                        _jwlCalHelper.JwlCalculations(_bodyDataSource[i], _configData._headerData, false, false);
                                        _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Inclusive and EGWC run the same steps: the header data is passed as both the row and the
        /// header with both flags true, every body row is recalculated, then the total before
        /// roundoff and CalculateBV run. The base result is always returned.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    var bfdNew = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            _jwlCalHelper.JwlCalculations(_configData._headerData, _configData._headerData, true, true);
                            _jwlCalHelper.JwlCalculationsForAllRows(bfdNew, _configData._headerData, true, true);
                            _jwlCalHelper.CalculateBVBfrRoundoff(bfdNew, _configData);
                            _jwlCalHelper.CalculateBV(_configData);
                            break;
                        case "EGWC":
                            _jwlCalHelper.JwlCalculations(_configData._headerData, _configData._headerData, true, true);
                            _jwlCalHelper.JwlCalculationsForAllRows(bfdNew, _configData._headerData, true, true);
                            _jwlCalHelper.CalculateBVBfrRoundoff(bfdNew, _configData);
                            _jwlCalHelper.CalculateBV(_configData);
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.Body.ToString()))
                {
                    var bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowData != null)
                    {
                        string columnName = columnData.ColumnName;
                        switch (columnName)
                        {

                        }
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        /// <summary>
        /// Enter in the Barcode column runs the barcode adding process with the
        /// BarcodeInReverseReceipts query key. The Barcode cell is then emptied and the totals are
        /// recomputed. Every key press still reaches the base handler.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {

            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.ColumnName.Equals(FCols.Barcode.ToString()))
                    {
                        // The barcode process object is disposed when the using block ends.
                        using (var bh = new JwlSIBarcodeAddingProcess(this, null))
                        {
                            bh.BarcodeAddingProcess(columnData, _configData, FMData.MenuItemId, CYRARELQueriesEnum.BarcodeInReverseReceipts.ToString());
                        }
                        var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                        // Empties the Barcode cell, so the next scan starts from a blank value.
                        rowData.AssignKeyValue(FCols.Barcode.ToString(), string.Empty);
                        new JwlCalculationHelper().CalculateBVBfrRoundoff(bfd, _configData);
                        new JwlCalculationHelper().CalculateBillValueAndBalance(_configData);
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        #endregion
        /// <summary>
        /// Both the config button and restore rebuild the columns from a new empty features object,
        /// so they return equivalent configurations.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new JwlScreenConfigData().GetTransactionColumns(this.FMData, new FTransFeaturesData(0), this);
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new JwlScreenConfigData().GetTransactionColumns(this.FMData, new FTransFeaturesData(0), this);
        }
        /// <summary>
        /// The menuItemId argument selects the other-tab columns; the trailing 1 is passed as
        /// given.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new JwlScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
        }
        /// <summary>
        /// After constructing the window inside the using block, recomputes the total before
        /// roundoff, then CalculateBV, then bill value and balance.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (var win = new FChargesDeductionsUC(_configData._headerData, 2, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }
        /// <summary>
        /// Same total sequence as the charges and deductions window, run after constructing the
        /// payments window.
        /// </summary>
        private void PaymentsProcess()
        {
            using (var win = new FInfinityPayments(_configData._headerData, 2, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }        
        /// <summary>
        /// Opens bills adjustments with the BillsAdjustments pending type and ends with
        /// AssignCashCardValues instead of the bill value and balance step.
        /// </summary>
        private void BAButtonProcess()
        {
            int pendingType = Convert.ToInt32(PendingType.BillsAdjustments);
            using (var win = new FBillsAdjustments(_configData._headerData, pendingType))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.AssignCashCardValues(_configData);
            }
        }
        private void BtnCustomerSearch()
        {
            using (var win = new FCustomerSearch(_configData._headerData))
            {

            }
        }
        private void BtnCustomerCreation()
        {
            using (var win = new FCustomerCreation(_configData._headerData))
            {

            }
        }
        /// <summary>
        /// After constructing the credit voucher window over the header data, recomputes the same
        /// three totals as the charges and deductions window.
        /// </summary>
        private void CreditVoucherProcess()
        {
            using (var win = new JwlOGCreditVoucherWin(_configData._headerData))
            {                
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }
        /// <summary>
        /// A warning box is shown only when the header Branch has no positive Id.
        /// </summary>
        private void BtnSearchPanel()
        {
            var branch = _configData._headerData.GetCMDTValue(FCols.Branch.ToString());
            if (branch.Id > 0)
            {
                
            }
            else
            {
                var obj = new CustomMessageBox(MessageType.Warning, "Please select the Bin.");
                obj.ShowDialog();
            }
        }
        /// <summary>
        /// The Add helper is built with the gold rate dictionary; SRAdd below builds it without
        /// one.
        /// </summary>
        private void AddButtonClickProcess(TransColumnPropertiesData columnData)
        {
            new JwlAddProcessHelper(goldRatesDictList).AddProductsButtonProcess(_configData);
        }
        private void AddButtonClickProcessForSR(TransColumnPropertiesData columnData)
        {
            new JwlAddProcessHelper().AddProductsButtonProcess(_configData);
        }
        /// <summary>
        /// Creates and disposes the stones window over the given row.
        /// </summary>
        private void StoneDetailsButtonClickProcess(FTransDynamicData rowData)
        {
            using (var win = new JwlStonesDetailsUC(rowData))
            {

            }
        }
        private void OldGoldButtionClickProcess(FTransDynamicData rowData)
        {
            using (var win = new JwlOldGoldUC(rowData))
            {

            }
        }
        #region BodyValuesFilling
        /// <summary>
        /// Handles the main body tab (tabId 0 with Body address) and the Ledger tab; other tabs do
        /// nothing. On the body tab, the row and the totals are calculated and then the
        /// tab-specific step runs, with editClicked true only when transactionType equals the
        /// EditTransaction name.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            if (tabId == 0 && bfd.address.Equals(FTabs.Body.ToString()))
            {
                bool editClicked = false;
                if (TypeOfInterface.EditTransaction.ToString().Equals(transactionType))
                    editClicked = true;
                if (!string.IsNullOrEmpty(transactionType))
                {
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                    _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                    _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                }
                else
                {
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                    _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                    _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                }
                BodyValuesFillingProcessForTransation(bfd, rowData, transId, tabId, editClicked, transactionType);
            }
            else if (tabId.Equals((int)LedgerTabIds.Ledger))
            {
                // Ledger tab rows recompute charges, deductions and taxes, with false as the flag.
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }
        /// <summary>
        /// Only the B1 tab is handled. The row number is LinkedId when ProductId has a value and
        /// Particulars otherwise; for example, a row with ProductId "15" and LinkedId 3 gets rNo 3.
        /// Barcodes are then assigned and their properties filled before the row and totals are
        /// recalculated.
        /// </summary>
        private void BodyValuesFillingProcessForTransation(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, string transactionType)
        {
            long itemId = rowData.GetLongTValue(FCols.ProductId.ToString());
            switch (bfd.address)
            {
                case "B1":
                    int rNo = 0;
                    string colName = FCols.Particulars.ToString();
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.ProductId.ToString())))
                    {
                        rNo = rowData.GetIntTValue(FCols.LinkedId.ToString());
                        colName = FCols.LinkedId.ToString();
                    }
                    else
                        rNo = rowData.GetIntTValue(FCols.Particulars.ToString());
                    new LandevelTransHelper().SetProductProperties(rowData, FCols.ProductMst.ToString());
                    // The header Branch id is passed to the barcode assignment.
                    long branch = _configData._headerData.GetCMDTValue(FCols.Branch.ToString()).Id;
                    new JwlTransHelper().AssignJwlBarcodes(transId, rNo, rowData, tabId, itemId, FCols.Barcodes.ToString(), editClicked, branch, transactionType);
                    // Barcode properties are filled using the header branch and the voucher date
                    // formatted as yyyy-MM-dd.
                    new JwlTransHelper().BarcodePropetiesFillingProcessInEdit(rowData.GetStringTValue(FCols.Barcodes.ToString()), _configData._headerData.GetCMDTValue(FCols.Branch.ToString()).Id, _configData._headerData.GetDateTimeTValue(FCols.VoucherDate.ToString()).ToString("yyyy-MM-dd"), rowData);
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                    _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                    _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                    break;
            }
        }
        #endregion
        /// <summary>
        /// The sales modify helper runs first, then the base modify processing on the same row.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new JwlModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
        #region BillValueCalculation
        /// <summary>
        /// A non-empty typeOfInterface uses the edit-mode bill calculation and rebuilds the header
        /// CVNo list. Otherwise the normal totals run. The base calculation follows in both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _jwlCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
                AssignCreditVoucherNo();
            }
            else
            {
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }
        #endregion
        /// <summary>
        /// When the header CV cell holds an FTransFeaturesData, the CVNo values of its Body rows
        /// are joined with commas into the header CVNo. For rows "A1", "A2" and "A3" the result is
        /// "A1,A2,A3". With no rows, CVNo is left unchanged.
        /// </summary>
        private void AssignCreditVoucherNo()
        {
            if (_configData._headerData.GetTValue(JwlColNames.CV.ToString()) != null && _configData._headerData.GetTValue(JwlColNames.CV.ToString()) is FTransFeaturesData)
            {
                var gValues = (FTransFeaturesData)(object)_configData._headerData.GetTValue(JwlColNames.CV.ToString());
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), gValues);
                var countCVBodyRowData = _dexph.GetBodyDataSource(bfd).ToList();
                if (countCVBodyRowData.Count() > 0)
                {
                    string vNoList = string.Empty;
                    for (int i = 0; i < countCVBodyRowData.Count; i++)
                    {
                        // True only for the last index, so the final value is appended without a
                        // trailing comma.
                        if (!(countCVBodyRowData.Count > i + 1))
                            vNoList += countCVBodyRowData[i].GetStringTValue(JwlColNames.CVNo.ToString());
                        else
                            vNoList = vNoList + countCVBodyRowData[i].GetStringTValue(JwlColNames.CVNo.ToString()) + ",";
                    }
                    _configData._headerData.AssignKeyValue(JwlColNames.CVNo.ToString(), vNoList);
                }
            }
        }
        #region Import.
        /// <summary>
        /// Runs the column import for this menu item and returns 0.
        /// </summary>
        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }
        /// <summary>
        /// Runs this screen's browse-and-import first, then the base version.
        /// </summary>
        public override int BrowseAndImport(CustomWindow win)
        {
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);
        }
        public override int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }
        /// <summary>
        /// Loads master data into the body from _viewModel._ifd. Each row's comma-separated
        /// Barcodes become a BarcodeNos list of CommonMstData, built according to the menu's
        /// barcode type. The row is then recalculated with both flags true, the base body functions
        /// run, and the updated source is assigned back to the grid.
        /// </summary>
        void ImportCalculationProcess()
        {
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            ObservableCollection<FTransDynamicData> _bodyDataSource;
            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            _bodyDataSource = _dexph.GetBodyDataSource(bfd);
            for (int dr = 0; dr < _bodyDataSource.Count(); dr++)
            {
                string barcodes = _bodyDataSource[dr].GetStringTValue(FCols.Barcodes.ToString());
                if (!string.IsNullOrEmpty(barcodes))
                {
                    // Split keeps empty entries, so "A,,B" yields three values, the middle one
                    // empty.
                    string[] barcodeValues = barcodes.Split(',');
                    if (barcodeValues != null && barcodeValues.Count() > 0)
                    {
                        string transBarcodeType = new JwlMenuHelper().GetTransBarcodeTypes(FMData);
                        var gridObj = new List<CommonMstData>();
                        for (int brCnt = 0; brCnt < barcodeValues.Count(); brCnt++)
                        {
                            if (transBarcodeType.Equals(TransBarcodeTypes.BarcodeId.ToString()))
                            {
                                // Under the BarcodeId type each value is stored with id 0; for
                                // example "A,B" gives two entries (0,"A") and (0,"B").
                                gridObj.Add(new CommonMstData(0, barcodeValues[brCnt]));
                            }
                            else if (transBarcodeType.Equals(TransBarcodeTypes.BarcodeMstId.ToString()))
                            {
                                // Each single quote in the barcode is doubled before the text is
                                // placed inside the quoted literal; the lookup returns the
                                // matching BarcodeId.
                                string query = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + barcodeValues[brCnt].Replace("'", "''") + "'";
                                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                                // A barcode with no master row is skipped, so the list can be
                                // shorter than the split values.
                                if (!string.IsNullOrEmpty(result))
                                {
                                    gridObj.Add(new CommonMstData(Convert.ToInt32(result), barcodeValues[brCnt]));
                                }
                            }
                        }
                        _bodyDataSource[dr].AddMemberToDict(FCols.BarcodeNos.ToString(), FDataTypes.Dict.ToString(), gridObj);
                    }
                }
                _jwlCalHelper.JwlCalculations(_bodyDataSource[dr], _configData._headerData, true, true);
                base.AllBodyFunctionsCalculations(_bodyDataSource[dr], bfd.bodyColsList, string.Empty);
            }

            _dexph.AssignItemSourceToDataGrid(bfd, _bodyDataSource);
        }
        /// <summary>
        /// Looks up the import features for this menu item. When it has header columns, it prepares
        /// _configData from freshly built transaction columns and runs the browse and import. A
        /// non-empty result redesigns the screen and binds the body grid. With no header columns a
        /// warning is shown. The window is closed in every path.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess p = new LandevelImportProcess();
            ImportFeaturesData dsource = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (dsource.headerList.Count() > 0)
            {
                // _configData is replaced by the import-prepared configuration, which the redesign
                // below then lays out.
                _configData = p.TransactionImportColumnsPreparation(dsource, new JwlScreenConfigData().GetTransactionColumns(this.FMData, _configData, this), this);
                var result = p.TransBrowseAndImportProcess(FMData, _configData, dsource);
                if (!string.IsNullOrEmpty(result))
                {
                    // The redesign creates a new view model, so _ifd is assigned only after it;
                    // assigning it earlier would be lost.
                    ImportDesignProcess();
                    _viewModel._ifd = dsource;
                    var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    // Binds the body grid directly to the default view of its data table.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
            {
                var obj = new CustomMessageBox(MessageType.Warning, "Import Columns Not found.");
                obj.ShowDialog();
            }
            win.Close();
        }        
        /// <summary>
        /// Recreates the validation helper, the view model, the grid, the designer and the panel,
        /// then redesigns from the current _configData; anything held in the previous view model is
        /// dropped.
        /// </summary>
        private void ImportDesignProcess()
        {
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }
        public override int ImportSaveTransaction()
        {
            // Saves the imported rows using the import features stored in the view model.
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }
        /// <summary>
        /// Recomputes the body total before roundoff and the header bill value and balance from the
        /// body tab in _configData, then returns 0.
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            return 0;
        }
        #endregion
    }
}
