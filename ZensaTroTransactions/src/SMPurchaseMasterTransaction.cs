/*
 * Runs a purchase entry screen whose header and body grids are built from a column configuration
 * and a role-based overlay in the constructor. Control events are routed by column address, where
 * an "H" prefix means a header field and a "B" prefix means a body tab, and then by column name
 * into the calculation helpers. Handlers that change quantities, rates, discounts or rows
 * typically finish by recomputing the pre-roundoff value and then the bill value and balance.
 * Save, update, print, reprint and delete check validation where needed and hand the database work
 * to helpers; an empty result string counts as success. All of these paths read and write the
 * shared _configData, which holds the header data and the list of body tabs (BFDs).
 */
using ZendaVan.LandevelDesigner;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using GarlaRex;
using ZendaVan.BriroRen;
using System.Text;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using TalleTor.Constants;
using ZendaVan.BriroRen.Import;
using System.Data;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using System.Collections.ObjectModel;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System.IO;
using System.Xml.Linq;
namespace ZensaTro.Transactions
{
    /// <summary>
    /// Overrides the screen hooks of LandevelBaseTrans. Several overrides do their
    /// purchase-specific work first and then call the base method with the same arguments.
    /// ButtonProcess is an exception: it passes the header data to the base instead of the row.
    /// </summary>
    public class SMPurchaseMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Runs the header and body checks in ValidTransaction. ImportDesignProcess replaces it
        /// with a new instance when the screen is rebuilt for an import.
        /// </summary>
        LandevelTransValidationHelper _valHel = new LandevelTransValidationHelper();
        /// <summary>
        /// Grid that the designer fills with header and body controls. Design stores back the grid
        /// that BodyDesignProcess returns, so code holding an older reference can end up pointing
        /// at a replaced grid.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Panel produced by MainGridProcess around mainGrid; Design makes it the window Content,
        /// so it must exist before Design runs.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Row, header and total calculations. Its three boolean flags decide which parts of a row
        /// are recomputed, and the handlers below pass different combinations depending on which
        /// field changed.
        /// </summary>
        public SMCalculationHelper _smCalHelper;
        /// <summary>
        /// Supplies the main panel for mainGrid and runs the screen loading process when the Loaded
        /// event fires.
        /// </summary>
        public LandevelTransProcess _oth;
        /// <summary>
        /// Designer that builds the header and body layout and carries out row delete, modify,
        /// copy, paste and edit-ending on behalf of this screen.
        /// </summary>
        LandevelTransDesigner _dh;
        /// <summary>
        /// Builds the save query and the after-save and after-update messages. It also receives
        /// values handed back from dialogs, such as _transId from the delete window, the manual
        /// voucher fields and the import features in _ifd. It is replaced in ImportDesignProcess,
        /// which is why import state must be written to it afterwards.
        /// </summary>
        internal FTransViewModel _viewModel;
        /// <summary>
        /// Reads the observable row collection behind a body tab and rebinds a collection to that
        /// tab's grid.
        /// </summary>
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// Per-row purchase maths: discount per quantity, purchase cost, margins, selling amounts
        /// derived from margins, RSP discount and Net RSP.
        /// </summary>
        SMTransHelper _smHelper;
        /// <summary>
        /// Maps single characters of a formatted cost to replacement text. It is filled once from
        /// the settings XML at construction and stays null when no RateConversion element is found,
        /// in which case RateConversionProcess does nothing.
        /// </summary>
        private Dictionary<string, string> RateConversionList;
        /// <summary>
        /// Row held by the Copy menu item and passed to Paste. It keeps its value until the next
        /// Copy, so one copied row can be pasted several times, and a Paste before any Copy passes
        /// null.
        /// </summary>
        FTransDynamicData copyRowData;
        public List<long> dupBarcodeTransIdList = null;

        /// <summary>
        /// Setup order matters: the configuration must exist before Design lays out the grids, and
        /// the header data must exist before the rate conversion settings query substitutes values
        /// from it.
        /// </summary>
        public SMPurchaseMasterTransaction(LandevelMenuItemData fmData)
            : base(fmData)
        {
            this.FMData = fmData;
            _viewModel = new FTransViewModel(this.FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            // Starts from an empty features object. GetTransactionColumns fills it and returns the
            // object the rest of the constructor works with.
            _configData = new FTransFeaturesData();

            // The screen's own column set is built first, then the role-based configuration is
            // applied on top. Swapping the two would let the defaults override the role settings.
            _configData = new SMScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            // The panel must be created before Design, because Design assigns it as the screen
            // content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Loading runs on the WPF Loaded event rather than in the constructor, so the screen
            // load process sees the designed controls.
            this.Loaded += BaseTransaction_Loaded;

            // This runs after Design so the header data exists when its values are substituted
            // into the settings query.
            RateConversionListGetting();
        }
        /// <summary>
        /// Hands the current edit id and the base class's viewClicked flag to the screen loading
        /// process, so the load can tell a fresh screen from an opened bill. It is virtual so a
        /// derived screen can change what happens on load.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, this._configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// Sets the content before filling the grid, so the panel that is already attached gets
        /// populated. The header is designed before the body on the same grid.
        /// </summary>
        private void Design()
        {
            Content = mainGridPanel;
            this._dh.GetHeaderDesignProcess(this._configData, this.mainGrid);
            this.mainGrid = this._dh.BodyDesignProcess(this._configData, this.mainGrid);
        }

        /// <summary>
        /// Returns the deleted row for Delete and null for every other menu item, including Modify,
        /// Copy and Paste.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            // A null sender, or a sender that is not a CustomMenuItem, falls through to the null
            // return. Headers are matched by exact text, so any other caption does nothing.
            if (sender != null)
            {
                var item = sender as GarlaRex.ControlFactory.CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        // The row is removed before totals are recomputed, so the bill value no
                        // longer includes it.
                        FTransDynamicData delRowData = _dh.RowDeleteProcess(item, _configData, this);
                        // The tab is found by the menu item's address, so the pre-roundoff value
                        // is recomputed from the tab the row was deleted from.
                        BFD bfd = _fdh.GetBFD(item.address, _configData);
                        // Pre-roundoff value first, then bill value and balance. The same pair, in
                        // this order, follows every change that affects totals on this screen.
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        return delRowData;
                    }
                    else if (item.Header.Equals("Modify"))
                    {
                        FTransDynamicData modifyRowData = _dh.RowModifyProcess(item, _configData, this);
                    }
                    else if (item.Header.Equals("Copy"))
                    {
                        // Copy only captures the row. Nothing is recalculated until a Paste adds
                        // it.
                        copyRowData = _dh.RowCopyProcess(item, _configData);
                    }
                    else if (item.Header.Equals("Paste"))
                    {
                        // The paste uses whatever copyRowData currently holds. Totals are not
                        // recomputed in this method after the paste.
                        _dh.RowPasteProcess(item, _configData, copyRowData, this);
                    }
                }
            }
            return null;
        }
        public override LandevelMenuItemData FMData { get; set; }
        #region ValidTransaction
        /// <summary>
        /// Header checks run first, and body checks are reached only when the header passes, so a
        /// header error stops validation before any body row is examined.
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
        #endregion
        #region SaveTransaction
        public override int SaveTransaction()
        {
            // The form is cleared only after a successful save. On failure the entered bill stays
            // on screen for correction. The result is 1 either way.
            if (SaveProcess()) TransClearProcess();
            return 1;
        }
        /// <summary>
        /// Shared by SaveTransaction and PrintTransaction. It returns false, without saving or
        /// showing a message, when FMData.UserTransaction is false, and also returns false when
        /// validation fails or the database reports an error.
        /// </summary>
        public bool SaveProcess()
        {
            // Commit any pending cell edit on every body tab first, so validation and the save
            // query see the values the user last typed.
            RowEditEndingProcessBeforeSave();
            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string maxNo = SavingTransaction();
                    // The database helper returns an empty string on success and an error text
                    // otherwise, so an empty result means saved.
                    if (string.IsNullOrEmpty(maxNo))
                    {
                        this._viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    else (new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.")).ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Ends editing on each body tab by calling RowEditEndingProcess with a null sender and
        /// null event arguments, so pending cell values reach the row data.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }
        /// <summary>
        /// Builds the full save statement from the configuration and the screen functionality list
        /// and runs it as one query. The returned string is the database helper's result, which
        /// SaveProcess treats as success when empty.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder insertQuery = new StringBuilder();
            string FTransQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            insertQuery.AppendLine(FTransQuery);
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(insertQuery.ToString());
        }
        /// <summary>
        /// Clears the header before the body. It is virtual, and a successful save, print or
        /// reprint calls it to reset the screen.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess(this._configData);
            _fdh.BodyClearProcess(this._configData);
        }
        #endregion
        #region EditTransaction
        /// <summary>
        /// Editing adds nothing of its own; the base class loads the chosen bill, which then
        /// reaches BodyValuesFilling and BillValueCalculation here.
        /// </summary>
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }
        #endregion
        #region UpdateTransaction
        /// <summary>
        /// Refreshes the screen only after a successful update. The return value is 0 whether or
        /// not the update went through.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            // Only an existing bill (edit id above zero) can be updated. A fresh screen returns
            // false without validating.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is prepared for the bill currently in edit, using the same
                    // functionality list as the save path.
                    string EditFTransUpdateQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, this._configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);
                    string msg = new GetDataBaseResultHelper().ExecuteQueryFromDB(EditFTransUpdateQuery);
                    // An empty message means the update succeeded, as in the save path.
                    if (string.IsNullOrEmpty(msg))
                    {
                        this._viewModel.GetMsgAfterUpdate(this._configData, this.FMData);
                        return true;
                    }
                    else (new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.")).ShowDialog();
                }
            }
            return false;
        }
        #endregion
        #region UpdatePrintTransaction
        /// <summary>
        /// Prints only when the update succeeds, then refreshes the screen, just as
        /// UpdateTransaction does. A failed update prints nothing, and the result is 0 in either
        /// case.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                // Print mode 1 is the normal print, shared with PrintTransaction. Reprint passes
                // 2.
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion
        #region PrintDesignTransaction
        /// <summary>
        /// Opens the print designer in Invoice mode, using the current configuration.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, TalleTor.LandevelEnums.LandevelPrintMode.Invoice, _configData);
        }
        #endregion
        #region PrintTransaction
        /// <summary>
        /// Saves, prints in mode 1, then clears the screen. When the save fails nothing is printed
        /// or cleared and the entered bill stays, yet the method still returns true.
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
        #region ReprintTransaction
        /// <summary>
        /// The showWindow flag is passed to the reprint process, which returns the chosen bill id.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long billId = new ZendaVan.BriroRen.TransHelper.TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            // A positive id means the user picked a bill to reprint. Zero or less means the dialog
            // was cancelled, so nothing is printed or cleared.
            if (billId > 0)
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }
        #endregion
        #region CancelTransaction
        /// <summary>
        /// Cancel performs no work of its own and returns 1.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }
        #endregion
        #region DeleteTransaction
        /// <summary>
        /// Runs the delete flow and returns 0 whatever DeleteTransactionProcess returned.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// The header's transaction date is passed as text both to the delete window and to the
        /// delete mechanism. deleteStockQuery is handed on as null, and the stock change travels in
        /// the separate current-stock query instead.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] deleteStockQuery = null;
            FTransDeleteHelper _delHelper = new FTransDeleteHelper();
            // The selected bill id comes back through _viewModel._transId. Zero means nothing was
            // chosen and the delete is skipped.
            V2DeleteTransWindow win = _delHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.FTransDate.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                // This query adjusts current stock for the deleted bill. It is handed to the
                // delete mechanism so the stock change and the deletion run together.
                string deleteSMFCurrentstock = new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                // The voucher series and number come from the delete window, so win must be
                // non-null whenever _transId is positive.
                return _delHelper.DeleteMechanism(this, deleteStockQuery, _configData, _viewModel._transId, win.VoucherSeries, win.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.FTransDate.ToString()).ToString(), screenFunctionalityList, deleteSMFCurrentstock, showWindow);
            }
            return 0;
        }
        #endregion
        #region ViewTransaction
        /// <summary>
        /// The view helper is disposed by the using block before base.ViewTransaction runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess _view = new LandevelTransViewProcess(this))
            {
                long transId = _view.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }
        #endregion
        #region ManualVoucherTransaction
        /// <summary>
        /// The manual voucher dialog writes its series, number and flag straight into the view
        /// model's fields through out parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            this._fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        #endregion
        #region ConfigureTransaction
        /// <summary>
        /// Opens the configuration dialog for this screen and always reports true.
        /// </summary>
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(this.FMData, this._configData, this);
            return true;
        }
        #endregion
        #region GettingTransactionDate
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            // Lock days are returned with the bill date so the base class can decide whether the
            // date is still editable.
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.FTransDate.ToString()));
        }
        #endregion
        #region DatePickerSelectedDateChanged
        /// <summary>
        /// Every case here only breaks, so the method returns 0 for header and body date pickers
        /// alike. The effects of a date change are applied on focus loss in LostKeyboardFocus,
        /// under the "Date" case.
        /// </summary>
        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                switch (columnData.ColumnName)
                {
                    case "Date":
                        break;
                    default:
                        break;
                }
            }
            else if (columnData.Address.StartsWith("B"))
            {
                switch (columnData.ColumnName)
                {
                    default:
                        break;
                }
            }
            return 0;
        }
        #endregion
        #region LostKeyboardFocus
        /// <summary>
        /// Header fields (address starting with "H") recalculate all rows or the header entry row.
        /// Body fields (address starting with "B") recalculate only the edited row. A null
        /// columnData skips both branches and goes straight to the base.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                // Header changes always work on the first body tab B1, whatever tab the user last
                // edited.
                BFD firstbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        // A date change can alter rates for every row, so all rows are
                        // recalculated before the totals.
                        _smCalHelper.SMCalculationsForAllRows(firstbfd, _configData._headerData, true, true, false);
                        _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;
                    case "STToBranch":
                        // A branch change reloads the ToLocation choices, and a location change
                        // reloads the bin choices in LinkedId, so the three pickers cascade from
                        // branch to bin.
                        _fdh.GetLocationsByBranch(columnData.ColumnName, SMColsNames.ToLocation.ToString(), _configData._headerData);
                        break;
                    case "ToLocation":
                        _fdh.GetBinsByLocation(columnData.ColumnName, SMColsNames.LinkedId.ToString(), _configData._headerData);
                        break;
                    case "PriceListId":
                        _smCalHelper.SMCalculationsForAllRows(firstbfd, _configData._headerData, true, true, false);
                        // The header's own entry row (HProduct, HQty and so on) is also recomputed
                        // under the new price list, so a product not yet added picks up the new
                        // rate.
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                        _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;
                    case "TaxClassId":
                        // Unlike the price list case, the first flag is false here: tax class
                        // changes recompute taxes without reloading rates.
                        _smCalHelper.SMCalculationsForAllRows(firstbfd, _configData._headerData, false, true, false);
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;
                    case "HProduct":
                        // All three flags are true, the same as for ProductAlias, so choosing a
                        // product recomputes the header entry row in full.
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    case "HQty":
                    case "HRate":
                    case "HDiscRate":
                    case "HDisc":
                        // The same flags as body Qty and Rate edits, so rates are not reloaded
                        // when quantity or discount changes.
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                        break;
                    case "ProductAlias":
                        // The alias is first resolved into a product, and then the header entry
                        // row is computed exactly as for HProduct.
                        _fdh.ProductAliasProcess(_configData);
                        _smCalHelper.SMHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                        break;
                    case "RoundoffTypeId":
                        BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                        // Changing the roundoff type touches only the totals. No row is
                        // recalculated.
                        _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;
                    case "BVBfrRoundoff":
                        // An edited pre-roundoff value is kept as typed; only the bill value and
                        // balance are derived from it.
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    default:
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                // Body edits look up the tab by the column's own address, so the totals are
                // computed from the tab that was edited.
                BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                if (rowData != null)
                {
                    // Cost is read once before the switch. The MRP, RSP and WSP margin cases work
                    // from the stored cost and do not recompute it.
                    decimal pCost = rowData.GetDecimalTValue(SMColsNames.PCost.ToString());
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                        case "Rate":
                            // Only the second flag is set, so a quantity or rate edit recomputes
                            // amounts and taxes without reloading the product's rate.
                            _smCalHelper.SMCalculations(rowData, _configData._headerData, false, true, false);
                            // Order matters: per-quantity discount feeds the purchase cost, and
                            // that cost feeds the margin-based selling amounts.
                            _smHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.FTSPDisc.ToString()), rowData.GetDecimalTValue(FCols.FTRate.ToString()));
                            _smHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.FTCostRate.ToString()), rowData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()),_configData);
                            _smHelper.CalculateAmountsByMargins(rowData);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                        case "DiscRate":
                            // A zero discount rate also zeroes the discount amount, so no stale
                            // amount survives the recalculation.
                            if (rowData.GetDecimalTValue(FColumnNames.DiscRate.ToString()).Equals(Convert.ToDecimal(0))) rowData.AssignKeyValue(FColumnNames.Disc.ToString(), Convert.ToDecimal(0));
                            _smCalHelper.SMCalculations(rowData, _configData._headerData, false, true, false);
                            _smHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.FTSPDisc.ToString()), rowData.GetDecimalTValue(FCols.FTRate.ToString()));
                            _smHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.FTCostRate.ToString()), rowData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), _configData);
                            _smHelper.CalculateAmountsByMargins(rowData);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            // Net RSP is the selling rate less the RSP discount, for example 500 -
                            // 50 = 450.
                            rowData.AssignKeyValue(SMColsNames.NetRSP.ToString(), rowData.GetDecimalTValue(FCols.FTSPRate.ToString()) - rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
                            break;
                        case "Disc":
                            // Editing the discount amount derives the rate from it, so the
                            // calculations below work from a consistent rate.
                            decimal disc = _smHelper.RSPDiscRateCalculation(rowData.GetDecimalTValue(FCols.FTRate.ToString()), rowData.GetDecimalTValue(FCols.FTDisc.ToString()));
                            rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), disc);
                            _smCalHelper.SMCalculations(rowData, _configData._headerData, false, true, false);
                            _smHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.FTSPDisc.ToString()), rowData.GetDecimalTValue(FCols.FTRate.ToString()));
                            _smHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.FTCostRate.ToString()), rowData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), _configData);
                            _smHelper.CalculateAmountsByMargins(rowData);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            rowData.AssignKeyValue(SMColsNames.NetRSP.ToString(), rowData.GetDecimalTValue(FCols.FTSPRate.ToString()) - rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
                            break;
                        case "GMD":
                            // GMD uses its own calculation and then refreshes the totals. Cost,
                            // margins and Net RSP are not recomputed in this case.
                            _smCalHelper.CalculateAfterGMDValues(rowData, _configData._headerData);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "MRP":
                            // Only the margin is updated. Editing the margin instead derives MRP
                            // back from cost, so each field drives the other.
                            decimal mpMargin = _smHelper.MRPMarginCalculation(pCost, rowData.GetDecimalTValue(FCols.FTMRP.ToString()));
                            rowData.AssignKeyValue(SMColsNames.MRPMargin.ToString(), mpMargin);
                            break;
                        case "MRPMargin":
                            decimal mrp = _smHelper.MRPCalculationByMargin(rowData.GetDecimalTValue(SMColsNames.MRPMargin.ToString()), pCost);
                            rowData.AssignKeyValue(FCols.FTMRP.ToString(), mrp);
                            break;
                        case "RSP":
                            // Changing RSP refreshes its margin, then the RSP discount from the
                            // stored discount rate, then Net RSP from both.
                            decimal RSPMargin = _smHelper.RSPMarginCalculation(pCost, rowData.GetDecimalTValue(FCols.FTSPRate.ToString()));
                            rowData.AssignKeyValue(SMColsNames.RSPMargin.ToString(), RSPMargin);
                            decimal RSPDisc = _smHelper.RSPDiscCalculation(rowData.GetDecimalTValue(FCols.FTSPRate.ToString()), rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
                            rowData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), RSPDisc);
                            decimal netRSP = _smHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.FTSPRate.ToString()), RSPDisc);
                            rowData.AssignKeyValue(SMColsNames.NetRSP.ToString(), netRSP);
                            break;
                        case "RSPMargin":
                            // The inverse of the RSP case: the rate is derived from margin and
                            // cost, and the discount and Net RSP follow from the new rate.
                            decimal rsp = _smHelper.RSPCalculationByMargin(rowData.GetDecimalTValue(SMColsNames.RSPMargin.ToString()), pCost);
                            rowData.AssignKeyValue(FCols.FTSPRate.ToString(), rsp);
                            decimal rspDisc = _smHelper.RSPDiscCalculation(rsp, rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
                            rowData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), rspDisc);
                            decimal netRSP1 = _smHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.FTSPRate.ToString()), rspDisc);
                            rowData.AssignKeyValue(SMColsNames.NetRSP.ToString(), netRSP1);
                            break;
                        case "RSPDiscRate":
                            decimal rspDisc1 = _smHelper.RSPDiscCalculation(rowData.GetDecimalTValue(FCols.FTSPRate.ToString()), rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
                            rowData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), rspDisc1);
                            decimal netRSP2 = _smHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.FTSPRate.ToString()), rspDisc1);
                            rowData.AssignKeyValue(SMColsNames.NetRSP.ToString(), netRSP2);
                            break;
                        case "RSPDisc":
                            decimal rspDiscRate5 = _smHelper.RSPDiscRateCalculation(rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()), rowData.GetDecimalTValue(FCols.FTSPRate.ToString()));
                            rowData.AssignKeyValue(SMColsNames.RSPDiscRate.ToString(), rspDiscRate5);
                            // A zero derived rate also forces the discount amount to zero before
                            // Net RSP is taken.
                            if (rspDiscRate5 == Convert.ToDecimal(0)) rowData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), Convert.ToDecimal(0));
                            decimal netRSP3 = _smHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.FTSPRate.ToString()), rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
                            rowData.AssignKeyValue(SMColsNames.NetRSP.ToString(), netRSP3);
                            break;
                        case "WSP":
                            // The WSP margin is taken from the cost read before the switch, the
                            // same way MRP and RSP margins are.
                            decimal wspMargin = _smHelper.WSPMarginCalculation(pCost, rowData.GetDecimalTValue(SMColsNames.WSP.ToString()));
                            rowData.AssignKeyValue(SMColsNames.WSPMargin.ToString(), wspMargin);
                            break;
                        case "WSPMargin":
                            // Note the argument order: WSPCalculationByMargin takes cost first,
                            // while MRPCalculationByMargin and RSPCalculationByMargin take margin
                            // first.
                            decimal wsp = _smHelper.WSPCalculationByMargin(pCost, rowData.GetDecimalTValue(SMColsNames.WSPMargin.ToString()));
                            rowData.AssignKeyValue(SMColsNames.WSP.ToString(), wsp);
                            break;
                        case "TokenRate":
                            // Token rate and token amount exclude each other. A positive entry in
                            // one clears the other, and zero leaves both untouched.
                            if(rowData.GetDecimalTValue(SMColsNames.TokenRate.ToString())>0) rowData.AssignKeyValue(SMColsNames.TokenAmt.ToString(), Convert.ToDecimal(0));
                            break;
                        case "TokenAmt":
                            if (rowData.GetDecimalTValue(SMColsNames.TokenAmt.ToString()) > 0) rowData.AssignKeyValue(SMColsNames.TokenRate.ToString(), Convert.ToDecimal(0));
                            break;
                        default:
                            break;

                    }
                }
            }
            // The base runs after every case, including when columnData is null, so its own focus
            // handling always follows the purchase calculations.
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        #endregion
        #region ButtonClick
        /// <summary>
        /// Dispatches header buttons by column name and B1 body buttons by column name. The base
        /// call at the end receives the header data rather than the clicked row.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // B1 is looked up for every button, because the add buttons recompute totals from
                // it.
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "AddProducts":
                            // Adds purchase rows from the header inputs, then recomputes the
                            // totals whatever the add returned.
                            FTransDynamicData rw1 = AddButtonClickProcess();
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "OutAdd":
                            FTransDynamicData rw2 = OutAddButtonClickProcess();
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            if (rw2 != null)
                            {
                                // The H4 header inputs are cleared only when a row was added, so a
                                // rejected entry stays editable.
                                new LandevelDesignerHelper().HeaderClearProcessByAddress(_configData, FTabs.H4.ToString());
                            }
                            break;
                        case "PRAdd":
                            (new CustomMessageBox(MessageType.Warning, "Accepts only invoice(VoucherNo).")).ShowDialog();
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "Pay":
                            PaymentsProcess();
                            break;
                        case "PC":
                            // Opens party creation for the vendor column VenId, so a newly created
                            // party can fill that header field.
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, FCols.VenId.ToString());
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
                            break;
                        case "SP":
                            BtnSearchPanel();
                            break;
                        case "BBrowse":
                            BBrowseProcess();
                            break;
                        default:
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    // Body buttons act only on B1 and only when a row is present.
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "MBAdd":
                                // The manual barcode uses a new SMCalculationHelper instead of
                                // _smCalHelper, and the totals are not recomputed afterwards.
                                new SMCalculationHelper().SMManualBarcodeProcess(rowData, _configData);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
        #endregion
        #region Check Box Process
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            // The Inclusive toggle recomputes the header entry row and then every
                            // B1 row with the same flags as a tax class change, before the totals
                            // are refreshed.
                            _smCalHelper.SMCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _smCalHelper.SMCalculationsForAllRows(bfd, _configData._headerData, false, true, false);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "EFW":
                            if (_configData._headerData.GetBooleanTValue(SMColsNames.EFW.ToString()))
                            {
                                // Turning the option on refreshes only if it was off. Turning it
                                // off always refreshes.
                                if (!LoginUserOptions.EnableFootwear)
                                {
                                    // EnableFootwear lives on LoginUserOptions rather than on this
                                    // screen. It is set before RefreshTransaction so that the
                                    // rebuilt screen reads the new value.
                                    LoginUserOptions.EnableFootwear = true;
                                    RefreshTransaction();
                                }
                            }
                            else
                            {
                                LoginUserOptions.EnableFootwear = false;
                                RefreshTransaction();
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    // The B1 checkbox branch has no named cases, so it only reaches the base call.
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowData != null)
                    {
                        string columnName = columnData.ColumnName; 
                        switch (columnName)
                        {
                            default:
                                break;
                        }
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        #endregion
        #region TextBoxPreviewKeyDown
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            // Only the Enter key triggers barcode or bill-number handling. Every key still reaches
            // the base.
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    if (columnData.ColumnName.Equals(FCols.BarcodeBNo.ToString()))
                    {
                        // The scanned barcode is added to the body together with its bin. rowData
                        // must be non-null here, because the barcode box is then cleared on it.
                        new SMHelper().ProductBarcodeProcessWithBin(_configData);
                        // The barcode box is emptied after the product is added, ready for the
                        // next scan.
                        rowData.AssignKeyValue(FCols.BarcodeBNo.ToString(), string.Empty);
                        _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                    }
                    // This check is separate from the barcode check above, so each column is
                    // handled independently of the other.
                    if (columnData.ColumnName.Equals(FCols.HBillNo.ToString()))
                    {
                        string selectBill = _configData._headerData.GetStringTValue(FCols.HBillNo.ToString());
                        // An empty bill number does nothing. Otherwise its outward barcodes are
                        // pulled in and the box is cleared.
                        if (!string.IsNullOrEmpty(selectBill))
                        {

                            // Pulls the outward bill's barcodes into this inward entry using the
                            // named query, with no scheme applied.
                            new SMHelper().OutBarcodeAddingProcess(columnData, _configData, FMData.MenuItemId, CYRARELQueriesEnum.SMPOutBarcodesDataInInward.ToString(), SMSchemesTypes.None);
                            rowData.AssignKeyValue(FCols.HBillNo.ToString(), string.Empty);
                            _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _smCalHelper.CalculateBillValueAndBalance(_configData);
                        }
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        #endregion
        #region TransConfigButtonsOptions
        /// <summary>
        /// Configuration button click process 
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new SMScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        /// <summary>
        /// Configuration Restore default button click process
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new SMScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        #endregion
        #region GetSubWindowsConfigData
        /// <summary>
        /// Get Other Tabs Columns Data 
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new SMScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this, 1);
        }
        #endregion
        #region SM Transaction Add Button Process
        /// <summary>
        /// Adds the outward-product rows described by the header inputs. The row it returns tells
        /// ButtonProcess whether the H4 inputs should be cleared.
        /// </summary>
        private FTransDynamicData OutAddButtonClickProcess()
        {
            return new SMPurchaseAddProcess().AddButtonClickProcessForOutProducts(this._configData._headerData, this._configData);
        }
        /// <summary>
        /// Adds the purchase rows described by the header inputs, for the AddProducts button.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess()
        {
            return new SMPurchaseAddProcess().AddButtonClickProcessForPurchase(this._configData._headerData, this._configData);
        }

        #endregion
        #region NonFunctional Tabs
        /// <summary>
        /// Totals are recomputed while the charges control is still alive, inside the using block,
        /// and before it is disposed, so charge and deduction changes are included in the bill
        /// value.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (FChargesDeductionsUC chg = new FChargesDeductionsUC(_configData._headerData, 1, _configData._editTransDetails))
            {
                BFD firstbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
                _smCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }
        /// <summary>
        /// Uses the same pattern as the charges process: the payments control is created, the
        /// totals are recomputed, and then the control is disposed.
        /// </summary>
        private void PaymentsProcess()
        {
            using (FInfinityPayments pay = new FInfinityPayments(this._configData._headerData, 1, this._configData._editTransDetails))
            {
                BFD firstbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
                _smCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }
        #endregion
        #region SM Transaction Button Options
        private void BtnCustomerSearch()
        {
            using (FCustomerSearch cuSearch = new FCustomerSearch(_configData._headerData))
            {

            }
        }
        private void BtnCustomerCreation()
        {
            using (FCustomerCreation cuCreation = new FCustomerCreation(_configData._headerData))
            {
            }
        }
        private void BtnSearchPanel()
        {
            // The bin comes from the LinkedId header field. An id of zero or less shows a warning.
            CommonMstData binData = _configData._headerData.GetCMDTValue(FCols.LinkedId.ToString());
            if (binData.Id > 0)
            {
            }
            else (new CustomMessageBox(MessageType.Warning, "Please select the Bin.")).ShowDialog();
        }

        #endregion
        /// <summary>
        /// Hands the screen's import column setup to the import process and returns 0.
        /// </summary>
        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }
        #region BrowseAndImport
        /// <summary>
        /// Runs the purchase-specific browse first, then lets the base finish the import step with
        /// the same window.
        /// </summary>
        public override int BrowseAndImport(CustomWindow win)
        {
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);
        }
        #endregion
        #region Import Calculate
        public override int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }
        /// <summary>
        /// Turns imported grid rows into fully calculated purchase rows. Master data is attached
        /// first, barcodes are resolved next, and then each row passes through the calculation
        /// chain.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            ObservableCollection<FTransDynamicData> boxSource;
            // Master data for the imported rows is filled from the import features stored in
            // _viewModel._ifd, so BrowseAndImportProcess must have run first.
            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            boxSource = _dexph.GetBodyDataSource(bfd);
            // Each imported row goes through the same calculation chain as manual entry, then the
            // grid is rebound once at the end.
            for (int i = 0; i < boxSource.Count(); i++)
            {
                string fileId = boxSource[i].GetStringTValue(FCols.BarcodeBarcodeFile.ToString());
                if (!string.IsNullOrEmpty(fileId))
                {
                    // The barcode column holds comma-separated barcodes, for example "A1,A2" gives
                    // two entries.
                    string[] barcodes = fileId.Split(',');
                    if (barcodes != null && barcodes.Count() > 0)
                    {
                        // The tracking type depends only on FMData, so it is the same for every
                        // barcode in the row.
                        var trackingType = new SMMenuHelper().GetTransBarcodeTypes(FMData);
                        List<CommonMstData> barCodeList = new List<CommonMstData>();
                        for (int k = 0; k < barcodes.Count(); k++)
                        {
                            if (trackingType.Equals(TransBarcodeTypes.Barcode.ToString()))
                            {
                                // In Barcode mode the text is kept as it is, with id 0, and no
                                // lookup is made.
                                barCodeList.Add(new CommonMstData(0, barcodes[k]));
                            }
                            else if (trackingType.Equals(TransBarcodeTypes.BarcodeId.ToString()))
                            {
                                // Single quotes are doubled before the barcode is inserted into
                                // the query text.
                                string query = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + barcodes[k].Replace("'", "''") + "'";
                                string queryResult = new GetDataBaseResultHelper().GetResultFromDB(query);
                                // In id mode, barcodes not found in the barcode master are dropped
                                // from the row's list.
                                if (!string.IsNullOrEmpty(queryResult))
                                {
                                    barCodeList.Add(new CommonMstData(Convert.ToInt32(queryResult), barcodes[k]));
                                }
                            }
                        }
                        // The list is stored even when it is empty, which happens in id mode when
                        // no barcode matches.
                        boxSource[i].AddMemberToDict(FCols.Barcodes.ToString(), FDataTypes.CommonMstData.ToString(), barCodeList);
                    }
                }
                // The last flag is true here, unlike keyboard edits, so imported rows are fully
                // recomputed.
                _smCalHelper.SMCalculations(boxSource[i], _configData._headerData, false, true, true);
                _smHelper.CalculatePDiscPerQty(boxSource[i], boxSource[i].GetDecimalTValue(FCols.FTSPDisc.ToString()), boxSource[i].GetDecimalTValue(FCols.FTRate.ToString()));
                _smHelper.CalculatePCost(boxSource[i], boxSource[i].GetDecimalTValue(FCols.FTCostRate.ToString()), boxSource[i].GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), _configData);
                // Unlike keyboard edits, imported rows also run CalculateMargings before the
                // selling amounts are derived from the margins.
                _smHelper.CalculateMargings(boxSource[i]);
                _smHelper.CalculateAmountsByMargins(boxSource[i]);
                decimal netRSP1 = _smHelper.CalculateNetRSP(boxSource[i].GetDecimalTValue(FCols.FTSPRate.ToString()), boxSource[i].GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
                boxSource[i].AssignKeyValue(SMColsNames.NetRSP.ToString(), netRSP1);
                // Runs the base's body function calculations for each row, with an empty string as
                // the last argument.
                AllBodyFunctionsCalculations(boxSource[i], bfd.bodyColsList, string.Empty);
            }
            _dexph.AssignItemSourceToDataGrid(bfd, boxSource);
        }
        #endregion
        #region BrowseAndImport
        /// <summary>
        /// Rebuilds the screen around the import columns, runs the browse, and binds the imported
        /// data to B1.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess _impHelper = new LandevelImportProcess();
            ImportFeaturesData importFeaturesData = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            // With no import header columns set up for this menu item, only a warning is shown.
            if (importFeaturesData.headerList.Count() > 0)
            {
                // The configuration is rebuilt from the screen's own columns, and then the import
                // columns are prepared on top of it.
                this._configData = _impHelper.TransactionImportColumnsPreparation(importFeaturesData, new SMScreenConfigData().GetTransactionColumns(this.FMData, this._configData, this), this);
                string query = _impHelper.TransBrowseAndImportProcess(FMData, _configData, importFeaturesData);
                // An empty query means nothing was imported, so the screen is not rebuilt.
                if (!string.IsNullOrEmpty(query))
                {
                    ImportDesignProcess();
                    // This is set after ImportDesignProcess because that method creates a new view
                    // model. Setting it earlier would be lost.
                    _viewModel._ifd = importFeaturesData;
                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    // The body grid is bound to the imported DataTable's default view.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else (new CustomMessageBox(MessageType.Warning, "Import Columns Not found.")).ShowDialog();
            // The browse window closes whether or not the import found columns or data.
            win.Close();
        }
        private void ImportDesignProcess()
        {
            // The designer, view model and grid are rebuilt so the screen reflects the import
            // column configuration set above.
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }
        #endregion
        #region Import Save
        public override int ImportSaveTransaction()
        {
            // Passes true so that the import save refreshes the screen afterwards. The result is 0
            // regardless.
            ImportSaving(true);
            return 0;
        }
        public int ImportSaving(bool refreshTransaction)
        {
            return new LandevelImportProcess().ImportSaveProcess(this, this._configData, _viewModel._ifd, refreshTransaction);
        }
        #endregion
        #region ImportCalculateSummaryValues
        /// <summary>
        /// Calculate Summary values in Excel Import process
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            BFD firstbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            _smCalHelper.CalculateBVBfrRoundoff(firstbfd, _configData);
            _smCalHelper.CalculateBillValueAndBalance(_configData);
            return 0;
        }
        #endregion
        #region BodyValuesFilling
        /// <summary>
        /// Body Columns filling when load selected bill in Edit or View process
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // Only tab 0 on B1 gets product calculations. The ledger tab only recomputes charge
            // and deduction taxes.
            if (tabId == 0 && bfd.address.Equals(FTabs.B1.ToString()))
            { 
                bool editClicked = false;
                // editClicked is true only for the edit interface type. It is passed on to barcode
                // assignment, which then can tell edit from view.
                if (TypeOfInterface.FTransEdit.ToString().Equals(transactionType)) editClicked = true;
                // For edit or view (a non-empty type), rates and taxes are not recalculated, so
                // stored values are kept.
                if (!string.IsNullOrEmpty(transactionType))
                {
                    _smCalHelper.SMCalculations(rowData, _configData._headerData, false, false, true);
                }
                else
                {
                    _smCalHelper.SMCalculations(rowData, _configData._headerData, true, true, true);
                }
                BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked, transactionType);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.Digital))
            {
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }
        /// <summary>
        /// Only B1 rows are processed. Product, barcodes and bin are set first, and then discount
        /// per quantity, cost and margins are computed in that order.
        /// </summary>
        private void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, string transactionType)
        {
            // A non-empty TransBodyOtherColId marks a row that belongs to another column set. Its
            // id is also passed to barcode assignment.
            long otherItemId = rowData.GetLongTValue(FCols.TransBodyOtherColId.ToString());
            switch (bfd.address)
            {
                case "B1":
                    int productId = 0;
                    string productCol = FCols.ProdId.ToString();
                    // Rows carrying another-column id take their product from OthProdId instead of
                    // ProdId.
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.TransBodyOtherColId.ToString())))
                    {
                        productId = rowData.GetIntTValue(FCols.OthProdId.ToString());
                        productCol = FCols.OthProdId.ToString();
                    }
                    else productId = rowData.GetIntTValue(FCols.ProdId.ToString());

                    // Product properties are set on the row before barcodes are assigned.
                    new LandevelTransHelper().SetProductProperties(rowData, FCols.Product.ToString());
                    long BinId = _configData._headerData.GetCMDTValue(FCols.LinkedId.ToString()).Id;
                    // Price-tag clothing print reads the bin from OrgSVCID rather than LinkedId.
                    if (FMData.MenuItemId.Equals((int)TalleTor.LandevelEnums.MenuItemId.PriceTagClothingPrint) || FMData.BaseMenuItemId.Equals((int)TalleTor.LandevelEnums.MenuItemId.PriceTagClothingPrint)) BinId = _configData._headerData.GetCMDTValue(FCols.OrgSVCID.ToString()).Id;
                    // Barcodes are loaded for this bill, product and bin, and they go into the
                    // BarcodeBarcodeFile column that the next line reads.
                    _smCalHelper.AssignSMBarcodes(transId, productId, rowData, tabId, otherItemId, FCols.BarcodeBarcodeFile.ToString(), editClicked, BinId, transactionType);
                    // The bin is taken from LinkedId even for price-tag clothing print, and the
                    // bill date is passed as yyyy-MM-dd text.
                    _smHelper.BarcodePropetiesFillingProcessInEdit(rowData.GetStringTValue(FCols.BarcodeBarcodeFile.ToString()), _configData._headerData.GetCMDTValue(FCols.LinkedId.ToString()).Id, _configData._headerData.GetDateTimeTValue(FCols.FTransDate.ToString()).ToString("yyyy-MM-dd"),rowData);
                    _smHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.FTSPDisc.ToString()), rowData.GetDecimalTValue(FCols.FTRate.ToString()));
                    _smHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.FTCostRate.ToString()), rowData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), _configData);
                    // Margins are computed last, because they depend on the cost set just above.
                    _smHelper.CalculateMargings(rowData);
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region ModifyRowProcess
        /// <summary>
        /// Modify single body row process in modify process
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new SMModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
        #endregion
        #region BillValuecalculation
        /// <summary>
        /// Calculate Bill value
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            // A non-empty interface type means a loaded bill, which uses the edit-mode total
            // calculation.
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _smCalHelper.BillValueAndBalanceCalculationInEditMode(this._configData);
                RateConversionProcess(_configData);
                NetRSPCalculation(_configData);
            }
            else
            {
                _smCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _smCalHelper.CalculateBillValueAndBalance(_configData);
                RateConversionProcess(_configData);
                NetRSPCalculation(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }
        #endregion
        #region GetConversionKeyList
        /// <summary>
        /// Looks up the company mapping settings of the DigitalInward menu item, filling the
        /// query's placeholders from the current header data.
        /// </summary>
        private void RateConversionListGetting()
        {
            string rpt = new GetLandevelQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.GetMenuItemCompanyMappingDetails.ToString(), (int)MenuItemId.DigitalInward);
            DataTable dtTransInwards = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(rpt, _configData._headerData);
            if (dtTransInwards != null && dtTransInwards.Rows.Count > 0)
            {
                for (int kj = 0; kj < dtTransInwards.Rows.Count; kj++)
                {
                    // Each row's settings XML is scanned for a RateConversion element holding
                    // Key/Value pairs.
                    if (dtTransInwards.Columns.Contains("GeneralSettingsData"))
                    {
                        // Parsing throws if a row's settings text is not well-formed XML, and
                        // because this method runs from the constructor, that exception would
                        // surface there.
                        XElement xelement = XElement.Parse(dtTransInwards.Rows[kj]["GeneralSettingsData"].ToString());
                        foreach (var element in xelement.Elements())
                        {
                            if (element.Name.ToString().Equals("RateConversion"))
                            {
                                // The map is recreated for each RateConversion element found, so
                                // the last one wins. Within one element, the first value for a key
                                // is kept.
                                RateConversionList = new Dictionary<string, string>();
                                foreach (var elem in element.Elements())
                                {
                                    if (elem.Name.ToString().Equals("RateConversionData"))
                                    {
                                        if (!RateConversionList.ContainsKey(elem.Attribute("Key").Value))
                                            RateConversionList.Add(elem.Attribute("Key").Value, elem.Attribute("Value").Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the converted text of each row's cost into its RateConversion column.
        /// </summary>
        private void RateConversionProcess(FTransFeaturesData configData)
        {
            // With no conversion settings, the map is null and rows are left as they are.
            if (RateConversionList != null && RateConversionList.Count() > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
                // Only B1 is converted; other body tabs are left as they are.
                ObservableCollection<FTransDynamicData> bodyData = this._dexph.GetBodyDataSource(bfd);
                for (int kj = 0; kj < bodyData.Count(); kj++)
                {
                    // Only rows that already carry a RateConversion entry are updated.
                    if (bodyData[kj]._MyDict.ContainsKey("RateConversion"))
                    {
                        if (bodyData[kj].GetDecimalTValue(FCols.FTCostRate.ToString()) > 0)
                        {
                            // The cost is formatted to two decimals and mapped character by
                            // character. Characters without a key are skipped, so 12.5 becomes
                            // "12.50" and each of its four characters is looked up.
                            string sampleStr1 = bodyData[kj].GetDecimalTValue(FCols.FTCostRate.ToString()).ToString("0.00");
                            StringBuilder rsPlaceValue = new StringBuilder();
                            string input = string.Empty;
                            foreach (var character in sampleStr1)
                            {
                                string key = character.ToString();
                                if (RateConversionList.ContainsKey(key))
                                {
                                    rsPlaceValue.Append(RateConversionList[key]);
                                }
                            }
                            bodyData[kj].AssignKeyValue(SMColsNames.RateConversion.ToString(), rsPlaceValue.ToString());
                        }
                        else
                        {
                            // A zero or negative cost clears the converted text.
                            bodyData[kj].AssignKeyValue(SMColsNames.RateConversion.ToString(), string.Empty);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overwrites Net RSP on every B1 row as RSP minus the RSP discount, so any value stored
        /// for it is replaced.
        /// </summary>
        private void NetRSPCalculation(FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
            ObservableCollection<FTransDynamicData> bodyData = this._dexph.GetBodyDataSource(bfd);
            if (bodyData != null && bodyData.Count() > 0)
            {
                for (int kj = 0; kj < bodyData.Count(); kj++)
                {
                    bodyData[kj].AssignKeyValue(SMColsNames.NetRSP.ToString(), bodyData[kj].GetDecimalTValue(FCols.FTSPRate.ToString()) - bodyData[kj].GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
                }
            }
        }
        #endregion

        /// <summary>
        /// Loads a file into B1 for the chosen bin. The user may clear existing rows first, and the
        /// body summary is updated afterwards.
        /// </summary>
        private void BBrowseProcess()
        {

            // A bin must be chosen before a file can be loaded.
            if (_configData._headerData.GetCMDTValue(FCols.LinkedId.ToString()).Id > 0)
            {
                string fileName = OpenDialogMethod();
                if (!string.IsNullOrEmpty(fileName))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    List<FTransDynamicData> dataSourceList = this._dexph.GetBodyDataSource(bfd).ToList();
                    FIDevExpHelper _dexh = new FIDevExpHelper();
                    // The clear prompt appears only when B1 already has rows, so an empty body is
                    // loaded without asking.
                    if (dataSourceList != null && dataSourceList.Count > 0)
                    {
                        CustomMessageBox cs = new CustomMessageBox(MessageType.Warning, "Do you want to clear the body data?", "Yes", "No");
                        cs.ShowDialog();
                        // The body is cleared only on Yes. Otherwise the existing rows are kept.
                        if (cs.OKClicked)
                        {
                            _dexh.ClearBodyDataSource(bfd);
                        }
                    }
                    Dictionary<string, int> ihdList = GetIntegrationHelperData(fileName);
                    // The body summary is updated after the file is read, whether or not the
                    // existing rows were cleared.
                    _dexh.UpdateBodySummaryData(bfd);
                }
            }
            else
            {
                (new CustomMessageBox(MessageType.Error, "Please select Bin.")).ShowDialog();
            }
        }

        /// <summary>
        /// Returns the chosen file path, or an empty string when the dialog is cancelled, which
        /// BBrowseProcess treats as nothing to load.
        /// </summary>
        private string OpenDialogMethod()
        {
            string fileName = string.Empty;
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            // Only an OK result returns the file name.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            else return string.Empty;
        }

        public Dictionary<string, int> GetIntegrationHelperData(string fileName)
        {
            // A new map is created on each call, and it is returned even when an error message was
            // shown.
            Dictionary<string, int> IntegrationData = new Dictionary<string, int>();
            try
            {
                // A missing file shows a message and returns an empty map. Read errors are shown,
                // not thrown.
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    StreamReader file = new StreamReader(fileName);

                    string CONo = string.Empty;
                    // The using block disposes the reader when it ends.
                    using (file)
                    {
                        string line;
                        while ((line = file.ReadLine()) != null)
                        {
                            if (!string.IsNullOrEmpty(line))
                            {
                            }
                        }

                    }
                    file.Close();
                }
                else
                {
                    (new CustomMessageBox(MessageType.Error, "file Not Exists.")).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                (new CustomMessageBox(MessageType.Error, ex.Message)).ShowDialog();
            }

            return IntegrationData;
        }
    }
}
