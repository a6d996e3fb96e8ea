/*
 * Runs a transaction screen whose body rows hold weights, barcodes, stone details and rates. It
 * builds the screen's column configuration, lays out header and body grids, and answers focus
 * changes, buttons, check boxes, Enter keys and menu clicks by rerunning the calculation helper
 * and refreshing each row's rate conversion text. Most edits follow one chain that goes from a
 * single row (CalculateAmounts, JwlCalculations) to the body tab (CalculateBVBfrRoundoff) to the
 * bill totals (CalculateBillValueAndBalance or CalculateBV). Save, update and delete build a query
 * or call a delete helper, and an empty result string from the database helper counts as success.
 * All handlers share _configData, whose _headerData and BfdList carry the screen's values, so
 * helper calls read and write the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalvaTec.Transactions.InfinityJwlHelpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using System.Data;
using System.Collections.ObjectModel;
using TalleTor.Helpers;
using System.Xml.Linq;
using BribeVo;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// Screen built on LandevelBaseTrans. Most overrides do their own work first and then return
    /// the base version's result, so the base still runs its handling after the screen-specific
    /// calculations.
    /// </summary>
    public class JwlPurchaseMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Header and body validator used by ValidTransaction. ImportDesignProcess replaces it with
        /// a new instance when an import redesigns the screen.
        /// </summary>
        LandevelTransValidationHelper _valHel;
        /// <summary>
        /// Grid that the designer fills with header and body controls. Design replaces it with
        /// whatever BodyDesignProcess returns.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Outer panel made from mainGrid by MainGridProcess. Design sets it as the window's
        /// Content, so it must exist before Design runs.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Calculation helper behind nearly every recalculation in this class. The Enter-key paths
        /// in TextBoxPreviewKeyDown create fresh JwlCalculationHelper instances instead of using
        /// this field.
        /// </summary>
        JwlCalculationHelper _jwlCalHelper;
        public LandevelTransProcess _oth;
        /// <summary>
        /// Designer that builds the header and body and handles row delete, modify, copy, paste and
        /// row-edit-ending for this screen.
        /// </summary>
        LandevelTransDesigner _dh;

        /// <summary>
        /// Per-transaction state: the delete path writes _transId into it, manual voucher values
        /// land in it, and it keeps the import features data _ifd. ImportDesignProcess recreates
        /// it, which drops any value set earlier.
        /// </summary>
        internal FTransViewModel _viewModel;
        /// <summary>
        /// Reads the body grid's row collection and assigns item sources back to it; used by the
        /// import calculation and the rate conversion.
        /// </summary>
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// Maps single characters of a formatted rate to replacement text. It stays null until
        /// RateConversionListGetting finds a RateConversion element, and RateConversionProcess does
        /// nothing while it is null or empty.
        /// </summary>
        Dictionary<string, string> RateConversionList;

        /// <summary>
        /// Build order matters here: the configuration must exist before the designer lays out
        /// controls from it, and the rate conversion settings are read last because their query
        /// takes values from _configData._headerData.
        /// </summary>
        public JwlPurchaseMasterTransaction(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);

            // Starts from an empty feature set. The screen's own columns are added to it next, and
            // the role-based configuration is applied last, keyed by menu item id and the
            // logged-in user's role id.
            _configData = new FTransFeaturesData(0);
            _configData = new JwlScreenConfigData().GetTransactionColumns(fmData, _configData, this);

            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            // The panel is built before Design because Design assigns it as Content.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Loading of header, body and footer values waits for the Loaded event, after the
            // controls from Design exist.
            Loaded += BaseTransaction_Loaded;
            // Reads the conversion table once per screen instance. Later changes to the settings
            // are not seen until a new screen is created.
            RateConversionListGetting();
        }

        /// <summary>
        /// Loading the Transaction screen with the Hader, Body, Footer data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the edit transaction id from _configData so the loading process can fill the
            // screen with an existing transaction when one is being edited.
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// Design Process
        /// </summary>
        void Design()
        {
            Content = mainGridPanel;
            // The header is designed into mainGrid first. The body design then returns the grid
            // that replaces mainGrid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Picks the action by the exact, case-sensitive header text of the clicked CustomMenuItem.
        /// Only Delete returns a row. Modify, Copy, Paste, a non-menu sender or a null sender all
        /// return null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mItem = sender as CustomMenuItem;

                if (mItem != null)
                {
                    if (mItem.Header.Equals("Delete"))
                    {
                        // After the designer removes the row, the body tab at the menu item's
                        // address and then the bill totals are recalculated so the totals no
                        // longer include the deleted row.
                        FTransDynamicData row = _dh.RowDeleteProcess(mItem, _configData, this);

                        BFD cBfd = _fdh.GetBFD(mItem.address, _configData);
                        _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);

                        return row;
                    }
                    else if (mItem.Header.Equals("Modify"))
                    {
                        FTransDynamicData modifData = _dh.RowModifyProcess(mItem, _configData, this);
                    }
                    else if (mItem.Header.Equals("Copy"))
                    {
                        // Stores the copied row in copyRowData, where a later Paste reads it. A
                        // new Copy replaces the earlier value.
                        copyRowData = _dh.RowCopyProcess(mItem, _configData);
                    }
                    else if (mItem.Header.Equals("Paste"))
                    {
                        // Pastes whatever copyRowData holds at that moment. That is null if no
                        // Copy has happened on this screen.
                        _dh.RowPasteProcess(mItem, _configData, copyRowData,this);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Row kept between a Copy click and a Paste click. It starts as null.
        /// </summary>
        private FTransDynamicData copyRowData;

        #region Calculations

        #endregion

        #region Save Process

        public override LandevelMenuItemData FMData { get; set; }

        public override bool ValidTransaction()
        {
            // The result comes only from the header check and, if that passes, the body check.
            // Body validation never runs when the header check fails.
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
        /// Clears the header and body only after a successful save. It returns 1 whether or not the
        /// save succeeded.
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
        /// Returns true only when the menu marks this as a user transaction, validation passes and
        /// the save query returns an empty string. In every other case it returns false and leaves
        /// the entered values in place.
        /// </summary>
        public bool SaveProcess()
        {
            // Runs the row-edit-ending step on every body tab before validation, so validation and
            // the query builder see the same row processing as when the user leaves a row.
            RowEditEndingProcessBeforeSave();

            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string sSave = SavingTransaction();

                    // An empty result from the database helper means success. Any other text shows
                    // a generic error box instead of the returned text.
                    if (string.IsNullOrEmpty(sSave))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);

                        return true;
                    }
                    else
                    {
                        CustomMessageBox cmb_save = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                        cmb_save.ShowDialog();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Passes null sender and event arguments because no UI event is involved, only the body
        /// tab from BfdList.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// One query built from the configuration, menu data and screen functionality list is
        /// executed as a single batch. The returned string is empty on success, and SaveProcess
        /// relies on that.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder sb = new StringBuilder();

            string sqlQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            sb.AppendLine(sqlQuery);

            string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

            return result;
        }

        /// <summary>
        /// Resets the screen after a successful save, print or reprint: header values first, then
        /// body values.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        #endregion

        #region Edit Process

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Always returns true, so editing is never blocked here. When
        /// DeleteTransactionValidationForInputBarcodes returns false for this transaction, the
        /// LocationId control is disabled so the location cannot be changed during the edit.
        /// </summary>
        public override bool ValidateEditTranaction(long editTransId)
        {
            JwlTransHelper th = new JwlTransHelper();

            if (th.DeleteTransactionValidationForInputBarcodes(editTransId))
            {
            }
            else
            {
                FTransValuesData transData = _configData._headerData.GetValue(FCols.LocationId.ToString());
                // Guards against a missing LocationId value and against an element that is not a
                // UIElement, for example when the column is not configured on this screen.
                if (transData != null && transData.Element != null)
                {
                    if (transData.Element is UIElement)
                    {
                        UIElement uie = transData.Element as UIElement;
                        if (uie != null)
                        {
                            uie.IsEnabled = false;
                        }
                    }
                }
            }

            return true;
        }

        #endregion

        #region Update Process

        /// <summary>
        /// Refreshes the screen only after a successful update. It returns 0 either way.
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
        /// Works only in edit mode, where the edit transaction id is greater than zero. With id 0
        /// it returns false without validating.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is built for the stored edit transaction id. As with save,
                    // an empty result string from the database means success.
                    string sqlQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);

                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlQuery);
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);

                        return true;
                    }
                    else
                    {
                        CustomMessageBox cmb_save = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                        cmb_save.ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Prints with mode 1, the same mode as a first print, and only after the update succeeds.
        /// The screen is then refreshed rather than cleared.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
                fp.PrintTransactionProcess(FMData, _configData, 1);

                RefreshTransaction();
            }
            return 0;
        }

        #endregion

        #region Print And Reprint Process

        /// <summary>
        /// Opens the print layout designer for this screen's configuration. Nothing is saved.
        /// </summary>
        public override void PrintDesignTransaction()
        {
            LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
            fp.PrintDesignProcess(this, FMData, LandevelPrintMode.Designing, _configData);
        }

        /// <summary>
        /// Saves first and prints only if the save succeeds. The value 1 is the same print mode
        /// UpdatePrintTransaction uses, and ReprintTransaction passes 2. It returns true even when
        /// nothing was saved.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
                fp.PrintTransactionProcess(FMData, _configData, 1);

                TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// The reprint helper returns the chosen transaction id. A positive id prints with mode 2
        /// and then clears the screen. It returns true in every case.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId = new ZendaVan.BriroRen.TransHelper.TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (transId > 0)
            {
                LandevelTransPrintProcess fp = new LandevelTransPrintProcess();
                fp.PrintTransactionProcess(FMData, _configData, 2);

                TransClearProcess();
            }
            return true;
        }

        #endregion

        public override int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Runs the delete and always returns 0, whatever DeleteTransactionProcess reports.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// Returns 0 when no transaction was picked. Otherwise it returns the delete helper's
        /// result. The delete window writes the chosen id straight into _viewModel._transId through
        /// the out parameter.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] deleteTablesArray = null;

            FTransDeleteHelper fd = new FTransDeleteHelper();
            // The header's transaction date is passed as a string to the delete window, together
            // with the menu data.
            var dWin = fd.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.TransDate.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                // The stock update query is built before the delete runs and is handed to
                // DeleteMechanism, so the delete helper can run it as part of the delete.
                string jwlUpdateFcurrentStockQueryInDelete = new JwlCurrentStockHelper().JwlUpdateFcurrentStockQueryInDelete(_viewModel._transId);

                return fd.DeleteMechanism(this, deleteTablesArray, _configData, _viewModel._transId, dWin.VoucherSeries, dWin.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.TransDate.ToString()).ToString(), screenFunctionalityList, jwlUpdateFcurrentStockQueryInDelete, showWindow);
            }
            else return 0;
        }

        /// <summary>
        /// The view process is disposed right after it returns the viewed id, and the base view
        /// then runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess fv = new LandevelTransViewProcess(this))
            {
                long transId = fv.ViewTransactionProcess(FMData, _configData, this, showWindow);             
            }
            base.ViewTransaction(showWindow);
        }

        /// <summary>
        /// The manual voucher series, number and flag come back through out parameters into the
        /// view model, where later steps can read them.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);

            return 0;
        }

        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(FMData, _configData, this);

            return true;
        }

        /// <summary>
        /// The lock days come from the menu data. The date is the header's TransDate value
        /// converted with Convert.ToDateTime, which throws if that value cannot be read as a date.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.TransDate.ToString()));
        }

        #region Change Events

        /// <summary>
        /// Header and body columns are told apart by the first letter of the address, "H" or "B",
        /// the same split LostKeyboardFocus uses. Neither branch acts, and the method returns 0.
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

        #region Lost Focus
        /// <summary>
        /// Header columns each trigger their own recalculation or lookup. Body columns in the
        /// listed set run one fixed chain. Any other body column returns the base result at once,
        /// without recalculating.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                // The header cases always use the main body tab's BFD, because header changes such
                // as price list or tax class affect every body row.
                BFD cBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    // A date change recalculates the header row values, then the body total before
                    // round-off, then the bill value and balance, and finally refreshes the rate
                    // conversion text of every row.
                    case "Date":
                        _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;

                    // Reloads the ToLocation choices for the selected branch.
                    case "STToBranch":
                        _fdh.GetLocationsByBranch(columnData.ColumnName, JwlColNames.ToLocation.ToString(), _configData._headerData);
                        break;

                    // Reloads the LinkedId choices for the selected location.
                    case "ToLocation":
                        _fdh.GetBinsByLocation(columnData.ColumnName, JwlColNames.LinkedId.ToString(), _configData._headerData);
                        break;

                    // A price list change recalculates every body row and then the header row
                    // before the totals. The flags passed are false and false.
                    case "PriceListId":
                        _jwlCalHelper.JwlCalculationsForAllRows(cBfd, _configData._headerData, false, false);
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;

                    // Same order as PriceListId, except that the first flag passed to both row
                    // calculations is true.
                    case "TaxClassId":
                        _jwlCalHelper.JwlCalculationsForAllRows(cBfd, _configData._headerData, true, false);
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, true, false);
                        _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;

                    // Only the header row is recalculated, with both flags true. The body totals
                    // are not touched.
                    case "HProduct":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, true, true);
                        break;

                    // These header columns share one handler: the header row is recalculated with
                    // both flags false, and the body and bill totals are left as they are.
                    case "HQty":
                    case "HRate":
                    case "HDiscRate":
                    case "HDisc":
                        _jwlCalHelper.JwlHeaderCalculations(rowData, _configData._headerData, false, false);
                        break;

                    case "ProductAlias":
                        //Selecting the product alias if found.
                        _fdh.ProductAliasProcess(_configData);
                        // After the alias lookup fills the product, the header row amounts are
                        // recalculated from it.
                        _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                        break;

                    // The round-off change recalculates the total before round-off and the bill
                    // value using cBfd, the same body tab that cBfd1 is fetched for, then
                    // refreshes the rate conversion.
                    case "RoundoffTypeId":
                        BFD cBfd1 = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                        _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                        _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                        RateConversionProcess(_configData);
                        break;

                    // Only the row-level calculation runs here. The bill totals are not refreshed
                    // in this case.
                    case "BVBfrRoundoff":
                        _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                // The body tab is taken from the column's own address, so a body column in any tab
                // recalculates that tab.
                BFD cBfd = _fdh.GetBFD(columnData.Address, _configData);

                // With no current row there is nothing to recalculate, and control falls to the
                // base call at the end.
                if (rowData != null)
                {
                    // The listed column names only act as a filter: each case breaks out to the
                    // shared recalculation below. Adding a column name here is enough to make it
                    // recalculate the totals.
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                            break;

                        case "Rate":
                            break;

                        case "Weight":
                            break;

                        case "GivenPercentage":
                            break;

                        case "WstPercentage":
                            break;

                        case "WstGrams":
                            break;

                        case "MakingCharges":
                            break;

                        case "Carat":
                            break;

                        case "StonesCharges":
                            break;

                        case "TotalWeight":
                            break;

                        case "TotalAmount":
                            break;

                        // Body columns outside the list skip the recalculation chain and return
                        // the base result directly.
                        default:
                            return base.LostKeyboardFocus(sender, columnData, rowData);
                    }
                    // Row amounts first, then the row calculation, then the tab total before
                    // round-off, then the bill value and balance. Each step takes a wider scope
                    // than the one before it: the row, then the body tab, then the whole
                    // configuration.
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                    _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                    _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                }
            }
            // Header changes and the listed body columns also pass through the base handler after
            // this class's recalculation.
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        #endregion

        #region ButtonProcess
        /// <summary>
        /// Header buttons are matched by column name. Body buttons act only on the main body tab
        /// and only when a row is present. Every path ends in the base handler, which is given the
        /// header data as its row argument rather than the clicked row.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD cbfd;
                // The main body tab is looked up with a new designer helper on every click. Only
                // the StonesDetails case uses it.
                cbfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // Add and SRAdd run the same add-products process on the whole
                        // configuration.
                        case "Add":
                            AddButtonClickProcess(columnData);
                            break;
                        case "SRAdd":
                            AddButtonClickProcessForSR(columnData);
                            break;

                        // Opens charges and deductions. When it returns, the totals are
                        // recalculated so the bill value includes the charges.
                        case "CD":
                            ChargesDeductionsProcess();
                            break;

                        case "Pay":
                            PaymentsProcess();
                            break;

                        // Opens party creation. The PartyType column tells the helper which kind
                        // of party to create.
                        case "PC":
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, FCols.PartyType.ToString());
                            break;
                        case "SP":
                            BtnSearchPanel();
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
                                // Adds barcodes typed by hand to the current row.
                                new JwlTransHelper().JwlManualBarcodeProcess(rowData, _configData);
                                break;

                            case "StonesDetails":
                                // After the stone details window closes, the row is recalculated
                                // and then the tab and bill totals, so the stone values feed into
                                // the bill.
                                StoneDetailsButtonClickProcess(rowData);
                                _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                                _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, false);
                                _jwlCalHelper.CalculateBVBfrRoundoff(cbfd, _configData);
                                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        #endregion

        #region Check Box

        /// <summary>
        /// Only the Inclusive and EGWC header check boxes act. Header data is passed as both the
        /// row and the header, then every body row is recalculated, and the tab total and bill
        /// value follow.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD cbfd;
                    cbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                        case "EGWC":
                            _jwlCalHelper.JwlCalculations(_configData._headerData, _configData._headerData, true, true);
                            _jwlCalHelper.JwlCalculationsForAllRows(cbfd, _configData._headerData, true, true);
                            _jwlCalHelper.CalculateBVBfrRoundoff(cbfd, _configData);
                            // This path finishes with CalculateBV, while most other paths use
                            // CalculateBillValueAndBalance.
                            _jwlCalHelper.CalculateBV(_configData);
                            break;
                    }
                }

            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        #endregion

        #region Text Box Keydown
        /// <summary>
        /// Acts only on the Return key. Scanning a barcode, or entering an advance adjustment
        /// reference, adds rows and refreshes the totals. Every key, Return or not, then goes to
        /// the base handler.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    // The totals after either entry are always recalculated on the main body tab.
                    BFD cBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

                    if (columnData.ColumnName.Equals(FCols.BarCodeNumber.ToString()))
                    {
                        // Adds the product for the scanned barcode without a bin, using the
                        // print-product-barcode query for this menu item. The adding process is
                        // disposed right after.
                        using (JwlSIBarcodeAddingProcess jbs = new JwlSIBarcodeAddingProcess(this, null))
                        {
                            jbs.ProductBarcodeProcessWithoutBin(_configData,FMData.MenuItemId, CYRARELQueriesEnum.GetPrintProductBarcode.ToString());
                        }

                        // Clears the barcode cell so the next scan starts from an empty field.
                        rowData.AssignKeyValue(FCols.BarCodeNumber.ToString(), string.Empty);

                        new JwlCalculationHelper().CalculateBVBfrRoundoff(cBfd, _configData);
                        new JwlCalculationHelper().CalculateBillValueAndBalance(_configData);
                    }

                    if(columnData.ColumnName.Equals(FCols.AdvAdjustRefName.ToString()))
                    {
                        string advRefName = _configData._headerData.GetStringTValue(FCols.AdvAdjustRefName.ToString());

                        // An empty reference does nothing. Only a filled reference runs the
                        // barcode adding process and then clears the field.
                        if (!string.IsNullOrEmpty(advRefName))
                        {
                            using (JwlSIBarcodeAddingProcess jbs = new JwlSIBarcodeAddingProcess(this, null))
                            {
                                jbs.BarcodeAddingProcess(columnData, _configData, FMData.MenuItemId, CYRARELQueriesEnum.GetPrintProductBarcode.ToString());
                            }

                            rowData.AssignKeyValue(FCols.AdvAdjustRefName.ToString(), string.Empty);

                            new JwlCalculationHelper().CalculateBVBfrRoundoff(cBfd, _configData);
                            new JwlCalculationHelper().CalculateBillValueAndBalance(_configData);
                        }
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        #endregion

        #region Config Feature

        /// <summary>
        /// Both the configure click and the restore click rebuild the columns from a new, empty
        /// feature set. Restore therefore gives the same result as a fresh configure, without the
        /// role configuration the constructor applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new JwlScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new JwlScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Columns for sub-windows are built for the given menu item id. The constant 1 is passed
        /// as the last argument.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new JwlScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// The charges window is constructed inside the using block, and the totals are
        /// recalculated before it is disposed, so the recalculation sees the values it left in the
        /// header data.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (FChargesDeductionsUC fc = new FChargesDeductionsUC(_configData._headerData, 1, _configData._editTransDetails))
            {
                BFD cBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);

            }
        }

        /// <summary>
        /// Same pattern as charges and deductions, for payments: the totals are recalculated after
        /// the payments window returns and before it is disposed.
        /// </summary>
        private void PaymentsProcess()
        {
            using (FInfinityPayments fp = new FInfinityPayments(_configData._headerData, 1, _configData._editTransDetails))
            {
                BFD cBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                _jwlCalHelper.CalculateBVBfrRoundoff(cBfd, _configData);
                _jwlCalHelper.CalculateBV(_configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        private void BtnCustomerSearch()
        {
            using (FCustomerSearch fs = new FCustomerSearch(_configData._headerData))
            {
            }
        }

        private void BtnCustomerCreation()
        {
            using (FCustomerCreation fc = new FCustomerCreation(_configData._headerData))
            {

            }
        }


        /// <summary>
        /// Reads the header's LocationId value. When its Id is not positive, the user is asked to
        /// select a bin. A positive Id leads to no further action here.
        /// </summary>
        private void BtnSearchPanel()
        {
            CommonMstData fData = _configData._headerData.GetCMDTValue(FCols.LocationId.ToString());

            if (fData.Id > 0)
            {
            }
            else new CustomMessageBox(MessageType.Success, "Please select the Bin.").ShowDialog();
        }

        /// <summary>
        /// The column data argument is not read. The add process works on the whole configuration.
        /// </summary>
        private void AddButtonClickProcess(TransColumnPropertiesData columnData)
        {
            new JwlAddProcessHelper().AddProductsButtonProcess(_configData);
        }
        private void AddButtonClickProcessForSR(TransColumnPropertiesData columnData)
        {
            new JwlAddProcessHelper().AddProductsButtonProcess(_configData);
        }

        /// <summary>
        /// The stone details window works on the given row. The caller recalculates after it is
        /// disposed.
        /// </summary>
        private void StoneDetailsButtonClickProcess(FTransDynamicData rowData)
        {
            using (new JwlStonesDetailsUC(rowData))
            {

            }
        }

        #endregion

        #region Import
        /// <summary>
        /// Hands the import column setup to the import process for this menu and configuration. It
        /// returns 0.
        /// </summary>
        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);

            return 0;
        }

        /// <summary>
        /// Runs this screen's import first and then returns the base import result.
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
        /// For each imported body row, the comma-separated barcode text is turned into a barcode
        /// list and attached to the row. The row is then recalculated, and the whole collection is
        /// assigned back to the grid.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD cbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            ObservableCollection<FTransDynamicData> bodyDataSource = new ObservableCollection<FTransDynamicData>();
            // Moves the imported master data into the body tabs before their rows are read back
            // from the grid below.
            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);

            // Replaces the empty collection created just above with the grid's actual rows.
            bodyDataSource = _dexph.GetBodyDataSource(cbfd);

            for (int i = 0; i < bodyDataSource.Count(); i++)
            {
                string Barcodes = bodyDataSource[i].GetStringTValue(FCols.BarCode.ToString());
                if (!string.IsNullOrEmpty(Barcodes))
                {
                    // Splits on commas only, so spaces around a barcode are kept as part of it.
                    // For example, "A1,B2" becomes two barcodes, "A1" and "B2".
                    string[] barcodesArray = Barcodes.Split(',');
                    if (barcodesArray != null && barcodesArray.Count() > 0)
                    {
                        // The barcode type is read again for every row that has barcodes. It
                        // decides whether the barcodes are new ones or must already exist.
                        string barcodeType = new JwlMenuHelper().GetTransBarcodeTypes(FMData);
                        List<CommonMstData> barcodesList = new List<CommonMstData>();

                        for (int j = 0; j < barcodesArray.Count(); j++)
                        {
                            if (barcodeType.Equals(TransBarcodeTypes.NewBarcodes.ToString()))
                            {
                                // New barcodes get id 0 because they are not yet in the barcode
                                // master.
                                barcodesList.Add(new CommonMstData(0, barcodesArray[j]));
                            }
                            else if (barcodeType.Equals(TransBarcodeTypes.ExistingBarcodes.ToString()))
                            {
                                // Single quotes are doubled before the barcode is placed in the
                                // SQL string literal, so a quote inside a barcode stays part of
                                // the value.
                                string query = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + barcodesArray[j].Replace("'", "''") + "'";
                                string barcodeId = new GetDataBaseResultHelper().GetResultFromDB(query);
                                // An existing-type barcode that the lookup does not find is left
                                // out. For example, with "A1,B2" where only A1 exists, the list
                                // holds one entry.
                                if (!string.IsNullOrEmpty(barcodeId))
                                {
                                    barcodesList.Add(new CommonMstData(Convert.ToInt32(barcodeId), barcodesArray[j]));
                                }
                            }
                        }

                        // The list is stored on the row under BarCodesList with the
                        // ListCommonMstData type name, so later steps can read it typed.
                        bodyDataSource[i].AddMemberToDict(FCols.BarCodesList.ToString(), FDataTypes.ListCommonMstData.ToString(), barcodesList);
                    }
                }
                _jwlCalHelper.CalculateAmounts(bodyDataSource[i], _configData._headerData);
                // Imported rows are calculated with both flags true, whereas focus changes use
                // false.
                _jwlCalHelper.JwlCalculations(bodyDataSource[i],  _configData._headerData, true, true);

                // Runs the body column functions on the row after the calculation, so they see the
                // updated values.
                AllBodyFunctionsCalculations(bodyDataSource[i], cbfd.bodyColsList, string.Empty);
            }

            // Reassigning the collection makes the grid show the recalculated rows.
            _dexph.AssignItemSourceToDataGrid(cbfd, bodyDataSource);
        }

        /// <summary>
        /// Prepares the import columns, runs the browse-and-import and, when allowed bins come
        /// back, redesigns the screen. The import window is closed on every path, including the one
        /// where no import columns were found.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess fp = new LandevelImportProcess();

            ImportFeaturesData iomF = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);

            // An empty import header list means no import columns are set up for this menu, and
            // only a message is shown.
            if (iomF.headerList.Count() > 0)
            {
                // The screen columns are rebuilt on top of the current configuration and then
                // extended with the import columns. The result replaces _configData.
                _configData = fp.TransactionImportColumnsPreparation(iomF, new JwlScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);

                string allowedBinsString = fp.TransBrowseAndImportProcess(FMData, _configData, iomF);

                // An empty allowed-bins string leaves the screen as it was, without a redesign.
                if (!string.IsNullOrEmpty(allowedBinsString))
                {
                    ImportDesignProcess();
                    // The import features are stored after ImportDesignProcess, because that
                    // method recreates _viewModel and would drop them otherwise.
                    _viewModel._ifd = iomF;

                    BFD cbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    // Binds the main body grid to its DataTable's default view so the imported
                    // rows appear.
                    cbfd.dgBody.ItemsSource = cbfd.dgBody.dt.DefaultView;

                }
            }
            else new CustomMessageBox(MessageType.Success, "Import Columns Not found.").ShowDialog() ;

            win.Close();
        }

        /// <summary>
        /// Repeats the constructor's design steps with the current _configData, without building
        /// the configuration again and without subscribing to Loaded again.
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
            ImportSaving(true);
            return 0;
        }

        /// <summary>
        /// Saves the imported data kept in _viewModel._ifd. The flag tells the import save whether
        /// to refresh the screen afterwards.
        /// </summary>
        public int ImportSaving(bool refreshTransaction)
        {
            LandevelImportProcess fp = new LandevelImportProcess();
            return fp.ImportSaveProcess(this, _configData , _viewModel._ifd, refreshTransaction);
        }

        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            BFD cbfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            return 0;
        }

        #endregion

        /// <summary>
        /// Acts only for tab 0 on the main body tab, or for the accounts footer tab. On the body
        /// tab the row and totals are calculated before the per-row filling.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            if (tabId == 0 && bfd.address.Equals(FTabs.B1.ToString()))
            {
                // editClicked is true only when the transaction type equals the
                // LoadEditTransaction name exactly.
                bool editClicked = false; if (TypeOfInterface.LoadEditTransaction.ToString().Equals(transactionType)) editClicked = true;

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
                // Filling barcodes and product properties needs the edit flag and type worked out
                // above.
                BodyValuesFillingProcessForTransation(bfd, rowData, transId, tabId, editClicked,transactionType);
            }
            else if (tabId == (int)LedgerTabIds.AccountsFooter)
            {
                // Footer rows only recalculate charges, deductions and taxes, with false as the
                // flag.
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        /// <summary>
        /// For the main body tab, it picks the quantity, sets product properties, assigns barcodes
        /// for the chosen bin, fills barcode properties as of the transaction date, and then
        /// recalculates.
        /// </summary>
        private void BodyValuesFillingProcessForTransation(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked,string transactionType)
        {
            long productId = rowData.GetLongTValue(FCols.ProductId.ToString());

            switch (bfd.address)
            {
                case "B1":

                    // When the row has a ProductId, the quantity comes from OutQty. Otherwise it
                    // comes from IQty. A missing value gives 0 from GetIntTValue's result.
                    int qty = 0;

                    string qtyColName = FCols.IQty.ToString();

                    if(!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.ProductId.ToString())))
                    {
                        qty = rowData.GetIntTValue(FCols.OutQty.ToString());
                        qtyColName = FCols.OutQty.ToString();
                    }
                    else
                        qty = rowData.GetIntTValue(FCols.IQty.ToString());


                    new LandevelTransHelper().SetProductProperties(rowData,FCols.IProductName.ToString());

                    // The bin is the header location, except on the stock transfer menu, where the
                    // destination bin STToBin is used instead.
                    long mbinId = _configData._headerData.GetCMDTValue(FCols.LocationId.ToString()).Id;

                    if (FMData.MenuItemId.Equals((int)MenuItemId.JwlStockTransfer)) mbinId = _configData._headerData.GetCMDTValue(FCols.STToBin.ToString()).Id;

                    // The quantity decides how many barcodes are assigned to the row, together
                    // with the product, bin and edit flag.
                    new JwlTransHelper().AssignJwlBarcodes(transId, qty, rowData, tabId, productId, FCols.BarCode.ToString(), editClicked, mbinId, transactionType);

                    // The date is passed as text in year-month-day form, with the header location
                    // id. Note that this uses LocationId even on the stock transfer menu.
                    new JwlTransHelper().BarcodePropetiesFillingProcessInEdit(rowData.GetStringTValue(FCols.BarCode.ToString()), _configData._headerData.GetCMDTValue(FCols.LocationId.ToString()).Id, _configData._headerData.GetDateTimeTValue(FCols.TransDate.ToString()).ToString("yyyy-MM-dd"), rowData);
                    // Billing Calculations
                    _jwlCalHelper.CalculateAmounts(rowData, _configData._headerData);
                    // Recalculates the row and totals again after the barcodes and their
                    // properties have filled in the row's values.
                    _jwlCalHelper.JwlCalculations(rowData, _configData._headerData, false, true);
                    _jwlCalHelper.CalculateBVBfrRoundoff(bfd,_configData);
                    _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                    
                    break;
            }
        }

        /// <summary>
        /// The purchase-specific row modify helper runs first, then the base modify, whose row is
        /// returned.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new JwlModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);

            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }


        /// <summary>
        /// A non-empty interface type, such as one set when loading an edit, uses the edit-mode
        /// bill calculation. Otherwise the full total and bill chain runs. In both cases the rate
        /// conversion is refreshed and the base calculation follows.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _jwlCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
                RateConversionProcess(_configData);
            }
            else
            {
                _jwlCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _jwlCalHelper.CalculateBillValueAndBalance(_configData);
                RateConversionProcess(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }

        #region Rate Conversion
        /// <summary>
        /// Loads the rate conversion table from the transaction settings query of the
        /// JewelSalesInvoice menu id, not this screen's own menu id. Header values are substituted
        /// into that query before it runs.
        /// </summary>
        private void RateConversionListGetting()
        {
            string query = new GetLandevelQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.GetTransactionSettingsData.ToString(), (int)MenuItemId.JewelSalesInvoice);
            DataTable dtGeneral = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(query, _configData._headerData, null);

            if (dtGeneral != null && dtGeneral.Rows.Count > 0)
            {
                for (int i = 0; i < dtGeneral.Rows.Count; i++)
                {
                    // Rows without a GeneralSettingsData column are skipped. A null or empty
                    // result leaves RateConversionList null.
                    if (dtGeneral.Columns.Contains("GeneralSettingsData"))
                    {
                        // XElement.Parse throws when the settings text is not well-formed XML.
                        XElement mainElement = XElement.Parse(dtGeneral.Rows[i]["GeneralSettingsData"].ToString());

                        foreach (XElement element in mainElement.Elements())
                        {
                            if (element.Name.ToString().Equals("RateConversion"))
                            {
                                // Each RateConversion element starts a new dictionary, so when
                                // several rows or elements exist, the last one replaces the
                                // earlier ones.
                                RateConversionList = new Dictionary<string, string>();
                                foreach (XElement item in element.Elements())
                                {
                                    if (item.Name.ToString().Equals("RateConversionData"))
                                    {
                                        // Duplicate keys keep the first value. A
                                        // RateConversionData item without a Key or Value attribute
                                        // throws at the Attribute call.
                                        if (!RateConversionList.ContainsKey(item.Attribute("Key").Value))
                                            RateConversionList.Add(item.Attribute("Key").Value, item.Attribute("Value").Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a coded form of each row's SRate into its RateConversion value, by mapping each
        /// character of the rate text through RateConversionList.
        /// </summary>
        private void RateConversionProcess(FTransFeaturesData configData)
        {
            if (RateConversionList != null && RateConversionList.Count() > 0)
            {
                BFD cbfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);

                ObservableCollection<FTransDynamicData> bodyDataSource = _dexph.GetBodyDataSource(cbfd);

                for (int i = 0; i < bodyDataSource.Count(); i++)
                {
                    // Only rows that already have a RateConversion entry are updated. Other rows
                    // are left unchanged.
                    if (bodyDataSource[i]._MyDict.ContainsKey("RateConversion"))
                    {
                        // A zero or negative rate clears the text instead of converting it.
                        if (bodyDataSource[i].GetDecimalTValue(FCols.SRate.ToString()) > 0)
                        {
                            // The rate is formatted with two decimals. For example, 1 becomes
                            // "1.00" and 12.5 becomes "12.50".
                            string billValue = bodyDataSource[i].GetDecimalTValue(FCols.SRate.ToString()).ToString("0.00");

                            StringBuilder conversion = new StringBuilder();
                            string amtInWords = string.Empty;

                            // Characters without a key are dropped. For example, if "1" maps to
                            // "K" and "0" maps to "Z", and "." has no key, then "1.00" becomes
                            // "KZZ".
                            foreach (char c in billValue)
                            {
                                string character = c.ToString();
                                if (RateConversionList.ContainsKey(character))
                                {
                                    conversion.Append(RateConversionList[character]);
                                }
                            }

                            // The result is stored under the RateConversion column for the grid to
                            // show.
                            bodyDataSource[i].AssignKeyValue(JwlColNames.RateConversion.ToString(), conversion.ToString());
                        }
                        else
                        {
                            bodyDataSource[i].AssignKeyValue(JwlColNames.RateConversion.ToString(), string.Empty); 
                        }
                    }
                }
            }
        }
        #endregion
    }
}
