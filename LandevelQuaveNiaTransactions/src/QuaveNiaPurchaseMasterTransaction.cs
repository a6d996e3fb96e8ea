/*
 * Runs a purchase-style voucher screen in WPF. The constructor builds `_configData` in three
 * steps: empty features, then this screen's columns, then per-menu and per-role configuration. It
 * then lays out the header and body grids and defers loading to the `Loaded` event. User events
 * are routed by column address, "H" for header and "B" for body. Each route goes to the shared
 * `QuaveNiaCalculationHelper`, which recalculates rows, then the bill value before roundoff, then
 * the final bill value and balance, in that order. Save, update, print, delete, view and import
 * all work on the same `_configData` and view model. They run queries through
 * `GetDataBaseResultHelper`, where an empty result string means success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using ZendaVan.Others;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Screen class built on `LandevelBaseTrans`, overriding its hooks; `_configData` and `_fdh`
    /// are used here but come from the base.
    /// </summary>
    public class QuaveNiaPurchaseMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Header and body validator used by `ValidTransaction`; `ImportDesignProcess` replaces it
        /// with a new instance.
        /// </summary>
        LandevelTransValidationHelper _valHel = new LandevelTransValidationHelper();
        /// <summary>
        /// `mainGrid` is the grid that header and body are designed into; `mainGridPanel` is the
        /// wrapper built from it by `MainGridProcess` and set as the screen's `Content`.
        /// </summary>
        public CustomGrid mainGrid, mainGridPanel;
        /// <summary>
        /// One calculation helper reused by every event handler below, except `BAButtonProcess`,
        /// which creates its own.
        /// </summary>
        QuaveNiaCalculationHelper _quaveNiaCalHelper = new QuaveNiaCalculationHelper();
        /// <summary>
        /// Builds the outer panel around `mainGrid` and runs the load-time screen process.
        /// </summary>
        public LandevelTransProcess _oth = new LandevelTransProcess();

        /// <summary>
        /// Designer bound to this screen; it lays out header and body and handles row delete,
        /// modify and edit-ending.
        /// </summary>
        LandevelTransDesigner _dh;
        /// <summary>
        /// Holds the saved transaction id, voucher series and number, manual voucher values and the
        /// import features. Replacing it, as `ImportDesignProcess` does, drops all of these.
        /// </summary>
        internal FTransViewModel _viewModel;
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// The view model and grid are created before the designer and config so that `Design`
        /// finds them ready. The panel must exist before `Design`, because `Design` assigns it as
        /// `Content`.
        /// </summary>
        public QuaveNiaPurchaseMasterTransaction(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            // Config starts as an empty features object, is filled with this screen's columns, and
            // then has the stored configuration for this menu item and the logged-in user's role
            // applied over it.
            _configData = new FTransFeaturesData(0);
            _configData = new QuaveNiaScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Loading is deferred to `Loaded`, so `ScreenLoadingProcess` runs after the control is
            // shown rather than inside the constructor.
            this.Loaded += BaseTransaction_Loaded;
        }

        /// <summary>
        /// Hands the config, the edit transaction id, the base `viewClicked` flag and the menu data
        /// to the screen-loading process.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        /// <summary>
        /// The order matters: the panel becomes `Content` first, the header is designed into
        /// `mainGrid`, then the body is designed. The grid the body step returns replaces
        /// `mainGrid`.
        /// </summary>
        void Design()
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
        /// Only `CustomMenuItem` senders are acted on, and their `Header` is matched exactly
        /// against "Delete" or "Modify". A delete returns the removed row data; every other path,
        /// including "Modify", returns null.
        /// </summary>
        FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cm = sender as CustomMenuItem;
                if (cm != null)
                {
                    if (cm.Header.Equals("Delete"))
                    {
                        // After the row is removed, totals are recalculated for the grid at the
                        // menu item's address: bill value before roundoff first, then bill value
                        // and balance, which builds on it.
                        FTransDynamicData rowData = _dh.RowDeleteProcess(cm, _configData, this);
                        BFD bfd = _fdh.GetBFD(cm.address, _configData);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                        return rowData;
                    }
                    else if (cm.Header.Equals("Modify"))
                    {
                        FTransDynamicData rowData = _dh.RowModifyProcess(cm, _configData, this);
                    }
                }
            }
            return null;
        }

        #region List of functions from Base

        public override LandevelMenuItemData FMData { set; get; }

        /// <summary>
        /// Header validation runs first, and body validation only runs when the header passes. A
        /// header failure returns false without any body check.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
                if (_valHel.BodyValidation(_configData))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded; only clearing the screen depends on
        /// success, so a failed save keeps the entered values.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
                TransClearProcess();
            return 1;
        }

        /// <summary>
        /// Pending cell edits in every body grid are committed first, so the values still being
        /// typed are included in validation and the query. When the menu's `UserTransaction` flag
        /// is false, this returns false with no message. A non-empty result string from the query
        /// shows a warning and returns false; an empty one shows the after-save message and returns
        /// true.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();
            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string cq = SavingTransaction();
                    if (string.IsNullOrEmpty(cq))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(LandevelEnums.MessageType.Warning, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Calls the designer's edit-ending step with null sender and args for each grid in
        /// `BfdList`; an empty list does nothing.
        /// </summary>
        void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Builds one query from the config, the menu data and the screen functionality list, and
        /// executes it. The returned string is treated by callers as error text when it is not
        /// empty.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder sb = new StringBuilder();
            string cq = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);
            sb.AppendLine(cq);

            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
        }

        /// <summary>
        /// The id, voucher number and series are reset first so the next save is treated as a new
        /// voucher, then the header and body values are cleared.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Refreshes only after a successful update and returns 0 in every case.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
                base.RefreshTransaction();
            return 0;
        }

        /// <summary>
        /// On a screen with no edit transaction id above zero, this returns false without
        /// validating or showing a message. Otherwise it validates, builds the update query for the
        /// edit id, and treats an empty result as success, as `SaveProcess` does.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string cq = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);

                    string s = new GetDataBaseResultHelper().ExecuteQueryFromDB(cq);
                    if (string.IsNullOrEmpty(s))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(LandevelEnums.MessageType.Warning, "Please check the entered values.").ShowDialog();

                }
            }
            return false;
        }

        /// <summary>
        /// Printing happens after a successful update and before the refresh, so the live print is
        /// built from the values still on screen.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.FIReportTypeName.PrintForLivePrint);
                base.RefreshTransaction();
            }
            return 0;
        }

        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelEnums.LandevelPrintMode.MenuItem, _configData);
        }

        /// <summary>
        /// A successful save here does not clear the screen; clearing follows only after the print,
        /// and only when `CheckTransIdBeforePrint` accepts the saved id, series and number. The
        /// method returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.FIReportTypeName.PrintForLivePrint);
                    TransClearProcess();
                }
            }
            return true;
        }

        /// <summary>
        /// `ReprintTransactionProcess` selects and loads a transaction; only a positive id leads to
        /// the reprint-type print, after which the screen is cleared. The method returns true in
        /// every case.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long retValue = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (retValue > 0)
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.FIReportTypeName.PrintForReprint);
                TransClearProcess();
            }
            return true;
        }

        public override int CancelTransaction()
        {
            return 1;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // The result of the delete process is not passed on; this always returns 0.
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);

            return 0;
        }

        /// <summary>
        /// The delete helper receives the header Date as a string and writes the chosen transaction
        /// id into the view model through `out`. Only an id above zero proceeds to the delete
        /// mechanism, which takes the series and number from the returned window; otherwise this
        /// returns 0.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] closingTables = null;
            var deleteHelper = new FTransDeleteHelper();
            V2DeleteTransWindow v = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                return deleteHelper.DeleteMechanism(this, closingTables, _configData, _viewModel._transId, v.VoucherSeries, v.VoucherNo, FMData, _configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), screenFunctionalityList, showWindow);
            }
            return 0;
        }

        public override void ViewTransaction(bool showWindow)
        {
            // The view process is disposed as soon as the chosen transaction is loaded; the base
            // view step runs afterwards.
            using (LandevelTransViewProcess _sf = new LandevelTransViewProcess(this))
            {
                long retValue = _sf.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }

        /// <summary>
        /// The manual voucher series, number and flag are written straight into the view model
        /// through `out` parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }

        public override bool ConfigureTransaction()
        {
            new FConfigHelper().TransConfigProcess(FMData, _configData, this);
            return true;
        }

        /// <summary>
        /// Lock days come from the menu data, and the transaction date is the header Date value run
        /// through `Convert.ToDateTime`.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(QuaveNiaColNames.Date.ToString()));
        }

        #endregion

        #region Events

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

        /// <summary>
        /// Dispatches on the column address prefix, "H" for header and "B" for body. Whenever
        /// totals are involved, bill value before roundoff is recalculated before bill value and
        /// balance, because the second reads the first. The base handler runs at the end in every
        /// case, including when `columnData` is null.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    #region Column change    
                    switch (columnData.ColumnName)
                    {
                        // Date changes recalculate every body row with the first two flags set,
                        // then both totals.
                        case nameof(QuaveNiaColNames.Date):
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(_fdh.GetBFD(FTabs.B.ToString(), _configData), _configData._headerData, true, true, false, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(_fdh.GetBFD(FTabs.B.ToString(), _configData), _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Cascading lists: a new branch reloads the `ToLocation` choices, and a
                        // new location reloads the `ToStorageBin` choices.
                        case nameof(QuaveNiaColNames.STToBranch):
                            _fdh.GetLocationsByBranch(columnData.ColumnName, QuaveNiaColNames.ToLocation.ToString(), _configData._headerData);
                            break;
                        case nameof(QuaveNiaColNames.ToLocation):
                            _fdh.GetBinsByLocation(columnData.ColumnName, QuaveNiaColNames.ToStorageBin.ToString(), _configData._headerData);
                            break;
                        // A price list change recalculates every body row and the header's product
                        // entry line before the totals.
                        case nameof(QuaveNiaColNames.PriceList):
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(_fdh.GetBFD(FTabs.B.ToString(), _configData), _configData._headerData, true, true, false, false);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);

                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(_fdh.GetBFD(FTabs.B.ToString(), _configData), _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Same sequence as `PriceList` but with the first flag false in both
                        // calls.
                        case nameof(QuaveNiaColNames.TaxClass):
                            BFD bfd1 = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd1, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);

                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd1, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Discount structure recalculates all rows with the fourth flag set and
                        // without a header line recalculation.
                        case nameof(QuaveNiaColNames.DiscStructure):

                            BFD bfd2 = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd2, _configData._headerData, true, true, false, true);

                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd2, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);

                            break;
                        // The header product-entry fields only recalculate the header line; the
                        // body totals are untouched.
                        case nameof(QuaveNiaColNames.HProduct):
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                            break;
                        case nameof(QuaveNiaColNames.HQty):
                        case nameof(QuaveNiaColNames.HRate):
                        case nameof(QuaveNiaColNames.HDiscRate):
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            break;
                        // A typed header discount amount resets the header discount rate to zero
                        // before recalculating, matching the `Disc` handling on body rows.
                        case nameof(QuaveNiaColNames.HDisc):
                            _configData._headerData.AssignKeyValue(FColumnNames.HDiscRate.ToString(), decimal.Zero);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            break;
                        // The alias is resolved into the product first, then the header line is
                        // recalculated with all three flags set.
                        case nameof(QuaveNiaColNames.ProductAlias):
                            _fdh.ProductAliasProcess(_configData);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        // Roundoff type and a changed bill value before roundoff only need the
                        // final bill value and balance.
                        case nameof(QuaveNiaColNames.RoundoffType):
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case nameof(QuaveNiaColNames.BVBfrRoundoff):
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                    #endregion
                }
                else if (columnData != null && columnData.Address.StartsWith("B"))
                {
                    // To get Bfd by address
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);

                    // Body edits with no row data skip all recalculation and go straight to the
                    // base handler.
                    if (rowData != null)
                    {
                        #region Column change
                        switch (columnData.ColumnName)
                        {
                            // columns which are corresponds to calculations
                            case nameof(QuaveNiaColNames.Qty):
                            case nameof(QuaveNiaColNames.Rate):
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, true, false, false);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            // A zero rate also clears the discount amount, so no stale amount
                            // remains. For example, DiscRate 0 sets Disc to 0 before the row is
                            // recalculated.
                            case nameof(QuaveNiaColNames.DiscRate):
                                if (rowData.GetDecimalTValue(FColumnNames.DiscRate.ToString()).Equals(decimal.Zero))
                                    rowData.AssignKeyValue(FColumnNames.Disc.ToString(), decimal.Zero);
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, true, false, false);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            // Entering an amount zeroes the rate, so the row's discount is taken
                            // from the amount instead of the rate.
                            case nameof(QuaveNiaColNames.Disc):
                                rowData.AssignKeyValue(FColumnNames.DiscRate.ToString(), decimal.Zero);
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, true, false, false);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            // `SystemQty` only updates the difference quantity on the row; no
                            // totals are recalculated.
                            case nameof(QuaveNiaColNames.SystemQty):
                                _quaveNiaCalHelper.CalculateDiffQty(rowData);
                                break;
                            case nameof(QuaveNiaColNames.GMD):
                                _quaveNiaCalHelper.CalculateAfterGMDValues(rowData, _configData._headerData);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            default:
                                break;
                        }
                        #endregion
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        /// <summary>
        /// The body grid is fetched through a new `LandevelDesignerHelper` on each call. Header
        /// buttons dispatch by column name, body buttons do nothing here, and the base handler
        /// always runs with the header data rather than `rowData`.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    #region Column change
                    switch (columnData.ColumnName)
                    {
                        case nameof(QuaveNiaColNames.Add):
                            FTransDynamicData _ro = AddButtonClickProcess();
                            if (rowData != null)
                            {
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            }
                            break;

                        case nameof(QuaveNiaColNames.DiscPersFill):
                            DiscPercentageFillButtonProcess();
                            break;
                        case nameof(QuaveNiaColNames.CD):
                            ChargesDeductionsProcess();
                            break;
                        case nameof(QuaveNiaColNames.IC):
                            ImportCostsProcess();
                            break;
                        case nameof(QuaveNiaColNames.Pay):
                            PaymentsProcess();
                            break;
                        case nameof(QuaveNiaColNames.CopyVNoFill):
                            CopyVNoFillProcess();
                            break;
                        case nameof(QuaveNiaColNames.MstRefresh):
                            MstRefreshProcess();
                            break;
                        case nameof(QuaveNiaColNames.PC):
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, FColumnNames.Party.ToString());
                            break;
                        case nameof(QuaveNiaColNames.CS):
                            BtnCustomerSearch();
                            break;
                        case nameof(QuaveNiaColNames.CC):
                            BtnCustomerCreation();
                            break;
                        case nameof(QuaveNiaColNames.BA):
                            BAButtonProcess();
                            break;
                        case nameof(QuaveNiaColNames.GetProducts):
                            GetProductsButtonProcess(sender, columnData);
                            break;
                    }
                    #endregion
                }
                else if (columnData.Address.StartsWith("B"))
                {
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        void ImportCostsProcess()
        {
            // The import costs window is created with the header data and edit details, then
            // disposed.
            using (var w = new ImportCostsUC(_configData._headerData, _configData._editTransDetails))
            {
            }
        }

        /// <summary>
        /// The default group values of the first header column named `HProduct` feed the product
        /// picker; without such a column an empty list is passed. Only an OK click leads on, and
        /// the selection is read from the picker's own config.
        /// </summary>
        void GetProductsButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            List<TransColumnPropertiesData> list = _configData.HeaderColsList.Where(x => x.ColumnName.Equals(nameof(QuaveNiaColNames.HProduct))).ToList();
            List<ReportSelectionCommonMstData> reportList = new List<ReportSelectionCommonMstData>();
            if (list != null && list.Count > 0)
            {
                reportList = list[0].DefaultGroupValuesList;
            }
            AccERPSIGetProductsUC uc = new AccERPSIGetProductsUC(_configData._headerData, reportList);
            if (uc.cwin.OKClicked)
            {
                BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), uc._configData);
                GetProductsOKClickProcess(bfd, sender, columnData);
            }
        }

        /// <summary>
        /// Only picked rows with `SelectedQty` above zero are used. If there are none, the current
        /// body is left as it is; otherwise it is replaced entirely. For example, picks with
        /// quantities 2, 0 and 5 leave two body rows.
        /// </summary>
        void GetProductsOKClickProcess(BFD pbfd, object sender, TransColumnPropertiesData columnData)
        {
            FTransDynamicData[] selectedList = pbfd.dgBody._bodyDataSource.Where(x => x.GetDecimalTValue(FColumnNames.SelectedQty.ToString()) > decimal.Zero).ToArray();
            if (selectedList != null && selectedList.Count() > 0)
            {
                BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                bfd.dgBody._bodyDataSource.Clear();
                for (int i = 0; i < selectedList.Count(); i++)
                {
                    // Each new row starts from the body's default dictionary and copies only
                    // `Product` and `SelectedQty`. It is then recalculated with all flags set and
                    // passed through the base button hook before being added.
                    FTransDynamicData rd = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(bfd.dgBody._bodyDict));
                    rd.AssignKeyValue(FColumnNames.Product.ToString(), selectedList[i].GetCMDTValue(FColumnNames.Product.ToString()));
                    rd.AssignKeyValue(FColumnNames.SelectedQty.ToString(), selectedList[i].GetDecimalTValue(FColumnNames.SelectedQty.ToString()));
                    _quaveNiaCalHelper.QuaveNiaCalculations(rd, _configData._headerData, true, true, true, true);
                    base.ButtonProcess(sender, columnData, rd);
                    bfd.dgBody._bodyDataSource.Add(rd);
                }
                // After all rows are added, the summary row is refreshed first. The totals use
                // `CalculateBV` and cash/card assignment, with an empty `XElement` list, instead
                // of bill value and balance.
                bfd.dgBody.UpdateSummaryData(bfd);
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, new List<XElement>());
                _quaveNiaCalHelper.CalculateBV(_configData);
                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
        }

        /// <summary>
        /// Bills adjustments open with the credit-amount pending type, and the balance is
        /// recalculated before the window object is disposed.
        /// </summary>
        void BAButtonProcess()
        {
            using (var bill = new FBillsAdjustments(_configData._headerData, Convert.ToInt32(LandevelEnums.PendingType.CrAmt)))
            {
                new QuaveNiaCalculationHelper().CalculateBillValueAndBalance(_configData);
            }
        }

        /// <summary>
        /// Copies an earlier voucher into this screen using the number entered in the header
        /// `BeforeVoucherNo` field.
        /// </summary>
        void CopyVNoFillProcess()
        {
            new LandevelCopyVoucherNoFillProcess().CopyVNoFillProcess(this, _configData._headerData.GetStringTValue(FColumnNames.BeforeVoucherNo.ToString()), FMData, _configData);
        }

        /// <summary>
        /// The session master cache is emptied and reloaded before the refresh, so the refreshed
        /// screen reads the reloaded lists.
        /// </summary>
        void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();
            new GetMstListHelper().GetLoginMstListLoading();
            RefreshTransaction();
        }

        /// <summary>
        /// The header `DiscPerc` is copied into every body row's `DiscRate`. Rows that end with a
        /// zero rate also get a zero `Disc`, and each row is recalculated. Afterwards the summary
        /// and totals are updated and `DiscPerc` is reset to zero. For example, `DiscPerc` 5 sets
        /// every row's rate to 5, then the header value returns to 0.
        /// </summary>
        void DiscPercentageFillButtonProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FColumnNames.DiscPerc.ToString()));
                if (bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.DiscRate.ToString()) == decimal.Zero)
                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Disc.ToString(), 0);
                _quaveNiaCalHelper.QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, false, true, false, false);
            }
            bfd.dgBody.UpdateSummaryData(bfd);
            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            _configData._headerData.AssignKeyValue(FColumnNames.DiscPerc.ToString(), decimal.Zero);
        }

        /// <summary>
        /// Totals are recalculated inside the `using` block, after the charges and deductions
        /// window has been constructed and before it is disposed.
        /// </summary>
        void ChargesDeductionsProcess()
        {
            using (var w = new FChargesDeductionsUC(_configData._headerData, 1, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        /// <summary>
        /// Same pattern as charges and deductions: totals are refreshed after the payments window
        /// is constructed and before it is disposed.
        /// </summary>
        void PaymentsProcess()
        {
            using (var w = new FPayments(_configData._headerData, 1, _configData._editTransDetails))
            {
                BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        /// <summary>
        /// The customer search window is created with the header data and disposed straight after.
        /// </summary>
        void BtnCustomerSearch()
        {
            using (var win = new FCustomerSearch(_configData._headerData))
            {
            }
        }

        /// <summary>
        /// The customer creation window is created with the header data and disposed straight
        /// after.
        /// </summary>
        void BtnCustomerCreation()
        {
            using (var win = new FCustomerCreation(_configData._headerData))
            {

            }
        }

        /// <summary>
        /// Builds a body row from the header entry fields, passing an empty list of existing rows;
        /// the returned row may be null.
        /// </summary>
        FTransDynamicData AddButtonClickProcess()
        {
            return new AccPVAddProcess().AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData);
        }

        /// <summary>
        /// Toggling `Inclusive` recalculates the header entry line, then every body row, then the
        /// two totals, in that order.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    #region Column change
                    BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case nameof(QuaveNiaColNames.Inclusive):
                            _quaveNiaCalHelper.QuaveNiaCalculations(_configData._headerData, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                    }
                    #endregion
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Only the Enter key acts here. On `ProductAlias`, `Barcode` or `ProductCode`, a barcode
        /// is first resolved into a product. The row is then added as the Add button does, and if a
        /// row came back, the totals use `CalculateBV` and cash/card assignment. The base button
        /// hook runs even when the added row is null.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.ColumnName.Equals(FColumnNames.ProductAlias.ToString())
                        || columnData.ColumnName.Equals(FColumnNames.Barcode.ToString())
                        || columnData.ColumnName.Equals(FColumnNames.ProductCode.ToString()))
                    {
                        if (columnData.ColumnName.Equals(FColumnNames.Barcode.ToString()))
                        {
                            new QuaveNiaTransHelper().CodeProductAddingProcess(columnData, _configData);
                        }
                        FTransDynamicData _ro = AddButtonClickProcess();
                        if (_ro != null)
                        {
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(_fdh.GetBFD(FTabs.B.ToString(), _configData), _configData, null);
                            _quaveNiaCalHelper.CalculateBV(_configData);
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                        }
                        base.ButtonProcess(sender, columnData, _ro);
                    }
                    else if (columnData.ColumnName.Equals(FColumnNames.BeforeVoucherNo.ToString()))
                    {
                        CopyVNoFillProcess();
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        /// <summary>
        /// Updates the visibility of linked header columns for the given column.
        /// </summary>
        void IsFinanceProcess(TransColumnPropertiesData columnData)
        {
            _fdh.SetLinkedColumnsVisibility(_configData._headerData, columnData);
        }

        /// <summary>
        /// Builds a fresh column configuration from an empty features object, ignoring the current
        /// `_configData`.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Same as the config button: restoring rebuilds the default column configuration from an
        /// empty features object.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Builds the sub-window column configuration for the given menu item from an empty
        /// features object, with a fixed last argument of 1.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new QuaveNiaScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
        }

        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            BodyRowValuesCalculationProcess(bfd, rowData, transId, tabId, transactionType);
        }

        /// <summary>
        /// Only the main body grid "B" with tab id 0 gets row calculation. A non-empty transaction
        /// type uses flags false, false, true; an empty one uses true, true, true. The charges and
        /// deductions tab gets tax calculation, and any other tab is left unchanged.
        /// </summary>
        void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType)
        {
            if (bfd.address.Equals(FTabs.B.ToString()) && tabId == 0)
            {
                if (!string.IsNullOrEmpty(transactionType))
                    _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, false, true, false);
                else
                    _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, true, true, true, false);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.ChargesDeductions))
            {
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }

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
        /// Master data for the imported rows is loaded into every grid using the stored import
        /// features. Each main body row is then recalculated, and `ItemsSource` is reassigned so
        /// the grid shows the new values.
        /// </summary>
        void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, false, true, true, false);
            }
            bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
        }

        /// <summary>
        /// Without import columns configured for this menu item, an information message is shown.
        /// Otherwise the config is prepared for import from freshly built columns and a file is
        /// chosen. The window is closed on every path.
        /// </summary>
        void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess ep = new LandevelImportProcess();
            ImportFeaturesData ifd = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                _configData = ep.TransactionImportColumnsPreparation(ifd, new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);
                string fileName = ep.TransBrowseAndImportProcess(FMData, _configData, ifd);
                if (!string.IsNullOrEmpty(fileName))
                {
                    // The redesign must come before `_ifd` is stored, because it replaces the view
                    // model and would discard the value.
                    ImportDesignProcess();
                    _viewModel._ifd = ifd;
                    BFD bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                    ((ItemsControl)bfd.dgBody).ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Import Columns Not found.").ShowDialog();
            win.Close();
        }

        /// <summary>
        /// Rebuilds the validator, view model, grid, designer and panel and redesigns the screen,
        /// while keeping the current `_configData`.
        /// </summary>
        void ImportDesignProcess()
        {
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }

        /// <summary>
        /// Saves the imported data using the import features stored during browse and import.
        /// </summary>
        public override int ImportSaveTransaction()
        {
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }

        /// <summary>
        /// A non-empty interface type switches to the edit-mode bill value calculation; otherwise
        /// the usual two-step total runs. The base calculation follows in both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _quaveNiaCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }
        #endregion
    }
}
