/*
 * Drives a WPF sales transaction screen: it builds the screen configuration and layout at
 * construction, then turns user events into recalculation, save, update, print, delete, view and
 * import operations. Header fields (address starting with "H") and body fields ("B") are routed
 * through switches keyed on column name to QuaveNiaCalculationHelper. Most edit paths end by
 * recomputing the pre-roundoff value and then the bill value and balance, in that order. The
 * handlers share _configData (header data, body list, screen settings) and _viewModel, which
 * carries the transaction id, voucher number and series between save, print and clear. Persistence
 * builds a query string through helper classes and treats an empty message from the database
 * helper as success.
 */
namespace Landevel.QuaveNia.Transactions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;


    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using GarlaRex.Rules;

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelDesigner;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    using ZendaVan.LandevelDesigner;
    using ZendaVan.LandevelDesigner.LandevelOtherTabs;
    using ZendaVan.BriroRen;
    using ZendaVan.BriroRen.Helpers;
    using ZendaVan.BriroRen.Import;
    using ZendaVan.BriroRen.Tool;
    using ZendaVan.BriroRen.TransHelper;

    /// <summary>
    /// The screen itself: the base class calls these overrides for loading, menus, focus loss,
    /// buttons, check boxes, key presses, saving, printing, deleting, viewing and importing, and
    /// each override reads or rewrites the shared _configData.
    /// </summary>
    public class QuaveNiaSalesMasterTransaction : LandevelBaseTrans
    {
        /// <summary>
        /// Header and body validation helper used by ValidTransaction; it is recreated when an
        /// import redesigns the screen.
        /// </summary>
        LandevelTransValidationHelper _valHel;

        /// <summary>
        /// mainGrid receives the header and body design; mainGridPanel is the wrapper returned by
        /// MainGridProcess and is what becomes the window content.
        /// </summary>
        public CustomGrid mainGrid, mainGridPanel;

        /// <summary>
        /// A single calculation helper instance is reused by every recalculation path except
        /// BAButtonProcess, which creates its own.
        /// </summary>
        QuaveNiaCalculationHelper _quaveNiaCalHelper = new QuaveNiaCalculationHelper();

        /// <summary>
        /// Handles the outer grid wrapping and the loading step run from the Loaded event.
        /// </summary>
        public LandevelTransProcess _oth = new LandevelTransProcess();

        /// <summary>
        /// Designs the header and body and handles row deletion and row-edit endings; built with
        /// this screen as its owner.
        /// </summary>
        private LandevelTransDesigner _dh;

        /// <summary>
        /// Holds the transaction id, voucher number, series, manual voucher values and import
        /// features; ImportDesignProcess replaces it with a fresh instance.
        /// </summary>
        internal FTransViewModel _viewModel;

        /// <summary>
        /// Helper used to look up a body block by address, clear header and body, and run the
        /// product alias and manual voucher steps.
        /// </summary>
        internal LandevelDesignerHelper _fdh = new LandevelDesignerHelper();

        /// <summary>
        /// Order matters: FMData is set before the view model is built from it, and _configData is
        /// built in three steps (empty features object, transaction columns, then the role-specific
        /// configuration for this menu item and the logged-in user's role) before Design reads it.
        /// mainGridPanel must exist before Design, since Design makes it the window content.
        /// </summary>
        public QuaveNiaSalesMasterTransaction(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);

            _configData = new FTransFeaturesData(0);
            _configData = new QuaveNiaScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);

            mainGridPanel = _oth.MainGridProcess(mainGrid);

            Design();
            // Loading is deferred to the Loaded event, so the screen-loading step runs only once
            // the control is in the visual tree and _configData is complete.
            this.Loaded += BaseTransaction_Loaded;
        }
        #region Loaded

        /// <summary>
        /// Passes the edit transaction id held in _configData together with viewClicked, so the
        /// loading step can tell a fresh entry from an opened transaction.
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, this.viewClicked, FMData, this);
        }

        /// <summary>
        /// Sets the wrapper panel as content first, then designs the header into mainGrid; the body
        /// design returns a grid that replaces mainGrid.
        /// </summary>
        private void Design()
        {
            this.Content = mainGridPanel;

            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        #endregion // Loaded

        #region Context Menu

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Returns null when the sender is null, is not a CustomMenuItem, has a header other than
        /// "Delete", or is "Insert"; only the delete path returns a value.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem txtMenuItem = sender as CustomMenuItem;
                if (txtMenuItem != null)
                {
                    if (txtMenuItem.Header.Equals("Delete"))
                    {
                        // The row is deleted before totals are recalculated, so the pre-roundoff
                        // value and the bill value are computed from the remaining rows of the
                        // block named by the menu item's address.
                        var returnVal = _dh.RowDeleteProcess(txtMenuItem, _configData, this);

                        var bfd = _fdh.GetBFD(txtMenuItem.address, _configData);

                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);

                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);

                        return returnVal;
                    }
                    else if (txtMenuItem.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }

            return null;
        }

        private void RowInsertProcess()
        {
        }

        #endregion // Context Menu

        /// <summary>
        /// Set first in the constructor; the view model, configuration, saving, printing and
        /// deleting all read it.
        /// </summary>
        public override TalleTor.Constants.LandevelMenuItemData FMData
        {
            get;
            set;
        }

        #region Save

        /// <summary>
        /// The value returned by the base check does not affect the result; the body is validated
        /// only when header validation passes, and true comes back only when both pass.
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


        #region Save Transaction
        /// <summary>
        /// Returns 1 whether or not saving succeeded; the screen is refreshed only when SaveProcess
        /// reports success.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                base.RefreshTransaction();
            }

            return 1;
        }

        /// <summary>
        /// Pending row edits are ended first so the values being validated and saved are the ones
        /// last typed. Nothing is saved when FMData.UserTransaction is false or validation fails.
        /// An empty message from the database means success and triggers the post-save message; any
        /// other message shows an error box and returns false.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();

            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string returnMsg = SavingTransaction();

                    if (String.IsNullOrEmpty(returnMsg))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);

                        return true;
                    }
                    else
                    {
                        (new CustomMessageBox(MessageType.Error, "Please check the entered values.")).ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Calls the designer's row-edit ending for every body block in BfdList with no sender or
        /// event arguments, one block at a time in list order.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// The whole save is one query string produced by the view model from the configuration,
        /// menu data and screen functionality list, executed in a single call; the returned string
        /// is the database helper's message, empty on success.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder resultQuery = new StringBuilder();

            String voucherQuery = _viewModel.GetFTransCommonQuery(_configData, this.FMData, _configData.screenFunctionalityList);

            resultQuery.AppendLine(voucherQuery);

            var returnMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(resultQuery.ToString());

            return returnMsg;
        }

        /// <summary>
        /// Resets the view model's transaction id, voucher number and series to zero and empty, so
        /// a later print check does not see the transaction just printed, then clears header and
        /// body values.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = String.Empty;

            _fdh.HeaderClearProcess(_configData);

            _fdh.BodyClearProcess(_configData);
        }

        #endregion // Save Transaction

        #endregion // Save

        #region Edit, Update, Cancel

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Returns 0 whether or not the update succeeded; the screen refreshes only on success.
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
        /// Runs only for an opened transaction (_EditTransId greater than 0); otherwise returns
        /// false without a message. The update query is built for that id and, as with saving, an
        /// empty database message means success.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string updateQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);

                    string returnMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(updateQuery);

                    if (String.IsNullOrEmpty(returnMsg))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);

                        return true;
                    }
                    else
                    {
                        (new CustomMessageBox(MessageType.Error, "Please check the entered values.")).ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Prints with mode 1, the same mode PrintTransaction uses after a save, and only after the
        /// update succeeds.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                // Print Transaction
                LandevelTransPrintProcess _fTrans = new LandevelTransPrintProcess();
                _fTrans.PrintTransactionProcess(this.FMData, _configData, 1);

                base.RefreshTransaction();
            }

            return 0;
        }

        public override void PrintDesignTransaction()
        {
            LandevelTransPrintProcess _fTrans = new LandevelTransPrintProcess();
            _fTrans.PrintDesignProcess(this, this.FMData, LandevelPrintMode.SavePrint, _configData);
        }

        /// <summary>
        /// Saves first; printing happens only when the save succeeds and the view model's id,
        /// series and number pass CheckTransIdBeforePrint. The screen is then cleared. Returns true
        /// in every case, including a failed save.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess _fTrans = new LandevelTransPrintProcess();
                    _fTrans.PrintTransactionProcess(FMData, _configData, 1);

                    TransClearProcess();
                }
            }
            return true;
        }

        /// <summary>
        /// A reprint is attempted only when the reprint step returns a transaction id above 0; it
        /// prints with mode 2, unlike the mode 1 used after save or update, then clears the screen.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId = new ZendaVan.BriroRen.TransHelper.TransReprintProcess().ReprintTransactionProcess(this.FMData, _configData, this, showWindow);

            if (transId > 0)
            {
                LandevelTransPrintProcess _fTrans = new LandevelTransPrintProcess();
                _fTrans.PrintTransactionProcess(FMData, _configData, 2);

                TransClearProcess();
            }

            return true;
        }


        public override int CancelTransaction()
        {
            return 1;
        }

        #endregion // Edit, Update, Cancel

        #region Delete

        /// <summary>
        /// The result of DeleteTransactionProcess is discarded and 0 is always returned.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            this.DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The header date string is passed to the delete window. The window writes the chosen
        /// transaction id into _viewModel._transId through the out parameter, so that field is
        /// overwritten even when nothing is deleted. Deletion proceeds only for an id above 0,
        /// using the voucher series and number the window reports; no dependent child transactions
        /// are passed.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] updateDependChildTrans = null;

            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();

            V2DeleteTransWindow v2dtw = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), this.FMData, out _viewModel._transId, showWindow);


            if (_viewModel._transId > 0)
            {
                return deleteHelper.DeleteMechanism(this, updateDependChildTrans, _configData, _viewModel._transId, v2dtw.VoucherSeries, v2dtw.VoucherNo, FMData, _configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), screenFunctionalityList, showWindow);
            }
            else
                return 0;
        }

        #endregion // Delete

        #region View

        /// <summary>
        /// The view process is disposed before the base view runs; the transaction id it returns is
        /// not used here.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess ftvp = new LandevelTransViewProcess(this))
            {
                long _returnTransId = ftvp.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }

            base.ViewTransaction(showWindow);
        }

        #endregion // View

        #region Manual Voucher Transaction

        /// <summary>
        /// The manual voucher series, number and voucher value are written straight into view model
        /// fields through out parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);

            return 0;
        }

        #endregion // Manual Voucher Transaction


        #region Configure Transaction
        /// <summary>
        /// Passes this screen as IFConfig so the configuration helper can call back into it.
        /// </summary>
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().TransConfigProcess(FMData, _configData, (IFConfig)this);

            return true;
        }

        #endregion // Configure Transaction

        #region Date Control

        /// <summary>
        /// lockDays comes from the menu data. The date is read from the header Date column;
        /// Convert.ToDateTime turns a null value into DateTime.MinValue rather than throwing.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;

            return Convert.ToDateTime(_configData._headerData.GetTValue(QuaveNiaColNames.Date.ToString()));
        }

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

        #endregion Date Control

        #region Lost Focus

        /// <summary>
        /// Recalculates whichever values depend on the field that just lost focus, then always
        /// defers to the base handler. Unknown column names and null columnData skip recalculation,
        /// and body fields are recalculated only when rowdata is supplied.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, GarlaRex.Rules.FTransDynamicData rowdata)
        {
            // Calculation Process
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Date":
                            // A date change reruns every body row with the same flags as a price
                            // list change, and then recalculates the pre-roundoff value, bill
                            // value and balance from those rows.
                            var bfdDate = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfdDate, _configData._headerData, true, true, false, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfdDate, this._configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Unlike Date, a price list change also reruns the header calculation
                        // before the totals.
                        case "PriceList":
                            var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, this._configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Same sequence as PriceList, but with the first flag false for both the
                        // row and header calculations.
                        case "TaxClass":
                            var bfd2 = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd2, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd2, this._configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Differs from a price list change only in the last row flag, which is
                        // true here, and it does not rerun the header calculation.
                        case "DiscStructure":
                            var bfd3 = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd3, _configData._headerData, true, true, false, true);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd3, this._configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // Header product and quantity edits only recalculate header values; body
                        // rows and totals are left as they are.
                        case "HProduct":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, false);
                            break;
                        case "HQty":
                        case "HRate":
                        case "HDiscRate":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            break;
                        // Typing a discount amount zeroes the header discount rate before
                        // recalculation, so the two header discount fields do not disagree.
                        case "HDisc":
                            _configData._headerData.AssignKeyValue(FColumnNames.HDiscRate.ToString(), decimal.Zero);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);
                            break;
                        // Cash and card amounts affect only the refund, not the bill value.
                        case "Cash":
                        case "Card":
                            _quaveNiaCalHelper.CalculateRefund(_configData._headerData);
                            break;
                        // The alias lookup runs before the header calculation, which is then
                        // called with all three flags true.
                        case "ProductAlias":
                            _fdh.ProductAliasProcess(_configData);
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, true, true, true);
                            break;
                        // A new roundoff type needs only the totals recomputed, starting from the
                        // pre-roundoff step.
                        case "RoundoffType":
                            var bfd4 = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd4, this._configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // The pre-roundoff step is not rerun here; only the bill value and balance
                        // step follows the edit of this value.
                        case "BVBfrRoundoff":
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;

                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    // The block is found from the focused column's own address, so totals are
                    // recomputed for the block that holds the edited row.
                    var bfd = _fdh.GetBFD(columnData.Address, _configData);

                    if (rowdata != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                            case "Rate":
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowdata, this._configData._headerData, false, true, false, true);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, this._configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            case "DiscRate":
                                // A rate cleared to zero also zeroes the discount amount. For
                                // example, changing DiscRate from 10 to 0 sets Disc to 0 before
                                // the row is recalculated.
                                if (rowdata.GetDecimalTValue(FColumnNames.DiscRate.ToString()).Equals(decimal.Zero))
                                    rowdata.AssignKeyValue(FColumnNames.Disc.ToString(), decimal.Zero);
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowdata, this._configData._headerData, false, true, false, false);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, this._configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            // Typing a discount amount zeroes the row's rate, the reverse of the
                            // DiscRate case, so a rate left over does not sit beside a typed
                            // amount.
                            case "Disc":
                                rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), decimal.Zero);
                                _quaveNiaCalHelper.QuaveNiaCalculations(rowdata, this._configData._headerData, false, true, false, false);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, this._configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                            case "GMD":
                                _quaveNiaCalHelper.CalculateAfterGMDValues(rowdata, this._configData._headerData);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, this._configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                                break;
                        }
                    }
                }
            }

            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }

        /// <summary>
        /// Fills the header TIN from dbo.MstRegistrationInfo, but only when a party with an id
        /// above 0 is chosen and the header has a TIN column. An empty result writes an empty
        /// string, so a TIN from an earlier party is not kept.
        /// </summary>
        private void GetPartyTINFilling()
        {
            if (_configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Id > 0)
            {
                if (_configData._headerData._MyDict.ContainsKey(FColumnNames.TIN.ToString()))
                {
                    string query = "select TIN from dbo.MstRegistrationInfo where MstId = " + _configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()).Id.ToString();

                    string resultStr = new GetDataBaseResultHelper().GetResultFromDB(query);

                    if (!String.IsNullOrEmpty(resultStr))
                    {
                        _configData._headerData.AssignKeyValue(FColumnNames.TIN.ToString(), resultStr);
                    }
                    else
                        _configData._headerData.AssignKeyValue(FColumnNames.TIN.ToString(), String.Empty);
                }
            }
        }

        #endregion // LostFocus

        #region Button Click

        /// <summary>
        /// The main body block is fetched before the switch so the Add case can recompute totals.
        /// Only header buttons are handled here, and the base handler receives the header data
        /// rather than rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs._PTransactionBody.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            var addVal = AddButtonClickProcess();

                            // A null result means no row was added, so totals are recomputed only
                            // when a row comes back.
                            if (addVal != null)
                            {
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            }
                            break;
                        case "DiscPersFill":
                            DiscPercentageFillButtonProcess();
                            break;
                        case "PC":
                            new LandevelDesignerOthersHelper().PartyCreationProcess(_configData, FColumnNames.Party.ToString());
                            break;
                        case "CS":
                            BtnCustomerSearch();
                            break;
                        case "CC":
                            BtnCustomerCreation();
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
                        case "CopyVNoFill":
                            CopyVNoFillProcess();
                            break;
                        case "MstRefresh":
                            MstRefreshProcess();
                            break;
                        case "GetProducts":
                            GetProductsButtonProcess(sender, columnData);
                            break;
                    }
                }
            }

            return base.ButtonProcess(sender, columnData, this._configData._headerData);
        }


        /// <summary>
        /// The picker starts from the products already held in the HProduct column's
        /// DefaultGroupValuesList, or from an empty list when that column is absent. The picker's
        /// OK flag is read right after it is constructed, and rows are taken from the picker's own
        /// configuration, not from this screen's.
        /// </summary>
        private void GetProductsButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            var _tcpd = _configData.HeaderColsList.Where(x => x.ColumnName.Equals("HProduct")).ToList();

            List<ReportSelectionCommonMstData> _prevProductDataList = new List<ReportSelectionCommonMstData>();

            if (_tcpd != null && _tcpd.Count > 0)
            {
                _prevProductDataList = _tcpd[0].DefaultGroupValuesList;
            }

            var _accerpsiaUC = new AccERPSIGetProductsUC(_configData._headerData, _prevProductDataList);

            if (_accerpsiaUC.cwin.OKClicked)
            {
                BFD _bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _accerpsiaUC._configData);

                GetProductsOKClickProcess(_bfd, sender, columnData);
            }
        }

        /// <summary>
        /// Only picker rows with a quantity above 0 are copied. For example, picker rows with
        /// quantities 0, 2, 0 and 1 yield two body rows. When at least one qualifies, the existing
        /// body rows are cleared first, so the selection replaces them instead of being appended.
        /// </summary>
        private void GetProductsOKClickProcess(BFD pbfd, object sender, TransColumnPropertiesData columnData)
        {
            var _ftddGP = pbfd.dgBody._bodyDataSource.Where(x => x.GetDecimalTValue(FColumnNames.Qty.ToString()) > 0).ToArray();

            if (_ftddGP != null && _ftddGP.Count() > 0)
            {
                BFD _bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);

                _bfd.dgBody._bodyDataSource.Clear();

                for (int i = 0; i < _ftddGP.Count(); i++)
                {
                    // Each new row starts from the body's default dictionary, so columns other
                    // than product and quantity hold their defaults before calculation.
                    FTransDynamicData _ftdd = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_bfd.dgBody._bodyDict));

                    _ftdd.AssignKeyValue(FColumnNames.ProductQty.ToString(), _ftddGP[i].GetCMDTValue(FColumnNames.ProductQty.ToString()));
                    _ftdd.AssignKeyValue(FColumnNames.Qty.ToString(), _ftddGP[i].GetDecimalTValue(FColumnNames.Qty.ToString()));

                    _quaveNiaCalHelper.QuaveNiaCalculations(_ftdd, _configData._headerData, true, true, true, true);

                    // The base button handler sees each row after it is calculated and before it
                    // is added to the body.
                    base.ButtonProcess(sender, columnData, _ftdd);

                    _bfd.dgBody._bodyDataSource.Add(_ftdd);
                }

                // Unlike the other recalculation paths, this one passes an empty XElement list
                // instead of null, then calls CalculateBV and assigns cash and card values instead
                // of CalculateBillValueAndBalance.
                _bfd.dgBody.UpdateSummaryData(_bfd);

                _quaveNiaCalHelper.CalculateBVBfrRoundoff(_bfd, _configData, new List<System.Xml.Linq.XElement>());

                _quaveNiaCalHelper.CalculateBV(_configData);

                _quaveNiaCalHelper.AssignCashCardValues(_configData);
            }
        }

        /// <summary>
        /// PendingType.Payment is passed as its integer value. After the adjustments window is
        /// constructed only the bill value and balance are recomputed, using a separate calculation
        /// helper instance, and the pre-roundoff step is not rerun.
        /// </summary>
        private void BAButtonProcess()
        {
            using (FBillsAdjustments fba = new FBillsAdjustments(_configData._headerData, Convert.ToInt32(PendingType.Payment)))
            {
                new QuaveNiaCalculationHelper().CalculateBillValueAndBalance(_configData);
            }
        }

        #endregion // Button Click

        #region CheckBoxProcess

        /// <summary>
        /// Only header check boxes are handled; body check boxes go straight to the base handler.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        // The inclusive flag changes the header calculation first, then every body
                        // row, then the totals, in that order.
                        case "Inclusive":
                            _quaveNiaCalHelper.QuaveNiaHeaderCalculations(_configData._headerData, _configData._headerData, false, true, false);

                            _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, false, true, false, false);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        // ByCard and CB both only reassign the cash and card values.
                        case "ByCard":
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                        case "CB":
                            _quaveNiaCalHelper.AssignCashCardValues(_configData);
                            break;
                    }

                }
            }

            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        #endregion // CheckBoxProcess

        #region TextBox Key Process

        /// <summary>
        /// Acts only on the Return key; every other key goes straight to the base handler.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);

                // Return in the proceeds quantity, product alias or product field adds the entered
                // item as a row. For the alias field the coded product is looked up first so the
                // add step sees it.
                if (columnData != null &&
                    (columnData.ColumnName.Equals(FColumnNames.ProceedsQty.ToString()) ||
                    columnData.ColumnName.Equals(FColumnNames.ProductAlias.ToString()) ||
                    columnData.ColumnName.Equals(FColumnNames.Product.ToString())))
                {
                    if (columnData.ColumnName.Equals(FColumnNames.ProductAlias.ToString()))
                    {
                        new QuaveNiaTransHelper().CodeProductAddingProcess(columnData, this._configData);
                    }

                    FTransDynamicData _addVal = AddButtonClickProcess();

                    if (_addVal != null)
                    {
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                    }

                    // The base button handler is called even when no row was added, in which case
                    // it receives null.
                    base.ButtonProcess(sender, columnData, _addVal);
                }
                else if (columnData != null && columnData.ColumnName.Equals(FColumnNames.HVoucherNo.ToString()))
                {
                    CopyVNoFillProcess();

                    _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                    _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                }
            }

            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        /// <summary>
        /// Adds from the current header entry, with an empty list as the second argument.
        /// </summary>
        private FTransDynamicData AddButtonClickProcess()
        {
            var addVal = new AccSIAddProcess().AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData);

            return addVal;
        }
        #endregion // TextBox Key Process

        #region Handling MstList, lock and unlock

        /// <summary>
        /// The session master list is cleared before it is reloaded, so the reload does not keep
        /// stale entries, and the screen is refreshed after that.
        /// </summary>
        private void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();

            new GetMstListHelper().GetLoginMstListLoading();

            RefreshTransaction();
        }

        #endregion

        #region Charges and Deductions

        /// <summary>
        /// The charges window gets the header data, the value 2 and the edit details; totals are
        /// recomputed after its constructor returns and before it is disposed.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (FChargesDeductionsUC fcdc = new FChargesDeductionsUC(_configData._headerData, 2, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);

                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        #endregion // Charges and Deductions

        #region Payments/Pending Table

        /// <summary>
        /// Same pattern as charges: the payments window is built with the header data, 2 and the
        /// edit details, then totals are recomputed inside the using block.
        /// </summary>
        private void PaymentsProcess()
        {
            using (FPayments fp = new FPayments(_configData._headerData, 2, _configData._editTransDetails))
            {
                var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);

                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
        }

        #endregion // Payments/Pending Table

        #region Customer Search Process

        /// <summary>
        /// The search window receives the header data; nothing is recalculated afterwards.
        /// </summary>
        private void BtnCustomerSearch()
        {
            using (FCustomerSearch fcs = new FCustomerSearch(_configData._headerData))
            {
            }
        }

        private void BtnCustomerCreation()
        {
            using (FCustomerCreation fcc = new FCustomerCreation(_configData._headerData))
            {
            }
        }

        #endregion // Customer Search

        #region Common Button Processes

        /// <summary>
        /// Copies the header discount rate to every body row and recalculates each, then refreshes
        /// the summary and totals, and finally resets the header rate to zero. For example, a
        /// header rate of 5 over three rows gives each row a DiscRate of 5, then the header field
        /// shows 0.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.DiscRate.ToString(), _configData._headerData.GetDecimalTValue(FColumnNames.HDiscRate.ToString()));

                _quaveNiaCalHelper.QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, false, true, false, false);
            }

            bfd.dgBody.UpdateSummaryData(bfd);

            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);

            _configData._headerData.AssignKeyValue(FColumnNames.HDiscRate.ToString(), decimal.Zero);
        }

        #endregion

        #region Copy Voucher Number&UBDate

        /// <summary>
        /// Copies the transaction whose voucher number is in the header HVoucherNo field into this
        /// screen.
        /// </summary>
        private void CopyVNoFillProcess()
        {
            new LandevelCopyVoucherNoFillProcess().CopyVNoFillProcess(this, _configData._headerData.GetStringTValue(FColumnNames.HVoucherNo.ToString()), FMData, _configData);
        }
        #endregion

        #region Get Trans Configurations

        /// <summary>
        /// Rebuilds the column configuration from an empty features object; unlike the constructor,
        /// the role-specific configuration is not applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Returns the same freshly built configuration as the configuration button, without
        /// role-specific settings.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Builds the configuration of another tab for the given menu item id, with 2 as the final
        /// argument.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new QuaveNiaScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 2);
        }

        #endregion // Get Trans Configurations

        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            BodyRowValuesCalculationProcess(bfd, rowData, transId, tabId);
        }

        #region Row Values related

        /// <summary>
        /// Main body rows on tab 0 get the row calculation; rows on the charges and deductions tab
        /// get their taxes calculated; rows of any other tab are left unchanged.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId)
        {
            if (bfd.address.Equals(FTabs._PTransactionBody.ToString()) && tabId == 0)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, this._configData._headerData, false, true, true, false);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds._PChargesAndDeductionsTab))
            {
                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        #endregion Row Values related

        #region Bill Value Calculation
        /// <summary>
        /// Any non-empty interface type uses the edit-mode bill calculation; a null or empty type
        /// uses the pre-roundoff then bill value sequence. The base calculation runs afterwards in
        /// both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !String.IsNullOrEmpty(typeOfInterface))
            {
                _quaveNiaCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, this._configData, null);

                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }

            base.BillValueCalculation(bfd, typeOfInterface);
        }

        #endregion

        #region Import

        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(this.FMData, _configData);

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

        #region Import Process
        /// <summary>
        /// Master data is filled into every body block from the import features stored by
        /// BrowseAndImport, so that step must run first. Rows are then recalculated and the grid is
        /// rebound to the row source instead of the imported table view.
        /// </summary>
        private void ImportCalculationProcess()
        {
            var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);

            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, false, true, true, false);
            }

            bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
        }

        /// <summary>
        /// Import needs header columns in the import features, otherwise an information box is
        /// shown. _configData is replaced by the import-prepared configuration before the file is
        /// chosen, so it stays replaced even when no file is selected. The window is closed in
        /// every case.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess _fip = new LandevelImportProcess();

            ImportFeaturesData _ifd = new LandevelImportHelper().GetImportFeaturesData(this.FMData.MenuItemId);

            if (_ifd.headerList.Count() > 0)
            {
                _configData = _fip.TransactionImportColumnsPreparation(_ifd, new QuaveNiaScreenConfigData().GetTransactionColumns(this.FMData, _configData, this), this);

                String selectedFileName = _fip.TransBrowseAndImportProcess(this.FMData, _configData, _ifd);

                if (!String.IsNullOrEmpty(selectedFileName))
                {
                    // The redesign recreates the view model, so the import features are stored
                    // only after it; stored earlier, they would be lost.
                    ImportDesignProcess();

                    _viewModel._ifd = _ifd;

                    var bfd = _fdh.GetBFD(FTabs._PTransactionBody.ToString(), _configData);
                    // The body is bound to the imported table's default view until
                    // ImportCalculateTransaction rebinds it to the calculated rows.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
            {
                (new CustomMessageBox(MessageType.Information, "Import Columns Not found.")).ShowDialog();
            }

            win.Close();
        }

        /// <summary>
        /// Recreates the validator, view model, grid and designer and redesigns the screen from the
        /// import-prepared _configData; the Loaded handler is not attached again here.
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

        /// <summary>
        /// Saves using the import features kept in the view model by the last browse and import.
        /// </summary>
        public override int ImportSaveTransaction()
        {
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);

            return 0;
        }

        #endregion // Import Process
        #endregion Import
    }
}
