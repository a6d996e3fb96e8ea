/*
 * Drives a WPF data-entry screen for purchase transactions built from a header area and a body
 * grid whose tab addresses begin with "H" and "B". The constructor assembles the column
 * configuration, designs the screen and loads a digit-to-text rate conversion map. User events
 * arrive through the overridden handlers, which dispatch on column or button name to row
 * calculations, such as discount, purchase cost and margins, and then on to bill totals. Save,
 * update, print, delete and import all run through the shared _configData, with _viewModel holding
 * the current transaction id and voucher details between calls.
 */
namespace WelvoNo.Transactions
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using TalleTor;
    using GarlaRex;
    using GarlaRex.Rules;
    using GarlaRex.Helpers;
    using GarlaRex.ControlFactory;
    using TalleTor.Constants;
    using TalleTor.FusilEnums;
    using TalleTor.DataModel;
    using TalleTor.Helpers;
    using ZendaVan.FusilDesigner;
    using ZendaVan.BriroRen;
    using ZendaVan.BriroRen.Helpers;
    using ZendaVan.BriroRen.TransHelper;
    using ZendaVan.BriroRen.Import;
    using ZendaVan.BriroRen.Tool;
    using MessageType = TalleTor.LandevelEnums.MessageType;

    public class CYRARELPurchaseMasterTransaction : FusilBaseTrans
    {
        #region Properties Declaration

        /// <summary>
        /// Validation helper used by ValidTransaction; ImportDesignProcess replaces it with a new
        /// instance.
        /// </summary>
        FusilTransValidationHelper _valHel;

        /// <summary>
        /// Grid that the header and body are designed into; Design and ImportDesignProcess reassign
        /// it, because BodyDesignProcess returns the grid to use.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Outer container produced by MainGridProcess around mainGrid and set as the screen's
        /// Content.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Calculation helper for row and header amounts and for bill totals; nearly every edit
        /// ends with CalculateBVBfrRoundoff followed by CalculateBillValueAndBalance or
        /// CalculateBV.
        /// </summary>
        public CYRARELCalculationHelper _cyrarelCalHelper;
        /// <summary>
        /// Process helper that wraps the main grid and runs the screen loading step when the
        /// control is loaded.
        /// </summary>
        public FusilTransProcess _oth;
        /// <summary>
        /// Designer that builds the header and body and handles the row context-menu actions
        /// (delete, modify, copy, paste) and row edit ending.
        /// </summary>
        FusilTransDesigner _dh;

        /// <summary>
        /// Holds the current transaction id, voucher number and series, manual voucher values and
        /// import features; TransClearProcess resets the id and voucher values, and
        /// ImportDesignProcess replaces the whole object.
        /// </summary>
        internal FTransViewModel _viewModel;
        /// <summary>
        /// Grid helper used to read a body tab's rows as a list and to rebind rows to a grid.
        /// </summary>
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// Row-level price helper for purchase discount per quantity, purchase cost, MRP, RSP and
        /// WSP margins and net RSP.
        /// </summary>
        private CYRARELTransHelper _cyrarelHelper;
        /// <summary>
        /// Maps single characters of a formatted price to replacement text, filled by
        /// RateConversionListGetting; it stays null when no setting supplies a RateConversion
        /// element, which turns RateConversionProcess into a no-op.
        /// </summary>
        Dictionary<string, string> RateConversionList;
        /// <summary>
        /// Row captured by the Copy menu item and handed to the Paste menu item; it keeps the last
        /// copied row until another Copy replaces it.
        /// </summary>
        FTransDynamicData copyRowData;

        #endregion

        #region Constructor

        /// <summary>
        /// Setup order matters: the base columns come from CYRARELScreenConfigData, then
        /// FApplyScreenConfigHelper applies the settings for this menu item and the logged-in
        /// user's role, and only then is the grid wrapped and designed, so the design sees the
        /// final column set.
        /// </summary>
        public CYRARELPurchaseMasterTransaction(FusilMenuItemData fmData): base(fmData)
        {
            // Stored before anything else because the view model and the configuration calls below
            // read it.
            FMData = fmData;
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);
            // A fresh feature object (argument 0) is created first and then passed through two
            // configuration steps, each of which returns the object that becomes the new
            // _configData.
            _configData = new FTransFeaturesData(0);
            _configData = new CYRARELScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            // The wrapper panel must exist before Design, since Design assigns it to Content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Screen loading is deferred to the Loaded event, so it runs once the control is part
            // of the visual tree rather than during construction.
            this.Loaded += BaseTransaction_Loaded;

            // Carries the global footwear option into the header EFW checkbox; CheckBoxProcess
            // does the reverse, so after RefreshTransaction the checkbox matches the option again.
            if (LoginUserOptions.EnableFootwear)
            {
                _configData._headerData.AssignKeyValue(CYRARELColNames.EFW.ToString(), true);
            }

            // Rate Conversion List Getting 

            RateConversionListGetting();
        }

        /// <summary>
        /// Passes the edit transaction id and the viewClicked state to the loading process, so an
        /// edit or view request that set these before loading is applied as the screen opens.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// Sets Content to the wrapper panel, designs the header into mainGrid, then replaces
        /// mainGrid with the grid returned by the body design step; ImportDesignProcess calls this
        /// again to rebuild the screen.
        /// </summary>
        private void Design()
        {
            Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        #endregion

        #region Menu Item Click Process

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Dispatches on the menu item's Header text, so the values "Delete", "Modify", "Copy" and
        /// "Paste" must match the menu exactly; a null sender, a sender that is not a
        /// CustomMenuItem or any other header returns null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mi = sender as CustomMenuItem;
                if (mi != null)
                {
                    if (mi.Header.Equals("Delete"))
                    {
                        // After the row is removed, the totals are recomputed for the tab at the
                        // menu item's address, so the bill value no longer counts the deleted row;
                        // only this branch returns the designer's result.
                        var returnData = _dh.RowDeleteProcess(mi, _configData, this);
                        var bfd = _fdh.GetBFD(mi.address, _configData);
                        _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                        return returnData;
                    }
                    else if (mi.Header.Equals("Modify"))
                    {
                        var returnData = _dh.RowModifyProcess(mi, _configData, this);
                        return null;
                    }
                    else if (mi.Header.Equals("Copy"))
                    {
                        // The copied row is kept in a field because Paste arrives as a separate
                        // menu click.
                        copyRowData = _dh.RowCopyProcess(mi, _configData);
                        return null;
                    }
                    else if (mi.Header.Equals("Paste"))
                    {
                        // If Paste is chosen before any Copy, copyRowData is still null and is
                        // passed on as null.
                        _dh.RowPasteProcess(mi, _configData, copyRowData, this);
                        return null;
                    }
                }
            }
            return null;
        }

        #endregion

        #region FMData

        public override FusilMenuItemData FMData { get; set; }

        #endregion

        #region Public Methods

        #region Validation

        /// <summary>
        /// The base result is ignored; the header must pass validation before body validation runs
        /// at all, and only both passing gives true.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();

            if (_valHel.HeaderValidation(_configData,_configData._headerData))
                if (_valHel.BodyValidation(_configData))
                {
                    return true;
                }

            return false;
        }

        #endregion

        #region Save

        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is cleared only after a
        /// successful save, so failed input stays visible for correction.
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
        /// Commits each body tab's pending row edits before validating, so values still being typed
        /// in a grid cell are included; transactions whose menu data is not a user transaction are
        /// never saved and return false.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();

            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    // The database helper returns an empty string on success and some text
                    // otherwise; any non-empty result shows one generic error and leaves the
                    // entered data in place.
                    var msg = SavingTransaction();
                    if (string.IsNullOrEmpty(msg))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        var errWindow = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                        errWindow.ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Calls the row edit ending process once per body tab, with no sender or event, so each
        /// tab's last edit is applied.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Builds the save statement from the common query that the view model produces for the
        /// current configuration and screen functionality list, and returns the database helper's
        /// result text, empty on success.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder _Query = new StringBuilder();

            var commonQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            _Query.AppendLine(commonQuery);

            string Result = new GetDataBaseResultHelper().ExecuteQueryFromDB(_Query.ToString());

            return Result;
        }

        #endregion

        #region Clear

        /// <summary>
        /// Zeroing the transaction id and voucher values makes the next save start a new
        /// transaction instead of reusing the last one; header and body fields are then cleared.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        #endregion

        #region Edit

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Always returns true, so editing is never refused here; when the barcode check returns
        /// false, the header BTypeId control is disabled so the bin type cannot be changed during
        /// the edit.
        /// </summary>
        public override bool ValidateEditTranaction(long editTransId)
        {
            CYRARELTransHelper transHelper = new CYRARELTransHelper();
            if (!transHelper.DeleteTransactionValidationForInputBarcodes(editTransId))
            {
                FTransValuesData valData = _configData._headerData.GetValue(FCols.BTypeId.ToString());
                if (valData != null)
                {
                    if (valData.Element != null)
                    {
                        // The stored Element may be any object, so it is changed only when it is a
                        // WPF UIElement.
                        if (valData.Element is UIElement)
                        {
                            UIElement el = valData.Element as UIElement;
                            if (el != null)
                            {
                                el.IsEnabled = false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        #endregion

        #region Update

        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }

            return 0;
        }

        /// <summary>
        /// Runs only in edit mode, meaning an edit transaction id above zero, and only after
        /// ValidTransaction passes; an empty result from the update query counts as success.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is built from the current configuration for the transaction
                    // being edited, including the screen functionality list and the menu data.
                    string query = new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, _configData.screenFunctionalityList,FMData);
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        var errWindow = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                        errWindow.ShowDialog();
                    }
                }
            }
            return false;
        }

        #endregion

        #region Update & Print

        /// <summary>
        /// Prints only after a successful update, with print mode 1 as in a normal print, and then
        /// refreshes the screen.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }

            return 0;
        }

        #endregion

        #region Print

        /// <summary>
        /// Opens the print design process for this screen in Print mode with the current
        /// configuration.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            new FusilTransPrintProcess().PrintDesignProcess(this, FMData, FusilPrintMode.Print, _configData);
        }

        /// <summary>
        /// Always returns true; printing happens only when the save succeeds and the view model
        /// confirms the transaction id, series and number it holds, after which the screen is
        /// cleared.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }

            return true;
        }

        #endregion

        #region Reprint

        /// <summary>
        /// The reprint process lets the user pick an existing transaction and returns its id; any
        /// id above zero is printed with mode 2, unlike the mode 1 of a new print, and the screen
        /// is then cleared.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if(transId > 0)
            {
                new FusilTransPrintProcess().PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }

        #endregion

        #region Cancel

        /// <summary>
        /// Returns 1 without changing anything.
        /// </summary>
        public override int CancelTransaction()
        {
            return 1;
        }

        #endregion

        #region Delete

        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete window writes the chosen transaction id into _viewModel._transId through the
        /// out parameter; zero means nothing was chosen and 0 is returned.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] coxNames = null;

            var deleteViewModel = new FTransDeleteHelper();
            V2DeleteTransWindow win = deleteViewModel.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.TDate.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                // The stock adjustment query for the chosen transaction is built before
                // DeleteMechanism runs and passed into it, so the stock update goes with the
                // deletion.
                string currentStockQuery = new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                // The voucher series and number come from the window returned by the delete
                // helper, and the header transaction date is passed as a string.
                var returnResult = deleteViewModel.DeleteMechanism(this, coxNames, _configData, _viewModel._transId, win.VoucherSeries, win.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.TDate.ToString()).ToString(), screenFunctionalityList, currentStockQuery, showWindow);

                return returnResult;
            }
            return 0;
        }

        #endregion

        #region View 

        /// <summary>
        /// The view process runs inside a using block, so it is disposed before the base view
        /// handling runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (FusilTransViewProcess _viewProcess = new FusilTransViewProcess(this))
            {
                long editTransId = _viewProcess.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }

        #endregion

        #region Manual Voucher Entry

        /// <summary>
        /// The manual voucher process writes series, number and the voucher value straight into the
        /// view model through out parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);

            return 0;
        }

        #endregion

        #region Config

        /// <summary>
        /// Always returns true after the configuration process has run for this menu item and the
        /// current configuration.
        /// </summary>
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);
            return true;
        }

        /// <summary>
        /// The lock-day count comes from the menu data and the date from the header TDate value
        /// through Convert.ToDateTime.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.TDate.ToString()));
        }

        #endregion

        #region DateTimePicker SelectedDateChanged

        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
            }
            else if(columnData.Address.StartsWith("B"))
            {
            }

            return 0;
        }

        #endregion

        #region LostKeyboardFocus

        /// <summary>
        /// Header addresses start with "H" and body addresses with "B"; header changes recalculate
        /// across all body rows, body changes recalculate the edited row and then the bill totals,
        /// and the base handler always runs last.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if(columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    // The first body tab, B1, is fetched once because most header cases
                    // recalculate its rows and totals.
                    var bfdb = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        // A date change recalculates every body row, then the pre-roundoff bill
                        // value, then the bill value and balance, and finally the rate conversion
                        // text that depends on the updated purchase rates.
                        case "Date":
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfdb, _configData._headerData, true, true, false, false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfdb, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                        // Choosing a branch reloads the ToLocation choices, and choosing a
                        // location reloads the bins in LinkedId, forming a cascade from branch to
                        // location to bin.
                        case "STToBranch":
                            _fdh.GetLocationsByBranch(columnData.ColumnName, CYRARELColNames.ToLocation.ToString(), _configData._headerData);
                            break;
                        case "ToLocation":
                            _fdh.GetBinsByLocation(columnData.ColumnName, CYRARELColNames.LinkedId.ToString(), _configData._headerData);
                            break;
                        // A price list change recalculates all rows and the header item line, with
                        // the same flag set as the Date case for the rows, before the totals and
                        // rate conversion.
                        case "PriceListId":
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfdb, _configData._headerData, true, true, false, false);
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfdb, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                        // A tax class change uses a different first flag from the price list case,
                        // for both rows and header, and then recalculates the totals and rate
                        // conversion.
                        case "TaxClassId":
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfdb, _configData._headerData, false, true, false, false);
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData,false, true,false);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfdb, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                        // The header product line is recalculated with all three flags set, while
                        // plain edits to its quantity, rate or discount fields below use only the
                        // middle flag.
                        case "HProduct":
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData,true,true,true);
                            break;
                        case "HQty":
                        case "HRate":
                        case "HDiscRate":
                        case "HDisc":
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, false,true,false);
                            break;
                        // The alias is resolved to a product first, so the header calculation that
                        // follows works on the product the alias selects.
                        case "ProductAlias":
                            _fdh.ProductAliasProcess(_configData);
                            _cyrarelCalHelper.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData, true,true,true);
                            break;
                        // The roundoff type changes only the totals, so the rows are not
                        // recalculated.
                        case "RoundoffTypeId":
                            var bfdB1 = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfdb, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                            // Editing the pre-roundoff value directly only recomputes the bill
                            // value and balance from it.
                            case "BVBfrRoundoff":
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                       
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
               
                    // The tab is looked up from the edited column's own address, so totals are
                    // recomputed for the tab the user is editing.
                    var bfd = _fdh.GetBFD(columnData.Address, _configData);

                    if (rowData != null)
                    {
                        // PCost is read before the switch, so the MRP, RSP and WSP margin cases
                        // below use the purchase cost as it stood before this edit.
                        var pCost = rowData.GetDecimalTValue(CYRARELColNames.PCost.ToString());

                        switch (columnData.ColumnName)
                        {
                            // The order of steps matters: the row amounts are recalculated, then
                            // discount per quantity from Psu and PDiscRate, then purchase cost
                            // from PRate and that discount, then the margin-based prices, and only
                            // then the bill totals that sum the rows.
                            case "Qty":
                            case "Rate":
                                _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false, true, false,false);
                                _cyrarelHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.Psu.ToString()), rowData.GetDecimalTValue(FCols.PDiscRate.ToString()));
                                _cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.PRate.ToString()), rowData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), _configData);
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                RateConversionProcess(_configData);
                                break;
                            case "DiscRate":
                                // When the discount rate value is zero, the discount amount is
                                // zeroed first, so the row calculation below does not keep an old
                                // discount.
                                if (rowData.GetDecimalTValue(FColumnNames.DiscRateValue.ToString()).Equals(decimal.Zero))
                                    rowData.AssignKeyValue(FColumnNames.DiscAmount.ToString(), decimal.Zero);

                                _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false, true, false,false);
                                _cyrarelHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.Psu.ToString()), rowData.GetDecimalTValue(FCols.PDiscRate.ToString()));
                                _cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.PRate.ToString()), rowData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), _configData);
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                // Net RSP is RSP minus the RSP discount; for example RSP 500 and
                                // RSPDisc 50 give NetRSP 450.
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            case "Disc":
                                // The discount rate is derived from the discount and the row
                                // amount and stored before the row is recalculated, so the rate
                                // and the amount stay in step.
                                var discRate = _cyrarelHelper.RSPDiscRateCalculation(rowData.GetDecimalTValue(FCols.PDiscRate.ToString()), rowData.GetDecimalTValue(FCols.Amount.ToString()));
                                rowData.AssignKeyValue(FColumnNames.DiscRateValue.ToString(), discRate);
                                _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false, true, false, false);
                                _cyrarelHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.Psu.ToString()), rowData.GetDecimalTValue(FCols.PDiscRate.ToString()));
                                _cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.PRate.ToString()), rowData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), _configData);
                                _cyrarelHelper.CalculateAmountsByMargins(rowData);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (rowData.GetDecimalTValue(FCols.RSP.ToString()) - rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                                break;
                            case "GMD":
                                // GMD edits use their own row calculation and then refresh the
                                // totals, without the purchase cost or rate conversion steps.
                                _cyrarelCalHelper.CalculateAfterGMDValues(rowData, _configData._headerData);
                                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            // MRP and MRPMargin form a pair: entering one derives the other from
                            // the purchase cost read above.
                            case "MRP":
                                var marginValue  = _cyrarelHelper.MRPMarginCalculation(pCost, rowData.GetDecimalTValue(FCols.MRP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.MRPMargin.ToString(), marginValue);
                                break;
                            case "MRPMargin":
                                var mrpValue = _cyrarelHelper.MRPCalculationByMargin(rowData.GetDecimalTValue(CYRARELColNames.MRPMargin.ToString()),pCost);
                                rowData.AssignKeyValue(FCols.MRP.ToString(), mrpValue);
                                break;
                            // A new RSP recomputes the RSP margin, then the RSP discount from the
                            // stored discount rate, and then net RSP from RSP and that discount.
                            case "RSP":
                                var rspMarginValue = _cyrarelHelper.RSPMarginCalculation(pCost, rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), rspMarginValue);
                                decimal _rspDiscValue = _cyrarelHelper.RSPDiscCalculation(rowData.GetDecimalTValue(FCols.RSP.ToString()), rowData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), _rspDiscValue);
                                decimal _netRSPValue = _cyrarelHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.RSP.ToString()), _rspDiscValue);
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), _netRSPValue);
                                break;
                            // The reverse of the RSP case: the margin sets RSP from purchase cost,
                            // and the discount and net RSP then follow from the new RSP.
                            case "RSPMargin":
                                var rsp = _cyrarelHelper.RSPCalculationByMargin(rowData.GetDecimalTValue(CYRARELColNames.RSPMargin.ToString()),pCost);
                                rowData.AssignKeyValue(FCols.RSP.ToString(), rsp);
                                var rspDisc = _cyrarelHelper.RSPDiscCalculation(rsp, rowData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), rspDisc);
                                var finalRSP = _cyrarelHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.RSP.ToString()), rspDisc);
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), finalRSP);
                                break;
                            case "RSPDiscRate":
                                var rspDisc1 = _cyrarelHelper.RSPDiscCalculation(rowData.GetDecimalTValue(FCols.RSP.ToString()), rowData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), rspDisc1);
                                var netRSP1 = _cyrarelHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.RSP.ToString()), rspDisc1);
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), netRSP1);
                                break;
                            // The rate is derived from the entered discount and RSP; when it comes
                            // out zero, the discount is also reset to zero before net RSP is
                            // recomputed.
                            case "RSPDisc":
                                var rspDiscRate = _cyrarelHelper.RSPDiscRateCalculation(rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()), rowData.GetDecimalTValue(FCols.RSP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), rspDiscRate);
                                if (rspDiscRate == decimal.Zero)
                                    rowData.AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), decimal.Zero);
                                var netRSP2 = _cyrarelHelper.CalculateNetRSP(rowData.GetDecimalTValue(FCols.RSP.ToString()), rowData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.NetRSP.ToString(), netRSP2);
                                break;
                            // WSP and WSPMargin form a pair, each derived from the other using the
                            // purchase cost read before this edit.
                            case "WSP":
                                var wspValue = _cyrarelHelper.WSPMarginCalculation(pCost, rowData.GetDecimalTValue(CYRARELColNames.WSP.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.WSPMargin.ToString(), wspValue);
                                break;
                            case "WSPMargin":
                                var priceValue = _cyrarelHelper.WSPCalculationByMargin(pCost, rowData.GetDecimalTValue(CYRARELColNames.WSPMargin.ToString()));
                                rowData.AssignKeyValue(CYRARELColNames.WSP.ToString(), priceValue);
                                break;
                            // TokenRate and TokenAmt exclude each other: a positive value in one
                            // zeroes the other, while zero or a negative value leaves the other
                            // unchanged.
                            case "TokenRate":
                                if (rowData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString()) > decimal.Zero)
                                    rowData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), decimal.Zero);
                                break;
                            case "TokenAmt":
                                if (rowData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString()) > decimal.Zero)
                                    rowData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), decimal.Zero);
                                break;
                        }
                    }
                }
            }

            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        #endregion

        #region Button Process

        /// <summary>
        /// Header buttons are dispatched by column name; of the body tabs only B1 handles a button,
        /// and only when a row is given.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            // The totals are recomputed whether or not a row was added, but the H3
                            // header entry fields are cleared only when the add returned a row, so
                            // rejected input stays for correction.
                            var returnData = AddButtonClickProcess();
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            if (returnData != null)
                            {
                                new FusilDesignerHelper().HeaderClearProcessByAddress(_configData, FTabs.H3.ToString());
                            }
                            break;
                        // Both product-adding buttons recompute the totals and the rate conversion
                        // text after the rows are added.
                        case "AddProducts":
                            AddProductsButtonProcess();
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                        case "GarmentsAdd":
                            AddGarmentsProductsButtonProcess();
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            RateConversionProcess(_configData);
                            break;
                        // Works like "Add" but goes through the add overload that takes the
                        // configuration instead of an empty row list.
                        case "OutAdd":
                            var returnData1 = OutAddButtonClickProcess();
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            if (returnData1 != null)
                            {
                                new FusilDesignerHelper().HeaderClearProcessByAddress(_configData,FTabs.H3.ToString());
                            }
                            break;
                        case "CD":
                            ChargesDeductionsProcess();
                            break;
                        case "Pay":
                            PaymentsProcess();
                            break;
                        case "PC":
                            new FusilDesignerOthersHelper().PartyCreationProcess(_configData, FCols.BParty.ToString());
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
                        case "DiscPersFill":
                            DiscPercentageFillButtonProcess();
                            break;
                        case "DiscAmountFill":
                            DiscAmountFillButtonProcess();
                            break;
                        case "RSPMarginFill":
                            RSPMarginFillButtonProcess();
                            break;
                        case "RSPDiscRateFill":
                            RSPDiscFillButtonProcess();
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "MBAdd":
                                // The manual barcode process uses a new calculation helper
                                // instance with the clicked row and the configuration.
                                CYRARELCalculationHelper calHelper = new CYRARELCalculationHelper();
                                calHelper.CYRARELManualBarcodeProcess(rowData,_configData);
                                break;
                        }
                    }
                }

            }

            // The base handler receives the header data rather than the clicked row.
            return base.ButtonProcess(sender, columnData, _configData._headerData);

        }

        #endregion

        #region CheckBox Process

        /// <summary>
        /// Header checkboxes are handled by name; the B1 branch looks up its tab but acts on no
        /// column.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        // Toggling the inclusive flag recalculates the header line and every body
                        // row, then purchase cost for each row, and then the totals, because each
                        // later step reads values written by the earlier ones.
                        case "Inclusive":
                            _cyrarelCalHelper.CYRARELCalculations(_configData._headerData, _configData._headerData, false, true, false, false);
                            _cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            RGFPCostCalculationsForAllRows();
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Keeps the global footwear option in line with the checkbox, refreshing
                        // the screen only when they differ; the constructor then sets EFW again
                        // from the option, so the refresh does not undo the change.
                        case "EFW":
                            if (_configData._headerData.GetBooleanTValue(CYRARELColNames.EFW.ToString()))
                            {
                                if (!LoginUserOptions.EnableFootwear)
                                {
                                    LoginUserOptions.EnableFootwear = true;
                                    RefreshTransaction();
                                }
                            }
                            else
                            {
                                if (LoginUserOptions.EnableFootwear)
                                {
                                    LoginUserOptions.EnableFootwear = false;
                                    RefreshTransaction();
                                }
                            }
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    var bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                           
                        }
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Runs the purchase cost chain on every B1 row: discount per quantity, then purchase cost,
        /// then the margin-based prices; it skips any index for which no row data is returned and
        /// does not recompute bill totals itself.
        /// </summary>
        public void RGFPCostCalculationsForAllRows()
        {
            var bfdb = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            var rCount = _fdh.GetRowsCountOfBody(bfdb);
            for (int i = 0; i < rCount; i++)
            {
                var rowData = new FIDevExpHelper().GetRowDataByIndex(bfdb, i);
                if (rowData != null)
                {
                    _cyrarelHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.Psu.ToString()), rowData.GetDecimalTValue(FCols.PDiscRate.ToString()));
                    _cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.PRate.ToString()), rowData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), _configData);
                    _cyrarelHelper.CalculateAmountsByMargins(rowData);
                }
            }
        }

        #endregion

        #region TextBoxPreviewKeyDown

        /// <summary>
        /// Acts only on the Enter key; other keys go straight to the base handler.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    if (columnData.ColumnName.Equals(FCols.PBarcode.ToString()))
                    {
                        // The scanned barcode is added to the body with its bin, and the barcode
                        // field is then emptied so the next scan starts blank.
                        var cyrarelHelper = new CYRARELHelper();
                        cyrarelHelper.ProductBarcodeProcessWithBin(_configData);
                        rowData.AssignKeyValue(FCols.PBarcode.ToString(), string.Empty);
                        _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                        _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                    }
                    // An APF value adds the barcodes it selects using the RGFAPF query for this
                    // menu item, and the field is cleared afterwards; an empty value does nothing.
                    if (columnData.ColumnName.Equals(CYRARELColNames.APF.ToString()))
                    {
                        string simulationId = _configData._headerData.GetStringTValue(CYRARELColNames.APF.ToString());
                        if (!string.IsNullOrEmpty(simulationId))
                        {
                            var siObj = new SIBarcodeAddingProcess();
                            siObj.BarcodeAddingProcess(columnData, _configData, FMData.MenuItemId, CYRARELQueriesEnum.RGFAPF.ToString(), new CYRARELSchemesTypes());
                            rowData.AssignKeyValue(CYRARELColNames.APF.ToString(), string.Empty);
                            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                        }
                    }
                }
            }

            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        #endregion

        #region Transaction Configuration Right! Process

        /// <summary>
        /// Both the configure and the restore button build the column set again from a new feature
        /// object, so neither starts from the values currently in _configData.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new CYRARELScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0),this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new CYRARELScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Builds the column setup of the other tabs for the given menu item, passing 1 to the
        /// configuration reader.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            CYRARELScreenConfigData sDal = new CYRARELScreenConfigData();
            FTransFeaturesData fData = sDal.GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
            
            return fData;
        }
        #endregion

        #region Transaction addition of products

        /// <summary>
        /// Adds products to the body through the product-adding process; ButtonProcess recomputes
        /// the totals afterwards.
        /// </summary>
        private void AddProductsButtonProcess()
        {
            new RGFPVAddProductsProcess().AddProductsButtonProcess(_configData);
        }

        private void AddGarmentsProductsButtonProcess()
        {
            new RGFPVAddProductsProcess().GarmentsAddProductsButtonProcess(_configData);
        }

        /// <summary>
        /// Returns the added row, or null when nothing was added; ButtonProcess uses that to decide
        /// whether to clear the H3 fields.
        /// </summary>
        private FTransDynamicData OutAddButtonClickProcess()
        {
            return new RGFSIAddProcess().AddButtonClickProcess(_configData._headerData,_configData);
        }

        #endregion

        #region Transaction Add Button Process

        /// <summary>
        /// Passes an empty row list to the add process together with the header data and the
        /// configuration.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess()
        {
            return new RGFSIAddProcess().AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(),_configData);
        }

        #endregion

        #region Charges And Deduction Width

        /// <summary>
        /// The charges and deductions control is created with the header data, mode 1 and the edit
        /// details, and the totals are recomputed inside its using scope before it is disposed.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (FChargesDeductionsUC _chargeDeductionsUC = new FChargesDeductionsUC(_configData._headerData, 1, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        #endregion

        #region Transaction Total Payments Width

        /// <summary>
        /// Follows the same pattern as the charges control, for payments: the control is created
        /// with mode 1, then the totals are recomputed before it is disposed.
        /// </summary>
        private void PaymentsProcess()
        {
            using(FInfinityPayments _payment = new FInfinityPayments(_configData._headerData, 1, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        #endregion

        #region Customer Search

        /// <summary>
        /// Creates and disposes the customer search control with the header data; nothing else is
        /// done here.
        /// </summary>
        private void BtnCustomerSearch()
        {
            using (FCustomerSearch _customerSearchUc = new FCustomerSearch(_configData._headerData))
            {

            }
        }

        #endregion

        #region Customer Creation

        private void BtnCustomerCreation()
        {
            using (FCustomerCreation _customerCreationUC = new FCustomerCreation(_configData._headerData))
            {

            }
        }

        #endregion

        #region Search Panel 

        /// <summary>
        /// A bin type with Id above zero must be chosen first; the search panel receives it with
        /// the menu item id and the transaction date.
        /// </summary>
        private void BtnSearchPanel()
        {
            var binData = _configData._headerData.GetCMDTValue(FCols.BTypeId.ToString());
            if (binData.Id > 0)
            {
                using (CYRARELSearchPanelUC _searchPanelUC = new CYRARELSearchPanelUC(binData, FMData.MenuItemId, _configData._headerData.GetDateTimeTValue(FCols.TDate.ToString())))
                {
                    if (_searchPanelUC.cwin.OKClicked)
                    {
                        // The selected rows are read from the search panel's own configuration,
                        // not from this screen's.
                        var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _searchPanelUC._configData);
                        List<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();
                        for (int i = 0; i < bodyDataSource.Count; i++)
                        {
                            var select = bodyDataSource[i].GetBooleanTValue(CYRARELColNames.Select.ToString());
                            if (select)
                            {
                                // Only selected rows with Psu above zero are added; each selected
                                // row at zero or below shows its own warning, so several such rows
                                // give several dialogs.
                                if (bodyDataSource[i].GetDecimalTValue(FCols.Psu.ToString()) > decimal.Zero)
                                {
                                    _searchPanelUC.AddAllProductsToBody(bodyDataSource[i], _configData);
                                    var bfd2 = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                                    _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd2, _configData);
                                    // The totals are recomputed after each added row with
                                    // CalculateBV, not with CalculateBillValueAndBalance.
                                    _cyrarelCalHelper.CalculateBV(_configData);
                                }
                                else
                                {
                                    var errorWin = new CustomMessageBox(MessageType.Warning, "Qty should be greaterthan zero.");
                                    errorWin.ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                var errorWin = new CustomMessageBox(MessageType.Warning, "Please select the Bin.");
                errorWin.ShowDialog();
            }
        }

        #endregion

        #region Discount Percentage Fill in body

        /// <summary>
        /// Copies the header discount percentage into every body row's PDiscPers, recalculates each
        /// row, then purchase cost and totals, and finally resets the header field to zero so the
        /// next fill starts empty.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            var bfdb = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            var result = _dexph.GetBodyDataSource(bfdb);
            for (int i = 0; i < result.Count(); i++)
            {
                result[i].AssignKeyValue(FCols.PDiscPers.ToString(), _configData._headerData.GetDecimalTValue(FCols.PDiscRateH.ToString()));
                _cyrarelCalHelper.CYRARELCalculations(result[i], _configData._headerData, false, true, false, false);
            }

            new FIDevExpHelper().UpdateBodySummaryData(bfdb);
            RGFPCostCalculationsForAllRows();
            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfdb, _configData);
            _cyrarelCalHelper.CalculateBV(_configData);
            _configData._headerData.AssignKeyValue(FCols.PDiscRateH.ToString(), decimal.Zero);
        }

        #endregion

        #region Discount Amount Fill in body

        /// <summary>
        /// Copies the header discount amount into PDiscRate on every row and zeroes PDiscPers, so
        /// the amount replaces any percentage; the header field is reset to zero afterwards.
        /// </summary>
        private void DiscAmountFillButtonProcess()
        {
            var bfdb = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            var result = _dexph.GetBodyDataSource(bfdb);
            for (int i = 0; i < result.Count(); i++)
            {
                result[i].AssignKeyValue(FCols.PDiscRate.ToString(), _configData._headerData.GetDecimalTValue(FCols.DiscountH.ToString()));
                result[i].AssignKeyValue(FCols.PDiscPers.ToString(), decimal.Zero);
                _cyrarelCalHelper.CYRARELCalculations(result[i], _configData._headerData, false, true, false, false);
            }

            new FIDevExpHelper().UpdateBodySummaryData(bfdb);
            RGFPCostCalculationsForAllRows();
            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfdb, _configData);
            _cyrarelCalHelper.CalculateBV(_configData);
            _configData._headerData.AssignKeyValue(FCols.DiscountH.ToString(), decimal.Zero);
        }

        #endregion

        /// <summary>
        /// Applies the header RSP margin to every row and derives RSP from it and each row's own
        /// PCost, then the RSP discount and net RSP; the bill totals are not recomputed here.
        /// </summary>
        private void RSPMarginFillButtonProcess()
        {
            var bfdb = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            var result = _dexph.GetBodyDataSource(bfdb);
            for (int i = 0; i < result.Count(); i++)
            {
                result[i].AssignKeyValue(CYRARELColNames.RSPMargin.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSPMarginH.ToString()));
                var rsp = _cyrarelHelper.RSPCalculationByMargin(result[i].GetDecimalTValue(CYRARELColNames.RSPMargin.ToString()), result[i].GetDecimalTValue(CYRARELColNames.PCost.ToString()));
                result[i].AssignKeyValue(FCols.RSP.ToString(), rsp);
                var rspDisc = _cyrarelHelper.RSPDiscCalculation(rsp, result[i].GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                result[i].AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), rspDisc);
                var finalRSP = _cyrarelHelper.CalculateNetRSP(result[i].GetDecimalTValue(FCols.RSP.ToString()), rspDisc);
                result[i].AssignKeyValue(CYRARELColNames.NetRSP.ToString(), finalRSP);
            }

            new FIDevExpHelper().UpdateBodySummaryData(bfdb);
            _configData._headerData.AssignKeyValue(FCols.RSPMarginH.ToString(), decimal.Zero);
        }

        /// <summary>
        /// Applies the header RSP discount rate to every row, recalculates the row, then derives
        /// RSPDisc and NetRSP from the row's RSP; the header field is reset to zero afterwards.
        /// </summary>
        private void RSPDiscFillButtonProcess()
        {
            var bfdb = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            var result = _dexph.GetBodyDataSource(bfdb);
            for (int i = 0; i < result.Count(); i++)
            {
                result[i].AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), _configData._headerData.GetDecimalTValue(FCols.RSPDiscRateH.ToString()));
                _cyrarelCalHelper.CYRARELCalculations(result[i], _configData._headerData, false, true, false, false);
                var rspDisc = _cyrarelHelper.RSPDiscCalculation(result[i].GetDecimalTValue(FCols.RSP.ToString()), result[i].GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString()));
                result[i].AssignKeyValue(CYRARELColNames.RSPDisc.ToString(), rspDisc);
                var finalRSP = _cyrarelHelper.CalculateNetRSP(result[i].GetDecimalTValue(FCols.RSP.ToString()), rspDisc);
                result[i].AssignKeyValue(CYRARELColNames.NetRSP.ToString(), finalRSP);
            }

            new FIDevExpHelper().UpdateBodySummaryData(bfdb);
            _configData._headerData.AssignKeyValue(FCols.RSPDiscRateH.ToString(), decimal.Zero);
        }

        #region Import

        /// <summary>
        /// Runs the import column setup for this menu item and the current configuration.
        /// </summary>
        public override int ImportColumns()
        {
           new FusilImportProcess().ImportColumnsProcess(FMData,_configData);
            return 0;
        }

        /// <summary>
        /// Runs this screen's file selection and rebuild, and then the base import handling.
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
        /// Loads master data for the imported rows, turns each row's comma-separated Barcodes text
        /// into a barcode list, runs the full row price chain, and finally binds the updated rows
        /// back to the B1 grid.
        /// </summary>
        private void ImportCalculationProcess()
        {
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            new FusilImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            var bodyDataSource = _dexph.GetBodyDataSource(bfd);

            for (int i = 0; i < bodyDataSource.Count(); i++)
            {
                var barcodes = bodyDataSource[i].GetStringTValue(FCols.Barcodes.ToString());
                if (!string.IsNullOrEmpty(barcodes))
                {
                    // Split keeps empty pieces, so "A1,,B2" gives three entries, the middle one
                    // empty.
                    string[] allBarcoes = barcodes.Split(',');
                    if (allBarcoes != null && allBarcoes.Count() > 0)
                    {
                        // The barcode type depends on the menu; with BarcodeNumber each piece is
                        // kept as text with id 0, with BarcodeId each piece is looked up in the
                        // database.
                        var transBarcodeType = new CYRARELMenuHelper().GetTransBarcodeTypes(FMData);

                        List<CommonMstData> allBarcoesList = new List<CommonMstData>();
                        for (int j = 0; j < allBarcoes.Count(); j++)
                        {
                            if (transBarcodeType.Equals(TransBarcodeTypes.BarcodeNumber.ToString()))
                            {
                                allBarcoesList.Add(new CommonMstData(0, allBarcoes[j]));
                            }
                            else if (transBarcodeType.Equals(TransBarcodeTypes.BarcodeId.ToString()))
                            {
                                // Single quotes in the barcode are doubled so the value stays
                                // inside the quoted SQL text.
                                string Query = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + allBarcoes[j].Replace("'", "''") + "'";
                                string result12 = new GetDataBaseResultHelper().GetResultFromDB(Query);
                                // Barcodes with no database match are left out of the list, so the
                                // list can be shorter than the number of pieces.
                                if (!string.IsNullOrEmpty(result12))
                                {
                                    allBarcoesList.Add(new CommonMstData(Convert.ToInt32(result12), allBarcoes[j]));
                                }
                            }
                        }

                        // The list is stored on the row under TempFabric as a List-typed member.
                        bodyDataSource[i].AddMemberToDict(FCols.TempFabric.ToString(), FDataTypes.List.ToString(), allBarcoesList);
                    }
                }
                
                // The row is recalculated with the third flag set, then discount per quantity,
                // purchase cost, margins and margin-based prices, then net RSP, and finally the
                // body column functions.
                _cyrarelCalHelper.CYRARELCalculations(bodyDataSource[i], _configData._headerData, false, true, true, false);

                _cyrarelHelper.CalculatePDiscPerQty(bodyDataSource[i], bodyDataSource[i].GetDecimalTValue(FCols.Psu.ToString()), bodyDataSource[i].GetDecimalTValue(FCols.PDiscRate.ToString()));
                _cyrarelHelper.CalculatePCost(bodyDataSource[i], bodyDataSource[i].GetDecimalTValue(FCols.PRate.ToString()), bodyDataSource[i].GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), _configData);
                _cyrarelHelper.CalculateMargings(bodyDataSource[i]);
                _cyrarelHelper.CalculateAmountsByMargins(bodyDataSource[i]);
                var netRSP = _cyrarelHelper.CalculateNetRSP(bodyDataSource[i].GetDecimalTValue(FCols.RSP.ToString()), bodyDataSource[i].GetDecimalTValue(CYRARELColNames.RSPDisc.ToString()));
                bodyDataSource[i].AssignKeyValue(CYRARELColNames.NetRSP.ToString(), netRSP);
                AllBodyFunctionsCalculations(bodyDataSource[i], bfd.bodyColsList, string.Empty);
            }


            _dexph.AssignItemSourceToDataGrid(bfd, bodyDataSource);
        }

        /// <summary>
        /// Rebuilds the configuration from the import columns defined for this menu item and, when
        /// the user picks a file, redesigns the screen and binds B1 to the imported table; the
        /// browse window is closed in every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            FusilImportProcess ifObj = new FusilImportProcess();
            var importFeaturesData = new FusilImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (importFeaturesData.headerList.Count() > 0)
            {
                _configData = ifObj.TransactionImportColumnsPreparation(importFeaturesData, new CYRARELScreenConfigData().GetTransactionColumns(FMData, _configData,this), this);
                string filePath = ifObj.TransBrowseAndImportProcess(FMData, _configData, importFeaturesData);
                if (!string.IsNullOrEmpty(filePath))
                {

                    // The screen must be rebuilt before _ifd is stored, because
                    // ImportDesignProcess replaces _viewModel and would drop a value set earlier.
                    ImportDesignProcess();

                    _viewModel._ifd = importFeaturesData;
                    var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    // Binds the body grid to the default view of its underlying DataTable, so the
                    // imported rows appear.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
            {
                var errWindow = new CustomMessageBox(MessageType.Warning, "Import Columns Not found.");
                errWindow.ShowDialog();
            }

            win.Close();
        }

        /// <summary>
        /// Recreates the validation helper, view model, grid and designer, then runs Design again;
        /// the screen state held in those objects is discarded.
        /// </summary>
        private void ImportDesignProcess()
        {
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }

        public override int ImportSaveTransaction()
        {
            ImportSaving(true);
            return 0;
        }

        /// <summary>
        /// Saves the imported rows using the import features stored on the view model; the flag
        /// decides whether the screen is refreshed afterwards.
        /// </summary>
        public int ImportSaving(bool refreshTransaction)
        {
            return new FusilImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd, refreshTransaction);
        }

        /// <summary>
        /// The given row list is not read; the totals are recomputed from the B1 grid.
        /// </summary>
        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
            _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);

            return 0;
        }
        #endregion

        #region Body Values Filling

        /// <summary>
        /// Tab id 0 fills B1 body rows, and the ledger tab recalculates charges, deductions and
        /// taxes; any other tab id does nothing.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            if (tabId == 0)
            {
                if (bfd.address.Equals(FTabs.B1.ToString()))
                {
                    bool editClicked = false;
                    // Only the Edit interface type counts as an edit click; another non-empty type
                    // still takes the branch below that clears the second flag.
                    if (TypeOfInterface.Edit.ToString().Equals(transactionType))
                        editClicked = true;

                    // When a transaction type is given, the row is recalculated with the second
                    // flag cleared; a blank type sets it.
                    if (!string.IsNullOrEmpty(transactionType))
                    {
                        _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false,false,true,false);
                    }
                    else
                    {
                        _cyrarelCalHelper.CYRARELCalculations(rowData, _configData._headerData, false, true, true, false);
                    }
                    BodyValuesFillingProcess(bfd, rowData, transId, tabId, editClicked, transactionType);
                }
            }
            else if (tabId == (int)LedgerTabIds.Ledgers)
            {
                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        /// <summary>
        /// For B1 rows, assigns barcodes for the row's quantity, fills barcode properties, and
        /// recalculates discount per quantity, purchase cost and margins.
        /// </summary>
        private void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, string transactionType)
        {
            long packetId = rowData.GetLongTValue(CYRARELColNames.PacketIdHBody.ToString());

            switch (bfd.address)
            {
                case "B1":
                    string compareColumn = FCols.Qty.ToString();
                    int qty = 0;
                    // A row that carries a packet id uses its total quantity; other rows use Qty,
                    // for example a packet row with Totqty 12 assigns 12 barcodes' worth of
                    // quantity.
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(CYRARELColNames.PacketIdHBody.ToString())))
                    {
                        qty = rowData.GetIntTValue(FCols.Totqty.ToString());
                        compareColumn = FCols.Totqty.ToString();
                    }
                    else
                        qty = rowData.GetIntTValue(FCols.Qty.ToString());

                    FusilTransHelper tHelper = new FusilTransHelper();
                    tHelper.SetProductProperties(rowData, FCols.PId.ToString());
                    long bTypeId = _configData._headerData.GetCMDTValue(FCols.BTypeId.ToString()).Id;
                    // On the GridPurchaseSP1 menu, or a menu based on it, the bin type for barcode
                    // assignment comes from ToBtype instead of BTypeId.
                    if(FMData.MenuItemId.Equals((int)MenuItemId.GridPurchaseSP1) || FMData.BaseMenuItemId.Equals((int)MenuItemId.GridPurchaseSP1))
                        bTypeId = _configData._headerData.GetCMDTValue(FCols.ToBtype.ToString()).Id;

                    _cyrarelCalHelper.AssignCYRARELBarcodes(transId, qty, rowData, tabId, packetId, FCols.Barcodes.ToString(), editClicked,bTypeId, transactionType);
                    // Barcode properties are filled using the header BTypeId and the transaction
                    // date formatted as year-month-day.
                    _cyrarelHelper.BarcodePropetiesFillingProcessInEdit(rowData.GetStringTValue(FCols.Barcodes.ToString()),_configData._headerData.GetCMDTValue(FCols.BTypeId.ToString()).Id, _configData._headerData.GetDateTimeTValue(FCols.TDate.ToString()).ToString("yyyy-MM-dd"), rowData);
                    _cyrarelHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.Psu.ToString()), rowData.GetDecimalTValue(FCols.PDiscRate.ToString()));
                    _cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.PRate.ToString()), rowData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), _configData);
                    _cyrarelHelper.CalculateMargings(rowData);
                    break;
            }
        }

        #endregion

        #region Modify Row Process

        /// <summary>
        /// The purchase modify helper updates the row first, and the base modify process then runs
        /// on the same row.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new CYRARELModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue,this,_configData);
             
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }

        #endregion

        #region BillValueCalculation With InTypeOfInterface
        /// <summary>
        /// A non-empty interface type uses the edit-mode bill calculation, otherwise the normal
        /// two-step totals; both paths then refresh rate conversion and net RSP before the base
        /// calculation.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _cyrarelCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
                RateConversionProcess(_configData);
                NetRSPCalculation(_configData);
            }
            else
            {
                _cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _cyrarelCalHelper.CalculateBillValueAndBalance(_configData);
                RateConversionProcess(_configData);
                NetRSPCalculation(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }

        #endregion

        #region Rate Conversion

        /// <summary>
        /// Reads the general settings rows for this menu; each GeneralSettingsData XML value can
        /// hold a RateConversion element whose RateConversionData children give Key and Value
        /// attributes for the map.
        /// </summary>
        private void RateConversionListGetting()
        {
            string Query = new GetFusilQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.RateConversion.ToString(), (int)MenuItemId.CYRARELPurchaseMaster);
            DataTable RateConversionTable = new GetFusilQueiresHelper().ReplaceValuesAndExecuteQuery(Query, _configData._headerData, null);
            if (RateConversionTable != null)
            {
                if (RateConversionTable.Rows.Count > 0)
                {
                    for (int i = 0; i < RateConversionTable.Rows.Count; i++)
                    {
                        // Rows are parsed only when the result has a GeneralSettingsData column.
                        if (RateConversionTable.Columns.Contains("GeneralSettingsData"))
                        {
                            XElement OPaymentEle = XElement.Parse(RateConversionTable.Rows[i]["GeneralSettingsData"].ToString());
                            foreach (XElement tab in OPaymentEle.Elements())
                            {
                                if (tab.Name.ToString().Equals("RateConversion"))
                                {
                                    // Each RateConversion element starts a new dictionary, so when
                                    // several are found the last one replaces the earlier ones.
                                    RateConversionList = new Dictionary<string, string>();
                                    foreach (XElement tabColumn in tab.Elements())
                                    {
                                        if (tabColumn.Name.ToString().Equals("RateConversionData"))
                                        {
                                            // For a repeated key the first value is kept and later
                                            // ones are ignored.
                                            if(!RateConversionList.ContainsKey(tabColumn.Attribute(XName.Get("Key")).Value))
                                                RateConversionList.Add(tabColumn.Attribute(XName.Get("Key")).Value, tabColumn.Attribute(XName.Get("Value")).Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each B1 row that already has a RateConversion member, the positive purchase rate is
        /// formatted with two decimals and each character is replaced by its mapped text;
        /// characters without a mapping are dropped.
        /// </summary>
        private void RateConversionProcess(FTransFeaturesData configData)
        {
            if (RateConversionList != null && RateConversionList.Count() > 0)
            {
                var bfd = new FusilDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
                var result = _dexph.GetBodyDataSource(bfd);

                for (int i = 0; i < result.Count(); i++)
                {
                    if (result[i]._MyDict.ContainsKey("RateConversion"))
                    {
                        if (result[i].GetDecimalTValue(FCols.PRate.ToString()) > decimal.Zero)
                        {
                            // For example PRate 12.5 becomes "12.50", and the result is the mapped
                            // text for 1, 2, 5 and 0 in that order, with the point included only
                            // if "." is itself a key.
                            string priceValue = result[i].GetDecimalTValue(FCols.PRate.ToString()).ToString("0.00");

                            StringBuilder valueToCompare = new StringBuilder();

                            string finalResult = string.Empty;



                            foreach (var item in priceValue)
                            {
                                string val = item.ToString();

                                if (RateConversionList.ContainsKey(val))
                                {
                                    valueToCompare.Append(RateConversionList[val]);
                                }


                            }

                            result[i].AssignKeyValue(CYRARELColNames.RateConversion.ToString(), valueToCompare.ToString());
                        }
                        else
                        {
                            result[i].AssignKeyValue(CYRARELColNames.RateConversion.ToString(), string.Empty);

                        }
                    }
                }

                
            }
        }

        #region NetRsp

        /// <summary>
        /// Sets NetRSP to RSP minus RSPDisc on every B1 row; for example RSP 200 and RSPDisc 20
        /// give 180.
        /// </summary>
        private void NetRSPCalculation(FTransFeaturesData configData)
        {
            var bfd = new FusilDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
            var result = _dexph.GetBodyDataSource(bfd);

            if (result != null && result.Count() > 0)
            {
                for (int i = 0; i < result.Count(); i++)
                {
                    result[i].AssignKeyValue(CYRARELColNames.NetRSP.ToString(), (result[i].GetDecimalTValue(FCols.RSP.ToString()) - result[i].GetDecimalTValue(CYRARELColNames.RSPDisc.ToString())));
                }
            }


        }

        #endregion

        #endregion

        /// <summary>
        /// A bin type must be chosen first; the chosen file's lines are then added to the body, and
        /// the body summary is updated once at the end.
        /// </summary>
        private void BBrowseProcess()
        {
            if (_configData._headerData.GetCMDTValue(FCols.BTypeId.ToString()).Id > 0)
            {
                string fileName = OpenDialogMethod();
                if (!string.IsNullOrEmpty(fileName))
                {
                    var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    List<FTransDynamicData> result = _dexph.GetBodyDataSource(bfd).ToList();
                    FIDevExpHelper idh = new FIDevExpHelper();
                    if (result != null && result.Count > 0)
                    {
                        // When the body already has rows, the user chooses whether to clear them
                        // first; answering No keeps them and the file's products are added after
                        // them.
                        var rsWindow = new CustomMessageBox(MessageType.Warning, "Do you want to clear the body data?", "Yes", "No");
                        rsWindow.ShowDialog();
                        if (rsWindow.OKClicked)
                        {
                            idh.ClearBodyDataSource(bfd);
                        }
                    }

                    Dictionary<string, int> OutList = GetIntegrationHelperData(fileName);

                    idh.UpdateBodySummaryData(bfd);
                }
            }
            else
            {
                var _customMsgWin = new CustomMessageBox(MessageType.Error, "Please select Bin.");
                _customMsgWin.ShowDialog();
                return;
            }
        }

        /// <summary>
        /// Offers every file type and returns the chosen path, or an empty string when the dialog
        /// is cancelled.
        /// </summary>
        private string OpenDialogMethod()
        {
            string fileName = string.Empty;
            var fileDialog = new OpenFileDialog();
            fileDialog.Filter = "All files (*.*)|*.*";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return fileDialog.FileName;
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Passes each non-blank line of the file to the barcode-adding process, which adds the
        /// product to the body; a missing file and any exception are reported in a dialog and not
        /// rethrown.
        /// </summary>
        public Dictionary<string, int> GetIntegrationHelperData(string fileName)
        {
            Dictionary<string, int> valueList = new Dictionary<string, int>();
            try
            {
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    StreamReader SR = new StreamReader(fileName);
                    string line = string.Empty;
                    // Blank lines are skipped, so an empty line between barcodes adds nothing.
                    using (SR)
                    {
                        while ((line = SR.ReadLine()) != null)
                        {
                            if (!string.IsNullOrEmpty(line))
                            {
                                CYRARELHelper cyrarelHelper = new CYRARELHelper();
                                cyrarelHelper.ProductBarcodeAddingToBodyProcess(line, _configData);
                            }
                        }
                    }
                    SR.Close();
                }
                else
                {
                    var warnWin = new CustomMessageBox(MessageType.Error, "file Not Exists.");
                    warnWin.ShowDialog();
                }

            }
            catch(Exception ex)
            {
                var warnWin = new CustomMessageBox(MessageType.Error, ex.Message);
                warnWin.ShowDialog();
            }

            return valueList;
        }

        #endregion
    }
}
